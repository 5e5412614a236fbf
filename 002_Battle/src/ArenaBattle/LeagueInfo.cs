/*
 * The player's league state: base info and the defense logs.
 */
namespace ArenaBattle
{
	public class LeagueInfo
	{
		public LeagueInfoBase infoBase { get; set; }
		public DinoArenaBattleLeagueLogBase[] defenseLogs { get; set; }
	}
}
