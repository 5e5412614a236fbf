using DinosaurLib;

/// <summary>
/// Whose map is shown: playerData is the shown player's data, null (or the own data) on the own map.
/// </summary>
public static class CurrentPlayer
{
	public static PlayerData playerData;

	public static bool IsPlayer()
	{
		return playerData == null || playerData == DApiReceiverData.playerData;
	}

	public static bool IsFriend()
	{
		return !IsPlayer() && DApiReceiverData.playerFriendDatas != null
			&& DApiReceiverData.playerFriendDatas.Exists(f => f.id == playerData.playerNo && f.status == PlayerFriendData.Status.FRIEND);
	}
}
