/*
 * Enums for join-request answers and guild treasure states.
 */
namespace DinosaurLib
{
	public static class GuildSettingParam
	{
		public enum JoinRequestReturnKind
		{
			APPROVAL,
			REJECT,
		}

		public enum GuildTreasureState
		{
			BEFORE,
			OPEN,
			CLOSED,
		}
	}
}
