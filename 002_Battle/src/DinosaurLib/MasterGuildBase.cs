/*
 * Guild base master data: the member cap that GuildInfoDialog shows as each guild's limit.
 */
namespace DinosaurLib
{
	public class MasterGuildBase
	{
		public int memberLimit { get; set; }
	}
}
