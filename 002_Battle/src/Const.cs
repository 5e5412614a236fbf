public static class Const
{
	/// <summary>
	/// Reward kinds of the daily login bonus; the stone kinds follow one another from Stone01.
	/// </summary>
	public enum AttributeOfLogInBonus
	{
		Coins = 1,
		Jewels,
		Foods,
		OneTimeEgg,
		Stone01 = 11,
		Stone05,
		Stone10,
		Stone25,
		Stone50,
	}
}
