/*
 * A daily bonus period: start and end times and its per-entry details.
 */
using System;

namespace DinosaurLib
{
	public class DailyBonusInfo
	{
		public int id { get; set; }
		public DateTime beginDatetime { get; set; }
		public DateTime endDatetime { get; set; }
		public DailyBonusInfoDetail[] infoDetails { get; set; }
	}
}
