using UnityEngine;

/// <summary>
/// Attribution events: no attribution service is connected, so each event is printed as it would
/// be sent.
/// </summary>
public static class AppsFlyerManager
{
	public static void TrackEvent(string eventName, string value, int count)
	{
		Debug.Log("AppsFlyer TrackEvent " + eventName + " value:" + value + " count:" + count);
	}

	public static void TrackLevelEvent(int level)
	{
		TrackEvent("level_achieved", level.ToString(), 1);
	}
}
