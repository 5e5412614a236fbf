using UnityEngine;
using DinosaurLib;

/// <summary>
/// The breeding cave on the main map.
/// </summary>
public class Lab : MonoBehaviour
{
	/// <summary>
	/// The breed notice follows each breeding's end, speed-ups included.
	/// </summary>
	public void ResetLocalNotification()
	{
		foreach (LabData lab in DApiReceiverData.labDataLists)
		{
			string key = "LabBreed" + lab.no;
			PlatformManager.CancelLocalNotification(key);
			if (lab.breeding != 2 || DApiReceiverData.playerData.playerNotification.breed != 1)
			{
				continue;
			}
			MasterDinosaur master = DApiReceiverData.dinosaurMasters[lab.resultDinosaurMasId - 1];
			int sec = master.breedingTime - lab.breedingSpeedUpTime - (int)(DinoDateTime.GetDinosaurPstTime() - lab.breedingBeginDateTime).TotalSeconds;
			if (0 < sec)
			{
				PlatformManager.SetLocalNotification(string.Format(Localization.Get("NotificationBreed"), master.name), sec, key);
			}
		}
	}
}
