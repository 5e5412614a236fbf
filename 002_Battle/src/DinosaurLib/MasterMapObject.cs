/*
 * Fields shared by every map object master type; MasterHabitat, MasterNest and the other
 * subclasses here add their own on top.
 */
namespace DinosaurLib
{
	public class MasterMapObject
	{
		public int id { get; set; }
		public string name { get; set; }
		public string info { get; set; }
		public int level { get; set; }
		public int releaseArea { get; set; }
		public int sellFlag { get; set; }
		public int coinsToBuy { get; set; }
		public int buildTime { get; set; }
	}
}
