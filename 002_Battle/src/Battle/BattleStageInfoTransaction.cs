/*
 * Tracks progress within a battle: Init moves to the given stage, sets the turn back to 1 and
 * zeroes the egg and treasure counts.
 */
namespace Battle{
	public class BattleStageInfoTransaction
	{
		public int nowStage{ set; get; }

		public int nowTurn{ set; get; }

		public int eggCount{ set; get; }

		public int treasureCount{ set; get; }

		public void Init(int stage){
			nowStage = stage;
			nowTurn = 1;
			eggCount = 0;
			treasureCount = 0;
		}
	}
}
