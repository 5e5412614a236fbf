/*
 * A MasterMapObject kind that adds no members of its own.
 */
namespace DinosaurLib
{
	public class MasterBreedingCave : MasterMapObject
	{
	}
}
