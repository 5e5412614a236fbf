/// <summary>
/// The tabs of the league log.
/// </summary>
public class LeagueLogCategoryTab : TabBase
{
	public enum TAB
	{
		DEFENSE,
	}
}
