// Part of the stand-in for the Unity engine: plain-state components and assets (Rigidbody, colliders, renderers,
// Material, Texture2D, Sprite, Mesh, MeshFilter, Light, ParticleSystem, GUITexture, Gizmos, Canvas, CanvasGroup).
// There is no physics step and no renderer: these keep the values the scripts set and read.
using System;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;

        /// No simulation runs, so a force changes velocity at once, as one physics step (Time.fixedDeltaTime) of it would:
        /// f*dt/mass. Kinematic bodies ignore forces.
        public void AddForce(Vector3 force)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            velocity += force * (dt / mass);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider { }

    public class Texture : Object
    {
        public int width, height;
        public Texture(string name) { this.name = name; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name, int width, int height) : base(name) { this.width = width; this.height = height; }
        public bool Resize(int w, int h) { width = w; height = h; return true; }
        public void Apply() { } // nothing to upload
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Sprite() { }
        public Sprite(string name) { this.name = name; }

        /// Cuts a sprite from a texture; null (as Unity, which logs an error) when the rect leaves the texture.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            if (texture == null || rect.x < 0 || rect.y < 0 || rect.xMax > texture.width || rect.yMax > texture.height)
                return null;
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        internal Renderer instanceOf; // the renderer this material was instanced for by Renderer.material(s)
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

    public class SkinnedMeshRenderer : Renderer { }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        int[] tris = new int[0];
        internal MeshFilter instanceOf;
        public Mesh(string name) { this.name = name; }

        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
        public int[] triangles { get => (int[])tris.Clone(); set => tris = (int[])value.Clone(); }

        /// Normals are not kept (nothing reads them), so there is nothing to recalculate.
        public void RecalculateNormals() { }

        internal Mesh Copy() => new Mesh(name + " Instance") { verts = verts, tris = tris };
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
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class GUITexture : Behaviour { }

    /// Scene-view drawing aids; there is no renderer, so they only keep the colour.
    public static class Gizmos
    {
        public static Color color = Color.white;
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
