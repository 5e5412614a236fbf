namespace DinosaurLib
{
	public static class GuildSettingParam
	{
		public enum JoinRequestReturnKind
		{
			APPROVAL,
			REJECT,
		}
	}
}
