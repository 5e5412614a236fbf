// Stand-in for Unity's engine core (UnityEngine): Resources (blank placeholder prefabs, text files from the Resources folder) and TextAsset.
using System;
using System.IO;
using StandIn;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }

		public string text => System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (Engine.assets.TryGetValue(key, out var found) && !Object.IsNull(found))
				return found;
			Object asset;
			if (systemTypeInstance == typeof(TextAsset))
			{
				// Only a .txt file is read as a TextAsset here; Unity also loads .json, .bytes and
				// other text extensions.
				string file = Path.Combine(Engine.ResourcesFolder, path + ".txt");
				if (!File.Exists(file))
					return null;
				asset = new TextAsset { name = last, bytes = File.ReadAllBytes(file) };
			}
			else if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				string goKey = typeof(GameObject).FullName + ":" + path;
				if (!Engine.assets.TryGetValue(goKey, out var g) || Object.IsNull(g))
				{
					// A placeholder is built even when no such prefab exists, where Unity's
					// Resources.Load returns null.
					Engine.assets[goKey] = g = new GameObject(last, null, true) { placeholder = true };
					string view = Path.Combine(Engine.ResourcesFolder, path + ".view");
					if (File.Exists(view))
						Blanks.BuildView((GameObject)g, view);
				}
				var go = (GameObject)g;
				asset = systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object) ? go : go.GetComponent(systemTypeInstance);
			}
			else
			{
				asset = (Object)Activator.CreateInstance(systemTypeInstance);
				asset.name = last;
			}
			Engine.assets[key] = asset;
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { done = true };
		}
	}
}
