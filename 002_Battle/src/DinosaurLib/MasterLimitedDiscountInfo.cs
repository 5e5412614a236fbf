/*
 * A limited discount: its id, start and end times, jewel and egg amounts, UI kind and product id.
 */
namespace DinosaurLib
{
	public class MasterLimitedDiscountInfo
	{
		public int id { get; set; }
		public long startTime { get; set; }
		public long endTime { get; set; }
		public int availableJewel { get; set; }
		public int availableEgg { get; set; }
		public int uiKind { get; set; }
		public string productId { get; set; }
	}
}
