namespace Battle
{
	/// <summary>
	/// A battle unit's figures: its creature (charaNo is the master id), whose it is and its strength;
	/// an enemy's also what it leaves when defeated.
	/// </summary>
	public class CharaStatus
	{
		public int charaNo;
		public string name;
		public int exp;
		public bool leader;
		public DinosaurLib.BattleSettingParam.MemberKind memberKind;
		public int attack;
		public int maxHp;
		public int hp;
		public DinosaurLib.EnemyCharaStatus enemyCharaStatus;
	}
}
