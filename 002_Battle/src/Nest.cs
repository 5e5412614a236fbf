using System;
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The nest on the main map: its eggs hatch in slots, as many as its level allows.
/// </summary>
public class Nest : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefab/MapObject/Nest";

	/// <summary>
	/// One slot of the nest; cData is null while the slot is empty.
	/// </summary>
	public class Egg
	{
		public NestItem cData;
		public MasterDinosaur cMaster;

		/// <summary>
		/// The hatch notice follows the egg's hatch time, speed-ups included.
		/// </summary>
		public void ResetLocalNotification()
		{
			string key = "NestEgg" + cData.index;
			PlatformManager.CancelLocalNotification(key);
			int sec = cMaster.hatchingTime - cData.hatchingSpeedUpTime - (int)(DinoDateTime.GetDinosaurPstTime() - cData.hatchingBeginDateTime).TotalSeconds;
			if (cData.hatching == 1 && 0 < sec && DApiReceiverData.playerData.playerNotification.eggs == 1)
			{
				PlatformManager.SetLocalNotification(string.Format(Localization.Get("NotificationHatch"), cMaster.name), sec, key);
			}
		}
	}

	public NestData cData;

	/// <summary>
	/// Makes the player's nest under parent; its child "Collider" holds the Nest.
	/// </summary>
	public static void MMakeNest(Transform parent)
	{
		NestData data = DApiReceiverData.nestDataLists[0];
		GameObjectList.nest = Instantiate(Resources.Load(PREFAB_PATH)) as GameObject;
		GameObjectList.nest.name = "Nest";
		GameObjectList.nest.transform.parent = parent;
		GameObjectList.nest.transform.localPosition = new Vector3((float)data.posX, 0f, (float)data.posZ);
		GameObjectList.nest.transform.Find("Collider").GetComponent<Nest>().cData = data;
	}

	/// <summary>
	/// A tap on the nest opens the alert of its first hatched egg: place it, sell it or close. A
	/// dragon of rarity 5 or 6 is first shown in the rare dialog, which then sends AfterHatchDinosaur.
	/// </summary>
	void OnClick()
	{
		int index = HatchedEgg();
		if (Dialog.BusyDialog() || index < 0)
		{
			return;
		}
		Egg egg = cEggs[index];
		int rarity = (int)egg.cMaster.rarity;
		if (rarity == 5 || rarity == 6)
		{
			MainGUI.GetMainGUI().SetMainDragonRareDialog(rarity, egg.cData.dinosaurMasId, gameObject);
			return;
		}
		AfterHatchDinosaur(egg.cData.dinosaurMasId);
	}

	void AfterHatchDinosaur(int dragonId)
	{
		GameObject go = Instantiate(Resources.Load(AlertBtPlace.PREFAB_PATH)) as GameObject;
		Dialog.SetDialogPostion(go, MainGUI.GetMainGUI().transform);
		go.GetComponent<AlertBtPlace>().Initalize(HatchedEgg(), this);
	}

	int HatchedEgg()
	{
		return Array.FindIndex(cEggs, e => e.cData != null
			&& e.cMaster.hatchingTime - e.cData.hatchingSpeedUpTime <= (DinoDateTime.GetDinosaurPstTime() - e.cData.hatchingBeginDateTime).TotalSeconds);
	}

	/// <summary>
	/// The slots, by NestItem.index; the nest's master gives their count.
	/// </summary>
	public Egg[] cEggs
	{
		get
		{
			Egg[] eggs = new Egg[DApiReceiverData.masterNestLists[cData.masterId - 1].upgrade];
			for (int i = 0; i < eggs.Length; i++)
			{
				eggs[i] = new Egg();
			}
			if (cData.dinosaurDatas != null)
			{
				foreach (NestItem item in cData.dinosaurDatas)
				{
					eggs[item.index].cData = item;
					eggs[item.index].cMaster = DApiReceiverData.dinosaurMasters[item.dinosaurMasId - 1];
				}
			}
			return eggs;
		}
	}

	/// <summary>
	/// Lays the egg in the first free slot, where it starts hatching now; an egg not bought is a
	/// reward.
	/// </summary>
	public void MSetEgg(uint dinosaurMasId, EnumDataStatus status, bool buy)
	{
		NestItem item = new NestItem();
		item.dinosaurMasId = (int)dinosaurMasId;
		item.hatching = 1;
		item.index = Array.FindIndex(cEggs, e => e.cData == null);
		item.hatchingBeginDateTime = DinoDateTime.GetDinosaurPstTime();
		item.getDinosaurKind = buy ? 1 : 2;
		if (cData.dinosaurDatas == null)
		{
			cData.dinosaurDatas = new List<NestItem>();
		}
		cData.dinosaurDatas.Add(item);
		cEggs[item.index].ResetLocalNotification();
	}

	/// <summary>
	/// One level up; the next level has more slots.
	/// </summary>
	public void Upgrade()
	{
		cData.masterId++;
	}

	/// <summary>
	/// The egg is sold for half its price and leaves its slot.
	/// </summary>
	public void MSellEgg(uint index)
	{
		Egg egg = cEggs[index];
		DApiReceiverData.playerData.statusInfo.coins += egg.cMaster.coinsToBuy / 2;
		cData.dinosaurDatas.Remove(egg.cData);
	}

	/// <summary>
	/// A sleeping nest is no longer the selected map object.
	/// </summary>
	public void MSleepObject(bool sleep)
	{
		if (ObjectCollider.goSelectedObject == gameObject)
		{
			ObjectCollider.goSelectedObject = null;
		}
	}

	/// <summary>
	/// The hatched dragon leaves its slot and joins the player's dinosaurs and collection.
	/// </summary>
	public void MStartMoveDragon(int index)
	{
		Egg egg = cEggs[index];
		DinosaurData dinosaur = new DinosaurData();
		dinosaur.no = DinoDateTime.GetDinosaurPstTime();
		dinosaur.dinosaurMasId = egg.cData.dinosaurMasId;
		dinosaur.exp = 0;
		dinosaur.status = 0;
		dinosaur.dinosaur_name = egg.cMaster.name;
		DApiReceiverData.dinosaurDatas.Add(dinosaur);
		DApiReceiverData.playerData.dinosaurCollections[egg.cData.dinosaurMasId - 1] = 1;
		cData.dinosaurDatas.Remove(egg.cData);
	}
}
