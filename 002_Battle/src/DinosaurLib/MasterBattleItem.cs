/*
 * A battle item's master record: id, name and fill-up count.
 */
namespace DinosaurLib
{
	public class MasterBattleItem
	{
		public int id { get; set; }
		public string name { get; set; }
		public int fillUpCnt { get; set; }
	}
}
