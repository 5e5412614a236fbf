/*
 * An announcement type that declares no members of its own.
 */
namespace DinosaurLib
{
	public class MasterAnnouncement
	{
	}
}
