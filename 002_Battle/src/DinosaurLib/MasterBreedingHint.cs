/*
 * A breeding hint: the creature, its two base creatures, and the jewel cost.
 */
namespace DinosaurLib
{
	public class MasterBreedingHint
	{
		public int dragonId { get; set; }
		public int baseDraAId { get; set; }
		public int baseDraBId { get; set; }
		public int jewels { get; set; }
	}
}
