/*
 * One purchasable item: name, amount, store product id, price as a float, buy and app kinds, and a
 * sell flag.
 */
namespace DinosaurLib
{
	public class MasterPurchaseItem
	{
		public int id { get; set; }
		public string name { get; set; }
		public int amount { get; set; }
		public string productID { get; set; }
		public float price { get; set; }
		public int buyKind { get; set; }
		public int appkind { get; set; }
		public int sellFlag { get; set; }
	}
}
