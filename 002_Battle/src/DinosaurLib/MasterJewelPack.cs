/*
 * One jewel pack offer: grade, name, jewels, days and its Android product id.
 */
namespace DinosaurLib
{
	public class MasterJewelPack
	{
		public int grade { get; set; }
		public string name { get; set; }
		public int jewels { get; set; }
		public int days { get; set; }
		public string productIdAndroid { get; set; }
	}
}
