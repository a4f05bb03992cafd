// Stand-in for Mad Level Manager: the configured level names, which the host sets as the level configuration
// asset does in Unity, and the level profile, kept in the PlayerPrefs string "_default__levels" with one line a
// level: its name, the word completed once it is, and property=True or property=False for each property set.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Level }

		/// <summary>The configured level names, in order.</summary>
		public static string[] levelNames = new string[0];

		public static string[] GetAllLevelNames(Type type) { return levelNames.ToArray(); }
	}

	public static class MadLevelProfile
	{
		const string Key = "_default__levels";
		static Dictionary<string, Dictionary<string, bool>> levels;

		/// <summary>Reads the profile again from PlayerPrefs.</summary>
		public static void Reload()
		{
			levels = new Dictionary<string, Dictionary<string, bool>>();
			foreach (string line in PlayerPrefs.GetString(Key).Split('\n').Where(l => l.Length > 0))
			{
				string[] words = line.Split(' ');
				levels[words[0]] = words.Skip(1).Select(w => w.Split('=')).ToDictionary(w => w[0], w => w.Length == 1 || w[1] == "True");
			}
		}

		/// <summary>Reading leaves the profile as it is: a level gets a line only once something is set on it.</summary>
		public static bool GetLevelBoolean(string levelName, string property, bool def)
		{
			if (levels == null) Reload();
			Dictionary<string, bool> level;
			bool value;
			return levels.TryGetValue(levelName, out level) && level.TryGetValue(property, out value) ? value : def;
		}

		public static void SetLevelBoolean(string levelName, string property, bool value) { Set(levelName, property, value); }

		public static void SetCompleted(string levelName, bool completed) { Set(levelName, "completed", completed); }

		static Dictionary<string, bool> Level(string levelName)
		{
			if (levels == null) Reload();
			if (!levels.ContainsKey(levelName)) levels[levelName] = new Dictionary<string, bool>();
			return levels[levelName];
		}

		static void Set(string levelName, string property, bool value)
		{
			Level(levelName)[property] = value;
			PlayerPrefs.SetString(Key, string.Join("\n", levels.Select(l => l.Key + string.Concat(l.Value
				.Where(p => p.Key != "completed" || p.Value)
				.Select(p => p.Key == "completed" ? " completed" : " " + p.Key + "=" + p.Value)))));
		}
	}
}
