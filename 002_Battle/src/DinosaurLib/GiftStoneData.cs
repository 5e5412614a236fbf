/*
 * Stones in a gift: which stone and how many.
 */
namespace DinosaurLib
{
	public class GiftStoneData
	{
		public int stoneId { get; set; }
		public int count { get; set; }
	}
}
