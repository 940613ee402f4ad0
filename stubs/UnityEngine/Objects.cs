// Part of the stand-in for the Unity engine: GameObject, Component, Behaviour, Transform
// (a real parent/child hierarchy) and Camera.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named, tagged object in the scene holding components; inactive ones get no updates.</summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool selfActive = true, dontDestroy;
        [NonSerialized] internal readonly bool isAsset;
        readonly Transform trans;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = EngineHost.assetDepth > 0;
            trans = (Transform)Attach(new Transform());
            if (!isAsset) EngineHost.objects.Add(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// The tag setter accepts any string in this stub, whereas Unity throws a UnityException
        /// when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (trans.parentRef == null || trans.parentRef.gameObject.activeInHierarchy); } }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Refresh();
        }

        /// <summary>Brings every behaviour in this subtree in line with its active state (Awake, OnEnable, OnDisable).</summary>
        internal void Refresh()
        {
            foreach (Component c in components.ToArray()) (c as Behaviour)?.Refresh();
            foreach (Transform ch in trans.children.ToArray()) ch.gameObject.Refresh();
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            (c as Behaviour)?.Refresh();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return trans;
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
                throw new ArgumentException("AddComponent: " + componentType + " is not a component type");
            return Attach((Component)Activator.CreateInstance(componentType, true));
        }

        // ---- component lookup ----
        IEnumerable<Component> Down()
        {
            if (!activeInHierarchy) yield break;
            foreach (Component c in components.ToArray()) if (c.Alive) yield return c;
            foreach (Transform ch in trans.children.ToArray())
                foreach (Component c in ch.gameObject.Down()) yield return c;
        }
        IEnumerable<Component> Up()
        {
            for (Transform t = trans; t != null; t = t.parentRef)
                foreach (Component c in t.gameObject.components.ToArray()) if (c.Alive) yield return c;
        }
        IEnumerable<Component> Own() { foreach (Component c in components.ToArray()) if (c.Alive) yield return c; }
        static T First<T>(IEnumerable<Component> cs) { foreach (Component c in cs) if (c is T t) return t; return default(T); }
        static Component First(IEnumerable<Component> cs, Type type) { foreach (Component c in cs) if (type.IsInstanceOfType(c)) return c; return null; }
        static T[] All<T>(IEnumerable<Component> cs) { List<T> l = new List<T>(); foreach (Component c in cs) if (c is T t) l.Add(t); return l.ToArray(); }

        public T GetComponent<T>() { return First<T>(Own()); }
        public T[] GetComponents<T>() { return All<T>(Own()); }
        public T GetComponentInChildren<T>() { return First<T>(Down()); }
        public Component GetComponentInChildren(Type type) { return First(Down(), type); }
        public T[] GetComponentsInChildren<T>() { return All<T>(Down()); }
        public T GetComponentInParent<T>() { return First<T>(Up()); }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>Calls the method on every script of this (active) object that has it, private ones too.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!Deliver(methodName, value == null ? new object[0] : new[] { value }))
                EngineHost.Report("log: SendMessage " + methodName + " has no receiver!");
        }
        internal bool Deliver(string methodName, object[] args)
        {
            bool got = false;
            if (Alive && activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour && c.Alive) got |= Msg.Send(c, methodName, args);
            return got;
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                bool rootOnly = name.StartsWith("/");
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject g in EngineHost.objects.ToArray())
                {
                    if (g.name != parts[0] || (rootOnly && g.trans.parentRef != null)) continue;
                    Transform t = parts.Length > 1 ? g.trans.Find(parts[1]) : g.trans;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject g in EngineHost.objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject FindWithTag(string tag)
        {
            // Any tag string is accepted here and a tag that no object carries simply gives null,
            // unlike Unity, which throws a UnityException when the tag is not defined in the
            // project's tag list.
            foreach (GameObject g in EngineHost.objects) if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        internal void Kill(bool silent)
        {
            if (destroyed) return;
            foreach (Transform ch in trans.children.ToArray()) ch.gameObject.Kill(silent);
            foreach (Component c in components.ToArray()) if (!(c is Transform)) c.Kill(silent);
            destroyed = true;
            trans.destroyed = true;
            trans.parentRef?.children.Remove(trans);
            EngineHost.objects.Remove(this);
        }
    }

    /// <summary>Part of a GameObject.</summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go?.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        internal override bool Alive { get { return !destroyed && go != null && !go.destroyed; } }
        public bool CompareTag(string tag) { return go.tag == tag; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }

        internal virtual void Kill(bool silent)
        {
            if (destroyed) return;
            destroyed = true;
            go?.components.Remove(this);
        }
    }

    /// <summary>A component that can be enabled; scripts get their messages through it.</summary>
    public class Behaviour : Component
    {
        [NonSerialized] internal bool on = true, awoken, started, enabledSent;
        public bool enabled { get { return on; } set { if (on == value) return; on = value; Refresh(); } }
        public bool isActiveAndEnabled { get { return on && Alive && go.activeInHierarchy; } }

        /// <summary>Awake once the object is active (deferred during builds), then OnEnable/OnDisable as its state changes.</summary>
        internal void Refresh()
        {
            if (destroyed || go == null || go.isAsset) return;
            bool act = go.activeInHierarchy;
            if (act && !awoken)
            {
                if (EngineHost.deferDepth > 0) { EngineHost.pending.Add(this); return; }
                awoken = true;
                if (this is MonoBehaviour) Msg.Send(this, "Awake");
                if (!Alive) return;
                act = go.activeInHierarchy;
            }
            bool want = act && on && awoken;
            if (want != enabledSent)
            {
                enabledSent = want;
                if (this is MonoBehaviour) Msg.Send(this, want ? "OnEnable" : "OnDisable");
                EngineEnable(want);
            }
            if (!act && this is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        /// <summary>Engine behaviours react to being enabled or disabled here.</summary>
        internal virtual void EngineEnable(bool enabledNow) { }

        internal override void Kill(bool silent)
        {
            if (destroyed) return;
            if (!silent)
            {
                if (enabledSent)
                {
                    enabledSent = false;
                    if (this is MonoBehaviour) Msg.Send(this, "OnDisable");
                    EngineEnable(false);
                }
                if (awoken && this is MonoBehaviour) Msg.Send(this, "OnDestroy");
            }
            EngineHost.Forget(this);
            base.Kill(silent);
        }
    }

    /// <summary>Position, rotation and scale, relative to the parent.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 position
        {
            get { return parentRef == null ? lp : parentRef.TransformPoint(lp); }
            set { lp = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentRef == null ? lr : parentRef.rotation * lr; }
            set { lr = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get { Vector3 s = ls; for (Transform p = parentRef; p != null; p = p.parentRef) s = Vector3.Scale(s, p.ls); return s; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentRef) if (ReferenceEquals(t, p)) return true; return false; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>The child with this name, or the descendant along an "a/b" path (inactive ones too).</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (IsNull(p)) p = null;
            if (ReferenceEquals(p, parentRef) || (p != null && p.IsChildOf(this))) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            parentRef?.children.Remove(this);
            parentRef = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                if (p != null) { Vector3 s = p.lossyScale; ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z)); }
                else ls = ws;
            }
            if (was != go.activeInHierarchy) go.Refresh();
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.parentRef) p = t.lp + t.lr * Vector3.Scale(t.ls, p);
            return p;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentRef != null) p = parentRef.InverseTransformPoint(p);
            p = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 translation)
        {
            position += TransformDirection(translation);
        }

        public void Rotate(Vector3 eulers)
        {
            Quaternion q = Quaternion.Euler(eulers);
            lr = lr * q;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
        }
    }

    /// <summary>A view into the scene; Camera.main is the active, enabled one tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject g in EngineHost.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
    }
}
