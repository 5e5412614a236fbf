// Stand-in for Unity's engine core (UnityEngine, UnityEngine.SceneManagement): SerializeField, JsonUtility and the one-scene SceneManager.
using System;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class SerializeField : Attribute
	{
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj)
		{
			return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
	}

	public struct Scene
	{
		public string name => "Main";
		public string path => "Assets/Scenes/Main.unity";
		public int buildIndex => 0;

		public bool IsValid()
		{
			return true;
		}
	}

#pragma warning disable 67
	public static class SceneManager
	{
		/// <summary>
		/// These events are never raised in this stub; Unity raises them when scenes change, load
		/// or unload.
		/// </summary>
		public static event Action<Scene, Scene> activeSceneChanged;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;

		public static int sceneCount => 1;

		public static Scene GetActiveScene()
		{
			return new Scene();
		}

		public static Scene GetSceneAt(int index)
		{
			return new Scene();
		}
	}
}
