using UnityEngine;
using DinosaurLib;

namespace Battle
{
	/// <summary>
	/// The battle scene, set up from the chosen area, the helping friend and the difficulty; the map
	/// it was started from is hidden meanwhile.
	/// </summary>
	public class Manager : MonoBehaviour
	{
		public UILabel stage;
		public UILabel battleCount;
		public UILabel friendName;
		BattleInfo _battleInfo;
		PlayerFriendData _friendData;
		MassItem.Difficulty _difficulty;

		public static bool checkAreaCleared(int areaId)
		{
			return areaId <= DApiReceiverData.playerData.clearAreaId;
		}

		public void Initalize(BattleInfo info, PlayerFriendData friendData, GameObject root, MassItem.Difficulty difficulty)
		{
			_battleInfo = info;
			_friendData = friendData;
			_difficulty = difficulty;
			root.SetActive(false);
			stage.text = string.Format(Localization.Get("BattleMapArea"), info.no);
			battleCount.text = info.masterBattleAreaInfo.battleCount.ToString();
			friendName.text = friendData != null ? friendData.friendName : "";
			StartCoroutine(NowLoading.DisableNowLoading(0f));
		}
	}
}
