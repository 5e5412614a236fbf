namespace DinosaurLib
{
	/// <summary>
	/// The side of a friend invitation: INVITED the player invited, INVITED_2 the player was invited.
	/// </summary>
	public enum EnumFriend
	{
		FREIND_STATE_INVITED = 1,
		FREIND_STATE_INVITED_2 = 2,
	}
}
