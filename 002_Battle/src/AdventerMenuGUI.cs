/*
 * Drives the adventure menu shown between picking a map square and starting a battle. It switches
 * among three views (friend select, organize confirm and item page) and routes button messages
 * through tutorial gating. On the battle button it runs a chain of checks before spending energy
 * and spawning the battle prefab. The selected MassItem must be stored with SetMassInfo before the
 * battle button is used, and Init must supply the root object before Close reaches its last step.
 * A static reference to the live instance is kept from Awake until OnDestroy so other pages can
 * look it up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;


public class AdventerMenuGUI : MonoBehaviour {
	public enum OpenMenuItem {
		FriendSelect,
		OrganizeConfirm,
		ItemPage
	};
	/// <summary>
	/// Indexed by (int)OpenMenuItem in SetTitle, so its order must follow the enum: FriendSelect,
	/// OrganizeConfirm, ItemPage.
	/// </summary>
	static string[] MenuTitle = new string[]{"BattleMapSelectHelperTitle", "BattleMapStartAdventureTitle", "ItemPage"};
	static AdventerMenuGUI _adventerMenuGUI;
	/// <summary>
	/// The view currently showing; OpenMenu sets it directly and Close walks it back one step per
	/// call.
	/// </summary>
	OpenMenuItem openMenuItem;
	GameObject _rootObject;
	public GameObject friendSelectPanel;
	public GameObject organizeConfirmPanel;
	MassItem _massItem;

	public UILabel title;
	public UILabel underAnnounce;

	/// <summary>
	/// Raised while GoBattlePage runs its checks. While it is true, the back, manage and organize
	/// buttons, the Android back key and a second battle press are ignored. Each failed check
	/// lowers it again.
	/// </summary>
	bool busyBattlePage;

	void Awake() {
		_adventerMenuGUI = this;
	}

	public void SetTitle(OpenMenuItem item){
		title.text = Localization.Get(MenuTitle[(int)item]);
	}

	public void SetMassInfo(MassItem item){
		_massItem = item;
	}

	public MassItem GetMassInfo(){
		return _massItem;
	}

	public void Init(GameObject obj){
		_rootObject = obj;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		AndroidBackButton();
	}

	void OnDestroy()
	{
		// Clears the static lookup so GetAdventerMenuGUI returns null once this menu is destroyed.
		_adventerMenuGUI = null;
		
		// チュートリアルバトルアイテムセットが途中であれば解除
		if ( TutorialController.GetTutorialBattleItemSetPhase() != TutorialController.TutorialBattleItemSetPhase.NONE ) {
			TutorialController.SetTutorialBattleItemSetPhase(TutorialController.TutorialBattleItemSetPhase.NONE);
		}
	}

	public static AdventerMenuGUI GetAdventerMenuGUI()
	{
		return _adventerMenuGUI;
	}
	
	/// <summary>
	/// Every case first asks TutorialAction whether the button may act. BattleBtn skips the
	/// busyBattlePage test here because GoBattlePage makes that test itself. Unknown names fall to
	/// default and do nothing.
	/// </summary>
	public void ButtonMessageReceiver(string buttonName) {
		switch (buttonName) {
		case "back":
			if (!TutorialAction(AdventureGUI.Button_Kind.Close)) {
				return;
			}
			if (busyBattlePage) {
				return;
			}
			StartCoroutine(Close());
			break;
		case "ManageBtn":
			if (!TutorialAction(AdventureGUI.Button_Kind.ManageBtn)) {
				return;
			}
			if (busyBattlePage) {
				return;
			}
			StartCoroutine(GoManagePage());
			break;
		case "BattleBtn":
			if (!TutorialAction(AdventureGUI.Button_Kind.BattleBtn)) {
				return;
			}
			StartCoroutine(GoBattlePage());
			break;
		case "OrganizeBtn":
			if (!TutorialAction(AdventureGUI.Button_Kind.OrganizeBtn)) {
				return;
			}
			if (busyBattlePage) {
				return;
			}
			OpenMenu(OpenMenuItem.ItemPage);
			break;
		default:
			break;// 項目にない操作の場合は処理をしない
		}
	}

	/// <summary>
	/// Called when the item page closes; Close then steps from ItemPage back to the organize
	/// confirm view.
	/// </summary>
	public void ItemPageMessageReceiver() {
		StartCoroutine(Close());
	}

	IEnumerator GoManagePage() {
		yield return StartCoroutine( AdventureGUI.GetAdventureGUI().SetManagePage(ManageCategoryTab.TAB.EditTeam) );
	}

	/// <summary>
	/// Checks run in this order: egg storage, treasure storage, energy, area 2 member count, busy
	/// dragons. The first failure shows a dialog, clears busyBattlePage and stops. Only when all
	/// pass is energy spent and MakeBattlePage started.
	/// </summary>
	IEnumerator GoBattlePage() {
		if (busyBattlePage) {
			yield break;
		}
		busyBattlePage = true;
		
		// The flag is raised before this one-frame wait, so presses that arrive during the wait
		// are turned away by the check above.
		yield return null;
		MassItem.Difficulty diff = AdventureGUI.GetAdventureGUI().SelectedDifficulty;
		Battle.BattleInfo info = new Battle.BattleInfo();
		// This BattleInfo only feeds the cost checks. Here info.no is the plain square number with
		// no Hard offset, and that value is what the energy history event records. MakeBattlePage
		// builds its own copy for the battle.
		switch (diff) {
		case MassItem.Difficulty.Normal:
			info.battleAreaInfoData = _massItem.battleAreaInfoData;
			info.masterBattleAreaInfo = _massItem.masterBattleAreaInfo;
			info.no = _massItem.no;
			break;
		case MassItem.Difficulty.Hard:
			info.battleAreaInfoData = _massItem.battleAreaInfoDataHard;
			info.masterBattleAreaInfo = _massItem.masterBattleAreaInfoHard;
			info.no = _massItem.no;
			break;
		}
		

		// アイテムセットのチュートリアル中にバトル始めるボタン押したら強制終了
		if (TutorialController.InTutorialBattleItemSetPhaseNow()) {
			DApiReceiverData.playerData.battleItemtutorialEnd = (int)TutorialController.TutorialBattleItemEvent.ITEM_SET_END;
		}

		// 図鑑上限確認
		if (DApiReceiverData.playerData.havingStorageEggs != null) {
			// Limits are looked up by player level minus one, so level 1 reads entry 0. With an
			// egg limit of 50, holding 50 eggs already blocks the battle because the test is >=.
			MasterPlayerLevelLimit masterPlayerLevelLimit = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv()-1];
			if ( DApiReceiverData.playerData.havingStorageEggs.Count >= masterPlayerLevelLimit.eggStorageLimit ) {
				CreateShortageDialog(ShortageDialog.Value.eggStorage, 0, Dialog.Page_Kind.ADVENTER_EGG_STORAGE);
				busyBattlePage = false;
				yield break;
			}
		}

		// 宝箱の上限チェック
		if (DApiReceiverData.playerData.havingStorageTreasures != null) {
			MasterPlayerLevelLimit masterPlayerLevelLimit = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv()-1];
			if ( DApiReceiverData.playerData.havingStorageTreasures.Count >= masterPlayerLevelLimit.treasureStorageLimit ) {
				CreateShortageDialog(ShortageDialog.Value.treasureStorage, 0, Dialog.Page_Kind.ADVENTER_TREASURE_STORAGE);
				busyBattlePage = false;
				yield break;
			}
		}

		// ゲージが足りているか
		if (info.masterBattleAreaInfo.consumptionEnergy > DApiReceiverData.playerData.nowEnergy) {
			// The dialog receives the missing amount: a cost of 10 with 6 energy gives 4.
			int shortage = info.masterBattleAreaInfo.consumptionEnergy - DApiReceiverData.playerData.nowEnergy;
			CreateShortageDialog(ShortageDialog.Value.energy, shortage, Dialog.Page_Kind.ADVENTER_TO_SHOP);
			busyBattlePage = false;
			yield break;
		}

		// 強制2エリア開始確認
		if ( _massItem.no == 2 && DApiReceiverData.playerData.clearAreaId < 2 && !DApiReceiverData.isBattleArea2EventActive ) {
			if (Dinosaur.GetBattleMemberCount () < 5) {
				string message = string.Format( Localization.Get("ShortageBattleMemberMsg"), 5 );
				CreateAlert2Dialog(Dialog.ICON_TYPE.Exclamation, Localization.Get("Sorry"), message, CallbackShortageBattleMember );
				busyBattlePage = false;
				yield break;
			}
		}

		if (CheckBusyDragon()) {
			busyBattlePage = false;
			yield break;
		}
		
		// エネルギーが満タンの場合は時計を合わせる
		MasterPlayerLevelLimit masterPlayerLevelLimit2 = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv()-1];
		// Compared before the deduction below, so ResetTimer runs only when energy sits exactly at
		// the level's cap.
		if( DApiReceiverData.playerData.nowEnergy == masterPlayerLevelLimit2.energyLimit) {
			MainEnergy.ResetTimer();
		}
		
		// ゲージ減らす
		DApiReceiverData.playerData.nowEnergy -= info.masterBattleAreaInfo.consumptionEnergy;
		SdkEvent.EnergyConsumptionHistory(info.no, info.masterBattleAreaInfo.consumptionEnergy);

		MainEnergy.SetLocalEnegyNotification();

		StartCoroutine( MakeBattlePage() );
	}

	/// <summary>
	/// Returns true when Dinosaur reports a battle member as busy. In that case it shows an OK
	/// dialog whose callback opens team editing, and GoBattlePage aborts.
	/// </summary>
	bool CheckBusyDragon(){
		bool isBusy = Dinosaur.GetBattleMemberBusy();
		if(isBusy){
			SetOKDinalog(Dialog.ICON_TYPE.Exclamation, Localization.Get("AdventureDragonBreedingEvoTitle"), Localization.Get("AdventureDragonBreedingEvoBusy"), CallbackLeaderDragonBusy);
		}
		return isBusy;
	}

	void CallbackLeaderDragonBusy(){
		StartCoroutine(AdventureGUI.GetAdventureGUI().SetManagePage(ManageCategoryTab.TAB.EditTeam));
	}

	void SetOKDinalog(Dialog.ICON_TYPE type, string title, string ward, System.Action callback = null){
		// One-button alert tied to the BATTLE page kind; the callback may be null.
		GameObject obj  = Instantiate(Resources.Load("Prefab/AlertDialog/AlertBt1Dialog")) as GameObject;
		SetDialogPostion(obj);
		AlertBt1Dialog dialog                       = obj.GetComponent<AlertBt1Dialog>();
		dialog.Initalize(type, title, ward, Dialog.Page_Kind.BATTLE, callback);
	}

	void CreateAlert2Dialog(Dialog.ICON_TYPE type, string title, string ward, System.Action<bool> callback) {
		// Dialogの生成
		GameObject obj  = Instantiate(Resources.Load("Prefab/AlertDialog/AlertBt2Dialog")) as GameObject;
		SetDialogPostion(obj);
		AlertBt2Dialog dialog                       = obj.GetComponent<AlertBt2Dialog>();
		dialog.Initalize(type, title, ward, Dialog.Page_Kind.BATTLE, null, callback);
	}

	void CallbackShortageBattleMember(bool yes)
	{
		if ( yes ) {
			StartCoroutine( AdventureGUI.GetAdventureGUI().SetManagePage(ManageCategoryTab.TAB.EditTeam) );
			return;
		}
	}

	/// <summary>
	/// Rebuilds BattleInfo from the current difficulty. For Hard, the battle number is shifted by
	/// PlayerDataConst.HardModeOffset, which the copy in GoBattlePage does not do. The BGM stops
	/// and the start sound plays, then a 1.5 second wait and the loading screen come before the
	/// battle prefab is created.
	/// </summary>
	IEnumerator MakeBattlePage() {
		MassItem.Difficulty diff = AdventureGUI.GetAdventureGUI().SelectedDifficulty;
		Battle.BattleInfo info = new Battle.BattleInfo();
		switch (diff) {
		case MassItem.Difficulty.Normal:
			info.battleAreaInfoData = _massItem.battleAreaInfoData;
			info.masterBattleAreaInfo = _massItem.masterBattleAreaInfo;
			info.no = _massItem.no;
			break;
		case MassItem.Difficulty.Hard:
			info.battleAreaInfoData = _massItem.battleAreaInfoDataHard;
			info.masterBattleAreaInfo = _massItem.masterBattleAreaInfoHard;
			info.no = _massItem.no + PlayerDataConst.HardModeOffset;
			break;
		}

		SoundManager.StopBGM();
		SoundManager.PlaySE(SoundManager.SE_TYPE.BATTLE_BEGIN);
		yield return new WaitForSeconds(1.5f);
		
		// ロード画面
		yield return StartCoroutine ( NowLoading.EnableNowLoading(false, 0) );
			
		GameObject go = Instantiate (Resources.Load ("Prefab/Battle/Battle")) as GameObject;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		SdkEvent.TutorialProgress(4);
		// The battle manager receives the friend chosen on the friend select page and the object
		// three parents above this one.
		go.GetComponent<Battle.Manager>().Initalize(info, FriendSelectPage.GetFriendSelectPage().GetPlayerFriendData(), gameObject.transform.parent.parent.parent.gameObject, AdventureGUI.GetAdventureGUI().SelectedDifficulty);
	}

	public void CreateShortageDialog(ShortageDialog.Value type, int needValue, Dialog.Page_Kind kind) {
		// Dialogの生成
		GameObject obj  = Instantiate(Resources.Load("Prefab/AlertDialog/ShortageDialog")) as GameObject;
		SetDialogPostion(obj);
		UIPanel basePanel                           = obj.GetComponent<UIPanel>();
		ShortageDialog dialog                       = obj.GetComponent<ShortageDialog>();
		dialog.Initalize(type, needValue, gameObject, kind);
	}

	/// <summary>
	/// Parents a dialog under this object's grandparent and resets its local transform.
	/// AndroidBackButton checks that same grandparent with Util.IsDialog, so a dialog placed here
	/// blocks the back key.
	/// </summary>
	public void SetDialogPostion(GameObject setObject) {
		setObject.transform.parent          = gameObject.transform.parent.parent.gameObject.transform;
		setObject.transform.localScale      = new Vector3(1,1,1);
		setObject.transform.localRotation   = new Quaternion(0,0,0,0);
		setObject.transform.localPosition   = new Vector3(0,0,0);
	}

	public void AdventerToShopPage(SortUI.VALUE_ATTRIBUTE attribute) {
		StartCoroutine(AdventureGUI.AdventerToShopPage(attribute));
	}

	public void ToEggStoragePage() {
		StartCoroutine(AdventureGUI.ToEggStoragePage());
	}

	public void ToTreasureStoragePage() {
		StartCoroutine( AdventureGUI.ToTreasureStoragePage() );
	}

	/// <summary>
	/// Steps back one level. ItemPage returns to organize confirm, and organize confirm returns to
	/// friend select. From friend select, both panels and this object are hidden and
	/// MenuCloseMessageReceiver is sent to the object given to Init. The title is then refreshed
	/// for the new state.
	/// </summary>
	IEnumerator Close() {
		switch (openMenuItem) {
		case OpenMenuItem.FriendSelect:
			friendSelectPanel.SetActive(false);
			organizeConfirmPanel.SetActive(false);
			this.gameObject.SetActive(false);
			_rootObject.SendMessage("MenuCloseMessageReceiver");
			break;
		case OpenMenuItem.OrganizeConfirm:
			friendSelectPanel.SetActive(true);
			organizeConfirmPanel.SetActive(false);
			openMenuItem = OpenMenuItem.FriendSelect;
			break;
		case OpenMenuItem.ItemPage:
			friendSelectPanel.SetActive(false);
			organizeConfirmPanel.SetActive(true);
			underAnnounce.text = Localization.Get("OriganizeConfirmUnderDescription");
			openMenuItem = OpenMenuItem.OrganizeConfirm;
			break;
		}
		SetTitle(openMenuItem);
		yield return 0;
	}

	/// <summary>
	/// Shows the requested view directly, defaulting to friend select. Only ItemPage creates a new
	/// child prefab, and it hides both panels behind it.
	/// </summary>
	public void OpenMenu(OpenMenuItem menuItem = OpenMenuItem.FriendSelect){
		openMenuItem = menuItem;
		SetTitle(openMenuItem);
		switch(menuItem) {
		case OpenMenuItem.FriendSelect:
			friendSelectPanel.SetActive(true);
			organizeConfirmPanel.SetActive(false);
			underAnnounce.text = Localization.Get("AttackFriendUnderDescription");
			break;
		case OpenMenuItem.OrganizeConfirm:
			friendSelectPanel.SetActive(false);
			organizeConfirmPanel.SetActive(true);
			underAnnounce.text = Localization.Get("OriganizeConfirmUnderDescription");
			break;
		case OpenMenuItem.ItemPage:
			friendSelectPanel.SetActive(false);
			organizeConfirmPanel.SetActive(false);
			underAnnounce.text = Localization.Get("ItemPageUnderDescription");

			// バトルアイテムセットチュートリアル　ステップ３
			if (TutorialController.InTutorialBattleItemSetPhaseNow() && TutorialController.GetTutorialBattleItemSetPhase() == TutorialController.TutorialBattleItemSetPhase.PHASE_1_START) {
				if (AdventureGUI.GetAdventureGUI()._tutorial != null) {
					AdventureGUI.GetAdventureGUI()._tutorial.gameObject.SetActive(false);
				}
				HavingItem info = DApiReceiverData.playerData.itemData.having[0];
				info.value += TutorialController.BATTLE_ITEM_TUTORIAL_ADD_VALUE;
				TutorialController.SetTutorialBattleItemSetPhase(TutorialController.TutorialBattleItemSetPhase.PHASE_2_ITEM_PAGE_OPEN);
			}
			OpenItemPage();
			break;
		}
	}

	/// <summary>
	/// The ItemPage prefab becomes a child of this object, which is how ItemPageOpend later finds
	/// it.
	/// </summary>
	void OpenItemPage(){
		GameObject obj = Instantiate(Resources.Load("Prefab/Adventure/ItemPage")) as GameObject;
		obj.transform.parent = this.gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<ItemPage>().Init(this.gameObject, OrganizeConfirmPage.GetOrganizeConfirmPage().TutorialItemHelperType);
	}


	/// <summary>
	/// The Android back key closes one level like the back button. It only acts when no dialog is
	/// open, the tutorial allows Close, no battle start is pending and no ItemPage child exists.
	/// </summary>
	void AndroidBackButton()
	{
		if ( !Util.AndroidBackButtonCheck() ) {
			return;
		}
		if ( Util.IsDialog(this.gameObject.transform.parent.parent.gameObject)) {
			return;
		}
		if (!TutorialAction(AdventureGUI.Button_Kind.Close)) {
			return;
		}
		if (busyBattlePage) {
			return;
		}
		if (ItemPageOpend()) {
			return;
		}
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		StartCoroutine(Close());
	}

	bool ItemPageOpend() {
		bool isOpend = false;
		ItemPage itemPage = this.gameObject.GetComponentInChildren<ItemPage>();
		if (itemPage != null) {
			isOpend = true;
		}
		return isOpend;
	}

	/// <summary>
	/// During the main tutorial, only the EVENT_BATTLE_ATTACK_AREA_1 event blocks Close, ManageBtn
	/// and OrganizeBtn; BattleBtn stays allowed and bumps tutorialCount on each press. During the
	/// item-set tutorial, Close, FriendSelect and ManageBtn are blocked. In that tutorial,
	/// OrganizeBtn works only at PHASE_1_START and BattleBtn only at PHASE_6_ITEM_PAGE_CLOSE.
	/// Outside both tutorials every button is allowed.
	/// </summary>
	bool TutorialAction(AdventureGUI.Button_Kind kind) {
		bool canUse = true;

		if ( TutorialController.InTutorialNow() ) {
			int currentEvent = TutorialController.GetCurrentTutorialEvent();
			switch (kind) {
			case AdventureGUI.Button_Kind.Close:
				if ( currentEvent != (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1 ) {
					// テュートリアルでなければ何もしない
				}else{
					// 編成でのボタン操作を禁止
					canUse = false;
				}
				break;
			case AdventureGUI.Button_Kind.FriendSelect:
				if ( currentEvent != (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1 ) {
					// テュートリアルでなければ何もしない
				}else{
					// 友達選択ボタン操作を許可
					canUse = true;
				}
				break;
			case AdventureGUI.Button_Kind.ManageBtn:
				if ( currentEvent != (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1 ) {
					// テュートリアルでなければ何もしない
				}else{
					// 編成でのボタン操作を禁止
					canUse = false;
				}
				break;
			case AdventureGUI.Button_Kind.BattleBtn:
				if ( currentEvent != (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1 ) {
					// テュートリアルでなければ何もしない
				}else{
					TutorialController.tutorialCount ++;
					// チュートリアルは適当な友達を選択させる
					canUse = true;
				}
				break;
			case AdventureGUI.Button_Kind.OrganizeBtn:
				if ( currentEvent != (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1 ) {
					// テュートリアルでなければ何もしない
				}else{
					// 編成でのボタン操作を禁止
					canUse = false;
				}
				break;
			default:
				break;
			}
		}else if( TutorialController.InTutorialBattleItemSetPhaseNow() ){
			TutorialController.TutorialBattleItemSetPhase tutorialBattleItemSetPhase = TutorialController.GetTutorialBattleItemSetPhase();
			switch (kind) {
			case AdventureGUI.Button_Kind.Close:
				// 閉じる禁止
				canUse = false;
				break;
			case AdventureGUI.Button_Kind.FriendSelect:
				// 押せない
				canUse = false;
				break;
			case AdventureGUI.Button_Kind.ManageBtn:
				// 押せない
				canUse = false;
				break;
			case AdventureGUI.Button_Kind.BattleBtn:
				// バトルスタートボタン押せるように
				switch( tutorialBattleItemSetPhase ){
				case TutorialController.TutorialBattleItemSetPhase.PHASE_1_START:	// 最初はバトルアイテムセットからしか開けられない
					canUse = false;
					break;
				case TutorialController.TutorialBattleItemSetPhase.PHASE_6_ITEM_PAGE_CLOSE:	// 幕を閉じた
					canUse = true;
					break;
				default:
					canUse = false;
					break;
				}
				break;
			case AdventureGUI.Button_Kind.OrganizeBtn:
				// バトルアイテムセットからしか開けられない
				if (tutorialBattleItemSetPhase == TutorialController.TutorialBattleItemSetPhase.PHASE_1_START) {
					canUse = true;
				}else{
					canUse = false;
				}
				break;
			default:
				break;
			}
		}
		return canUse;
	}
}
