/*
 * Runs a line-based command console over the game. Program opens the input, then Host.Setup
 * registers the scenes and prefabs, Host.Start loads "MenuScene", and each line goes to
 * Host.Execute. Execute trims the line, skips blanks and # comments, splits it into words (quotes
 * allowed), and Run maps the first word to EngineHost calls. Guard turns an exception thrown while
 * starting or running a line into one "error: LINE: ..." report, so the loop keeps going. The show
 * command prints GameManager state, the public static fields of UserPrefs and Variables, or one
 * object's components, with numbers in invariant culture rounded to three decimals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The console host: input lines from the file named as the argument, else standard input.</summary>
public static class Program
{
    static int Main(string[] args)
    {
        TextReader input;
        try
        {
            // A missing or unreadable file throws here, before any engine setup, so the program
            // exits with 1 and nothing runs.
            input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("error: " + e.Message);
            return 1;
        }
        // Setup must come before Start, because Start loads "MenuScene" and Setup is what
        // registers that scene.
        Host.Setup();
        Host.Start();
        string line;
        // ReadLine returns null at end of input, which ends the loop. The exit code is 0 even if
        // some lines reported errors, since Guard absorbs them.
        while ((line = input.ReadLine()) != null)
        {
            // Echoed so the output reads as a transcript (not a reported line: tests drive Execute directly).
            if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) EngineHost.Output?.WriteLine("> " + line.Trim());
            // The raw line is passed on, because Execute does its own trimming and comment check.
            Host.Execute(line);
        }
        return 0;
    }
}

/// <summary>
/// Builds the scenes and prefabs, starts the game and carries out input lines; the tests drive it the
/// same way. A line it cannot carry out is reported as "error: ..." and skipped.
/// </summary>
public static class Host
{
    /// <summary>
    /// Includes private instance methods because HasMethod pairs these flags with DeclaredOnly at
    /// each level of the type chain.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>A fresh engine with scenes "MenuScene" (1) and "Jungle" (2) and every prefab registered.</summary>
    public static void Setup()
    {
        EngineHost.Reset();
        MenuScene.Register();
        JungleScene.Register();
    }

    /// <summary>Loads the scene the game starts in.</summary>
    public static void Start()
    {
        Guard("start", () => EngineHost.LoadScene("MenuScene"));
    }

    /// <summary>Carries out one input line (blank lines and # comments are skipped).</summary>
    public static void Execute(string line)
    {
        // A null line is treated as blank. The trimmed text is also what Guard quotes in its error
        // report.
        line = line == null ? "" : line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        Guard(line, () => Run(Split(line)));
    }

    /// <summary>
    /// Exceptions wrapped by reflection are unwrapped down to the innermost cause, so the report
    /// names the real error.
    /// </summary>
    static void Guard(string line, Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // A HostError is an input mistake and keeps its message bare, for example "error:
            // frames x: not a frame count: x". Any other exception is prefixed with its type name,
            // such as "NullReferenceException: ...".
            string what = e is HostError ? e.Message : e.GetType().Name + ": " + e.Message;
            EngineHost.Report("error: " + line + ": " + what);
        }
    }

    class HostError : Exception { public HostError(string message) : base(message) { } }

    /// <summary>Words split on spaces; "double quotes" keep a name with spaces ("Main Camera") as one word.</summary>
    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line)
        {
            // A quote only toggles quoted mode and is never part of the word. Setting any lets ""
            // produce an empty word, and an unclosed quote joins the rest of the line into one
            // word. For example, click "Main Camera" Reset gives [click, Main Camera, Reset].
            if (c == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                // Consecutive spaces add no empty words, because any is still false after the
                // previous word was added.
                if (any) words.Add(word.ToString());
                word.Clear();
                any = false;
            }
            else { word.Append(c); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    /// <summary>
    /// w is never empty here: Execute only passes non-blank trimmed lines, and such a line always
    /// yields at least one word.
    /// </summary>
    static void Run(List<string> w)
    {
        // Only the command word is matched case-insensitively. Object names and method names keep
        // their case.
        string command = w[0].ToLowerInvariant();
        switch (command)
        {
            case "scene":
                Args(w, 2, "scene NAME|INDEX");
                EngineHost.LoadScene(w[1]);
                break;
            case "frames":
                Args(w, 2, "frames N");
                int n;
                // Rejects non-integers and negatives. "frames 0" is accepted and passed through as
                // is.
                if (!int.TryParse(w[1], NumberStyles.Integer, Inv, out n) || n < 0) throw new HostError("not a frame count: " + w[1]);
                EngineHost.Frames(n);
                break;
            case "click":
                if (w.Count != 3 && w.Count != 4) throw new HostError("usage: click OBJ METHOD [ARG]");
                // The optional fourth word is converted to an int, a float or an object by Arg.
                Click(Find(w[1]), w[2], w.Count == 4 ? Arg(w[3]) : null);
                break;
            case "stick":
                Args(w, 3, "stick X Y");
                GameObject stick = EngineHost.Resolve("#Joystick");
                EasyMobileJoystick joystick = stick == null ? null : stick.GetComponent<EasyMobileJoystick>();
                if (joystick == null) throw new HostError("no active joystick (object tagged Joystick)");
                // The stick position is written straight onto the joystick component; nothing is
                // clamped here.
                joystick.position = new Vector2(Number(w[1]), Number(w[2]));
                break;
            case "enter":
            case "stay":
            case "exit":
                Args(w, 3, command + " OBJ OTHER");
                // The command word itself ("enter", "stay" or "exit") tells Trigger which kind of
                // contact to fire.
                EngineHost.Trigger(Find(w[1]), Find(w[2]), command);
                break;
            case "touch":
                Args(w, 3, "touch OBJ OTHER");
                EngineHost.ControllerHit(Find(w[1]), Find(w[2]));
                break;
            case "collide":
                Args(w, 3, "collide OBJ OTHER");
                EngineHost.Collide(Find(w[1]), Find(w[2]));
                break;
            case "state":
                Args(w, 3, "state OBJ BEHAVIOUR");
                GameObject obj = Find(w[1]);
                // The name is looked up in the game's assembly, so it must be the full type name,
                // including any namespace.
                Type type = typeof(GameManager).Assembly.GetType(w[2]);
                if (type == null || !typeof(StateMachineBehaviour).IsAssignableFrom(type) || type.IsAbstract)
                    throw new HostError("no StateMachineBehaviour " + w[2]);
                // Abstract types and non-behaviour types are rejected before this point. Activator
                // still needs a public parameterless constructor.
                EngineHost.EnterState(obj, (StateMachineBehaviour)Activator.CreateInstance(type));
                break;
            case "show":
                if (w.Count > 2) throw new HostError("usage: show [OBJ]");
                if (w.Count == 1) ShowGame();
                else ShowObject(Find(w[1]));
                break;
            default:
                throw new HostError("unknown command " + w[0]);
        }
    }

    static void Args(List<string> w, int count, string usage)
    {
        if (w.Count != count) throw new HostError("usage: " + usage);
    }

    static GameObject Find(string reference)
    {
        GameObject obj = EngineHost.Resolve(reference);
        if (obj == null) throw new HostError("no object " + reference);
        return obj;
    }

    static float Number(string text)
    {
        float value;
        if (!float.TryParse(text, NumberStyles.Float, Inv, out value)) throw new HostError("not a number: " + text);
        return value;
    }

    /// <summary>An int if it parses as one, else a float, else the object it names.</summary>
    static object Arg(string text)
    {
        int i;
        float f;
        // Parsing order decides the type: "3" becomes int 3, "2.5" becomes float 2.5, and any
        // other text is resolved as an object. So an object named "7" can never be passed as an
        // argument.
        if (int.TryParse(text, NumberStyles.Integer, Inv, out i)) return i;
        if (float.TryParse(text, NumberStyles.Float, Inv, out f)) return f;
        return Find(text);
    }

    /// <summary>SendMessage(method[, arg]) to obj, once some component of it has that method.</summary>
    static void Click(GameObject obj, string method, object arg)
    {
        // Null components are skipped. The method is checked first so that a misspelled name is
        // reported as a HostError.
        bool found = obj.GetComponents<Component>().Any(c => c != null && HasMethod(c.GetType(), method));
        if (!found) throw new HostError("no method " + method + " on " + obj.name);
        if (arg == null) obj.SendMessage(method);
        else obj.SendMessage(method, arg);
    }

    /// <summary>A method of that name on the type or a base type (private ones too, as SendMessage finds them).</summary>
    static bool HasMethod(Type type, string method)
    {
        // Walks up the base types, because DeclaredOnly on its own sees only the methods each type
        // declares itself.
        for (; type != null; type = type.BaseType)
            if (type.GetMethods(Members | BindingFlags.DeclaredOnly).Any(m => m.Name == method)) return true;
        return false;
    }

    // ---- show ----

    static void ShowGame()
    {
        // The GameManager singleton's Instance supplies the state and sound values shown below.
        GameManager game = SingeltonBase<GameManager>.Instance;
        EngineHost.Report("show: scene " + EngineHost.CurrentScene + ", state " + game.GetCurrentGameState()
            + " (previous " + game.GetPreviousGameState() + "), sound " + game.GetSoundState()
            + ", timeScale " + Num(Time.timeScale) + ", mode " + Constants.currentModeType + ", level type " + Constants.currentLevelType);
        EngineHost.Report("show: UserPrefs " + Statics(typeof(UserPrefs)));
        EngineHost.Report("show: Variables " + Statics(typeof(Variables)));
    }

    /// <summary>Every public static field as name=value, arrays joined.</summary>
    static string Statics(Type type)
    {
        // IsLiteral drops const fields. Readonly statics are still listed.
        return string.Join(" ", type.GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => !f.IsLiteral).Select(f => f.Name + "=" + Value(f.GetValue(null))));
    }

    static string Value(object value)
    {
        if (value == null) return "null";
        // Strings are checked before IEnumerable, or they would print as a list of characters.
        if (value is string) return (string)value;
        if (value is bool) return (bool)value ? "true" : "false";
        if (value is float) return Num((float)value);
        if (value is Vector3) return Vec((Vector3)value);
        // Dictionaries are checked before IEnumerable. Their keys are sorted ordinally so the
        // output is the same from run to run.
        if (value is IDictionary)
        {
            IDictionary map = (IDictionary)value;
            return "{" + string.Join(",", map.Keys.Cast<object>().Select(k => k.ToString()).OrderBy(k => k, StringComparer.Ordinal)
                .Select(k => k + ":" + Value(map[k]))) + "}";
        }
        if (value is IEnumerable) return "[" + string.Join(",", ((IEnumerable)value).Cast<object>().Select(Value)) + "]";
        // A destroyed Unity object tests false and prints "null" rather than its name.
        if (value is UnityEngine.Object) return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "null";
        return Convert.ToString(value, Inv);
    }

    static string Num(float f)
    {
        // Rounds to three decimals, for example 0.33333 gives "0.333" and 1.0 gives "1".
        return Math.Round(f, 3).ToString(Inv);
    }

    static string Vec(Vector3 v)
    {
        return "(" + Num(v.x) + ", " + Num(v.y) + ", " + Num(v.z) + ")";
    }

    static void ShowObject(GameObject obj)
    {
        Transform t = obj.transform;
        List<string> children = new List<string>();
        for (int i = 0; i < t.childCount; i++) children.Add(t.GetChild(i).name);
        // "(inactive parent)" appears when the object itself is active but an ancestor is not.
        string head = "show " + obj.name + ": active " + Value(obj.activeSelf)
            + (obj.activeSelf != obj.activeInHierarchy ? " (inactive parent)" : "")
            + ", tag " + obj.tag + ", position " + Vec(t.position) + ", rotation " + Vec(t.eulerAngles)
            + ", parent " + (t.parent == null ? "-" : t.parent.name) + ", children [" + string.Join(",", children) + "]";
        EngineHost.Report(head);
        EngineHost.Report("  components: " + string.Join(", ", obj.GetComponents<Component>().Where(c => c != null).Select(c => c.GetType().Name)));
        foreach (Component c in obj.GetComponents<Component>())
        {
            string line = Describe(c);
            if (line != null) EngineHost.Report("  " + line);
        }
    }

    /// <summary>
    /// The first matching type decides the line. For unlisted component types it returns null, and
    /// ShowObject prints nothing for them.
    /// </summary>
    static string Describe(Component c)
    {
        if (c is Animator) return "animator: " + AnimatorBools((Animator)c);
        if (c is RAIN.Core.AIRig) return "AI memory: " + Value(((RAIN.Core.AIRig)c).AI.WorkingMemory.Items);
        // Newlines are escaped so that each component stays on one report line.
        if (c is Text) return "text: \"" + ((Text)c).text.Replace("\n", "\\n") + "\"";
        if (c is Image)
        {
            Image image = (Image)c;
            return "image: enabled " + Value(image.enabled) + ", fill " + Num(image.fillAmount) + ", sprite " + Value(image.sprite);
        }
        if (c is CanvasGroup)
        {
            CanvasGroup group = (CanvasGroup)c;
            return "canvas group: alpha " + Num(group.alpha) + ", interactable " + Value(group.interactable) + ", blocksRaycasts " + Value(group.blocksRaycasts);
        }
        if (c is Renderer) return "renderer: enabled " + Value(((Renderer)c).enabled) + ", materials " + Value(((Renderer)c).sharedMaterials);
        if (c is AudioSource)
        {
            AudioSource audio = (AudioSource)c;
            return "audio: clip " + Value(audio.clip) + ", playing " + Value(audio.isPlaying) + ", mute " + Value(audio.mute) + ", volume " + Num(audio.volume);
        }
        return null;
    }

    static string AnimatorBools(Animator animator)
    {
        // Every bool parameter set so far, by name.
        return "enabled " + Value(animator.enabled) + string.Concat(animator.Parameters.Where(p => p.Value is bool)
            .OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => ", " + p.Key + "=" + Value(p.Value)));
    }
}
