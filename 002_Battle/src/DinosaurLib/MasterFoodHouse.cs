/*
 * Food house map object; adds nothing to the MasterMapObject fields.
 */
namespace DinosaurLib
{
	public class MasterFoodHouse : MasterMapObject
	{
	}
}
