/*
 * A master data type that declares no members of its own.
 */
namespace DinosaurLib
{
	public class MasterExBreedSpecial
	{
	}
}
