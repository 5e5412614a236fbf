/*
 * Holds the MasterMapObjectType enum, whose HABITAT value is 1.
 */
namespace DinosaurLib
{
	public static class Define
	{
		public enum MasterMapObjectType
		{
			HABITAT = 1,
		}
	}
}
