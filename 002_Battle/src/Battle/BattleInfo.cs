/*
 * Holds the data for one battle area: its number plus the master area, area data, stage and
 * setting records. CalClearAreaId only reads the cleared area id from the received player data.
 */
using DinosaurLib;
namespace Battle{
	public class BattleInfo
	{
		public int no{ set; get; }
		public DinosaurLib.BattleAreaInfo masterBattleAreaInfo{ set; get; }
		public DinosaurLib.BattleAreaInfoData battleAreaInfoData{ set; get; }
		public DinosaurLib.BattleStageInfo[] battleStageInfos{ set; get; }
		public DinosaurLib.BattleSettingInfo battleSettingInfo{ set; get; }

		public static int CalClearAreaId()
		{
			return DApiReceiverData.playerData.clearAreaId;
		}
	}

}
