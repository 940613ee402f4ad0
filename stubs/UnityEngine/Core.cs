// Part of the stand-in for the Unity engine: Object (identity, Instantiate, Destroy, Find*),
// MonoBehaviour (Invoke, coroutines), yield instructions, Time, attributes and the reflection used for messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in process: engine objects compare equal to null once
    /// destroyed, Destroy queues objects for the host's frame loop, Find walks the host's scene
    /// list, and Instantiate copies a GameObject tree by reflection while the new behaviours' Awake
    /// calls wait until the copy is done. MonoBehaviour's Invoke and coroutine calls add entries to
    /// EngineHost lists that the frame loop later steps. Msg looks up and calls message methods by
    /// name for both.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>Base of every engine object. A destroyed object compares equal to null.</summary>
    public class Object
    {
        static int nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] readonly int id = ++nextId;
        [NonSerialized] string objName;

        public virtual string name { get { return objName; } set { objName = value; } }
        internal virtual bool Alive { get { return !destroyed; } }
        internal static bool IsNull(Object o) { return (object)o == null || !o.Alive; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && !Alive; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) { return Clone.Make(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Make(original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineHost.destroyQueue.Add(new KeyValuePair<Object, double>(obj, EngineHost.time + Math.Max(0f, t)));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.dontDestroy = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in EngineHost.SceneObjects(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
        /// <summary>The array's element type is <paramref name="type"/>, so it can be cast to T[].</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>(EngineHost.SceneObjects(type));
            Array arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }
    }

    /// <summary>Behaviour with scripts: Invoke and coroutines, all on scaled game time.</summary>
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke()
        {
            foreach (EngineHost.InvokeEntry e in EngineHost.invokes)
                if (ReferenceEquals(e.owner, this)) e.dead = true;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine); }
        Coroutine StartRoutine(IEnumerator routine)
        {
            if (routine == null || !Alive) return null;
            if (!gameObject.activeInHierarchy)
            {
                EngineHost.Report("log: Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = this, routine = routine };
            EngineHost.routines.Add(co);
            EngineHost.Step(co);
            return co;
        }
        public void StopAllCoroutines() { StopWhere(c => true); }
        void StopWhere(Predicate<Coroutine> p)
        {
            foreach (Coroutine c in EngineHost.routines) if (ReferenceEquals(c.owner, this) && p(c)) c.done = true;
        }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine; yield it to wait for it to finish.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Fixed, Routine }
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Wait wait;
        internal long stamp;      // frame (or fixed step) it yielded in
        internal double until;
        internal Coroutine child;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>What Resources.UnloadUnusedAssets returns (the unload has nothing to do here).</summary>
    public class AsyncOperation : YieldInstruction { }

    /// <summary>Game time (scaled by timeScale; timeScale 0 stops it) and real time (the host's frame lengths).</summary>
    public static class Time
    {
        static float scale = 1f;
        public static float time { get { return (float)EngineHost.time; } }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This sums the realDelta values the host passes to EngineHost.Frame, which is 1/60 s each
        /// by default. It therefore moves only when the host runs frames, unlike Unity, whose value
        /// follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)EngineHost.realTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
    }

    /// <summary>Finds message methods (private too) by name, picks an overload for the arguments and calls it.</summary>
    internal static class Msg
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> noArg = new Dictionary<(Type, string), MethodInfo>();
        static readonly object[] none = new object[0];

        internal static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        internal static MethodInfo[] Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition &&
                        !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return cache[(type, name)] = list.ToArray();
        }

        internal static MethodInfo FindNoArg(Type type, string name)
        {
            if (noArg.TryGetValue((type, name), out MethodInfo m)) return m;
            m = Array.Find(Find(type, name), x => x.GetParameters().Length == 0);
            return noArg[(type, name)] = m;
        }

        /// <summary>The overload taking these arguments; else a parameterless one.</summary>
        internal static MethodInfo Pick(MethodInfo[] ms, object[] args, out object[] callArgs)
        {
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                object[] conv = new object[ps.Length];
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++) ok = Fit(args[i], ps[i].ParameterType, out conv[i]);
                if (ok) { callArgs = conv; return m; }
            }
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0) { callArgs = none; return m; }
            callArgs = null;
            return null;
        }

        /// <summary>Whether value can be passed as type t (numbers and enums are converted).</summary>
        internal static bool Fit(object value, Type t, out object result)
        {
            result = value;
            if (value == null) return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
            if (t.IsInstanceOfType(value)) return true;
            try
            {
                if (t.IsEnum && (value is IConvertible)) { result = Enum.ToObject(t, Convert.ToInt64(value, CultureInfo.InvariantCulture)); return true; }
                if ((t.IsPrimitive || t == typeof(string) || t == typeof(decimal)) && value is IConvertible)
                { result = Convert.ChangeType(value, t, CultureInfo.InvariantCulture); return true; }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { }
            return false;
        }

        /// <summary>Calls m; an exception is reported as the engine would log it. IEnumerator results start as coroutines.</summary>
        internal static object Invoke(Object target, MethodInfo m, object[] args)
        {
            object r;
            try { r = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException ?? e); return null; }
            if (r is IEnumerator en && target is MonoBehaviour mb) mb.StartCoroutine(en);
            return r;
        }

        /// <summary>Calls the parameterless message method if the component has one.</summary>
        internal static bool Send(Component c, string name)
        {
            MethodInfo m = FindNoArg(c.GetType(), name);
            if (m == null) return false;
            Invoke(c, m, none);
            return true;
        }

        /// <summary>Calls the named method with these arguments if the component has a fitting one.</summary>
        internal static bool Send(Component c, string name, object[] args)
        {
            MethodInfo m = Pick(Find(c.GetType(), name), args, out object[] callArgs);
            if (m == null) return false;
            Invoke(c, m, callArgs);
            return true;
        }

        internal static void Fail(Exception e)
        {
            MethodBase at = new StackTrace(e, false).GetFrame(0)?.GetMethod();
            string where = at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")";
            EngineHost.Report("exception: " + e.GetType().Name + ": " + e.Message + where);
        }
    }

    /// <summary>Object.Instantiate: copies a hierarchy and its components, remapping references inside it.</summary>
    internal static class Clone
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// This works only from a GameObject or a Component. For any other Object, srcGo is null
        /// and the copy fails, whereas Unity also instantiates other objects such as
        /// ScriptableObjects.
        /// </summary>
        internal static Object Make(Object original, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            EngineHost.deferDepth++;
            GameObject root;
            try
            {
                root = Tree(srcGo, null, map, pairs);
                for (int i = 0; i < pairs.Count; i += 2)
                {
                    CopyFields(pairs[i], pairs[i + 1], map);
                    if (pairs[i] is Behaviour sb) ((Behaviour)pairs[i + 1]).on = sb.on;
                }
                root.name = srcGo.name + "(Clone)";
                Transform rt = root.transform, st = srcGo.transform;
                if (st.parentRef != null) { rt.position = st.position; rt.rotation = st.rotation; }
                if (pos != null) { rt.position = pos.Value; rt.rotation = rot.Value; }
            }
            finally { EngineHost.deferDepth--; }
            if (EngineHost.deferDepth == 0) EngineHost.FlushPending();
            return map[original] as Object;
        }

        static GameObject Tree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject g = new GameObject(src.name);
            g.tag = src.tag;
            g.selfActive = src.selfActive;
            map[src] = g;
            map[src.transform] = g.transform;
            Transform t = g.transform, s = src.transform;
            t.lp = s.lp; t.lr = s.lr; t.ls = s.ls;
            if (parent != null) { t.parentRef = parent; parent.children.Add(t); }
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = g.Attach((Component)New(c.GetType()));
                map[c] = n;
                pairs.Add(c);
                pairs.Add(n);
            }
            foreach (Transform ch in s.children) Tree(ch.gameObject, t, map, pairs);
            return g;
        }

        static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>Copies every instance field below the engine base classes ([NonSerialized] ones excepted).</summary>
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            // Unity copies only serialized fields, meaning public ones or those marked
            // SerializeField, of serializable types. This loop also copies private and readonly
            // fields that Unity would leave at their defaults in the clone.
            for (Type t = src.GetType(); t != null && !Msg.IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(dst, Value(f.GetValue(src), map, 0));
        }

        /// <summary>
        /// Reference values that are not engine objects, arrays or dictionaries with a
        /// parameterless constructor come back unchanged, so a List is shared by the original and
        /// the clone. Unity gives the clone its own copy of a serialized List.
        /// </summary>
        static object Value(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v is Type || v.GetType().IsValueType || v is Delegate) return v;
            if (v is Object o) return map.TryGetValue(o, out object c) ? c : o;
            if (depth > 8) return v;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IDictionary dict && t.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) n[e.Key] = Value(e.Value, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
