// Stand-in for Unity's engine core (UnityEngine): PlayerPrefs, kept in playerprefs.json in the stand-in data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath => Path.Combine(Engine.DataFolder, "playerprefs.json");

		static Dictionary<string, int> Values => values ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();

		internal static void Forget()
		{
			values = null;
		}

		static void Write()
		{
			Directory.CreateDirectory(Engine.DataFolder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Saved to disk on every call here; Unity saves only on quit or PlayerPrefs.Save.
			Write();
		}
	}
}
