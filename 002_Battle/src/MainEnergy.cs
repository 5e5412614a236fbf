using DinosaurLib;

/// <summary>
/// Energy comes back one point every masterEnergyUpdateTime seconds, counted from
/// playerData.energyUpdateTime, up to the level's energy limit.
/// </summary>
public static class MainEnergy
{
	private const string ENERGY_NOTIFICATION_KEY = "Energy";

	/// <summary>
	/// Restarts the recovery clock from now (used when energy is spent from full).
	/// </summary>
	public static void ResetTimer()
	{
		DApiReceiverData.playerData.energyUpdateTime = DinoDateTime.GetDinosaurPstTime();
	}

	/// <summary>
	/// Sets the reminder for the moment energy is full again, or cancels it when it is full.
	/// </summary>
	public static void SetLocalEnegyNotification()
	{
		PlatformManager.CancelLocalNotification(ENERGY_NOTIFICATION_KEY);
		int lack = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1].energyLimit - DApiReceiverData.playerData.nowEnergy;
		if (lack <= 0)
		{
			return;
		}
		int elapsed = (int)(DinoDateTime.GetDinosaurPstTime() - DApiReceiverData.playerData.energyUpdateTime).TotalSeconds;
		int sec = lack * DApiReceiverData.masterEnergyUpdateTime - elapsed;
		PlatformManager.SetLocalNotification(Localization.Get("EnergyNotificationText"), sec > 0 ? sec : 1, ENERGY_NOTIFICATION_KEY);
	}
}
