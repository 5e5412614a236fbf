/*
 * A ticket master entry: id, name, kind and the three values aValue, bValue and cValue.
 */
namespace DinosaurLib
{
	public class MastermTicket
	{
		public int id { get; set; }
		public string name { get; set; }
		public int kind { get; set; }
		public int aValue { get; set; }
		public int bValue { get; set; }
		public int cValue { get; set; }
	}
}
