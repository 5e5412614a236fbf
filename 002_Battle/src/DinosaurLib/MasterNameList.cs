/*
 * Name list master data type; it declares no members of its own.
 */
namespace DinosaurLib
{
	public class MasterNameList
	{
	}
}
