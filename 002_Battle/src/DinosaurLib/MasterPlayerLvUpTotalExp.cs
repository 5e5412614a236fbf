/*
 * Player level-up total experience entry holding the single nesExp value.
 */
namespace DinosaurLib
{
	public class MasterPlayerLvUpTotalExp
	{
		public int nesExp { get; set; }
	}
}
