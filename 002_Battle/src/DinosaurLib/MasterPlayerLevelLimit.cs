/*
 * Caps tied to a player level: energy, friends, and storage for eggs, tickets and treasures.
 */
namespace DinosaurLib
{
	public class MasterPlayerLevelLimit
	{
		public int energyLimit { get; set; }
		public int friendLimit { get; set; }
		public int eggStorageLimit { get; set; }
		public int ticketStorageLimit { get; set; }
		public int treasureStorageLimit { get; set; }
	}
}
