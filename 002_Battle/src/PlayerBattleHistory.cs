using UnityEngine;
using DinosaurLib;

/// <summary>
/// プレイヤーバトル履歴クラス
/// </summary>
public class PlayerBattleHistory
{
	public PlayerBattleHistory()
	{
	}
	
	/// <summary>
	/// クリア済み冒険ID
	/// </summary>
	public static int ClearAreaId()
	{
		// Reads from the cached player data, not from the server.
		return DApiReceiverData.playerData.clearAreaId;
	}
}
