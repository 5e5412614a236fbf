/*
 * Start sizes the box collider to the tile layout in AdventureMassUnitData.massData and asks
 * DApiAccess for the area list. The reply arrives at AreaInfoReceiver, the method named in
 * SetSendMsg. That method pairs the i-th area with the i-th massData row and builds a MassItem, a
 * tile and any boss for it. It then places the leader and calls AdventureGUI.ReceiverMassFinish.
 * HasHardMode is static and is set again on each successful reply, so it reflects the latest list.
 */
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The adventure map: a tile for each area the server lists (normal and hard data), the bosses on
/// their tiles and the team's leader on the area to play next. A drag on the map moves the camera.
/// </summary>
public class StageDirectorAdventure : MonoBehaviour
{
	public static bool HasHardMode = false;
	const string MASS_PATH = "Prefab/Adventure/MassUnit";
	readonly List<MassItem> masses = new List<MassItem>();
	readonly List<GameObject> bosses = new List<GameObject>();
	BossMapDisplay leaderDragon;
	Vector3 touchPosition;

	void Start()
	{
		int width = 0, height = 0;
		for (int i = 0; i < AdventureMassUnitData.massData.GetLength(0); i++)
		{
			// Both maxima start at 0, so negative coordinates never widen the collider; a farthest
			// tile at (10, 6) gives a size of 20 by 12.
			width = System.Math.Max(width, AdventureMassUnitData.massData[i, 0]);
			height = System.Math.Max(height, AdventureMassUnitData.massData[i, 1]);
		}
		GetComponent<BoxCollider>().size = new Vector3(width * 2, height * 2, 0f);

		DApiAccess api = gameObject.AddComponent<DApiAccess>();
		api.SetSendMsg(gameObject, "AreaInfoReceiver");
		StartCoroutine(api.GetBattleAreaInfo());
	}

	void AreaInfoReceiver(DApiAccessResult result)
	{
		if (result.code != DApiAccessResult.EnumResult.RECEV_OK)
		{
			// On failure nothing is built and ReceiverMassFinish is not called; masses stays
			// empty, so a later SetLeaderDragonMap returns at once.
			AccountManager.ActionReturnTips(AccountManager.ActionRetureKind.Error);
			return;
		}
		AdventureGUI adventureGUI = GetComponentInParent<AdventureGUI>();
		// Each entry holds the normal area at [0] and the hard area at [1], which is null when the
		// area has no hard mode; the entry's index also selects the massData row for its position.
		List<BattleAreaInfo[]> areas = (List<BattleAreaInfo[]>)result.apiObjData;
		HasHardMode = areas.Exists(a => a[1] != null);
		for (int i = 0; i < areas.Count; i++)
		{
			MassItem item = new MassItem();
			item.no = areas[i][0].id;
			item.localpos = new Vector3(AdventureMassUnitData.massData[i, 0], AdventureMassUnitData.massData[i, 1], 0f);
			item.masterBattleAreaInfo = areas[i][0];
			item.battleAreaInfoData = GetAreaData(areas[i][0].id);
			if (areas[i][1] != null)
			{
				item.masterBattleAreaInfoHard = areas[i][1];
				item.battleAreaInfoDataHard = GetAreaData(areas[i][1].id);
			}
			masses.Add(item);

			GameObject mass = Instantiate(Resources.Load(MASS_PATH)) as GameObject;
			mass.name = "mass" + item.no;
			mass.transform.parent = transform;
			mass.transform.localPosition = item.localpos;
			mass.GetComponent<MassUnit>().Initalize(item, adventureGUI.gameObject);
			// Only a positive bossDragonId puts a boss on the tile.
			if (item.masterBattleAreaInfo.bossDragonId > 0)
			{
				bosses.Add(MakeDragon("boss" + item.no, item.masterBattleAreaInfo.bossDragonId, item.localpos).gameObject);
			}
		}
		SetLeaderDragonMap();
		adventureGUI.ReceiverMassFinish();
	}

	/// <summary>
	/// The player's record of the area; an area never played has none yet.
	/// </summary>
	static BattleAreaInfoData GetAreaData(int areaId)
	{
		BattleAreaInfoData data = System.Array.Find(DApiReceiverData.playerData.battleAreaInfoDatas, d => d.areaId == areaId);
		if (data == null)
		{
			data = new BattleAreaInfoData();
			data.areaId = areaId;
		}
		return data;
	}

	BossMapDisplay MakeDragon(string name, int dragonId, Vector3 position)
	{
		GameObject dragon = Instantiate(Resources.Load(BossMapDisplay.PB_PATH)) as GameObject;
		dragon.name = name;
		dragon.transform.parent = transform;
		dragon.transform.localPosition = position;
		BossMapDisplay display = dragon.GetComponent<BossMapDisplay>();
		display.Initalize(dragonId, 1);
		return display;
	}

	/// <summary>
	/// Shows or hides every boss; the leader is not in bosses, so this call leaves it as it is.
	/// </summary>
	public void ViewBoss(bool view)
	{
		foreach (GameObject boss in bosses)
		{
			boss.SetActive(view);
		}
	}

	/// <summary>
	/// Puts the team's leader on the tile of the next area to clear.
	/// </summary>
	public void SetLeaderDragonMap()
	{
		BattleMemberData leader = System.Array.Find(DApiReceiverData.playerData.battleMemberData, m => m.leader);
		if (leader == null || masses.Count == 0)
		{
			return;
		}
		// clearAreaId is read as a tile index capped at the last tile: with 5 tiles and
		// clearAreaId 7, the leader stands on masses[4].
		Vector3 position = masses[System.Math.Min(DApiReceiverData.playerData.clearAreaId, masses.Count - 1)].localpos;
		// Later calls reuse the first leader object and change only its dragon and position.
		if (leaderDragon == null)
		{
			leaderDragon = MakeDragon("leaderDragon", leader.masterId, position);
		}
		else
		{
			leaderDragon.SetDragon(leader.masterId);
			leaderDragon.transform.localPosition = position;
		}
	}

	void NyOnMouseDown()
	{
		touchPosition = Input.touches[0].position;
	}

	void NyOnMouseDrag()
	{
		Vector3 position = Input.touches[0].position;
		// Screen pixels move the camera's local position one to one, opposite to the finger: a 30
		// pixel drag to the right moves the camera 30 units left, so the map follows the finger.
		Camera.main.transform.localPosition -= position - touchPosition;
		touchPosition = position;
	}
}
