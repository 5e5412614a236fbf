using System;
using DinosaurLib;

public static class Dinosaur
{
	/// <summary>
	/// A dinosaur gains a level every LV_EXP EXP and grows into its second generation at GENERATION_2ND_LV.
	/// </summary>
	const int LV_EXP = 100;
	const int GENERATION_2ND_LV = 11;

	public enum Generation
	{
		GENERATION_1ST,
		GENERATION_2ND,
	}

	public enum DinoStatus
	{
		Sim1St,
		Battle1St,
		Battle2nd,
	}

	public enum AttributeIconStatus
	{
		SmallIcon,
		Thumbnail,
	}

	public static class Motion
	{
		public enum KIND_INDEX
		{
			ATTACK,
		}
	}

	public static string AttributeIconName(int attributeId, AttributeIconStatus status)
	{
		return string.Format("Icon_Cmm_Attribute{0}_{1}", attributeId, status);
	}

	public static string DinosaurIconName(int masterId, DinoStatus status)
	{
		return string.Format("Icon_Cmm_Dinosaur{0:d3}_{1}", masterId, status);
	}

	public static string GetEggName(int masterId)
	{
		return string.Format("Egg{0:d3}", masterId);
	}

	public static MasterDinosaur GetMasterData(int masterId)
	{
		return DApiReceiverData.dinosaurMasters[masterId - 1];
	}

	public static int GetAttributeId(int masterId)
	{
		return GetMasterData(masterId).dinosaurAttributeId;
	}

	public static int CalcDinosaurLv(int exp)
	{
		return exp / LV_EXP + 1;
	}

	public static Generation CalcGenerationFromExp(int exp)
	{
		return CalcDinosaurLv(exp) < GENERATION_2ND_LV ? Generation.GENERATION_1ST : Generation.GENERATION_2ND;
	}

	/// <summary>
	/// A leader skill works once its dinosaur has grown into the second generation.
	/// </summary>
	public static bool leaderSkillAllow(int masterId, int lv)
	{
		return GetMasterData(masterId).battleLeaderSkill != null && GENERATION_2ND_LV <= lv;
	}

	public static int CountDragonCollection()
	{
		int count = 0;
		foreach (int collection in DApiReceiverData.playerData.dinosaurCollections)
		{
			if (0 < collection)
			{
				count++;
			}
		}
		return count;
	}

	public static DinosaurData GetDinosaurData(DateTime no)
	{
		return DApiReceiverData.dinosaurDatas.Find(d => d.no == no);
	}

	public static bool CheckTeam(DateTime no)
	{
		return Array.Exists(DApiReceiverData.playerData.battleMemberData, m => m.dragonId == no);
	}

	public static int GetBattleMemberCount()
	{
		return Array.FindAll(DApiReceiverData.playerData.battleMemberData, m => GetDinosaurData(m.dragonId) != null).Length;
	}

	/// <summary>
	/// True while a team member is breeding in a cave or evolving in a temple.
	/// </summary>
	public static bool GetBattleMemberBusy()
	{
		foreach (BattleMemberData member in DApiReceiverData.playerData.battleMemberData)
		{
			if (DApiReceiverData.labDataLists.Exists(l => l.breeding != 0 && (l.baseADinosaurId == member.dragonId || l.baseBDinosaurId == member.dragonId))
				|| DApiReceiverData.evolutionTempleDataLists.Exists(e => e.evolution != 0 && (e.baseADinosaurId == member.dragonId || e.baseBDinosaurId == member.dragonId)))
			{
				return true;
			}
		}
		return false;
	}

	public static double CalAverageBattleMemberRarity()
	{
		double total = 0;
		int count = 0;
		foreach (BattleMemberData member in DApiReceiverData.playerData.battleMemberData)
		{
			DinosaurData data = GetDinosaurData(member.dragonId);
			if (data != null)
			{
				total += GetMasterData(data.dinosaurMasId).rarity;
				count++;
			}
		}
		return count == 0 ? 0 : total / count;
	}

	/// <summary>
	/// Ratio added by steps boost steps: rate for the first step, and upgradeRate more for each further step.
	/// </summary>
	public static double GetBoostUpRate(double rate, double upgradeRate, int steps)
	{
		return rate + upgradeRate * (steps - 1);
	}

	public static bool IsBreedRateUpTicketBoostByRareLevel(int rareLevel)
	{
		BreedRateUpTicketBoost boost;
		return DApiReceiverData.playerData.breedRateUpTicketBoosts != null
			&& DApiReceiverData.playerData.breedRateUpTicketBoosts.TryGetValue(rareLevel.ToString(), out boost)
			&& DinoDateTime.GetDinosaurPstTime() < boost.boostBeginDateTime.AddSeconds(boost.remainingTime);
	}

	/// <summary>
	/// True while a bought breeding boost for that dinosaur is running; breedHintBoosts is indexed by id - 1.
	/// </summary>
	public static bool IsBreedHintBoost(int dinosaurId)
	{
		BreedHintBoost[] boosts = DApiReceiverData.playerData.breedHintBoosts;
		if (boosts == null || boosts.Length < dinosaurId || boosts[dinosaurId - 1] == null || boosts[dinosaurId - 1].boostUp <= 0)
		{
			return false;
		}
		MasterBreedingBoostHint hint = Array.Find(DApiReceiverData.masterBreedingBoostHints, h => h.dragonId == dinosaurId);
		return hint != null && DinoDateTime.GetDinosaurPstTime() < boosts[dinosaurId - 1].boostBeginDateTime.AddSeconds(hint.boostTime);
	}
}
