namespace ArenaBattle
{
	/// <summary>
	/// A unit of the player's team in an arena battle.
	/// </summary>
	public class Player : Battle.Player
	{
	}
}
