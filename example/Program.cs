// The start: does the Unity host's part on the engine stand-in. It loads a scene, then reads typed commands
// (see README.md) from standard input and runs frames.
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Shell
{
	static void Main(string[] args)
	{
		// Any argument other than --platform, which takes the next one, is read as the scene
		// index, so the last such one wins: "--platform 11 4" gives platform 11 and scene 4.
		int scene = 1, platform = 11;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--platform")
				platform = int.Parse(args[++i]);
			else
				scene = int.Parse(args[i]);
		Start(scene, platform);
		string line;
		// Reads until standard input ends; game time moves only by the frames a command asks for.
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start(int scene, int platform)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Reset ends by loading level 0, which runs whatever SceneSetup holds at that moment, and
		// Scenes.Setup builds nothing for 0. The platform is set after Reset because Reset puts it
		// back to Android.
		Host.Reset();
		Host.SceneSetup = Scenes.Setup;
		Host.SetPlatform(platform);
		Host.Load(scene);
	}

	/// <summary>Runs one line of commands split by ';'; '#' starts a comment.</summary>
	public static void Run(string line)
	{
		// Text after the first '#' is dropped before the split, so "frames 2; show MAX # x; y"
		// runs just two commands.
		foreach (string command in line.Split('#')[0].Split(';'))
		{
			// A word is a quoted run or a run of non-spaces with its quotes removed, so a quoted
			// "Main Camera" stays one word.
			string[] w = Regex.Matches(command, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
			if (w.Length > 0)
				Do(w);
		}
	}

	public static GameObject Named(string name)
	{
		// Unlike GameObject.Find, this also finds inactive objects; with no match it gives null.
		return Host.Objects.FirstOrDefault(g => g.name == name);
	}

	static void Do(string[] w)
	{
		switch (w[0])
		{
			case "frames":
				// No count means one frame; zero or a negative count runs none.
				for (int n = w.Length > 1 ? int.Parse(w[1]) : 1; n > 0; n--)
					Host.Frame();
				break;
			case "mouse":
				Vector3 p = Point(w, 1);
				Host.SetPointer(p.x, p.y);
				break;
			case "down":
			case "up":
				// Only the held state is set; Host.Frame turns a change into the down or up edge
				// on the next frame.
				Host.SetButton(w[0] == "down");
				break;
			case "axis":
				Host.SetAxis(float.Parse(w[1]));
				break;
			case "touch":
				Vector3 t = Point(w, 2);
				Host.SetTouch(int.Parse(w[1]), t.x, t.y);
				break;
			case "lift":
				Host.LiftTouch(int.Parse(w[1]));
				break;
			case "send":
				Named(w[1]).SendMessage(w[2], w.Length > 3 ? (object)int.Parse(w[3]) : null);
				break;
			case "move":
				Named(w[1]).transform.position = Vector(w, 2);
				break;
			case "velocity":
				Named(w[1]).rigidbody.velocity = Vector(w, 2);
				break;
			case "show":
				Show(Named(w[1]));
				break;
			case "prefs":
				Console.WriteLine(string.Join(", ", Host.Prefs.Select(p => p.Key + " = " + p.Value)));
				break;
			case "load":
				Host.Load(int.Parse(w[1]));
				break;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
		}
	}

	/// <summary>A screen point: the (x, y) of the object named at w[i], or the pixel w[i] w[i + 1].</summary>
	static Vector3 Point(string[] w, int i)
	{
		// With a word after w[i] the two are pixels, else w[i] names an object: for "touch 0
		// Play", w.Length 3 is not above i + 1 = 3, so Play's position is used.
		return w.Length > i + 1 ? new Vector3(float.Parse(w[i]), float.Parse(w[i + 1]), 0) : Named(w[i]).transform.position;
	}

	static Vector3 Vector(string[] w, int i)
	{
		return new Vector3(float.Parse(w[i]), float.Parse(w[i + 1]), float.Parse(w[i + 2]));
	}

	static void Show(GameObject g)
	{
		Console.WriteLine(g.name + ": active " + g.activeSelf + ", position " + g.transform.position);
		foreach (Component c in Host.Components(g))
		{
			const BindingFlags members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// DeclaredOnly keeps inherited members out, so a script's own public fields show but
			// Behaviour.enabled does not.
			IEnumerable<string> fields = c.GetType().GetFields(members).Select(f => f.Name + " = " + Text(f.GetValue(c)));
			// Indexers are skipped because GetValue with no index arguments cannot read them.
			IEnumerable<string> properties = c.GetType().GetProperties(members).Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + " = " + Text(p.GetValue(c)));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields.Concat(properties)));
		}
	}

	static string Text(object value)
	{
		Array list = value as Array;
		return list != null ? "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]" : value == null ? "null" : value.ToString();
	}
}
