// Part of the stand-in for the Unity engine: plain-state components and assets (Rigidbody, colliders, renderers,
// Material, Texture2D, Sprite, Mesh, MeshFilter, Light, ParticleSystem, GUITexture, Gizmos, Canvas, CanvasGroup).
// There is no physics step and no renderer: these keep the values the scripts set and read.
using System;

namespace UnityEngine
{
    public enum Space { World, Self }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;

        /// No simulation runs, so a force changes velocity at once, as one physics step (Time.fixedDeltaTime) of it would:
        /// Force: f*dt/mass, Acceleration: f*dt, Impulse: f/mass, VelocityChange: f. Kinematic bodies ignore forces.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (dt / mass); break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Texture : Object
    {
        public int width, height;
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(string name) : base(name) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(string name, int width, int height) : base(name) { this.width = width; this.height = height; }
        public bool Resize(int w, int h) { width = w; height = h; return true; }
        public void Apply() { } // nothing to upload
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public Sprite() { }
        public Sprite(string name) { this.name = name; }

        /// Cuts a sprite from a texture; null (as Unity, which logs an error) when the rect leaves the texture.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            if (texture == null || rect.x < 0 || rect.y < 0 || rect.xMax > texture.width || rect.yMax > texture.height)
                return null;
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        internal Renderer instanceOf; // the renderer this material was instanced for by Renderer.material(s)
        public Material() { }
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = new Material[0];

        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { var m = mats.Length == 0 ? new Material[1] : (Material[])mats.Clone(); m[0] = value; mats = m; }
        }
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = value == null ? new Material[0] : (Material[])value.Clone(); }

        /// As in Unity: the first read makes this renderer its own copy "X (Instance)" of the shared material.
        public Material material
        {
            get { if (mats.Length == 0) return null; Own(0); return mats[0]; }
            set => sharedMaterial = value;
        }
        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
            set => sharedMaterials = value;
        }
        void Own(int i)
        {
            Material m = mats[i];
            if (m == null || m.instanceOf == this) return;
            var copy = (Material[])mats.Clone(); // never change the array in place: a copied renderer may share it
            copy[i] = new Material(m) { name = m.name + " (Instance)", instanceOf = this };
            mats = copy;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        int[] tris = new int[0];
        internal MeshFilter instanceOf;
        public Mesh() { }
        public Mesh(string name) { this.name = name; }

        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])norms.Clone(); set => norms = (Vector3[])value.Clone(); }
        public int[] triangles { get => (int[])tris.Clone(); set => tris = (int[])value.Clone(); }
        public int vertexCount => verts.Length;

        /// Area-weighted vertex normals from the triangles.
        public void RecalculateNormals()
        {
            var n = new Vector3[verts.Length];
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                Vector3 f = Vector3.Cross(verts[b] - verts[a], verts[c] - verts[a]);
                n[a] += f; n[b] += f; n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            norms = n;
        }

        internal Mesh Copy() => new Mesh(name + " Instance") { verts = verts, norms = norms, tris = tris };
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// As in Unity: the first read gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh != null && sharedMesh.instanceOf != this) { sharedMesh = sharedMesh.Copy(); sharedMesh.instanceOf = this; }
                return sharedMesh;
            }
            set => sharedMesh = value;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    /// Scene-view drawing aids; there is no renderer, so they only keep the colour.
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1f;
        public float alpha { get => a; set => a = Mathf.Clamp01(value); } // clamped to 0..1, as Unity
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
