/*
 * Map object subtype that adds nothing to MasterMapObject's shared fields.
 */
namespace DinosaurLib
{
	public class MasterSeinegeneration : MasterMapObject
	{
	}
}
