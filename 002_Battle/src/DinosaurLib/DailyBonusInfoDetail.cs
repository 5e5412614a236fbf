/*
 * One daily bonus entry: an attribute number and a count.
 */
namespace DinosaurLib
{
	public class DailyBonusInfoDetail
	{
		public int attribute { get; set; }
		public int count { get; set; }
	}
}
