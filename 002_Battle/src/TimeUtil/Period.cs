/*
 * Twelve ordered values, First through Twelfth, whose underlying ints are 0 to 11.
 */
namespace TimeUtil
{
	public enum Period
	{
		First,
		Second,
		Third,
		Fourth,
		Fifth,
		Sixth,
		Seventh,
		Eighth,
		Ninth,
		Tenth,
		Eleventh,
		Twelfth,
	}
}
