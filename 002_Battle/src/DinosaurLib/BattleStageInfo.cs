namespace DinosaurLib
{
	public class BattleStageInfo
	{
	}
}
