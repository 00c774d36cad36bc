/*
 * Test helper that rebuilds the Game scene on fresh PlayerPrefs and drives it with host commands
 * while capturing what they print. It also reads and writes members by name through reflection,
 * including private ones. Tests are run one at a time because the console redirection, PlayerPrefs
 * and the tests' static fields are shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the Game scene on fresh PlayerPrefs and drives it through the host's commands.
/// </summary>
static class Play
{
	/// <summary>
	/// Covers public and private instance members. Static members are not found.
	/// </summary>
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>Prefs as "key=value" integers, then the scene.</summary>
	public static GameLogic Game(params string[] prefs)
	{
		// Clearing first keeps prefs from an earlier test out of this build.
		PlayerPrefs.DeleteAll();
		foreach (string p in prefs)
			PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		Host.Build("Game");
		return Obj("GameLogic").GetComponent<GameLogic>();
	}

	/// <summary>Commands separated by ';'; returns what was printed.</summary>
	public static string Run(params string[] commands)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		// Console output is captured only for these commands and is restored in finally, even if a
		// command throws.
		Console.SetOut(w);
		try
		{
			foreach (string c in commands.SelectMany(c => c.Split(';')))
				Host.Run(c.Trim());
		}
		finally
		{
			Console.SetOut(old);
		}
		// Any printed "Exception in" fails the test, even when the command returned normally.
		Xunit.Assert.DoesNotContain("Exception in", w.ToString());
		return w.ToString();
	}

	public static string Times(int n, string commands)
	{
		// Joins the repeats with ';' so that Run splits them back into single commands.
		return string.Join(";", Enumerable.Repeat(commands, n));
	}

	public static string Label(string name, int i = 0)
	{
		string line = Host.Look(name).Split('\n')[i];
		// Returns the text after the first quote of line i, with trailing quotes trimmed: a line
		// reading name "20" gives 20. A line with no quote is returned whole.
		return line.Substring(line.IndexOf('"') + 1).TrimEnd('"');
	}

	public static GameObject Obj(string name)
	{
		return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public static T[] All<T>(string name) where T : Component
	{
		return Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).ToArray();
	}

	public static object Get(object o, string field)
	{
		return o.GetType().GetField(field, Any).GetValue(o);
	}

	public static void Set(object o, string field, object value)
	{
		o.GetType().GetField(field, Any).SetValue(o, value);
	}

	public static object Call(object o, string method, params object[] args)
	{
		return o.GetType().GetMethod(method, Any).Invoke(o, args);
	}
}
