/*
 * Runs one scene from the command line. Main accepts exactly one of the three scene names, builds
 * that scene, then passes each standard-input line to Run until input ends or Run returns false.
 * Build resets Engine and installs Load as the level loader. Load rebuilds the same scene for
 * level 0 or for its own name; any other level prints a closing line and sets ended, which Run and
 * the wait loop both check. Look and Describe print the active hierarchy as indented text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part for one scene: builds it as level 0, runs frames of 1/30 s and hands on
/// the commands read one a line (see README.md).
/// </summary>
public static class Host
{
	/// <summary>
	/// 30 frames a second; wait turns seconds into frames with it.
	/// </summary>
	const float Step = 1f / 30;
	static readonly string[] scenes = { "Game", "LHD1", "LHD2" };
	static string scene;
	static bool ended;

	static int Main(string[] args)
	{
		if (args.Length != 1 || Array.IndexOf(scenes, args[0]) < 0)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- Game|LHD1|LHD2");
			return 1;
		}
		Build(args[0]);
		string line;
		// The body is empty because the condition does the work: it stops at end of input or when
		// Run returns false.
		while ((line = Console.ReadLine()) != null && Run(line))
		{
		}
		return 0;
	}

	public static void Build(string name)
	{
		Engine.Reset();
		Engine.LevelLoader = Load;
		scene = name;
		ended = false;
		BuildScene();
	}

	static void BuildScene()
	{
		switch (scene)
		{
		case "Game": GameScene.Build(); break;
		case "LHD1": LhdScenes.LHD1(); break;
		case "LHD2": LhdScenes.LHD2(); break;
		default: throw new ArgumentException("no scene " + scene);
		}
	}

	static void Load(object level)
	{
		// Equals(0) is true only for a boxed int 0, so a string "0" is not treated as level 0.
		if (level.Equals(0) || level.Equals(scene))
		{
			Engine.UnloadScene();
			BuildScene();
		}
		else
		{
			Console.WriteLine("Level " + level + " is not part of this program: the end.");
			ended = true;
		}
	}

	/// <summary>Runs one command; false once the program should end.</summary>
	public static bool Run(string line)
	{
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps
		// between runs of spaces.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Once ended, every line is ignored and returns false; a blank line simply returns true.
		if (ended || w.Length == 0)
			return !ended;
		switch (w[0])
		{
		case "wait":
			// For example, wait 0.5 gives RoundToInt(15) = 15 frames, and wait 0.01 gives 0
			// frames. The loop stops early if a frame ends the program through Load.
			for (int i = Mathf.RoundToInt(F(w[1]) * 30); i > 0 && !ended; i--)
				Engine.Frame(Step);
			break;
		case "seed": UnityEngine.Random.seed = int.Parse(w[1]); break;
		case "axis": Input.SetAxis(w[1], F(w[2])); break;
		case "press": Input.Press(w[1]); Engine.Frame(Step); break;
		case "mouse":
			// A fourth word sets the button state: "down" means pressed, any other word means
			// released, and no word passes null.
			Input.SetMouse(F(w[1]), F(w[2]), w.Length > 3 ? w[3] == "down" : (bool?)null);
			Engine.Frame(Step);
			break;
		case "click":
			// Every active object with that name is tapped, not only the first.
			foreach (GameObject go in Named(w[1]))
				UICamera.Tap(go);
			break;
		case "send":
			foreach (GameObject go in Named(w[1]))
			{
				if (w.Length > 3)
					go.SendMessage(w[2], Arg(w[3]));
				else
					go.SendMessage(w[2]);
			}
			break;
		case "look": Console.Write(Look(w.Length > 1 ? w[1] : null)); break;
		case "quit": ended = true; break;
		default: Console.WriteLine("unknown command: " + line); break;
		}
		return !ended;
	}

	/// <summary>
	/// The screen as text: the active objects (or those named name, with what is below them),
	/// indented by depth, with local position and label text or sprite fill.
	/// </summary>
	public static string Look(string name)
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in Engine.Objects.ToList())
		{
			// With no name, only roots that are active themselves are printed; with a name, any
			// object of that name that is active in the hierarchy is printed, at any depth.
			if (name == null ? go.transform.parent == null && go.activeSelf : go.name == name && go.activeInHierarchy)
				Describe(sb, go.transform, 0);
		}
		return sb.ToString();
	}

	static void Describe(StringBuilder sb, Transform t, int depth)
	{
		Vector3 p = t.localPosition;
		sb.Append(' ', depth * 2).Append(t.name).Append(" (").Append(N(p.x)).Append(", ").Append(N(p.y)).Append(", ").Append(N(p.z)).Append(')');
		UILabel label = t.GetComponent<UILabel>();
		TextMesh mesh = t.GetComponent<TextMesh>();
		UISprite sprite = t.GetComponent<UISprite>();
		if (label != null)
			sb.Append(" \"").Append(label.text).Append('"');
		if (mesh != null)
			sb.Append(" \"").Append(mesh.text).Append('"');
		if (sprite != null)
			sb.Append(" fill ").Append(N(sprite.fillAmount));
		sb.Append('\n');
		// Only children that are active themselves are printed, with their own subtrees.
		for (int i = 0; i < t.childCount; i++)
		{
			if (t.GetChild(i).gameObject.activeSelf)
				Describe(sb, t.GetChild(i), depth + 1);
		}
	}

	static List<GameObject> Named(string name)
	{
		return Engine.Objects.Where(go => go.name == name && go.activeInHierarchy).ToList();
	}

	static object Arg(string s)
	{
		int i;
		float f;
		bool b;
		// Tried in the order int, float, bool, then string: "3" becomes an int, "3.5" a float,
		// "true" a bool, and anything else stays a string.
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		if (bool.TryParse(s, out b))
			return b;
		return s;
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static string N(float v)
	{
		// Rounds to two decimals; adding 0.0 turns a negative zero into zero, so -0.001 prints "0"
		// rather than "-0".
		return (Math.Round(v, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
	}
}
