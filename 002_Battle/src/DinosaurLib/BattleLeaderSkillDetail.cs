/*
 * One effect of a leader skill: its kind and its value.
 */
namespace DinosaurLib
{
	public class BattleLeaderSkillDetail
	{
		public int kind { get; set; }
		public int cValue { get; set; }
	}
}
