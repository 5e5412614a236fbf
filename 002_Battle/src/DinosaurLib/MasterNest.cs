/*
 * Nest map object, adding a jewel price and an upgrade value.
 */
namespace DinosaurLib
{
	public class MasterNest : MasterMapObject
	{
		public int jewelsToBuy { get; set; }
		public int upgrade { get; set; }
	}
}
