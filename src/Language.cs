using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's texts by key, read once from Data/strings.txt beside the program: one "KEY=Text" a
/// line, with "#" lines left out and "\n" standing for a line break.
/// </summary>
public static class Language
{
	static Dictionary<string, string> _Strings;

	/// <summary>
	/// The text for key, or the key itself when the file does not hold it.
	/// </summary>
	public static string Get(string key)
	{
		if (_Strings == null)
			_Strings = Load(Path.Combine(AppContext.BaseDirectory, "Data", "strings.txt"));
		string text;
		return key != null && _Strings.TryGetValue(key, out text) ? text : key;
	}

	static Dictionary<string, string> Load(string path)
	{
		var strings = new Dictionary<string, string>();
		if (!File.Exists(path))
			return strings;
		foreach (string line in File.ReadAllLines(path))
		{
			int eq = line.IndexOf('=');
			if (eq > 0 && !line.StartsWith("#"))
				strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return strings;
	}
}
