/*
 * A gifted egg: its id and optional validity days.
 */
namespace DinosaurLib
{
	public class GiftEggData
	{
		public int id { get; set; }
		public int? validityDays { get; set; }
	}
}
