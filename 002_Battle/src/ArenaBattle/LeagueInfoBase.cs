/*
 * A league record: previous and current class ids, when the class changed, and when it ends.
 */
using System;

namespace ArenaBattle
{
	public class LeagueInfoBase
	{
		public int id { get; set; }
		public int beforeLeagueClassId { get; set; }
		public int leagueClassId { get; set; }
		public DateTime leagueClassUpdate { get; set; }
		public DateTime endDatetime { get; set; }
	}
}
