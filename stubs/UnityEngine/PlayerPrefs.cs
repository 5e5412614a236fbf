// Stand-in for Unity's engine core (UnityEngine): PlayerPrefs, kept in playerprefs.json in the stand-in data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath => Path.Combine(Engine.DataFolder, "playerprefs.json");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
						values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.TryGetInt32(out int i) ? i : (object)(float)p.Value.GetDouble();
				return values;
			}
		}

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
			return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Write();
		}
	}
}
