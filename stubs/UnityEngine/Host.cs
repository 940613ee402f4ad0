// Part of the stand-in for the Unity engine: EngineHost (scene and prefab registry, frame loop,
// input events, reported lines) and Application, Resources, PlayerPrefs, Debug and Random.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>What the host (example program, tests) drives the engine with.</summary>
    public static class EngineHost
    {
        /// <summary>
        /// Drives the imitation engine from a host program, with scenes and prefabs registered as
        /// build callbacks. Frame advances game time and calls Start, FixedUpdate, Update, due
        /// Invokes, coroutines, LateUpdate and queued destroys in turn, then runs any scene load
        /// queued by Application.LoadLevel at the end of that frame. Behaviours created while a
        /// scene, prefab or clone is built wait in pending until FlushPending runs them. Every
        /// reported line goes to Lines and Output, and the input helpers deliver trigger, collision
        /// and controller-hit messages when the host asks. The small Unity statics below keep their
        /// state in fields here or in a prefs file.
        /// </summary>
        internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; public bool dead; }
        sealed class SceneInfo { public string name; public int index; public Action build; }

        internal static readonly List<GameObject> objects = new List<GameObject>();   // scene objects, creation order
        internal static readonly List<Behaviour> pending = new List<Behaviour>();     // Awake deferred while building
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static int deferDepth, assetDepth;
        internal static double time, realTime, fixedTime;
        internal static long frame, fixedSteps;
        static readonly List<SceneInfo> scenes = new List<SceneInfo>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
        static SceneInfo pendingLoad;
        const double Eps = 1e-5;

        public static List<string> Lines { get; } = new List<string>();
        public static TextWriter Output = Console.Out;
        public static string PlayerPrefsPath = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SNAKE_PREFS"))
            ? "game.prefs" : Environment.GetEnvironmentVariable("SNAKE_PREFS");
        public static string CurrentScene { get; private set; }

        public static void Report(string line)
        {
            Lines.Add(line);
            Output?.WriteLine(line);
        }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) g.Kill(true);
            foreach (GameObject g in prefabCache.Values) g.Kill(true);
            objects.Clear(); pending.Clear(); invokes.Clear(); routines.Clear(); destroyQueue.Clear();
            scenes.Clear(); prefabs.Clear(); prefabCache.Clear();
            pendingLoad = null; CurrentScene = null;
            deferDepth = assetDepth = 0;
            time = realTime = fixedTime = 0; frame = fixedSteps = 0;
            Time.timeScale = 1f; Time.deltaTime = 0f; Time.fixedDeltaTime = 0.02f;
            Lines.Clear();
            PlayerPrefs.Reload();
            Random.InitState(1);
        }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add(new SceneInfo { name = name, index = buildIndex, build = build });
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
            prefabCache.Remove(path);
        }

        /// <summary>Loads a scene at once (by name or build index).</summary>
        public static void LoadScene(string nameOrIndex)
        {
            SceneInfo s = Lookup(nameOrIndex);
            if (s != null) LoadNow(s);
        }

        static SceneInfo Lookup(string nameOrIndex)
        {
            SceneInfo s = scenes.Find(x => x.name == nameOrIndex);
            if (s == null && int.TryParse(nameOrIndex, out int i)) s = scenes.Find(x => x.index == i);
            if (s == null) Report("log: Scene '" + nameOrIndex + "' couldn't be loaded because it has not been added to the build settings");
            return s;
        }

        internal static void QueueLoad(string nameOrIndex)
        {
            SceneInfo s = Lookup(nameOrIndex);
            if (s != null) pendingLoad = s;
        }

        static void LoadNow(SceneInfo s)
        {
            pendingLoad = null;
            Report("scene: " + s.name);
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentRef == null && !g.dontDestroy) g.Kill(false);
            destroyQueue.RemoveAll(e => Object.IsNull(e.Key));
            CurrentScene = s.name;
            deferDepth++;
            try { s.build?.Invoke(); }
            finally { deferDepth--; }
            if (deferDepth == 0) FlushPending();
            foreach (MonoBehaviour b in Scripts())
                if (b.enabledSent && b.Alive) Msg.Send(b, "OnLevelWasLoaded", new object[] { s.index });
        }

        /// <summary>Runs the deferred Awake (then OnEnable) of behaviours created during a build, in creation order.</summary>
        internal static void FlushPending()
        {
            while (pending.Count > 0)
            {
                Behaviour[] list = pending.ToArray();
                pending.Clear();
                foreach (Behaviour b in list) b.Refresh();
            }
        }

        /// <summary>A prefab asset: built once, lazily, outside the scene.</summary>
        internal static GameObject LoadPrefab(string path)
        {
            if (path == null) return null;
            if (prefabCache.TryGetValue(path, out GameObject g)) return g;
            if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
            assetDepth++;
            try { g = build(); }
            finally { assetDepth--; }
            prefabCache[path] = g;
            return g;
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b) yield return b;
        }

        internal static IEnumerable<Object> SceneObjects(Type type)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) { yield return g; continue; }
                foreach (Component c in g.components.ToArray())
                    if (c.Alive && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- frame loop ----
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>One frame: Start, FixedUpdate steps, Update, Invokes, coroutines, LateUpdate, destroys, queued load.</summary>
        public static void Frame(float realDelta = 1f / 60f)
        {
            frame++;
            realTime += realDelta;
            float dt = realDelta * Time.timeScale;
            Time.deltaTime = dt;
            time += dt;

            foreach (MonoBehaviour b in Scripts())
                if (!b.started && b.enabledSent && b.Alive) { b.started = true; Msg.Send(b, "Start"); }

            float fdt = Time.fixedDeltaTime;
            for (int n = 0; fdt > 0f && fixedTime + fdt <= time + Eps; n++)
            {
                // After 50 fixed steps in one frame, the remaining steps are dropped and fixed
                // time is lined up with game time. Unity limits this catch-up through
                // Time.maximumDeltaTime instead.
                if (n == 50) { fixedTime = time; break; }
                fixedTime += fdt;
                fixedSteps++;
                Time.deltaTime = fdt;
                Run("FixedUpdate");
                Resume(Coroutine.Wait.Fixed);
            }
            Time.deltaTime = dt;

            Run("Update");
            RunInvokes();
            Resume(Coroutine.Wait.Frame);
            Run("LateUpdate");
            RunDestroys();
            if (pendingLoad != null) LoadNow(pendingLoad);
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour b in Scripts())
                if (b.started && b.enabledSent && b.Alive) Msg.Send(b, message);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            if (!owner.Alive) return;
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = time + Math.Max(0f, delay), rate = rate });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.Where(x => !x.dead && x.due <= time + Eps).OrderBy(x => x.due).ToList())
            {
                if (e.dead) continue;
                if (!e.owner.Alive) { e.dead = true; continue; }
                if (e.rate > 0f) e.due += e.rate; else e.dead = true;
                MethodInfo m = Msg.FindNoArg(e.owner.GetType(), e.method);
                if (m == null) Report("log: Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Msg.Invoke(e.owner, m, new object[0]);
            }
            invokes.RemoveAll(x => x.dead);
        }

        /// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
        internal static void Step(Coroutine co)
        {
            object y;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
                y = co.routine.Current;
            }
            catch (Exception e) { co.done = true; Msg.Fail(e); return; }
            co.child = null; co.stamp = frame;
            switch (y)
            {
                case WaitForSeconds w: co.wait = Coroutine.Wait.Seconds; co.until = time + w.seconds; break;
                case WaitForFixedUpdate _: co.wait = Coroutine.Wait.Fixed; co.stamp = fixedSteps; break;
                case Coroutine c: co.wait = Coroutine.Wait.Routine; co.child = c; break;
                case IEnumerator e: co.wait = Coroutine.Wait.Routine; co.child = co.owner.StartCoroutine(e); break;
                default: co.wait = Coroutine.Wait.Frame; break;
            }
        }

        static void Resume(Coroutine.Wait phase)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, phase)) Step(co);
            }
            routines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine co, Coroutine.Wait phase)
        {
            if (co.wait == Coroutine.Wait.Fixed) return phase == Coroutine.Wait.Fixed && co.stamp < fixedSteps;
            if (phase != Coroutine.Wait.Frame || co.stamp >= frame) return false;
            switch (co.wait)
            {
                case Coroutine.Wait.Seconds: return time + Eps >= co.until;
                case Coroutine.Wait.Routine: return co.child == null || co.child.done;
                default: return true;
            }
        }

        /// <summary>Drops the pending invokes and coroutines of a destroyed behaviour.</summary>
        internal static void Forget(Behaviour b)
        {
            foreach (InvokeEntry e in invokes) if (ReferenceEquals(e.owner, b)) e.dead = true;
            foreach (Coroutine c in routines) if (ReferenceEquals(c.owner, b)) c.done = true;
        }

        static void RunDestroys()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(e => e.Value <= time + Eps);
                if (due.Count == 0) break;
                destroyQueue.RemoveAll(e => e.Value <= time + Eps);
                foreach (KeyValuePair<Object, double> e in due) DestroyNow(e.Key, false);
            }
        }

        internal static void DestroyNow(Object o, bool silent)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g) g.Kill(silent);
            else if (o is Transform t) Report("log: Can't destroy Transform component of '" + t.name + "'.");
            else if (o is Component c) c.Kill(silent);
            else o.destroyed = true;
        }

        // ---- input events ----
        public static GameObject Resolve(string reference)
        {
            if (string.IsNullOrEmpty(reference)) return null;
            if (reference[0] == '#') return GameObject.FindWithTag(reference.Substring(1));
            return GameObject.Find(reference) ?? objects.Find(g => g.name == reference);
        }

        /// <summary>other's own collider.</summary>
        static Collider ColliderOf(GameObject other)
        {
            return other.GetComponent<Collider>();
        }

        public static void Trigger(GameObject obj, GameObject other, string kind)
        {
            string m = kind == "enter" ? "OnTriggerEnter" : kind == "stay" ? "OnTriggerStay" : kind == "exit" ? "OnTriggerExit"
                : throw new ArgumentException("trigger kind must be enter, stay or exit: " + kind);
            obj.Deliver(m, new object[] { ColliderOf(other) });
        }

        public static void ControllerHit(GameObject obj, GameObject other)
        {
            ControllerColliderHit hit = new ControllerColliderHit
            {
                collider = ColliderOf(other),
            };
            obj.Deliver("OnControllerColliderHit", new object[] { hit });
        }

        public static void Collide(GameObject obj, GameObject other)
        {
            obj.Deliver("OnCollisionEnter", new object[] { new Collision(ColliderOf(other)) });
        }

        public static void EnterState(GameObject obj, StateMachineBehaviour b)
        {
            Animator a = obj.GetComponent<Animator>();
            try { b.OnStateEnter(a, new AnimatorStateInfo(), 0); }
            catch (Exception e) { Msg.Fail(e); }
        }
    }

    /// <summary>Scene loading through the host's registry; OpenURL tells the host.</summary>
    public static class Application
    {
        public static void LoadLevel(string name) { EngineHost.QueueLoad(name); }
        /// <summary>
        /// The index goes through the same lookup as a name, so a scene registered under a name
        /// such as "2" is loaded ahead of the scene with build index 2. Unity's LoadLevel(int) uses
        /// the index only.
        /// </summary>
        public static void LoadLevel(int index) { EngineHost.QueueLoad(index.ToString(CultureInfo.InvariantCulture)); }
        /// <summary>
        /// This only reports the address as a "url: " line, while Unity hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.Report("url: " + url); }
    }

    /// <summary>The host's registered prefabs.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return EngineHost.LoadPrefab(path); }
        /// <summary>
        /// Unlike Unity's, the returned operation carries no progress or isDone. A coroutine that
        /// yields it resumes on the next frame, as for any other unrecognised yield value.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    /// <summary>Saved key/values, kept in the file EngineHost.PlayerPrefsPath (written on every change).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;   // value prefixed by its type: i or s
        static string loadedFrom;

        static Dictionary<string, string> Data
        {
            get { if (data == null || loadedFrom != EngineHost.PlayerPrefsPath) Reload(); return data; }
        }

        internal static void Reload()
        {
            data = new Dictionary<string, string>();
            loadedFrom = EngineHost.PlayerPrefsPath;
            if (string.IsNullOrEmpty(loadedFrom) || !File.Exists(loadedFrom)) return;
            foreach (string line in File.ReadAllLines(loadedFrom))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) data[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
        }

        public static void Save()
        {
            if (string.IsNullOrEmpty(EngineHost.PlayerPrefsPath)) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Data) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            try
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.PlayerPrefsPath));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllText(EngineHost.PlayerPrefsPath, sb.ToString());
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                EngineHost.Report("log: PlayerPrefs could not be saved: " + e.Message);
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, char type, string value) { Data[key] = type + value; Save(); }
        static string Get(string key, char type)
        {
            return Data.TryGetValue(key, out string v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v != null && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
    }

    /// <summary>Log lines go to the host as "log: ...".</summary>
    public static class Debug
    {
        static string Text(object m) { return m == null ? "Null" : Convert.ToString(m, CultureInfo.InvariantCulture); }
        public static void Log(object message) { EngineHost.Report("log: " + Text(message)); }
    }

    /// <summary>Seeded random numbers (EngineHost.Reset reseeds, so runs repeat).</summary>
    public static class Random
    {
        static System.Random rng = new System.Random(1);
        /// <summary>
        /// This wraps System.Random, so a given seed yields a different sequence from Unity's own
        /// generator. The fixed start seed of 1 also differs from Unity, whose initial seed varies
        /// from run to run.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>0..1, both ends included.</summary>
        public static float value { get { return Math.Min(1f, (float)(rng.Next() / (double)(int.MaxValue - 1))); } }
        /// <summary>min..max-1 (max excluded).</summary>
        public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
        /// <summary>min..max, both included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
