// Stand-in for iTween (the tweening library). A tween's end state is applied at once:
// MoveTo moves to "position" (and looks at "looktarget", "axis" keeping the other angles);
// MoveFrom, PunchScale and ShakeScale end where the object started, so they leave it as it is and
// tell the host the tween they were given ("tween: <object> <kind>").
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 start = t.eulerAngles;
		if (args.Contains("position")) t.position = ToPoint(args["position"]);
		if (!args.Contains("looktarget")) return;
		t.LookAt(ToPoint(args["looktarget"]));
		if (!args.Contains("axis")) return;
		Vector3 e = t.eulerAngles;
		switch ((string)args["axis"])
		{
			case "x": e.y = start.y; e.z = start.z; break;
			case "y": e.x = start.x; e.z = start.z; break;
			case "z": e.x = start.x; e.y = start.y; break;
		}
		t.eulerAngles = e;
	}

	public static void MoveFrom(GameObject target, Hashtable args) { Tell(target, "MoveFrom"); }

	public static void PunchScale(GameObject target, Vector3 amount, float time) { Tell(target, "PunchScale"); }

	public static void ShakeScale(GameObject target, Hashtable args) { Tell(target, "ShakeScale"); }

	static void Tell(GameObject target, string tween)
	{
		EngineHost.Report("tween: " + target.name + " " + tween);
	}

	static Vector3 ToPoint(object value)
	{
		Transform t = value as Transform;
		return t != null ? t.position : (Vector3)value;
	}
}
