/*
 * Guild search filters: name, country code, member and point ranges, and a type flag.
 */
namespace DinosaurLib
{
	public class GuildBaseInfoSearch
	{
		public string guildName { get; set; }
		public string localCountryCode { get; set; }
		public int memberMin { get; set; }
		public int memberMax { get; set; }
		public int necPointMin { get; set; }
		public bool type { get; set; }
	}
}
