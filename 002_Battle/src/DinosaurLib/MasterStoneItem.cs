/*
 * One stone entry: its id and its name.
 */
namespace DinosaurLib
{
	public class MasterStoneItem
	{
		public int id { get; set; }
		public string name { get; set; }
	}
}
