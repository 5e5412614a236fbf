/*
 * Master data type that declares no members; instances carry no values.
 */
namespace DinosaurLib
{
	public class MasterPurchaseDragonJewelAndProductId
	{
	}
}
