/*
 * Tickets in a gift: which ticket, how many, and optional validity days.
 */
namespace DinosaurLib
{
	public class GiftTicketData
	{
		public int ticketId { get; set; }
		public int count { get; set; }
		public int? validityDays { get; set; }
	}
}
