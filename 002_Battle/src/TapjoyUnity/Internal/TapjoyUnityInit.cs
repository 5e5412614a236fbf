/*
 * Connects Unity's scene manager to TapjoyUnity's UnityDependency hooks the first time any
 * instance wakes. That first Awake installs the Android API binding and forwards scene change,
 * load and unload events. It also supplies delegates for scene count, active scene, scene by index
 * and JSON serialization, with scenes passed on as SceneCompat values built by Wrap.
 */
using UnityEngine;
using SceneCompat = TapjoyUnity.Internal.UnityCompat.SceneCompat;

// Proxy for TapjoyUnity.Internal.UnityDependency callbacks to replace
namespace TapjoyUnity.Internal
{
	public sealed class TapjoyUnityInit : MonoBehaviour
	{
		static bool initialized = false;
		
		void Awake()
		{
			// The static flag keeps later instances from installing the binding or subscribing the
			// handlers a second time.
			if (!initialized)
			{
				initialized = true;

				ApiBindingAndroid.Install();
				
				UnityEngine.SceneManagement.SceneManager.activeSceneChanged += (oldScene, newScene) =>
				{
					UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
				};
				
				UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
				{
					UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
				};
				
				UnityEngine.SceneManagement.SceneManager.sceneUnloaded += scene =>
				{
					UnityDependency.OnSceneUnloaded(Wrap(scene));
				};
				
				UnityDependency.sceneCount = () => UnityEngine.SceneManagement.SceneManager.sceneCount;
				UnityDependency.GetActiveScene = () => Wrap(UnityEngine.SceneManagement.SceneManager.GetActiveScene());
				UnityDependency.GetSceneAt = index => Wrap(UnityEngine.SceneManagement.SceneManager.GetSceneAt(index));
				UnityDependency.ToJson = JsonUtility.ToJson;
			}
		}

		static SceneCompat Wrap(UnityEngine.SceneManagement.Scene scene)
		{
			return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
		}
	}
}
