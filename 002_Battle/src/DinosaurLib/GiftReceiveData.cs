/*
 * One received gift: its id, kind, sender's name and send time, two plain values, and the jewels,
 * egg, tickets and stones it grants.
 */
using System;

namespace DinosaurLib
{
	public class GiftReceiveData
	{
		public int giftId { get; set; }
		public int giftKind { get; set; }
		public string friendName { get; set; }
		public DateTime giftSendTime { get; set; }
		public int aValue { get; set; }
		public int bValue { get; set; }
		public int acqJewel { get; set; }
		public GiftEggData acqEgg { get; set; }
		public GiftTicketData[] acqTickets { get; set; }
		public GiftStoneData[] acqStones { get; set; }
	}
}
