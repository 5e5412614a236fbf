/*
 * A league event type that declares no members of its own.
 */
namespace DinosaurLib
{
	public class LeagueBonusEvent
	{
	}
}
