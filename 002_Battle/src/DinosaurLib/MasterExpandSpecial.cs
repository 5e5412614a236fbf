/*
 * Master data for special expansion: an array of ExpandCondition entries.
 */
namespace DinosaurLib
{
	public class MasterExpandSpecial
	{
		public ExpandCondition[] expandConditions { get; set; }
	}
}
