// Part of the stand-in for the Unity engine: Physics.OverlapSphere, Collider, CharacterController
// and the hit/collision data the host's input events carry.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>The enabled colliders on active objects whose position lies within radius of position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject g in EngineHost.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                    if (c is Collider col && col.enabled && c.Alive && (g.transform.position - position).sqrMagnitude <= radius * radius)
                        found.Add(col);
            }
            return found.ToArray();
        }
    }

    /// <summary>Base of the colliders. Trigger and collision messages come from the host's input.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public enum CollisionFlags { None = 0, Below = 4 }

    /// <summary>Moves its transform; collisions come from the host (EngineHost.ControllerHit).</summary>
    public class CharacterController : Collider
    {
        public Vector3 center;

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy) return CollisionFlags.None;
            // No terrain here: a flat floor at y = 0 stops a controller that moves down onto it.
            Vector3 to = transform.position + motion;
            bool isGrounded = motion.y <= 0f && to.y <= 0f;
            if (isGrounded) to.y = Mathf.Min(transform.position.y, 0f);
            transform.position = to;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    /// <summary>What OnControllerColliderHit receives.</summary>
    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider?.gameObject; } }
    }

    /// <summary>What OnCollisionEnter receives.</summary>
    public class Collision
    {
        internal Collision(Collider c) { collider = c; }
        public Collider collider { get; private set; }
    }
}
