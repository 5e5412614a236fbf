/*
 * Purchase master data: the array of purchasable MasterPurchaseItem entries.
 */
namespace DinosaurLib
{
	public class MasterPurchase
	{
		public MasterPurchaseItem[] items { get; set; }
	}
}
