/*
 * A guild ranking type that declares no members of its own.
 */
namespace DinosaurLib
{
	public class GuildTopRankInfo
	{
	}
}
