/*
 * A treasure entry holding ticket ids, ticket rates and a maximum ticket count.
 */
namespace DinosaurLib
{
	public class MastermTreasure
	{
		public int id { get; set; }
		public string name { get; set; }
		public int[] ticketIds { get; set; }
		public int[] ticketRates { get; set; }
		public int ticketMaxCount { get; set; }
	}
}
