namespace DinosaurLib
{
	/// <summary>
	/// A dinosaur as an enemy in battle: its figures, and what it leaves when defeated (rates in
	/// percent; an id of 0 drops nothing).
	/// </summary>
	public class EnemyCharaStatus
	{
		public int masterId { get; set; }
		public int hp { get; set; }
		public int attack { get; set; }
		public int coin { get; set; }
		public int food { get; set; }
		public int eggDropRate { get; set; }
		public int itemDropID { get; set; }
		public int itemDropRate { get; set; }
		public int treasureDropID { get; set; }
		public int treasureDropRate { get; set; }
		public int stoneDropID { get; set; }
		public int stoneDropRate { get; set; }
	}
}
