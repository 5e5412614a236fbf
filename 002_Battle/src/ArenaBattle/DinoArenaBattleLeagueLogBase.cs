/*
 * One defense log entry in an arena league: the player's name and points.
 */
namespace ArenaBattle
{
	public class DinoArenaBattleLeagueLogBase
	{
		public int id { get; set; }
		public string playerName { get; set; }
		public int point { get; set; }
	}
}
