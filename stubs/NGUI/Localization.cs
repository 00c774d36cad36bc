// Stand-in for NGUI's Localization: English strings from Resources/English.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	static Dictionary<string, string> strings;

	public static string Localize (string key)
	{
		if (strings == null)
		{
			strings = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "English.txt")))
			{
				int i = line.IndexOf(" = ");
				if (i >= 0)
					strings[line.Substring(0, i)] = line.Substring(i + 3);
			}
		}
		string value;
		return strings.TryGetValue(key, out value) ? value : key;
	}
}
