using System.Collections;
using UnityEngine;

/// <summary>
/// The loading overlay (Prefab/NowLoading, made on first use and kept across scenes): its camera
/// covers the screen while loading, and the loading dragon shows that something is in progress.
/// </summary>
public class NowLoading : MonoBehaviour
{
	public Camera loadingCamera;
	public GameObject loadingDragon;

	private static NowLoading _nowLoading;

	public static Camera nowLoadingCamera
	{
		get { return GetNowLoading().loadingCamera; }
	}

	private static NowLoading GetNowLoading()
	{
		if (_nowLoading == null)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/NowLoading"));
			DontDestroyOnLoad(go);
			_nowLoading = go.GetComponent<NowLoading>();
			SetCamera(false);
			_nowLoading.loadingDragon.SetActive(false);
		}
		return _nowLoading;
	}

	private static void SetCamera(bool on)
	{
		_nowLoading.loadingCamera.enabled = on;
		_nowLoading.loadingCamera.gameObject.SetActive(on);
	}

	public static IEnumerator EnableNowLoading(bool dragon, float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		GetNowLoading();
		SetCamera(true);
		_nowLoading.loadingDragon.SetActive(dragon);
	}

	public static IEnumerator DisableNowLoading(float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		GetNowLoading();
		SetCamera(false);
		_nowLoading.loadingDragon.SetActive(false);
	}

	/// <summary>
	/// With withCamera the covering camera goes on or off together with the dragon.
	/// </summary>
	public static void SetLoadingDragon(bool on, bool withCamera = false)
	{
		GetNowLoading().loadingDragon.SetActive(on);
		if (withCamera)
		{
			SetCamera(on);
		}
	}
}
