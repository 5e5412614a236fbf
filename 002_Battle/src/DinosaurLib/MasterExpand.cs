/*
 * Master expansion data: a list of ExpandCondition entries.
 */
namespace DinosaurLib
{
	public class MasterExpand
	{
		public ExpandCondition[] expandConditions { get; set; }
	}
}
