/*
 * One step of a starter bundle: its pack's product ids for Android and iOS, how long it lasts and
 * its gap from the previous step, and the dragon, jewels, coins and foods it lists, each with its
 * own product id.
 */
namespace DinosaurLib
{
	public class MasterStarterBundleDetail
	{
		public int order { get; set; }
		public string packProductIdAndroid { get; set; }
		public string packProductIdIOS { get; set; }
		public int packDuration { get; set; }
		public int packIntervalFromPrevious { get; set; }
		public int dragonId { get; set; }
		public string dragonProductId { get; set; }
		public int jewels { get; set; }
		public string jewelsProductId { get; set; }
		public int coins { get; set; }
		public string coinsProductId { get; set; }
		public int foods { get; set; }
		public string foodsProductId { get; set; }
	}
}
