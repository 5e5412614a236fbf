namespace DinosaurLib
{
	public class BattleLeaderSkillDetail
	{
		public int kind { get; set; }
		public float cValue { get; set; }
	}
}
