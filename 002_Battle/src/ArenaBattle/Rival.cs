namespace ArenaBattle
{
	/// <summary>
	/// A unit of the rival's team in an arena battle.
	/// </summary>
	public class Rival : Battle.Player
	{
	}
}
