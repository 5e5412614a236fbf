/*
 * A breeding boost compound's start and end ratios.
 */
namespace DinosaurLib
{
	public class MasterBreedBoostCompound
	{
		public float startRatio { get; set; }
		public float endRatio { get; set; }
	}
}
