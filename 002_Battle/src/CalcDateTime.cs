public static class CalcDateTime
{
	/// <summary>
	/// Seconds as "HH:MM:SS"; hours go past 24 and a negative count shows as zero.
	/// </summary>
	public static string IntToString(int sec)
	{
		if (sec < 0)
		{
			sec = 0;
		}
		return string.Format("{0:D2}:{1:D2}:{2:D2}", sec / 3600, sec / 60 % 60, sec % 60);
	}
}
