/*
 * Answers two questions from the player data. The first is whether a dinosaur with master id 80 is
 * held in storage, on a nest or already hatched. The second is whether jewel packs are still
 * available.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// ジュエルパックの各種情報を取得できるユーティリティクラスのシーン
/// </summary>
public class JewelPackUtil : MonoBehaviour
{
	static bool haveAngry = false;
	
	public static bool CheckForAngryDragon()
	{
		// Only a true result is cached, so a false result repeats the scan of storage, nests and
		// hatched dinosaurs on every call.
		if (haveAngry) return haveAngry;
		
		if (DApiReceiverData.playerData.havingStorageEggs != null
		    && DApiReceiverData.playerData.havingStorageEggs.Contains(80))
		{
			haveAngry = true;
			return true;
		}
		else
			return CheckForAngryOnNest();
	}
	
	static bool CheckForAngryOnNest()
	{
		if (DApiReceiverData.nestDataLists != null)
		{
			foreach (NestData nest in DApiReceiverData.nestDataLists)
			{
				foreach (NestItem eggData in nest.dinosaurDatas)
				{
					if (eggData.dinosaurMasId == 80)
					{
						haveAngry = true;
						return true;
					}
				}
			}
		}
		
		return CheckForAngryHatched();
	}
	
	static bool CheckForAngryHatched()
	{
		if (DApiReceiverData.dinosaurDatas != null)
		{
			foreach (DinosaurData dino in DApiReceiverData.dinosaurDatas)
			{
				if (dino.dinosaurMasId == 80)
				{
					haveAngry = true;
					return true;
				}
			}
		}
		return false;
	}

	public static bool CheckForJewelPackAvailability()
	{
		// True if any pack status entry is 0.
		foreach (int val in DApiReceiverData.playerData.jewelPackStatus)
		{
			if (val == 0)
				return true;
		}
		return false;
	}

	public static bool CheckForPlatinumPackAvailability()
	{
		// Checks only the status at index 1.
		if (DApiReceiverData.playerData.jewelPackStatus[1] == 0)
			return true;
		return false;
	}
}
