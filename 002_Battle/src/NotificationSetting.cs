/// <summary>
/// The local notifications of the arena: one key for the reminder at the end of the season.
/// </summary>
public static class NotificationSetting
{
	private const string ARENA_GLOBAL_END_KEY = "ArenaGlobalEnd";

	public static void SetLocalArenaGlobalEndKeyNotification(int sec)
	{
		PlatformManager.SetLocalNotification(Localization.Get("ArenaGlobalEndNotificationText"), sec, ARENA_GLOBAL_END_KEY);
	}

	public static void CancelLocalArenaGlobalEndKeyNotification()
	{
		PlatformManager.CancelLocalNotification(ARENA_GLOBAL_END_KEY);
	}
}
