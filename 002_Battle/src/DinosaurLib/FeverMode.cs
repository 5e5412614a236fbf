/*
 * Holds the two-value fever Mode enum: Off and On.
 */
namespace DinosaurLib
{
	public static class FeverMode
	{
		public enum Mode
		{
			Off,
			On,
		}
	}
}
