namespace ArenaBattle
{
	/// <summary>
	/// Special orb counts: CHECKED leaves no orb for the season that has been closed.
	/// </summary>
	public enum ArenaOrbStatus
	{
		CHECKED,
	}
}
