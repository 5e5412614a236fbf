/*
 * One creature kind's master record. The battle code reads name, attribute id and rareLevel, which
 * Manager's Defeat turns into a drop pop-up type. battleLeaderSkill may be null, and CharaDetail
 * then shows "-".
 */
namespace DinosaurLib
{
	public class MasterDinosaur
	{
		public int id { get; set; }
		public string name { get; set; }
		public int dinosaurAttributeId { get; set; }
		public int rareLevel { get; set; }
		/// <summary>
		/// rarity is the value CharaTeamEditThumbnail shows for the Rarity sort.
		/// </summary>
		public double rarity { get; set; }
		public int level { get; set; }
		public int releaseArea { get; set; }
		public int sellFlag { get; set; }
		public int coinsToBuy { get; set; }
		public int hatchingTime { get; set; }
		public int breedingTime { get; set; }
		public string info { get; set; }
		public string hint { get; set; }
		public int allowLeagueClass { get; set; }
		public int battleSkillId { get; set; }
		public BattleSkill battleSkill { get; set; }
		public int battleLeaderSkillId { get; set; }
		public BattleLeaderSkill battleLeaderSkill { get; set; }
		public DinoMotion motion { get; set; }
	}
}
