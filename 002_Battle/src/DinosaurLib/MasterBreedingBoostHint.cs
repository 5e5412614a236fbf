/*
 * A boost hint's master record: the creature, boost time, jewel cost, ratio, and the boost-up
 * limit and rates.
 */
namespace DinosaurLib
{
	public class MasterBreedingBoostHint
	{
		public int dragonId { get; set; }
		public int boostTime { get; set; }
		public int jewels { get; set; }
		public int ratio { get; set; }
		public int maxBoostUp { get; set; }
		public int boostUpRate { get; set; }
		public int boostUpgradeRate { get; set; }
	}
}
