namespace ArenaBattle
{
	public class DinoArenaBattleLeagueLogBase
	{
	}
}
