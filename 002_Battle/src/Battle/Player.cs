namespace Battle
{
	/// <summary>
	/// A unit of the team in battle.
	/// </summary>
	public class Player
	{
		public CharaStatus status;
		public bool dead;
	}
}
