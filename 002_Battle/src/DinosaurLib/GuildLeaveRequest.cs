/*
 * A guild leave request carrying a single int, datas.
 */
namespace DinosaurLib
{
	public class GuildLeaveRequest
	{
		public int datas { get; set; }
	}
}
