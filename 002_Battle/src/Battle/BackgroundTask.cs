using System;
using DinosaurLib;

namespace Battle
{
	/// <summary>
	/// Saves the player's whole state at the server; GeneralServerDataEnd tells whether it went through.
	/// </summary>
	public static class BackgroundTask
	{
		public static event Action<bool> GeneralServerDataEnd;

		public static void GeneralServerData()
		{
			AccountManager.SendPlayerData(CallbackSendPlayerData, AccountManager.PlayerDataSaveMode.Normal);
		}

		static void CallbackSendPlayerData(DApiAccessResult result)
		{
			if (GeneralServerDataEnd != null)
			{
				GeneralServerDataEnd(result.code == DApiAccessResult.EnumResult.RECEV_OK);
			}
		}
	}
}
