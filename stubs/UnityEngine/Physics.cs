// Stand-in for the Unity engine (part of the engine stand-in): Physics.OverlapSphere, Collider, CharacterController
// and the hit/collision data the host's input events carry.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>The enabled colliders on active objects whose position lies within radius of position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject g in EngineHost.objects.ToArray())
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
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

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Moves its transform; collisions come from the host (EngineHost.ControllerHit).</summary>
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
        [System.NonSerialized] Vector3 lastMove;
        public Vector3 velocity { get { return Time.deltaTime > 0f ? lastMove / Time.deltaTime : Vector3.zero; } }
        public bool isGrounded { get; set; }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy) return CollisionFlags.None;
            // No terrain here: a flat floor at y = 0 stops a controller that moves down onto it.
            Vector3 to = transform.position + motion;
            isGrounded = motion.y <= 0f && to.y <= 0f;
            if (isGrounded) to.y = Mathf.Min(transform.position.y, 0f);
            lastMove = to - transform.position;
            transform.position = to;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
        public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return isGrounded; }
    }

    /// <summary>What OnControllerColliderHit receives.</summary>
    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider?.gameObject; } }
        public Transform transform { get { return collider?.transform; } }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
        public float moveLength { get; internal set; }
    }

    /// <summary>What OnCollisionEnter receives.</summary>
    public class Collision
    {
        public Collision() { }
        internal Collision(Collider c) { collider = c; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider?.gameObject; } }
        public Transform transform { get { return collider?.transform; } }
        public Vector3 relativeVelocity { get; internal set; }
    }
}
