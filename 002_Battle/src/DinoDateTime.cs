using System;

/// <summary>
/// The game's clock runs on Pacific Standard Time, eight hours behind UTC.
/// </summary>
public static class DinoDateTime
{
	public const int OneDaySec = 86400;

	public static DateTime GetDinosaurPstTime(bool isLog = false)
	{
		DateTime pst = DateTime.UtcNow.AddHours(-8);
		if (isLog)
		{
			DebugPlayMode.Log("PST:" + pst);
		}
		return pst;
	}
}
