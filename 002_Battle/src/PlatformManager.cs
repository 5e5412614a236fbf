using UnityEngine;

public static class PlatformManager
{
	public static string GetLocalLanguageCode()
	{
		return "en";
	}

	/// <summary>
	/// The stand-in device's region, to go with its language above.
	/// </summary>
	public static string GetLocalCountryCode()
	{
		return "US";
	}

	/// <summary>
	/// Whether the device is signed in to its social account.
	/// </summary>
	public static bool UsedSocial()
	{
		return SignInStandIn.SignIn.IsSignedIn;
	}

	public static void Logout()
	{
		SignInStandIn.SignIn.SignOut();
	}

	public static void OpenFBPage()
	{
		Debug.Log("PlatformManager OpenFBPage");
	}

	/// <summary>
	/// Ends the loading shown while a store purchase is in progress.
	/// </summary>
	public static void FinishLoading()
	{
		NowLoading.SetLoadingDragon(false, true);
	}

	/// <summary>
	/// No device holds local notifications, so each one is printed as it would be set.
	/// </summary>
	public static void SetLocalNotification(string message, int sec, string key)
	{
		Debug.Log("PlatformManager SetLocalNotification " + key + " in " + sec + "s: " + message);
	}

	public static void CancelLocalNotification(string key)
	{
		Debug.Log("PlatformManager CancelLocalNotification " + key);
	}
}
