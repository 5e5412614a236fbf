/*
 * A guild edit: who made it and the new base info.
 */
namespace DinosaurLib
{
	public class EditGuildSetting
	{
		public int editted_by { get; set; }
		public GuildBaseInfo guild_info { get; set; }
	}
}
