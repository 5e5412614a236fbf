/*
 * A MasterMapObject kind with no added members; MasterExpand lists these.
 */
namespace DinosaurLib
{
	public class ExpandCondition : MasterMapObject
	{
	}
}
