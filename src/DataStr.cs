using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's strings, read once from the string table Data/strings ("key=text" lines; {0} takes an
/// argument). A key with no text is shown as the key.
/// </summary>
public static class DataStr
{
	static Dictionary<string, string> table;

	public static string getString(string key, params object[] args)
	{
		if (table == null)
		{
			table = new Dictionary<string, string>();
			foreach (string line in Resources.Load<TextAsset>("Data/strings").text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					table[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r');
				}
			}
		}
		string text;
		return table.TryGetValue(key, out text) ? string.Format(text, args) : key;
	}
}
