using UnityEngine;

/// <summary>
/// On/off settings kept in PlayerPrefs under the type's name; all are on until first set.
/// </summary>
public static class Option
{
	public enum OPTION_TYPE
	{
		GIFT_NOTIFICATION_ENABLED,
		EXPLORE_NOTIFICATION_ENABLED,
		EGGS_NOTIFICATION_ENABLED,
		HABITATS_NOTIFICATION_ENABLED,
		BREED_NOTIFICATION_ENABLED,
		BGM_ENABLED,
		SE_ENABLED,
	}

	public static bool GetOption(OPTION_TYPE type)
	{
		return PlayerPrefs.GetInt(type.ToString(), 1) == 1;
	}

	public static void SetOption(OPTION_TYPE type, bool enabled)
	{
		PlayerPrefs.SetInt(type.ToString(), enabled ? 1 : 0);
	}
}
