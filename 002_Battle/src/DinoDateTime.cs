using System;
using DinosaurLib;
using UnityEngine;

/// <summary>
/// The game's clock: the server's UTC time that came with the player's data, run on by the time
/// passed since, in Pacific Standard Time (eight hours behind UTC). Before any server time it is
/// the device's.
/// </summary>
public static class DinoDateTime
{
	public const int OneDaySec = 86400;
	static DateTime serverUtc;
	static float receivedAt;

	public static DateTime GetDinosaurPstTime(bool isLog = false)
	{
		if (DApiReceiverData.apiUtcDateTime != serverUtc)
		{
			serverUtc = DApiReceiverData.apiUtcDateTime;
			receivedAt = Time.realtimeSinceStartup;
		}
		DateTime utc = serverUtc == default(DateTime) ? DateTime.UtcNow : serverUtc.AddSeconds(Time.realtimeSinceStartup - receivedAt);
		DateTime pst = utc.AddHours(-8);
		if (isLog)
		{
			DebugPlayMode.Log("PST:" + pst);
		}
		return pst;
	}
}
