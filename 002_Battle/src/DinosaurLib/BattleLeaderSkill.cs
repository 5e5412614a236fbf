/*
 * A leader skill: the name and text CharaDetail shows, plus its effect details.
 */
namespace DinosaurLib
{
	public class BattleLeaderSkill
	{
		public int id { get; set; }
		public string name { get; set; }
		public string info { get; set; }
		public BattleLeaderSkillDetail[] mLeaderSkillDetail { get; set; }
	}
}
