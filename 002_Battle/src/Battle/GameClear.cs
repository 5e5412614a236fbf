/*
 * Shows the boss-clear result screen and writes the battle's drops into the player data held in
 * memory, then saves that data to the server. Initalize is static and works through the instance
 * that Awake stores, so the prefab must be awake before it is called. It fills the labels,
 * rebuilds the reward icon grid and the centred egg row, and then applies the drops in
 * SetDropItem. OK, or the Android back key, starts one save. Its callback either hands control to
 * Manager.OnGameClear and hides the screen, or opens a retry dialog. DropItem,
 * DApiReceiverData.playerData and Manager.instance are the shared state this code reads and
 * changes.
 */
using UnityEngine;
using DinosaurLib;
using System;
using System.Collections.Generic;
using TapjoyUnity;

namespace Battle
{
	/// <summary>
	/// クリア後の表示
	/// </summary>
	public class GameClear : MonoBehaviour
	{
		public const string PF = "Prefab/Battle/Gameclear";
		/// <summary>
		/// Singleton that Awake assigns; every static entry point reaches the labels and grids
		/// through it.
		/// </summary>
		public static GameClear instance;

		private const string EGG_SPACE_PATH = "center/eggSpace";
		/// <summary>
		/// Holds the egg-row parent object; EggAlignment shifts it left by half the row width from
		/// _eggSpaceX, where the prefab put it.
		/// </summary>
		private GameObject _eggSpace;
		/// <summary>
		/// The prefab-authored x of the egg row, read once in Awake. Each EggAlignment call offsets
		/// from this same origin, so repeated calls do not add their shifts together.
		/// </summary>
		private float _eggSpaceX;
		
		// ひよこを配置する個数(Max10)
		private const int MAX_ITEM_COUNT = 10;

		// アイテムを配置する親のパス
		private const string GRID_PATH = "center/itemSpace/Grid";
		/// <summary>
		/// NGUI grid that holds item, treasure and stone icons; it is laid out again by Reposition
		/// once it has been filled.
		/// </summary>
		private UIGrid _listGrid;

		private const string VL_FORMAT = "×{0}";
		public UILabel stage;
		public UILabel coin;
		public UILabel food;
		public UILabel exp;
		/// <summary>
		/// Set by SetDropItem when this clear raises the player's highest cleared area for the
		/// chosen difficulty. Initalize resets it, and the save callback passes it to
		/// Manager.OnGameClear.
		/// </summary>
		private bool _clearAreaDialogOpen = false;
		
		/// <summary>
		/// Written when OK is pressed and reset in Start; no code shown here reads it.
		/// </summary>
		bool gameClear = false;
		/// <summary>
		/// Gap in pixels between egg icons. It is used both for each icon's x position and for the
		/// total row width that centres the row.
		/// </summary>
		private const int SPACE = 20;
		private const float ITEM_SCALE = 1.0f;
		private const float EGG_SCALE = 1.0f;
		
		[SerializeField]
		private UISprite _arrow;
		[SerializeField]
		private UILabel itemNothing;
		[SerializeField]
		private UILabel eggNothing;
		
		/// <summary>
		/// Public flags that SetDropItem raises for a level-up and for a newly cleared area. Only
		/// Awake sets them false; Initalize does not reset them.
		/// </summary>
		public bool lvUpFlag;
		public bool areaClearFlag;

		/// <summary>
		/// Blocks a second save request while one is in flight. OK sets it and the server callback
		/// clears it.
		/// </summary>
		bool sendDataBusy = false;

		void Awake()
		{
			instance = this;

			_eggSpace = gameObject.transform.Find(EGG_SPACE_PATH).gameObject;
			_eggSpaceX = _eggSpace.transform.localPosition.x;
			// The tutorial arrow starts hidden; only SetTutorialArrow or CheckTutorial shows it.
			_arrow.gameObject.SetActive(false);

			GameObject obj = gameObject.transform.Find(GRID_PATH).gameObject;
			_listGrid = obj.GetComponent<UIGrid>();
			
			lvUpFlag = false;
			areaClearFlag = false;
			sendDataBusy = false;
		}
		
		void Start(){
			gameClear = false;
		}
		
		void Update()
		{
			AndroidBackButton();
		}

		/// <summary>
		/// Treats the Android back key as pressing OK. It does so only while this screen is active
		/// and DinosaurLib.Util.IsDialog reports no dialog on this object.
		/// </summary>
		private void AndroidBackButton()
		{
			//	- ANDROID設定
			if(DinosaurLib.Util.AndroidBackButtonCheck(false))
			{
				//	- (確認Dialogはぬきで)
				if(instance.gameObject.activeSelf == true)
				{				
					//	- (displayDialog確認)
					if(DinosaurLib.Util.IsDialog(this.gameObject) == false)
					{
						SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
						ButtonMessageReceiver("OK");
					}
				}
			}
		}
		
		/// <summary>
		/// Order matters: the labels come first, then the old icons are cleared and rebuilt, and
		/// then the drops are added to player data. Each call adds the current DropItem contents to
		/// the player again and counts one more boss-battle goal.
		/// </summary>
		public static void Initalize()
		{
			instance.gameObject.SetActive(true);
			instance._clearAreaDialogOpen = false;
			
			SetData();
			
			// Destroy is deferred to the end of the frame, so the old children still exist while
			// the new icons are added; DelItem takes the old items out of the grid first.
			instance.DelItem();
			instance.ItemAlignment();
			instance.DelEgg();
			instance.EggAlignment();

			instance.SetDropItem();

			GoalsDirector.CheckGoal(GoalsDirector.GOAL_TYPE.NUM_BATTLE_BOSS, 0, 1, false);
		}
		
		void OnDestroy()
		{
		}
		
		/// <summary>
		/// Hard-mode area ids carry PlayerDataConst.HardModeOffset, which is subtracted so the
		/// stage number matches the normal numbering. For example, if the offset were 100, hard
		/// area 103 would show as stage 3.
		/// </summary>
		private static void SetData()
		{
			BattleInfo _info = Manager.instance.GetBattleInfo();

			if (Manager.instance.SelectedDifficulty == MassItem.Difficulty.Hard)
			{
				instance.stage.text = string.Format(Localization.Get("BattleBossEndStage"), (_info.battleAreaInfoData.areaId - PlayerDataConst.HardModeOffset));
			}
			else
			{
				instance.stage.text = string.Format(Localization.Get("BattleBossEndStage"), _info.battleAreaInfoData.areaId);
			}
			instance.coin.text = string.Format(VL_FORMAT, DinosaurLib.Util.ReplaceValueData(DropItem.coin));
			instance.food.text = string.Format(VL_FORMAT, DinosaurLib.Util.ReplaceValueData(DropItem.food));
			
			instance.exp.text = string.Format(VL_FORMAT, DinosaurLib.Util.ReplaceValueData(_info.masterBattleAreaInfo.exp));
		}

		// ゲットしたアイテムを入れる
		private void SetDropItem()
		{
			//卵
			if(DApiReceiverData.playerData.havingStorageEggs == null)
			{
				// The list is created on demand so eggs can be appended. An empty result is set
				// back to null below, so stored lists are either null or non-empty.
				DApiReceiverData.playerData.havingStorageEggs = new List<int>();
			}
			
			foreach(int egg in DropItem.eggs)
			{
				DApiReceiverData.playerData.havingStorageEggs.Add(egg);
			}
			

			if(DropItem.eggs.Count == 0)
			{
				eggNothing.enabled = true;
			}
			else
			{
				eggNothing.enabled = false;
			}

			if(DApiReceiverData.playerData.havingStorageEggs.Count == 0)
			{
				DApiReceiverData.playerData.havingStorageEggs = null;
			}
			
			// アイテム
			if(DApiReceiverData.playerData.havingStorageTreasures == null)
			{
				DApiReceiverData.playerData.havingStorageTreasures = new List<MapItemData>();
			}
			
			// Each dropped treasure becomes a new MapItemData entry with viewCnt 0. The same id
			// dropped twice adds two entries.
			foreach(int treasure in DropItem.treasures)
			{
				MapItemData mapItemData = new MapItemData();
				mapItemData.masterId = treasure;
				mapItemData.viewCnt = 0;
				DApiReceiverData.playerData.havingStorageTreasures.Add(mapItemData);
			}

			if(DApiReceiverData.playerData.havingStorageTreasures.Count == 0)
			{
				DApiReceiverData.playerData.havingStorageTreasures = null;
			}

			// Walks masterStones.Length entries of playerData.stoneData. For each stone detail, it
			// adds the dropped count of the first DropItem.stones entry with the same mStoneID. A
			// dropped stone id that matches no detail is not added anywhere.
			for(int i = 0; i < DApiReceiverData.masterStones.Length; i++)
			{
				StoneData stoneData = DApiReceiverData.playerData.stoneData[i];
				for(int j = 0; j < stoneData.stoneDetail.Length; j++)
				{
					StoneDetailData stoneDetailData = stoneData.stoneDetail[j];
					foreach(KeyValuePair<int,int> stone in DropItem.stones)
					{
						if(stone.Key == stoneDetailData.mStoneID)
						{
							Debug.Log("石追加 mStoneID:" + stoneDetailData.mStoneID + ", count:" + stoneDetailData.count + "+1");
							stoneDetailData.count += stone.Value;
							break;
						}
					}
				}
			}

			foreach(KeyValuePair<int, int> item in DropItem.items)
			{
				// Item ids are 1-based, so item key 1 adds to having[0].
				DApiReceiverData.playerData.itemData.having[item.Key - 1].value += item.Value;
			}

			// The "nothing" label covers items, treasures and stones only; eggs have their own
			// label.
			if(DropItem.items.Count == 0 && DropItem.treasures.Count == 0 && DropItem.stones.Count == 0)
			{
				itemNothing.enabled = true;
			}
			else
			{
				itemNothing.enabled = false;
			}

			BattleInfo _info = Manager.instance.GetBattleInfo();

			DApiReceiverData.playerData.statusInfo.coins += DropItem.coin;
			DApiReceiverData.playerData.statusInfo.foods += DropItem.food;
			// レベルアップの処理
			if(MainPlayer.DecisionLvUp(DApiReceiverData.playerData.totalExp, DApiReceiverData.playerData.totalExp + _info.masterBattleAreaInfo.exp))
			{
				MainPlayer.SetLvUp(true);
				lvUpFlag = true;
			}
			DApiReceiverData.playerData.totalExp += _info.masterBattleAreaInfo.exp;

			if(Manager.instance.SelectedDifficulty == MassItem.Difficulty.Normal)
			{
				// areaId is a 1-based index into battleAreaInfoDatas; area 1 is entry 0.
				DApiReceiverData.playerData.battleAreaInfoDatas[_info.battleAreaInfoData.areaId - 1].clearCnt += 1;
			}
			else
			{
				DApiReceiverData.playerData.battleAreaInfoDatas[_info.battleAreaInfoData.areaId - 1].clearCnt += 1;
			}

			GoalsDirector.CheckGoal(GoalsDirector.GOAL_TYPE.AREA_CLEAR, _info.battleAreaInfoData.areaId, 1, false);

			if(Manager.instance.SelectedDifficulty == MassItem.Difficulty.Hard)
			{
				// The clear record only moves upward. If clearAreaIdHard is 4 and this stage is 5,
				// the record becomes 5 and both flags are set; clearing stage 3 changes nothing.
				if(DApiReceiverData.playerData.clearAreaIdHard < _info.battleAreaInfoData.areaId - PlayerDataConst.HardModeOffset)
				{
					areaClearFlag = true;
					DApiReceiverData.playerData.clearAreaIdHard = _info.battleAreaInfoData.areaId - PlayerDataConst.HardModeOffset;
					_clearAreaDialogOpen = true;
				}
			}
			else
			{
				if(DApiReceiverData.playerData.clearAreaId < _info.battleAreaInfoData.areaId)
				{
					areaClearFlag = true;
					DApiReceiverData.playerData.clearAreaId = _info.battleAreaInfoData.areaId;
					_clearAreaDialogOpen = true;
                    // Tapjoy Custom Event for User Cohort Var: 00:Character Level Up(キャラクターのレベルアップ状況), 01：Clear Area(クリアエリア数)
                    Tapjoy.SetUserCohortVariable(1, string.Format("ClearArea:{0}", DApiReceiverData.playerData.clearAreaId));
				}
			}
		}

		/// <summary>
		/// Builds icons in the order items, then treasures, then stones. Their names "1", "2", …
		/// continue across all three kinds.
		/// </summary>
		private void ItemAlignment()
		{
			int count = 0;
			
			foreach(KeyValuePair<int, int> item in DropItem.items)
			{
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load ("Prefab/Battle/RewardItmeIcon"));
				
				RewardItmeIcon scpt = prefab.GetComponent<RewardItmeIcon>();
				
				prefab.name = string.Format("{0}", (count + 1));
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = new Vector3(ITEM_SCALE, ITEM_SCALE, ITEM_SCALE);
				
				bool isNew = true;
				// An item is marked new only while its referCount is still 0. Because the count is
				// raised just after, an item shows as new only the first time it is ever
				// displayed.
				if(DApiReceiverData.playerData.playerViewManege.battleItems[item.Key - 1].referCount > 0)
				{
					isNew = false;
				}

				scpt.Initalize(item.Key, item.Value, isNew);

				//	- リストカウント
				count++;
				
				DApiReceiverData.playerData.playerViewManege.battleItems[item.Key - 1].referCount++;
			}


			foreach(int treasure in DropItem.treasures)
			{
				//	- prefab
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load ("Prefab/Battle/RewardTreasureIcon"));

				prefab.name = string.Format("{0}", (count + 1));
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = new Vector3(ITEM_SCALE, ITEM_SCALE, ITEM_SCALE);

				RewardTreasureIcon rewardTreasureIcon = prefab.GetComponent<RewardTreasureIcon>();
				rewardTreasureIcon.Initalize(treasure);
				
				count++;
			}

			foreach(KeyValuePair<int, int> stone in DropItem.stones)
			{
				//	- prefab
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load ("Prefab/Battle/RewardStoneIcon"));
				
				prefab.name = string.Format("{0}", (count + 1));
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = new Vector3(ITEM_SCALE, ITEM_SCALE, ITEM_SCALE);
				
				RewardStoneIcon rewardStoneIcon = prefab.GetComponent<RewardStoneIcon>();
				rewardStoneIcon.Initalize(stone.Key, stone.Value);
				
				count++;
			}

			instance._listGrid.Reposition();
		}

		/// <summary>
		/// Places eggs left to right at x = count × (icon width + SPACE), then shifts the whole row
		/// left by half its width. For example, with three 80-wide eggs the x values are 0, 100 and
		/// 200, the total width is 240 + 2×20 = 280, and the row moves 140 left of _eggSpaceX.
		/// </summary>
		private void EggAlignment()
		{
			int count = 0;
			int cellWitdhSum = 0;
			
			foreach(int egg in DropItem.eggs)
			{
				//	- prefab
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load ("Prefab/Battle/RewardEggIcon"));
				
				RewardEggIcon scpt = prefab.GetComponent<RewardEggIcon>();
				
				prefab.name = string.Format("{0}", (count + 1));
				prefab.transform.parent = _eggSpace.transform;
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = new Vector3(EGG_SCALE, EGG_SCALE, EGG_SCALE);

				bool isNew = true;
				if(DApiReceiverData.playerData.playerViewManege.eggs[egg - 1].referCount > 0)
				{
					isNew = false;
				}

				scpt.Initalize(egg, isNew);
				
				// Each icon's own width is used for every earlier slot, so the spacing assumes all
				// egg icons are the same width.
				int _x = count * (scpt.GetWidth()) + (count * SPACE);
				cellWitdhSum += scpt.GetWidth();
				prefab.transform.localPosition = new Vector3(_x, 0f, 0f);
				
				count++;
			}

			// referCount is raised only after every icon has been initialised. An egg id that
			// drops twice in one battle therefore shows as new on both icons.
			foreach(int egg in DropItem.eggs)
			{
				DApiReceiverData.playerData.playerViewManege.eggs[egg - 1].referCount++;
			}
			
			// With no eggs, the gap count is clamped to 0, the width stays 0 and the row returns
			// to _eggSpaceX.
			int maxCount = DropItem.eggs.Count - 1;
			if(maxCount < 0)
			{
				maxCount = 0;
			}
			
			cellWitdhSum += (maxCount * SPACE);
			
			{
				Vector3 _pos = _eggSpace.transform.localPosition;
				// cellWitdhSum is an int, so halving rounds down; a width of 281 shifts the row by
				// 140.
				_eggSpace.transform.localPosition = new Vector3(_eggSpaceX - (cellWitdhSum / 2), _pos.y, _pos.z);
			}
		}

		
		/// <summary>
		/// Destroy only takes effect at the end of the frame, so the index loop still visits every
		/// child. DetachChildren then empties the grid at once, so the following Reposition sees
		/// only the new icons.
		/// </summary>
		private void DelItem()
		{
			for(int i = 0; i < instance._listGrid.transform.childCount; i++)
			{
				GameObject obj = instance._listGrid.transform.GetChild(i).gameObject;
				Destroy(obj);
			}
			instance._listGrid.transform.DetachChildren();
		}
		
		/// <summary>
		/// Egg icons get explicit positions rather than grid layout, so old eggs that remain until
		/// the frame ends do not move the new ones.
		/// </summary>
		private void DelEgg()
		{
			for(int i = 0; i < _eggSpace.transform.childCount; i++)
			{
				GameObject obj = _eggSpace.transform.GetChild(i).gameObject;
				Destroy(obj);
			}
		}

		/// <summary>
		/// ダイアログからの入力処理
		/// </summary>
		public void ButtonMessageReceiver(string buttonName)
		{
			// Input is ignored while Dialog.BusyDialog reports a dialog in progress.
			if(Dialog.BusyDialog() == true)	{return;/*多重do*/}
			
			switch(buttonName)
			{
			case "OK":
				if(sendDataBusy)
				{
					return;
				}
				sendDataBusy = true;
				
				// 遷移チェック
				instance.gameClear = true;		
				
				NowLoading.SetLoadingDragon(true,false);
				// サーバ送信
				BackgroundTask.GeneralServerDataEnd += CallbackGeneralServerData;
				BackgroundTask.GeneralServerData();
				break;			
			default:
				break;
			}
		}

		/// <summary>
		/// Unsubscribes first so that later saves elsewhere do not reach this screen. On failure,
		/// sendDataBusy is cleared so OK can retry after the alert.
		/// </summary>
		private void CallbackGeneralServerData(bool result)
		{
			BackgroundTask.GeneralServerDataEnd -= CallbackGeneralServerData;
			sendDataBusy = false;
			NowLoading.SetLoadingDragon(false,false);
			
			if(result)
			{
				Manager.instance.OnGameClear(_clearAreaDialogOpen);
				gameObject.SetActive(false);
			}
			else
			{
				SetNetErrorDinalog(Dialog.ICON_TYPE.Exclamation, Localization.Get("NetworkTitle"), Localization.Get("TryAgainReceptionText"));
			}			
		}
		
		/// <summary>
		/// ネットワークエラー時のダイアログ
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="title">Title.</param>
		/// <param name="ward">Ward.</param>
		private void SetNetErrorDinalog(Dialog.ICON_TYPE type, string title, string ward)
		{
			//	- ダイアログ
			GameObject dialog = (GameObject) GameObject.Instantiate(Resources.Load("Prefab/AlertDialog/AlertBt1Dialog"));
			
			//	- 位置
			Dialog.SetDialogPostion(dialog, gameObject.transform.parent.gameObject.transform);
			
			//	- ダイアログ設定
			dialog.GetComponent<AlertBt1Dialog>().Initalize(type, title, ward, Dialog.Page_Kind.BATTLE, null, true, "OK");
		}

		/// <summary>
		/// Shows the arrow only while the tutorial is running; otherwise it leaves the arrow as it
		/// is.
		/// </summary>
		private void CheckTutorial()
		{
			if (TutorialController.InTutorialNow())
			{
				_arrow.gameObject.SetActive(true);
			}
		}
		
		//	- 矢印の表示を切り替える
		public void SetTutorialArrow(bool b)
		{
			if(TutorialController.InTutorialNow())
			{
				_arrow.gameObject.SetActive(b);
			}
			else
			{
				_arrow.gameObject.SetActive(false);
			}
		}
	}
}
