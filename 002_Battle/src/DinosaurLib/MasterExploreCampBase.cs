/*
 * Master data type with no members; instances carry no values.
 */
namespace DinosaurLib
{
	public class MasterExploreCampBase
	{
	}
}
