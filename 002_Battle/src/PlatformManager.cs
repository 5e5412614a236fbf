using System.Collections.Generic;
using UnityEngine;

public static class PlatformManager
{
	/// <summary>
	/// A local notification as the device would hold it: shown sec seconds after it was set.
	/// </summary>
	public class LocalNotification
	{
		public string key;
		public string message;
		public int sec;
	}

	public static readonly List<LocalNotification> localNotifications = new List<LocalNotification>();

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
	/// One notification a key: setting a key again replaces it.
	/// </summary>
	public static void SetLocalNotification(string message, int sec, string key)
	{
		CancelLocalNotification(key);
		localNotifications.Add(new LocalNotification { key = key, message = message, sec = sec });
	}

	public static void CancelLocalNotification(string key)
	{
		localNotifications.RemoveAll(n => n.key == key);
	}
}
