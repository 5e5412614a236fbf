/*
 * Checks and applies each kind of ticket against the shared game data in DApiReceiverData. Each
 * ticket kind has a CanUse method, which reports whether applying it would change anything, and a
 * matching method that applies it using the ticket master's aValue. The breed-rate ticket also
 * uses bValue and cValue. A timed job (hatching, breeding or building) counts as unfinished while
 * the seconds since it began, plus its accumulated speed-up seconds, stay below the master
 * duration. Applying a speed-up adds aValue to that speed-up total and registers the matching
 * scene object in GameObjectList.ticketUseObjects. For hatching, breeding and habitats it also
 * resets that object's local notification. Master lists are indexed by id minus one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DinosaurLib;

/// <summary>
/// チケットマネージャ
/// </summary>
public class TicketManager : MonoBehaviour
{
	/// <summary>
	/// 進化スピードアップのチケットを使用できるかどうか
	/// </summary>
	public bool CanUseHatchSpeedUp()
	{
		bool ret = false;
		// Only the first nest list is examined; the check succeeds at the first egg with hatching
		// == 1 that has not reached its master hatching time.
		if(DApiReceiverData.nestDataLists[0].dinosaurDatas != null && 0 < DApiReceiverData.nestDataLists[0].dinosaurDatas.Count)
		{
			foreach(NestItem dinosour in DApiReceiverData.nestDataLists[0].dinosaurDatas)
			{
				if(dinosour.hatching == 1){
					// For example, an egg begun 600 s ago with 300 s of speed-up counts as 900 s,
					// which is below a master time of 1800, so the ticket can be used.
					float hatchingTime = (float)(DinoDateTime.GetDinosaurPstTime() - dinosour.hatchingBeginDateTime).TotalSeconds + dinosour.hatchingSpeedUpTime;
					if (hatchingTime < DApiReceiverData.dinosaurMasters[dinosour.dinosaurMasId - 1].hatchingTime)
					{
						ret = true;
						break;
					}
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// 進化スピードアップのチケットを使用する
	/// </summary>
	/// <param name="master">チケットマスターデータ</param>
	public void HatchSpeedUp(MastermTicket master)
	{
		if(DApiReceiverData.nestDataLists[0].dinosaurDatas != null && 0 < DApiReceiverData.nestDataLists[0].dinosaurDatas.Count)
		{
			// The Nest is looked up once and reused for every egg below.
			Nest nest = GameObjectList.nest.GetComponentInChildren<Nest>();
			
			// Unlike the check, every unfinished hatching egg receives the speed-up, not just the
			// first.
			foreach(NestItem dinosour in DApiReceiverData.nestDataLists[0].dinosaurDatas)
			{
				if(dinosour.hatching == 1){
					float hatchingTime = (float)(DinoDateTime.GetDinosaurPstTime() - dinosour.hatchingBeginDateTime).TotalSeconds + dinosour.hatchingSpeedUpTime;
					if (hatchingTime < DApiReceiverData.dinosaurMasters[dinosour.dinosaurMasId - 1].hatchingTime)
					{
						dinosour.hatchingSpeedUpTime += master.aValue;
						// The egg index is bounds-checked against nest.cEggs, and the nest is
						// added only while ticketUseObjects is empty.
						if (nest != null && dinosour.index < nest.cEggs.Length) {
							DebugPlayMode.Log("[LocalNotification]egg.index:" + dinosour.index);
							nest.cEggs [dinosour.index].ResetLocalNotification ();
							if (GameObjectList.ticketUseObjects.Count == 0) {
								GameObjectList.ticketUseObjects.Add (nest);
							}
						} 
					}
				}
			}
        }
    }
    /// <summary>
    /// 育成スピードアップのチケットを使用できるかどうか
    /// </summary>
    public bool CanUseBreedSpeedUp()
    {
        bool ret = false;
        if (DApiReceiverData.labDataLists != null && 0 < DApiReceiverData.labDataLists.Count)
        {
            foreach (LabData lab in DApiReceiverData.labDataLists)
            {
                // A lab with breeding == 2 counts; its duration comes from the master of the
                // dinosaur it will produce.
                if (lab.breeding == 2)
                {
                    float breedingTime = (float)(DinoDateTime.GetDinosaurPstTime() - lab.breedingBeginDateTime).TotalSeconds + lab.breedingSpeedUpTime;
                    if (breedingTime < DApiReceiverData.dinosaurMasters[lab.resultDinosaurMasId - 1].breedingTime)
                    {
                        ret = true;
                        break;
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 育成スピードアップのチケットを使用する
    /// </summary>
    /// <param name="master">チケットマスターデータ</param>
    public void BreedSpeedUp(MastermTicket master)
    {
        if (DApiReceiverData.labDataLists != null && 0 < DApiReceiverData.labDataLists.Count)
        {
            // Every unfinished lab entry gets the speed-up, and the Lab object is added to
            // ticketUseObjects once per such entry.
            foreach (LabData lab in DApiReceiverData.labDataLists)
            {
                if(lab.breeding == 2)
                {
                    float breedingTime = (float)(DinoDateTime.GetDinosaurPstTime() - lab.breedingBeginDateTime).TotalSeconds + lab.breedingSpeedUpTime;
                    if (breedingTime < DApiReceiverData.dinosaurMasters[lab.resultDinosaurMasId - 1].breedingTime)
                    {
                        lab.breedingSpeedUpTime += master.aValue;

                        Lab l = GameObjectList.lab.GetComponentInChildren<Lab>();
                        if (l != null) {
                            l.ResetLocalNotification ();
							GameObjectList.ticketUseObjects.Add (l);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 建設スピードアップのチケットを使用できるかどうか
    /// </summary>
    public bool CanUseBuildHabitatSpeedUp()
    {
        bool ret = false;
        if (DApiReceiverData.habitatDataLists != null && 0 < DApiReceiverData.habitatDataLists.Count)
        {
            foreach (HabitatData habitat in DApiReceiverData.habitatDataLists)
            {
                // Only habitats with status 1 or 3 can be sped up.
                if (habitat.status == 1 ||habitat.status == 3)
                {
                    float buildTime = (float)(DinoDateTime.GetDinosaurPstTime() - habitat.buildBeginDateTime).TotalSeconds + habitat.buildSpeedUpTime;
                    // Status 1 compares against this master's buildTime. Status 3 compares against
                    // the master at upgradeId. For example, upgradeId 5 reads
                    // masterHabitatLists[4].buildTime.
                    MasterHabitat masterHabitat = DApiReceiverData.masterHabitatLists[habitat.masterId - 1];
                    //建設状態とレベルアップでセットされるマスターが違う
                    int comparisonSec = (habitat.status == 1) ? masterHabitat.buildTime : DApiReceiverData.masterHabitatLists[masterHabitat.upgradeId - 1].buildTime;
                    if (buildTime < comparisonSec)
                    {
                        ret = true;
                        break;
                    }
                }
            }
        }
        return ret;
    }


    /// <summary>
    /// 建設スピードアップのチケットを使用する
    /// </summary>
    /// <param name="master">チケットマスターデータ</param>
    public void BuildHabitatSpeedUp(MastermTicket master)
    {
        if (DApiReceiverData.habitatDataLists != null && 0 < DApiReceiverData.habitatDataLists.Count)
        {
            foreach (HabitatData habitat in DApiReceiverData.habitatDataLists)
            {
                if(habitat.status == 1 ||habitat.status == 3)
                {
                    float buildTime = (float)(DinoDateTime.GetDinosaurPstTime() - habitat.buildBeginDateTime).TotalSeconds + habitat.buildSpeedUpTime;
                    MasterHabitat masterHabitat = DApiReceiverData.masterHabitatLists[habitat.masterId - 1];
                    //建設状態とレベルアップでセットされるマスターが違う
                    int comparisonSec = (habitat.status == 1) ? masterHabitat.buildTime : DApiReceiverData.masterHabitatLists[masterHabitat.upgradeId - 1].buildTime;
                    if (buildTime < comparisonSec) {
                        habitat.buildSpeedUpTime += master.aValue;
                        //Habitatを検索
                        GameObject habitatObj = GameObjectList.habitats.Find(obj => obj.GetComponentInChildren<Habitat>().cData.no == habitat.no);
                        Habitat h = habitatObj != null ? habitatObj.GetComponentInChildren<Habitat>() : null;

                        if ( h != null) {
                            DebugPlayMode.Log ("[LocalNotification]habitat.no:" + habitat.no );
                            h.ResetLocalNotification ();
                            GameObjectList.ticketUseObjects.Add (h);
                        } 
                    }
                }
            }
        }
    }

    /// <summary>
    /// 建設スピードアップのチケットを使用できるかどうか
    /// </summary>
    public bool CanUseBuildMagicTempleSpeedUp()
    {
        bool ret = false;
        if (DApiReceiverData.magicTempleDataLists != null && 0 < DApiReceiverData.magicTempleDataLists.Count)
        {
            foreach (MagicTempleData magicTemple in DApiReceiverData.magicTempleDataLists)
            {
                if (magicTemple.status == 1 ||magicTemple.status == 3)
                {
                    float buildTime = (float)(DinoDateTime.GetDinosaurPstTime() - magicTemple.buildBeginDateTime).TotalSeconds + magicTemple.buildSpeedUpTime;
                    // Temples follow the habitat rules, but the upgrade master comes from the
                    // field named upgrade.
                    MasterMagicTemple masterMagicTemple = DApiReceiverData.masterMagicTemples[magicTemple.masterId - 1];
                    //建設状態とレベルアップでセットされるマスターが違う
                    int comparisonSec = (magicTemple.status == 1) ? masterMagicTemple.buildTime : DApiReceiverData.masterMagicTemples[masterMagicTemple.upgrade - 1].buildTime;
                    if (buildTime < comparisonSec)
                    {
                        ret = true;
                        break;
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 建設スピードアップのチケットを使用する
    /// </summary>
    /// <param name="master">チケットマスターデータ</param>
    public void BuildMagicTempleSpeedUp(MastermTicket master)
    {
        if (DApiReceiverData.magicTempleDataLists != null && 0 < DApiReceiverData.magicTempleDataLists.Count)
        {
            foreach (MagicTempleData temple in DApiReceiverData.magicTempleDataLists)
            {
                if(temple.status == 1 ||temple.status == 3)
                {
                    float buildTime = (float)(DinoDateTime.GetDinosaurPstTime() - temple.buildBeginDateTime).TotalSeconds + temple.buildSpeedUpTime;
                    MasterMagicTemple masterMagicTemple = DApiReceiverData.masterMagicTemples[temple.masterId - 1];
                    //建設状態とレベルアップでセットされるマスターが違う
                    int comparisonSec = (temple.status == 1) ? masterMagicTemple.buildTime : DApiReceiverData.masterMagicTemples[masterMagicTemple.upgrade - 1].buildTime;
                    if (buildTime < comparisonSec) {
                        // Temples receive no local notification reset; the temple object is only
                        // added to ticketUseObjects.
                        temple.buildSpeedUpTime += master.aValue;
                        GameObject templeObj = GameObjectList.magicTemples.Find(obj => obj.GetComponentInChildren<MagicTemple>().cData.no == temple.no);
                        MagicTemple mt = templeObj != null ? templeObj.GetComponentInChildren<MagicTemple>() : null;

                        if ( mt != null) {
                            GameObjectList.ticketUseObjects.Add (mt);
                        } 
                    }
                }
            }
        }
    }

    /// <summary>
    /// エネルギー回復のチケットを使用できるかどうか
    /// </summary>
    public bool CanUseEnergyUp()
    {
        //レベルから最大値を算出
        MasterPlayerLevelLimit masterPlayerLevelLimit = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1];
        // Usable while current energy is below the energy limit for the level from CalcPlayerLv.
        return (masterPlayerLevelLimit.energyLimit <= DApiReceiverData.playerData.nowEnergy) ? false : true;
    }

    /// <summary>
    /// エネルギー回復のチケットを使用する
    /// </summary>
    /// <param name="master">チケットマスターデータ</param>
    public void EnergyUp(MastermTicket master)
    {
        // The energy is added first and then clamped. For example, with a limit of 50, energy 45
        // and aValue 10, it becomes 55 and then 50.
        DApiReceiverData.playerData.nowEnergy += master.aValue;

        //ロード時のエネルギー最大値も越えないように調整
        MasterPlayerLevelLimit masterPlayerLevelLimit = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1];
        if (masterPlayerLevelLimit.energyLimit < DApiReceiverData.playerData.nowEnergy)
        {
            DApiReceiverData.playerData.nowEnergy = masterPlayerLevelLimit.energyLimit;
        }
    }
    /// <summary>
    /// オーブ回復のチケットを使用できるかどうか
    /// </summary>
    public bool CanUseOrbUp()
    {
        DebugPlayMode.Log("[Ticket]経過時間による回復前のオーブ数:" + DApiReceiverData.playerData.nowArenaOrb);
        // The time-based orb recovery is applied first, so this check itself can raise
        // nowArenaOrb; the result is true only while orbs stay below 3.
        ArenaBattle.ArenaManager.ArenaOrbUp();
        DebugPlayMode.Log("[Ticket]経過時間による回復後のオーブ数:" + DApiReceiverData.playerData.nowArenaOrb);
        MasterPlayerLevelLimit masterPlayerLevelLimit = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1];
        return (3 <= DApiReceiverData.playerData.nowArenaOrb) ? false : true;
    }

    /// <summary>
    /// オーブ回復のチケットを使用する
    /// </summary>
    /// <param name="master">チケットマスターデータ</param>
    public void OrbUp(MastermTicket master)
    {
        // Orbs are added and then clamped to 3, so 2 orbs plus an aValue of 2 give 4, stored as 3.
        DApiReceiverData.playerData.nowArenaOrb += master.aValue;
        MasterPlayerLevelLimit masterPlayerLevelLimit = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1];

        //最大を超えてないか
		if (3 < DApiReceiverData.playerData.nowArenaOrb)
        {
            DApiReceiverData.playerData.nowArenaOrb = 3;

        }
        DebugPlayMode.Log("[Ticket]オーブ回復後:" + DApiReceiverData.playerData.nowArenaOrb);
    }

	/// <summary>
	/// 育成アップのチケットが使えるかどうか
	/// </summary>
	/// <returns><c>true</c>, if breed rate up was caned, <c>false</c> otherwise.</returns>
    /// <param name="master">進化率up</param>
	public bool CanUseBreedRateUp(MastermTicket master)
	{
        // aValue names the rare level the ticket targets.
        int rareLevel = master.aValue;

        int[] existDinosaurIds = DApiReceiverData.playerData.dinosaurCollections;

        // Returns false when Dinosaur.IsBreedRateUpTicketBoostByRareLevel reports true for this
        // level.
        if(Dinosaur.IsBreedRateUpTicketBoostByRareLevel (rareLevel))
        {
            return false;
        }
        // Only the length of dinosaurCollections is read; ids 1 to Length are checked, and any
        // dinosaur of the target rare level with IsBreedHintBoost true makes the ticket unusable.
        for (int index = 0; index < existDinosaurIds.Length; index++)
        {
            int dinosaurId = index + 1;
            MasterDinosaur masterDinosaur = DApiAccess.getMasterDinosaurFromId(dinosaurId, DApiReceiverData.dinosaurMasters);
            if (masterDinosaur.rareLevel == rareLevel && Dinosaur.IsBreedHintBoost(dinosaurId))
            {
                return false;
            }
        }
        return true;
	}

	/// <summary>
	/// 育成アップ
	/// </summary>
    /// <param name="master">進化率up</param>
	public void BreedRateUp(MastermTicket master)
	{
        // aValue is the rare level, bValue the boost rate and cValue the remaining time; the boost
        // starts at the current game time.
        int rareLevel = master.aValue;
        int boostRate = master.bValue;
        int remainingTime = master.cValue;
        DinosaurLib.BreedRateUpTicketBoost breedRateUpTicketBoost = new BreedRateUpTicketBoost();
        breedRateUpTicketBoost.boostRate = boostRate;
        breedRateUpTicketBoost.boostBeginDateTime = DinoDateTime.GetDinosaurPstTime();
        breedRateUpTicketBoost.remainingTime = remainingTime;

        // The boost dictionary is created on first use.
        if(DApiReceiverData.playerData.breedRateUpTicketBoosts == null)
        {
            DApiReceiverData.playerData.breedRateUpTicketBoosts = new Dictionary<string, DinosaurLib.BreedRateUpTicketBoost>();
        }
        // Keyed by the rare level as text (level 3 gives "3"), so a new ticket replaces any
        // earlier boost for the same level.
        DApiReceiverData.playerData.breedRateUpTicketBoosts[rareLevel.ToString()] = breedRateUpTicketBoost;
        // The ticket's id and kind are passed to EffectMeasureManager.AddTicketData before the Lab
        // is registered.
        EffectMeasureManager.AddTicketData (master.id, master.kind);
        Lab l = GameObjectList.lab.GetComponentInChildren<Lab>();
        if (l != null) {
            GameObjectList.ticketUseObjects.Add (l);
        }
	}
}
