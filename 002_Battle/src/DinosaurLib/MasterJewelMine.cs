/*
 * Jewel mine map object; adds nothing to MasterMapObject's shared fields.
 */
namespace DinosaurLib
{
	public class MasterJewelMine : MasterMapObject
	{
	}
}
