/*
 * Master data for a battle area: stage count, energy cost, exp reward, boss, required creature
 * kinds and item drop settings.
 */
namespace DinosaurLib
{
	public class BattleAreaInfo
	{
		public int id { get; set; }
		public int battleCount { get; set; }
		public int consumptionEnergy { get; set; }
		public int exp { get; set; }
		public int bossDragonId { get; set; }
		public int necessityDragonKindCount { get; set; }
		public int[] itemDropIDs { get; set; }
		public int[] itemDropRates { get; set; }
		public int itemDropRate { get; set; }
		public int itemMaxCount { get; set; }
	}
}
