/*
 * One stage's enemies; Manager builds one enemy object per entry.
 */
namespace DinosaurLib
{
	public class BattleStageInfo
	{
		public EnemyCharaStatus[] enemies { get; set; }
	}
}
