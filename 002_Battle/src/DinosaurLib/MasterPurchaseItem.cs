namespace DinosaurLib
{
	public class MasterPurchaseItem
	{
		public int id { get; set; }
		public int price { get; set; }
	}
}
