/*
 * A guild's public data: name, emblems, member count, total trophies, country code, required
 * points and whether joining needs approval.
 */
namespace DinosaurLib
{
	public class GuildBaseInfo
	{
		public long id { get; set; }
		public string name { get; set; }
		public int coatArms { get; set; }
		public int titleMark { get; set; }
		public int memberCount { get; set; }
		public int guildTotalTrophy { get; set; }
		public string localCountryCode { get; set; }
		public int necPoint { get; set; }
		public bool needApproval { get; set; }
	}
}
