/*
 * Food master data type; it declares no members at all.
 */
namespace DinosaurLib
{
	public class MasterFood
	{
	}
}
