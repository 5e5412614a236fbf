/// <summary>
/// Game events sent to the analytics services, each as one named event with its values.
/// </summary>
public static class SdkEvent
{
	private static void Send(string eventName, string value)
	{
		AppsFlyerManager.TrackEvent(eventName, value, 1);
		FirebaseManager.LogEvent(eventName);
	}

	public static void TutorialProgress(int step)
	{
		Send("tutorial_progress_" + step, step.ToString());
	}

	public static void EnergyConsumptionHistory(int areaNo, int energy)
	{
		Send("energy_consumption", "area:" + areaNo + " energy:" + energy);
	}

	public static void LimitedPackOpen(int count, LimitedTimeManager.StarterPackItemInfo info)
	{
		Send("limited_pack_open", info.discountPrice.productId + " uiKind:" + info.uiKind + " count:" + count);
	}
}
