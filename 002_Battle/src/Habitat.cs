using UnityEngine;
using DinosaurLib;

/// <summary>
/// A habitat on the main map.
/// </summary>
public class Habitat : MonoBehaviour
{
	public HabitatData cData;

	/// <summary>
	/// The build notice follows the building or level-up's end, speed-ups included.
	/// </summary>
	public void ResetLocalNotification()
	{
		string key = "HabitatBuild" + cData.no;
		PlatformManager.CancelLocalNotification(key);
		if ((cData.status != 1 && cData.status != 3) || DApiReceiverData.playerData.playerNotification.habitats != 1)
		{
			return;
		}
		MasterHabitat master = DApiReceiverData.masterHabitatLists[cData.masterId - 1];
		// A level-up builds the next level's habitat.
		if (cData.status == 3)
		{
			master = DApiReceiverData.masterHabitatLists[master.upgradeId - 1];
		}
		int sec = master.buildTime - cData.buildSpeedUpTime - (int)(DinoDateTime.GetDinosaurPstTime() - cData.buildBeginDateTime).TotalSeconds;
		if (0 < sec)
		{
			PlatformManager.SetLocalNotification(string.Format(Localization.Get("NotificationBuild"), master.name), sec, key);
		}
	}
}
