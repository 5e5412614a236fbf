/*
 * A guild join request carrying a single int, datas.
 */
namespace DinosaurLib
{
	public class GuildJoinRequest
	{
		public int datas { get; set; }
	}
}
