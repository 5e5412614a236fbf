/*
 * Builds the action buttons shown on the main screen when nothing is selected, and handles their
 * presses. Start creates buttons according to whose map is shown: the player gets a shop button
 * with a badge, a friend's map gets a go-home button, and any other map gets go-home plus
 * befriend. Presses arrive by button name in ButtonMessageReceiver, which checks the busy-dialog
 * flag and the tutorial gate before calling into MainGUI. The shop button object is kept in a
 * static field so the static SetShopBadge can refresh its count, computed by GetNewBadgeNumber,
 * without an instance.
 */
using UnityEngine;
using System.Collections;
using DinosaurLib;
using System.Collections.Generic;

public class NoneSelection : MainSelection
{
	private static bool shownTJPlacement;
	
	/// <summary>
	/// Static so the static SetShopBadge can reach it; it is assigned only on the player branch of
	/// MakeButton, and SetShopBadge does nothing while it is null.
	/// </summary>
	private static GameObject _shopButtonPrefabTemp = null;				// ショップボタンのプレハブ参照保持用
	/// <summary>
	/// Pack handed to the jewel pack dialog when the jewelPack button is pressed.
	/// </summary>
	private DinosaurLib.MasterJewelPack platPack;
	/// <summary>
	/// Hidden by JewelPackButtonCoroutine once the offer ends; the coroutine checks it for null
	/// before use.
	/// </summary>
	private GameObject jewelPackButtonObject;

	void Start()
	{
		MakeButton();
		// There is no break, so if several packs have grade 1 the last one wins; if none do,
		// platPack stays null and the dialog receives null.
		foreach (MasterJewelPack pack in DApiReceiverData.masterJewelPacks)
		{
			if (pack.grade == 1)
			{
				platPack = pack;
			}
		}
	}

	/// <summary>
	/// The GameObject name given to each button is the key ButtonMessageReceiver switches on, so a
	/// name and its case must change together.
	/// </summary>
	void MakeButton()
	{
		//ロードしたものを代入するするためのオブジェクト型の変数
		GameObject goButtonPrefab = Resources.Load(buttonPrefabPath) as GameObject;
		GameObject goButton;

		if (CurrentPlayer.IsPlayer())
		{
			goButton = Instantiate(goButtonPrefab);
			MainSelectButton button = goButton.GetComponent<MainSelectButton>();
			SetButtonImage(
				goButton, 
				_prefab,
				"Icon_Sim_Main_ObjectShop", 
				false, 
				false
			);
			goButton.name = "shop";
			SetButtonPostion(goButton, _buttonNo);
			SetButtonName(goButton, Localization.Get("MainPageShopButton"));

			// Stored before SetShopBadge runs so the call below finds this button; the badge
			// starts hidden and SetShopBadge shows it only for a count above zero.
			_shopButtonPrefabTemp = goButton;
			button._badge.enabled = false;
			button._badgeLabel.enabled = false;
			SetShopBadge();
		}
		else if (CurrentPlayer.IsFriend())
		{
			// A friend's map gets only the go-home button.
			goButton = Instantiate(goButtonPrefab);
			MainSelectButton button = goButton.GetComponent<MainSelectButton>();
			SetButtonImage(
				goButton, 
				_prefab,
				"Icon_Sim_Main_ObjectHome", 
				false, 
				false
			);
			goButton.name = "gohome";
			SetButtonPostion(goButton, _buttonNo);
			SetButtonName(goButton, Localization.Get("MainPageGoHomeButton"));
		}
		else
		{
			// Neither the player's map nor a friend's: two buttons, go-home and befriend, each
			// placed by its own SetButtonPostion call.
			goButton = Instantiate(goButtonPrefab);
			MainSelectButton button1 = goButton.GetComponent<MainSelectButton>();
			SetButtonImage(
				goButton, 
				_prefab,
				"Icon_Sim_Main_ObjectHome", 
				false, 
				false
			);
			goButton.name = "gohome";
			SetButtonPostion(goButton, _buttonNo);
			SetButtonName(goButton, Localization.Get("MainPageGoHomeButton"));

			// goButton is reused for the second button; the first instance stays in the scene.
			goButton = Instantiate(goButtonPrefab);
			MainSelectButton button2 = goButton.GetComponent<MainSelectButton>();
			SetButtonImage(
				goButton, 
				_prefab,
				"Icon_Sim_Main_ObjectBeAFriend", 
				false, 
				false
			);
			goButton.name = "beafriends";
			SetButtonPostion(goButton, _buttonNo);
			SetButtonName(goButton, Localization.Get("MainBeAFriends"));
		}
	}

	/// <summary>
	/// Checks once per frame while the platinum pack is available and the remaining time of the
	/// first master jewel pack is not zero; when either fails it hides the jewel pack button, if
	/// one exists, and ends. The timer reads masterJewelPacks[0], not platPack.
	/// </summary>
	IEnumerator JewelPackButtonCoroutine()
	{
		while (true)
		{
			if (JewelPackUtil.CheckForPlatinumPackAvailability()&&LimitedTimeManager.GetJewelPackRemainingTimeLeft(DApiReceiverData.masterJewelPacks[0]) != 0)
			{
				yield return null;
			}
			else
			{
				if (jewelPackButtonObject != null)
				{
					jewelPackButtonObject.SetActive(false);
				}
				yield break;
			}
		}
	}

	void OnEnable()
	{
	}

	//ボタンが押されたら呼び出される
	private void ButtonMessageReceiver(string buttonName)
	{
		// While a dialog is busy every press is ignored, including the go-home call made from
		// AndroidBackButton.
		if (Dialog.BusyDialog())
		{
			return;
		}

		switch (buttonName)
		{
		case "shop":
			if (!CheckTutorial(Button_Kind.SHOP))
			{
				return;
			}
			MainGUI.GetMainGUI().GoShopPage(CategoryTab.TAB.EGG, SortUI.DINOSAUR_ATTRIBUTE.NO);
			break;
		case "option":
			if (!CheckTutorial(Button_Kind.OPTION))
			{
				return;
			}
			MainGUI.GetMainGUI().SetOptionDialog();
			break;
		case "gohome":
			// GoHome is a coroutine run on MainGUI, so it belongs to MainGUI rather than to this
			// selection object.
			MainGUI.GetMainGUI().StartCoroutine(MainGUI.GetMainGUI().GoHome());
			break;
		case "beafriends":
			// Marks dialogs busy before opening the friend application, so further presses return
			// at the check above until the flag is cleared.
			Dialog.SetBusy(true);
			MainGUI.GetMainGUI().SetFriendApplication();
			break;
		// Uses the same tutorial gate as the shop button.
		case "jewelPack":
			if (!CheckTutorial(Button_Kind.SHOP))
			{
				return;
			}
			MainGUI.GetMainGUI().SetJewelPackDialog(platPack, null);
		break;
		}
	}

	//チュートリアルチェック
	private bool CheckTutorial(Button_Kind kind)
	{
		// Outside the tutorial every button is allowed. Inside it, option and friend are refused,
		// and shop is allowed only when tutorialCount is 0 at EVENT_GOALS, EVENT_FINISH_HABITATS
		// or EVENT_DINOSAUR_COLLECTION, or 3 at EVENT_BREED_PLACE. Each allowed press hides the
		// tutorial arrow and increments tutorialCount, so a second shop tap at the same event is
		// refused; at EVENT_BREED_PLACE, for example, 3 becomes 4.
		if (TutorialController.InTutorialNow())
		{
			int curIndex = TutorialController.GetCurrentTutorialEvent();
			
			switch (kind)
			{
			case Button_Kind.OPTION:
				return false;
			case Button_Kind.FRIEND:
				return false;
			case Button_Kind.SHOP:
				if (curIndex == (int)TutorialController.TutorialEvent.EVENT_GOALS)
				{
					if (TutorialController.tutorialCount == 0)
					{
						TutorialController.tutorialCount++;
						MainGUI.GetMainGUI().tutorialArrow.gameObject.SetActive(false);
						return true;
					}
					else
					{
						return false;
					}
				}
			else if (curIndex == (int)TutorialController.TutorialEvent.EVENT_FINISH_HABITATS || curIndex == (int)TutorialController.TutorialEvent.EVENT_DINOSAUR_COLLECTION)
				{
					
					if (TutorialController.tutorialCount == 0)
					{
						MainGUI.GetMainGUI().tutorialArrow.gameObject.SetActive(false);
						TutorialController.tutorialCount++;
						return true;
					}
					else
					{
						return false;
					}
				}
				else if (curIndex == (int)TutorialController.TutorialEvent.EVENT_BREED_PLACE)
				{
					if (TutorialController.tutorialCount == 3)
					{
						MainGUI.GetMainGUI().tutorialArrow.gameObject.SetActive(false);
						TutorialController.tutorialCount++;
						return true;
					}
					else
					{
						return false;
					}
				}
				return false;
			}
			// Any other kind is refused while the tutorial runs.
			return false;
		}
		return true;
	}

	/// <summary>
	/// Public and static so it can be called without an instance. A count of 3 shows the badge
	/// labelled "3"; a count of 0 hides both badge and label.
	/// </summary>
	public static void SetShopBadge()
	{
		if (_shopButtonPrefabTemp != null)
		{
			MainSelectButton button = _shopButtonPrefabTemp.GetComponent<MainSelectButton>();
			//追加、ショップボタンがnull参照すると、処理を終了
			if (button == null)
			{
				return;
			}
			int _badgeNumber = GetNewBadgeNumber();
			if (_badgeNumber > 0)
			{
				button._badge.enabled = true;
				button._badgeLabel.enabled = true;
				button._badgeLabel.text = _badgeNumber.ToString();
			}
			else
			{
				button._badge.enabled = false;
				button._badgeLabel.enabled = false;
			}
		}
	}

	/// <summary>
	/// Counts shop items the player could buy now but does not have. An item qualifies only if it
	/// is on sale (sellFlag not 0), the player's level reaches its level and clearAreaId reaches
	/// its releaseArea. Owned-item categories match each player entry to its master by id and count
	/// it when referCount is below 1. Facility categories have no player list and read an owned
	/// count from the factory array at a fixed index per master id.
	/// </summary>
	private static int GetNewBadgeNumber()
	{
		int level = CalcPlayerLv.CalcLv(DApiReceiverData.playerData.totalExp);
		int boardId = DApiReceiverData.playerData.clearAreaId;
		int count = 0;
		// Example: an egg with referCount 0 whose master has sellFlag 1, level 10 and releaseArea
		// 2 adds 1 when the player is level 10 or higher and clearAreaId is 2 or more. The break
		// stops at the first match, so each player entry adds at most 1.
		foreach (PlayerViewItem egg in DApiReceiverData.playerData.playerViewManege.eggs)
		{
			foreach (MasterDinosaur dinosaur in DApiReceiverData.dinosaurMasters)
			{
				if (dinosaur.sellFlag == 0)
				{
					continue;
				}
				if (egg.masterId != dinosaur.id)
				{
					continue;
				}
				if (level < dinosaur.level)
				{
					continue;
				}
				if (boardId < dinosaur.releaseArea)
				{
					continue;
				}
				if (egg.referCount < 1)
				{
					count++;
					break;
				}
			}
		}
		foreach (PlayerViewItem habitat in DApiReceiverData.playerData.playerViewManege.habitats)
		{
			foreach (MasterHabitat cageMaster in DApiReceiverData.masterHabitatLists)
			{
				if (cageMaster.sellFlag == 0)
				{
					continue;
				}
				if (habitat.masterId != cageMaster.id)
				{
					continue;
				}
				if (level < cageMaster.level)
				{
					continue;
				}
				if (boardId < cageMaster.releaseArea)
				{
					continue;
				}
				if (habitat.referCount < 1)
				{
					count++;
					break;
				}
			}
		}
		foreach (PlayerViewItem decorations in DApiReceiverData.playerData.playerViewManege.decorations)
		{
			foreach (MasterDecoration decoration in DApiReceiverData.masterDecorationLists)
			{
				if (decoration.sellFlag == 0)
				{
					continue;
				}
				// Decorations additionally need a non-empty prefabPath.
				if (decoration.prefabPath == string.Empty)
				{
					continue;
				}
				if (decorations.masterId != decoration.id)
				{
					continue;
				}
				if (level < decoration.level)
				{
					continue;
				}
				if (boardId < decoration.releaseArea)
				{
					continue;
				}
				if (decorations.referCount < 1)
				{
					count++;
					break;
				}
			}
		}
		foreach (PlayerViewItem expand in DApiReceiverData.playerData.playerViewManege.expansion)
		{
			foreach (ExpandCondition expandMaster in DApiReceiverData.masterExpands.expandConditions)
			{
				if (expandMaster.sellFlag == 0)
				{
					continue;
				}
				if (expand.masterId != expandMaster.id)
				{
					continue;
				}
				if (level < expandMaster.level)
				{
					continue;
				}
				if (boardId < expandMaster.releaseArea)
				{
					continue;
				}
				if (expand.referCount < 1)
				{
					count++;
					break;
				}
			}
		}
		foreach (PlayerViewItem expandSpecial in DApiReceiverData.playerData.playerViewManege.expansionSpecial)
		{
			foreach (ExpandCondition expandSpecialMaster in DApiReceiverData.masterExpandSpecials.expandConditions)
			{
				if (expandSpecialMaster.sellFlag == 0)
				{
					continue;
				}
				if (expandSpecial.masterId != expandSpecialMaster.id)
				{
					continue;
				}
				if (level < expandSpecialMaster.level)
				{
					continue;
				}
				if (boardId < expandSpecialMaster.releaseArea)
				{
					continue;
				}
				if (expandSpecial.referCount < 1)
				{
					count++;
					break;
				}
			}
		}
		foreach (MasterFoodHouse foodHouse in DApiReceiverData.masterFoodHouseLists)
		{
			if (foodHouse.sellFlag == 0)
			{
				continue;
			}
			// addition defaults to 1, so an id with no factory slot here never counts; ids 1 to 5
			// read slots 2, 3, 4, 10 and 13.
			int addition = 1;
			if (foodHouse.id == 1)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[2];
			}
			else if (foodHouse.id == 2)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[3];
			}
			else if (foodHouse.id == 3)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[4];
			}
			else if (foodHouse.id == 4)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[10];
			}
			else if (foodHouse.id == 5)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[13];
			}
			if (level < foodHouse.level)
			{
				continue;
			}
			if (boardId < foodHouse.releaseArea)
			{
				continue;
			}
			if (addition < 1)
			{
				count++;
			}
		}
		foreach (MasterCoinPot coinPot in DApiReceiverData.masterCoinPotLists)
		{
			if (coinPot.sellFlag == 0)
			{
				continue;
			}
			// Ids 1 and 2 read factory slots 5 and 6; other ids keep 1 and never count.
			int addition = 1;
			if (coinPot.id == 1)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[5];
			}
			else if (coinPot.id == 2)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[6];
			}
			if (level < coinPot.level)
			{
				continue;
			}
			if (boardId < coinPot.releaseArea)
			{
				continue;
			}
			if (addition < 1)
			{
				count++;
			}
		}
		foreach (MasterJewelMine jewelMine in DApiReceiverData.masterJewelMineLists)
		{
			if (jewelMine.sellFlag == 0)
			{
				continue;
			}
			// Only ids 1 and 2, reading slots 7 and 8, go on; any other id is skipped.
			int addition = 1;
			if (jewelMine.id == 1)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[7];
			}
			else if (jewelMine.id == 2)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[8];
			}
			else
			{
				continue;
			}
			// The state is worked out before the usual level and area checks. LV_LOCK and
			// AREA_LOCK continue; NEW and NORMAL fall through to the counting below.
			int _newBadge = (int)ShopItem.State.NORMAL;
			if (addition < 1)
			{
				_newBadge = (int)ShopItem.State.NEW;
			}
			if (level < jewelMine.level)
			{
				_newBadge = (int)ShopItem.State.LV_LOCK;
			}
			if (boardId < 0)
			{
				_newBadge = (int)ShopItem.State.AREA_LOCK;
			}
			switch (_newBadge)
			{
			case ((int)ShopItem.State.LV_LOCK):
			case ((int)ShopItem.State.AREA_LOCK):
				continue;
			default:
				break;
			}
			// The comparison against the master's releaseArea happens only here; the state above
			// tests boardId against 0.
			if (level < jewelMine.level)
			{
				continue;
			}
			if (boardId < jewelMine.releaseArea)
			{
				continue;
			}
			if (addition < 1)
			{
				count++;
			}
		}
		// Breeding caves, evolution temples, the mansion and the seinegeneration entries share
		// this pattern, each mapping only id 1, to factory slots 0, 9, 11 and 12.
		foreach (MasterBreedingCave breedingCave in DApiReceiverData.masterBreedingCaves)
		{
			if (breedingCave.sellFlag == 0)
			{
				continue;
			}
			int addition = 1;
			if (breedingCave.id == 1)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[0];
			}
			if (level < breedingCave.level)
			{
				continue;
			}
			if (boardId < breedingCave.releaseArea)
			{
				continue;
			}
			if (addition < 1)
			{
				count++;
			}
		}
		foreach (MasterEvolutionTemple evolutionTemple in DApiReceiverData.masterEvolutionTemples)
		{
			if (evolutionTemple.sellFlag == 0)
			{
				continue;
			}
			int addition = 1;
			if (evolutionTemple.id == 1)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[9];
			}
			if (level < evolutionTemple.level)
			{
				continue;
			}
			if (boardId < evolutionTemple.releaseArea)
			{
				continue;
			}
			if (addition < 1)
			{
				count++;
			}
		}
		// Shrines use the owned-item pattern: one count per shrine entry whose matching master
		// qualifies and whose referCount is below 1.
		foreach (PlayerViewItem shrine in DApiReceiverData.playerData.playerViewManege.shrines)
		{
			foreach (MasterMagicTemple shrineMaster in DApiReceiverData.masterMagicTemples)
			{
				if (shrineMaster.sellFlag == 0)
				{
					continue;
				}
				if (shrine.masterId != shrineMaster.id)
				{
					continue;
				}
				if (level < shrineMaster.level)
				{
					continue;
				}
				if (boardId < shrineMaster.releaseArea)
				{
					continue;
				}
				if (shrine.referCount < 1)
				{
					count++;
					break;
				}
			}
		}
		foreach (MasterAlanMansion mansion in DApiReceiverData.masterAlanMansions)
		{
			if (mansion.sellFlag == 0)
			{
				continue;
			}
			int addition = 1;
			if (mansion.id == 1)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[11];
			}
			if (level < mansion.level)
			{
				continue;
			}
			if (boardId < mansion.releaseArea)
			{
				continue;
			}
			if (addition < 1)
			{
				count++;
			}
		}	
		foreach (MasterSeinegeneration seinegeneration in DApiReceiverData.masterSeinegenerations)
		{
			if (seinegeneration.sellFlag == 0)
			{
				continue;
			}
			int addition = 1;
			if (seinegeneration.id == 1)
			{
				addition = DApiReceiverData.playerData.playerViewManege.factory[12];
			}
			if (level < seinegeneration.level)
			{
				continue;
			}
			if (boardId < seinegeneration.releaseArea)
			{
				continue;
			}
			if (addition < 1)
			{
				count++;
			}
		}
		// A plain sum, so one master is counted again for each separate player entry with its id
		// and a referCount below 1.
		return count;
	}

	/// <summary>
	/// Acts on the back key only when the loading camera is off, map objects have finished loading
	/// and nothing is selected. With no dialog open, the player is offered the game-end dialog; on
	/// any other map it plays the select sound and takes the go-home path, busy check included.
	/// </summary>
	protected override void AndroidBackButton()
	{
		//ホームに移動するスクリプト
		if (Util.AndroidBackButtonCheck())
		{
			if (NowLoading.nowLoadingCamera.enabled)
			{
				return;
			}
			if (!StageDirectorWithServer.makeMapObjectLoadEnd)
			{
				return;
			}
			if (ObjectCollider.goSelectedObject != null)
			{
				return;
			}
			//IsDialogがfalseなら,ゲームを終了させるか,ホームに移動する
			if (!Util.IsDialog(MainGUI.GetMainGUI().gameObject))
			{
				//プレイヤーならゲームを終了するか
				if (CurrentPlayer.IsPlayer())
				{
					Debug.Log("NoneSelection AndroidBackButton IsPlayer");
					MainGUI.GetMainGUI().SetGameEndDialog();
				}
				//プレイヤー以外ならホームに移動する
				else
				{
					SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);			
					this.ButtonMessageReceiver("gohome");
				}
			}
		}
	}
}
