// Stand-in for the Tapjoy SDK (TapjoyUnity, TapjoyUnity.Internal, TapjoyUnity.Internal.UnityCompat): prints what would be sent; a placement never has content.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static void GetCurrencyBalance()
		{
			Console.Error.WriteLine("Tapjoy GetCurrencyBalance");
		}

		public static void SetUserLevel(int userLevel)
		{
			Console.Error.WriteLine("Tapjoy SetUserLevel " + userLevel);
		}

		public static void SetUserCohortVariable(int variableIndex, string value)
		{
			Console.Error.WriteLine("Tapjoy SetUserCohortVariable " + variableIndex + " " + value);
		}
	}

	public class TJPlacement
	{
#pragma warning disable CS0067
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement> OnContentDismiss;
		public static event Action<TJPlacement> OnVideoComplete;
#pragma warning restore CS0067
		readonly string name;

		TJPlacement(string name)
		{
			this.name = name;
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		public void RequestContent()
		{
			Console.Error.WriteLine("Tapjoy RequestContent " + name + ": no content");
			// Fires success at once without asking any server and never reports content ready,
			// whereas Tapjoy answers asynchronously after its request.
			OnRequestSuccess?.Invoke(this);
		}

		public bool IsContentAvailable()
		{
			// Always false here; Tapjoy reports whether requested content has loaded.
			return false;
		}

		public void ShowContent()
		{
			Console.Error.WriteLine("Tapjoy ShowContent " + name + ": no content");
		}
	}

	public class TapjoyRuntimeCallbacks : MonoBehaviour
	{
		public virtual string GetFyberUserId()
		{
			return null;
		}
	}
}

namespace TapjoyUnity.Internal
{
	using TapjoyUnity.Internal.UnityCompat;

	public static class ApiBindingAndroid
	{
		public static void Install()
		{
			Console.Error.WriteLine("Tapjoy ApiBindingAndroid.Install");
		}
	}

	public static class UnityDependency
	{
		public static Func<int> sceneCount;
		public static Func<SceneCompat> GetActiveScene;
		public static Func<int, SceneCompat> GetSceneAt;
		public static Func<object, string> ToJson;

		public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene)
		{
		}

		public static void OnSceneLoaded(SceneCompat scene, int mode)
		{
		}

		public static void OnSceneUnloaded(SceneCompat scene)
		{
		}
	}
}

namespace TapjoyUnity.Internal.UnityCompat
{
	public sealed class SceneCompat
	{
		public readonly bool valid;
		public readonly int buildIndex;
		public readonly string name;
		public readonly string path;

		public SceneCompat(UnityEngine.SceneManagement.Scene scene, bool valid, int buildIndex, string name, string path)
		{
			this.valid = valid;
			this.buildIndex = buildIndex;
			this.name = name;
			this.path = path;
		}
	}
}
