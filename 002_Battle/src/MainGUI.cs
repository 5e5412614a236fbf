/*
 * Drives the main map screen. Awake registers the single instance behind GetMainGUI, and Update
 * calls CheckStatus on every frame. CheckStatus refreshes the expansion button, then runs at most
 * one step of a prioritised chain (level up, tutorial, notifications, queued dialogs). After the
 * map objects finish loading it runs a one-time setup in MainGuiOnceAction. Each dialog opener
 * follows the same order: cancel the map selection (SetOpenDialog), instantiate a prefab from
 * Resources, place it under this transform, then call Initalize with any callback. Full-screen
 * pages go through MainPageDisabled, which sets screenProgressBusy and shows the loading screen;
 * MainPageEnabled clears it and the loading flag. Two particle cameras are swapped between effect
 * dialogs, and DestroyFireWork clears what they hold.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ArenaBattle;
using Guild;
using UI.Util;
using UniRx;
using UnityEngine;
using DinosaurLib;

// MainGUIイベント	MainGUIに関するイベント保持
public partial class MainGUI : MonoBehaviour {

	// Fireworkを破棄
	void DestroyFireWork() {
		UnityEngine.Debug.Log("MainGui DelFireWork");
		// Dialogs given a camera through SetParticleCamera can leave effect objects under it. Both
		// cameras are emptied, each guarded against GetChildren returning null.
		var childs = particleCameraSize1.gameObject.GetChildren (true);
		if (childs != null) {
			foreach (var child in childs) {
				Destroy (child.gameObject);
			}
		}
		childs = particleCamera.gameObject.GetChildren (true);
		if (childs != null) {
			foreach (var child in childs) {
				Destroy (child.gameObject);
			}
		}
	}

	/// <summary>
	/// Before the dialog initialises, rendering moves from particleCamera to particleCameraSize1,
	/// and the dialog is handed the size1 camera. CallbackMainDragonRareDialog swaps the two back,
	/// so the callback must run for the normal camera to return.
	/// </summary>
	public void SetMainDragonRareDialog(int rare, int dragonId, GameObject root) {
		SetOpenDialog() ;
		GameObject go = Instantiate( Resources.Load( "Prefab/Dialog/DragonRareDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;

		particleCamera.enabled = false;
		particleCameraSize1.enabled = true;
		DragonRareDialog dialog = go.GetComponent< DragonRareDialog >() ;
        dialog.SetParticleCamera (particleCameraSize1);
		dialog.Initalize( dragonId, CallbackMainDragonRareDialog, root, rare );

	}
	/// <summary>
	/// Effects are cleared and the cameras restored for every dragon. Only master rarity 5 or 6
	/// then sends AfterHatchDinosaur to root and shows the matching placement; any other rarity
	/// gets neither.
	/// </summary>
	private void CallbackMainDragonRareDialog( int dragonId, GameObject root ) {
		DestroyFireWork ();
		particleCamera.enabled = true;
		particleCameraSize1.enabled = false;
		var dMasterData = Dinosaur.GetMasterData(dragonId);
		if (dMasterData.rarity == 5)
		{
			root.SendMessage("AfterHatchDinosaur", dragonId);
			TapjoyPlacementManager.ShowContent(TapjoyPlacementManager.PlacementTag.DragonHatchRare5);
		}
		else if (dMasterData.rarity == 6)
		{
			root.SendMessage("AfterHatchDinosaur", dragonId);
			TapjoyPlacementManager.ShowContent(TapjoyPlacementManager.PlacementTag.DragonHatchRare6);
		}
	}

	public void SetDragonNestPassDialog(int dragonId) {
		// The dialog opens half a second later from a coroutine, so callers return before it
		// exists.
		StartCoroutine (IEnumeratorDragonNestPassDialog (dragonId));
	}

	private IEnumerator IEnumeratorDragonNestPassDialog (int dragonId) {
		yield return new WaitForSeconds (0.5f);
		// Turns off the size1 camera in case a rare dialog left it on. This dialog renders its
		// effects with particleCamera instead.
		particleCameraSize1.enabled = false;
		SetOpenDialog() ;
		GameObject go = Instantiate( Resources.Load( "Prefab/Dialog/DragonNestPassDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;

		DragonNestPassDialog nestPassDialog = go.GetComponent< DragonNestPassDialog >() ;
		nestPassDialog.SetParticleCamera( particleCamera );
		nestPassDialog.Initalize( dragonId, CallbackDragonNestPassDialog );
	}

	private void CallbackDragonNestPassDialog( int dragonId ) {
		// Only clears the effects; the camera states are left as they are.
		DestroyFireWork ();
	}

	public void ExpansionFinish( ExpandCondition ec ) {
		StartCoroutine (ExpansionFinishMain (ec));
	}

	/// <summary>
	/// The map status is refreshed first. MainPageEnabled(false) then clears screenProgressBusy,
	/// hides the loading screen and resets loading before the finish dialog is scheduled.
	/// </summary>
	private IEnumerator ExpansionFinishMain( ExpandCondition ec ) {
		StageDirectorWithServer.stageDirectorWithServer.MSetMapStatus() ;
		yield return StartCoroutine (MainPageEnabled(false));
		yield return StartCoroutine (SetExpansionFinishDialog(ec));
	}

	/// <summary>
	/// Public iterator, so it only runs when a caller passes it to StartCoroutine. The dialog
	/// appears one second after the page is re-enabled.
	/// </summary>
	public IEnumerator SetExpansionFinishDialog (ExpandCondition ec) {
		yield return new WaitForSeconds (1.0f);

		SetOpenDialog();
		GameObject go = Instantiate(Resources.Load("Prefab/Dialog/ExpansionFinishDialog")) as GameObject ;

		SetDialogPostion( go ) ;

		ExpansionFinishDialog exDialog = go.GetComponent< ExpansionFinishDialog >() ;
        exDialog.SetParticleCamera (particleCamera);
		exDialog.Initalize (ec, CallbackSetExpansionFinishDialog );
	}
	private void CallbackSetExpansionFinishDialog() {
		DestroyFireWork ();
	}

	public void SetLimitedDialog(int remainingTime) {
		// With no pack info, only an error is logged and nothing opens.
		var starterPackInfo = LimitedTimeManager.GetPackPriceInfo ();
		if (starterPackInfo == null) {
			UnityEngine.Debug.LogError ("SetLimitedDialog starterpack no data");
			return;
		}
		// The selection is cancelled before uiKind is checked. An unknown uiKind therefore still
		// cancels it, logs an error and returns before the open event is sent.
		SetOpenDialog ();
		switch (starterPackInfo.uiKind) {
		case 1: {	// 演出1(青)
				GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LimitedPackDialog")) as GameObject;
				SetDialogPostion (go);
				var dialog = go.GetComponent<LimitedPackDialog> ();
				dialog.Initalize (remainingTime, null);
			}
			break;
		case 2: {	// 演出2(黄色)
				GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LimitedPackTownDialog")) as GameObject;
				SetDialogPostion (go);
				var dialog = go.GetComponent<LimitedPackTownDialog> ();
				dialog.Initalize (remainingTime, null);
			}
			break;
		case 3: {	// 演出3(緑色)
				GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LimitedPack2ndDialog")) as GameObject;
				SetDialogPostion (go);
				var dialog = go.GetComponent<LimitedPack2ndDialog> ();
				dialog.Initalize (remainingTime, null);
			}
			break;
		case 4: {	// マルチランタン(青色)
				GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LimitedPack3rdDialog")) as GameObject;
				SetDialogPostion (go);
				var dialog = go.GetComponent<LimitedPack3rdDialog> ();
				dialog.Initalize (remainingTime, null);
			}
			break;
		case 5: {	// ジュエルオンリー(黄色)
				GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LimitedPackJewelOnlyDialog")) as GameObject;
				SetDialogPostion (go);
				var dialog = go.GetComponent<LimitedPackJewelOnlyDialog> ();
				dialog.Initalize (remainingTime, null);
			}
			break;
		default:
			UnityEngine.Debug.LogError ("Invalid uiKind: " + starterPackInfo.uiKind);
			return;
		}
		// Reached only after one of the five dialogs has been created, so the event counts real
		// openings.
		SdkEvent.LimitedPackOpen (1, starterPackInfo);
	}

	public void SetStepUpDialog(int remainingTime)
	{
		string step1ProductId = string.Empty;
		string step2ProductId = string.Empty;

		step1ProductId = "dd_starterpack16";
        step2ProductId = "dd_starterpack17";

		// These queries are deferred; each runs only when First is called on it below.
		var step1StarterPackInfos =
			from pack in LimitedTimeManager._masterStarterPackItemInfos
			where pack.discountPrice.productId == step1ProductId
			select pack;

        var step2StarterPackInfos =
            from pack in LimitedTimeManager._masterStarterPackItemInfos
            where pack.discountPrice.productId == step2ProductId
            select pack;

		LimitedTimeManager.StarterPackItemInfo starterPackInfo = null;

		// lastBoughtType picks the step: 0 takes the first step-1 pack and 1 takes the first
		// step-2 pack. Any other value leaves starterPackInfo null, so the method logs and
		// returns. First throws if the master list has no pack with that product id.
		if(DApiReceiverData.playerData.stepUpTrigger.lastBoughtType == 0)
		{
			starterPackInfo = step1StarterPackInfos.First();
		}
		else if(DApiReceiverData.playerData.stepUpTrigger.lastBoughtType == 1)
		{
			starterPackInfo = step2StarterPackInfos.First();
		}

		if (starterPackInfo == null) 
		{
			UnityEngine.Debug.LogError ("SetStepUpDialog starterpack no data");
			return;
		}
			
		if (DApiReceiverData.playerData.stepUpTrigger.lastBoughtType >= 2 || DApiReceiverData.playerData.stepUpTrigger.lastBoughtType < 0) 
		{return;}
		
		SetOpenDialog ();

		GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/StepUpPackDialog")) as GameObject;
		SetDialogPostion (go);
		var dialog = go.GetComponent<StepUpPackDialog> ();
		dialog.Initalize (starterPackInfo, remainingTime, null);


	}

	public void SetStarterBundleDialog(int timeSinceStarterExpire)
	{
		// Both running totals grow with each bundle. A bundle's window therefore starts at the
		// summed intervals so far and lasts for the summed durations so far, not just its own
		// duration.
		int totalIntervalSeconds = 0;
		int totalDurationSeconds = 0;

		// ターゲットの購入物と残り時間(秒)
		DinosaurLib.MasterStarterBundleDetail targetBundleDetail = null;
		int targetRemainingTime = 0;

		foreach (var bundleDetail in DApiReceiverData.masterStarterBundleDetails) 
		{
			totalIntervalSeconds += bundleDetail.packIntervalFromPrevious;
			totalDurationSeconds += bundleDetail.packDuration;
			// Example: bundles (interval 0, duration 100) and (interval 200, duration 50) give
			// windows [0,100) and [200,350). A time of 250 picks the second bundle with 350 - 250
			// = 100 seconds remaining. A time of 150 matches no bundle, so nothing opens.
			if(timeSinceStarterExpire >= totalIntervalSeconds 
				&& timeSinceStarterExpire < (totalIntervalSeconds + totalDurationSeconds))
			{
				targetBundleDetail = bundleDetail;
				targetRemainingTime = (totalIntervalSeconds + totalDurationSeconds) - timeSinceStarterExpire;
				break;
			}
		}

		if(targetBundleDetail == null)
		{return;}

		SetOpenDialog ();
		GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/StarterBundlePackDialog")) as GameObject;
		SetDialogPostion (go);
		var dialog = go.GetComponent<StarterBundlePackDialog> ();
		dialog.Initalize (targetBundleDetail,targetRemainingTime,null);

	}

	/// <summary>
	/// Started once from Start. It only writes triggerTime and isTriggered on the player's step-up
	/// data and opens no dialog itself.
	/// </summary>
	private IEnumerator StepUpTriggerCheck()
	{
		// stepupTriggerの取得を待つ
		while(DApiReceiverData.playerData.stepUpTrigger == null) {
			yield return new WaitForSeconds (1.0f);
		}

		if (DApiReceiverData.playerData.stepUpTrigger.lastBoughtType == 2) 
		{yield break;}

		// This runs before isTriggered is looked at. A stored triggerTime more than one day old
		// ends the coroutine even when isTriggered is false.
		if ((DinoDateTime.GetDinosaurPstTime (false) - DApiReceiverData.playerData.stepUpTrigger.triggerTime).TotalSeconds > DinoDateTime.OneDaySec) 
		{yield break;}


		while (true) {
			if (!DApiReceiverData.playerData.stepUpTrigger.isTriggered) {
				// Fires only at player level 8 or above, and only while not yet triggered. A
				// single low resource is enough. For lastBoughtType 0 the limits are 500000 coins,
				// 50 jewels or 10000 food; for type 1 they are 1000000, 100 and 50000.
				if (CalcPlayerLv.CalcLv (DApiReceiverData.playerData.totalExp) >= 8) {
					if (DApiReceiverData.playerData.stepUpTrigger.lastBoughtType == 0) {
						if (DApiReceiverData.playerData.statusInfo.coins <= 500000 || DApiReceiverData.playerData.statusInfo.jewels <= 50 || DApiReceiverData.playerData.statusInfo.foods <= 10000) {
							DApiReceiverData.playerData.stepUpTrigger.triggerTime = DinoDateTime.GetDinosaurPstTime (false);
							DApiReceiverData.playerData.stepUpTrigger.isTriggered = true;
						}
					} else if (DApiReceiverData.playerData.stepUpTrigger.lastBoughtType == 1) {
						if (DApiReceiverData.playerData.statusInfo.coins <= 1000000 || DApiReceiverData.playerData.statusInfo.jewels <= 100 || DApiReceiverData.playerData.statusInfo.foods <= 50000) {
							DApiReceiverData.playerData.stepUpTrigger.triggerTime = DinoDateTime.GetDinosaurPstTime (false);
							DApiReceiverData.playerData.stepUpTrigger.isTriggered = true;
						}
					}
				}
			} else {
				// Once triggered, the loop waits an extra second each pass and ends one day after
				// triggerTime.
				yield return new WaitForSeconds (1.0f);
				if ((DinoDateTime.GetDinosaurPstTime (false) - DApiReceiverData.playerData.stepUpTrigger.triggerTime).TotalSeconds > DinoDateTime.OneDaySec) 
				{
					yield break;
				}
			}

			// Buying the last step (type 2) during the loop ends it on the next pass.
			if (DApiReceiverData.playerData.stepUpTrigger.lastBoughtType == 2) 
			{yield break;}

			yield return new WaitForSeconds (0.1f);
		}
	}

	public void SetLimitedDiscountDialog(long startTime, long endTime, int availableJewel) {
		// Opens only while a discount is enabled. Its price info is looked up by the discount's
		// master id.
		var info = LimitedTimeManager.GetEnableLimitedDiscountInfo ();
		if(info != null)
		{
			SetOpenDialog ();
			GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LimitedDiscountDialog")) as GameObject;
			SetDialogPostion (go);
			var priceInfo = LimitedTimeManager.GetLimitedDiscountPriceInfo (info.masterID);
			var dialog = go.GetComponent<LimitedDiscountDialog> ();
			dialog.Initalize (startTime, endTime, availableJewel, priceInfo);
		}
	}
	public void SetLimitedDiscountCharaDialog(long startTime, long endTime) {
		// Unlike the jewel variant, this passes the discount info itself with no callback.
		var info = LimitedTimeManager.GetEnableLimitedDiscountInfo ();
		if(info != null)
		{
			SetOpenDialog ();
			GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LimitedDiscountCharaDialog")) as GameObject;
			SetDialogPostion (go);
			var dialog = go.GetComponent<LimitedDiscountCharaDialog> ();
			dialog.Initalize (startTime, endTime, info, null);
		}
	}

	public void SetDailyBonusDialog() {
		// An inactive bonus opens nothing and cancels no selection.
		if (!DailyBonusDialog.IsDailyBonusActive) {
			return;
		}
		SetOpenDialog();
		GameObject go = Instantiate( Resources.Load( "Prefab/Dialog/DailyBonusDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;
		var dialog = go.GetComponent<DailyBonusDialog>();
		dialog.Initialize (CallBackDailyBonusDialog);
	}
	private void CallBackDailyBonusDialog(bool playerDataSendFlag, bool isEggBonus) {
		// The storage badge is refreshed before anything else. Player data is saved only when the
		// dialog asks. An egg bonus opens the storage page on the event reward tab, which hides
		// the main page.
		SetEggStorageNumber ();
		if(playerDataSendFlag)
		{
			AccountManager.SendPlayerData (null, AccountManager.PlayerDataSaveMode.Normal);
		}
		if(isEggBonus) {
			StartCoroutine(SetEggStorege(EggStorageCategoryTab.TAB.EVENT_REWARD));
		}
	}

	public void SetDailyBonusEggInfo( int dragonId, int day ) {

		SetOpenDialog();
		GameObject go = Instantiate( Resources.Load( "Prefab/Dialog/CheckEggRewardDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;
		var dialog = go.GetComponent<CheckEggRewardDialog>();
		// Uses the MAIN page kind so the egg reward check shows over the map.
		dialog.Initialize( dragonId, Dialog.Page_Kind.MAIN, day);
	}

	public void SetDailyBonusRewardDialog(int attribute, int count, int day, System.Action callback) {
		SetOpenDialog();
		GameObject go = Instantiate( Resources.Load( "Prefab/Dialog/DailyBonusRewardDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;
        // The camera must be set before Initialize so the dialog's effects render through
        // particleCamera. The callback is passed through unchanged.
        go.GetComponent<DailyBonusRewardDialog>().SetParticleCamera (particleCamera);
		go.GetComponent<DailyBonusRewardDialog>().Initialize( attribute, count, day, callback );
    }

    public void SetDailyBonusEggDialog(int eggId, System.Action callback, int day)
    {
        SetOpenDialog();
        GameObject go = Instantiate(Resources.Load("Prefab/Dialog/DailyBonusEggDialog")) as GameObject;
        SetDialogPostion(go);
        // Receives no particle camera, unlike the reward dialog above.
        go.GetComponent<DailyBonusEggDialog>().Initialize(eggId, callback, day);
    }


	public void SetGiftReceiveDialog() {
		SetOpenDialog() ;
		GameObject go = Instantiate( Resources.Load( "Prefab/AlertDialog/GiftReceiveDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;

		GiftReceiveDialog giftDialog = go.GetComponent< GiftReceiveDialog >() ;
		// The callback opens the gift movie dialog only when the player chose to receive.
		giftDialog.Initalize( CallbackGiftReceiveDialog ) ;
	}

	public void SetGiftMovieDialog()
	{
		SetOpenDialog();
		GameObject go = Instantiate(Resources.Load("Prefab/Dialog/GiftMovieDialog")) as GameObject;
		SetDialogPostion(go);
		var dialog = go.GetComponent<GiftMovieDialog>();
		dialog.Initalize(Dialog.Page_Kind.MAIN);
		// The select sound plays after the dialog is created.
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false, 1f, false);
	}

	public IEnumerator SetLogoutDialog() {
		SetOpenDialog() ;
		// Cancels the selection, then waits one frame before creating the dialog. Callers must run
		// this as a coroutine.
		yield return 0 ;
		GameObject go = Instantiate( Resources.Load( "Prefab/AlertDialog/old/LogoutDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;

		LogoutDialog logoutDialog = go.GetComponent< LogoutDialog >() ;
		logoutDialog.Initalize() ;
	}

	public IEnumerator SetLogoutFinishDialog(string title, string word) {
		SetOpenDialog() ;
		yield return 0 ;
		GameObject go = Instantiate( Resources.Load( "Prefab/AlertDialog/old/OKDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;

		OKDialog okDialog = go.GetComponent< OKDialog >() ;
		// Uses the OK dialog's quit-application setup with the given title and text.
		okDialog.ApplicationQuitinit( title, word ) ;
	}

	public void SetLeagueRankingDialog() {
		SetOpenDialog();
		GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LeagueClanRankingDialog")) as GameObject;
		SetDialogPostion (go);
		LeagueClanRankingDialog dialog = go.GetComponent<LeagueClanRankingDialog> ();
		dialog.Initalize ();

	}

	public void SetSpinDialog()
	{
		// Only logs; no dialog is opened.
		DebugPlayMode.Log ("Push SetSpinDialog");
	}

	public void SetLeagueLogDialog() {

		SetOpenDialog();
		GameObject go = Instantiate( Resources.Load( "Prefab/Dialog/LeagueLogDialog" ) ) as GameObject ;
		SetDialogPostion( go ) ;
		LeagueLogDialog ldDialog = go.GetComponent< LeagueLogDialog >() ;
		// Opens on the defense tab and sets the league badge to 0, which SetNumber hides.
		ldDialog.Initalize (LeagueLogCategoryTab.TAB.DEFENSE);
	
		setLeagueBadge (0);
	}


	public void SetLeagueStartUpLogDialog() {
		// With no league info, the log array is null and the method returns below.
		var info = DApiReceiverData.leagueInfo;
		ArenaBattle.DinoArenaBattleLeagueLogBase[] dinoArenaDefenseLog = info != null ? info.defenseLogs : null;
		if (info != null && info.infoBase != null) {
			// The shown-log marker is set for the current league id before the log check, so it is
			// recorded even when nothing is shown.
			LeaguePointStartUpDialog.InitShowedDefenseLog (info.infoBase.id);
		}
		if (dinoArenaDefenseLog == null || dinoArenaDefenseLog.Length <= 0) {
			//防衛ログが無い場合は閉じる
			return;
		}

		// The badge shows the count of filtered entries, not of all defense logs. An empty filter
		// result opens no dialog and leaves the badge alone.
		var filterLog = LeaguePointStartUpDialog.filterDefendLog (dinoArenaDefenseLog);
		if (info != null && filterLog != null && filterLog.Length > 0) {
			// 防衛ログ
			SetOpenDialog ();
			GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LeaguePointStartupDialog")) as GameObject;
			SetDialogPostion (go);
			LeaguePointStartUpDialog ldDialog = go.GetComponent<LeaguePointStartUpDialog> ();
			ldDialog.Initalize (filterLog);
		
			setLeagueBadge (filterLog.Length);
		}
	}

	public void CheckLeagueChange() {
		var info = DApiReceiverData.leagueInfo;
		var data = DApiReceiverData.leagueData;

		// A class change is detected when the server's class update time is later than the locally
		// stored one, and only if a previous class id is above zero.
		if (info != null && info.infoBase.beforeLeagueClassId > 0) {
			double sec = (info.infoBase.leagueClassUpdate - data.leagueClassUpdateTime).TotalSeconds;
			if ( sec > 0) {
				// クラス変更ログ表示
				opneLeagueClassChangeDialogFlag = true;
				// Stamping the local time to now stops the same change being detected again.
				data.leagueClassUpdateTime = DinoDateTime.GetDinosaurPstTime (false);
				DApiReceiverData.playerData.nowArenaOrb = (int)ArenaOrbStatus.CHECKED;		// 昇降格した場合はシーズン終了扱い
			}
		}
		// シーズンの切り替わりの場合は、戦闘回数のリセット
		if (ArenaBattle.ArenaManager.IsArenaSeason () && DApiReceiverData.leagueData.leagueMatchId != info.infoBase.id) {
			DApiReceiverData.leagueData.battleCount = 0;
			DApiReceiverData.leagueData.leagueMatchId = info.infoBase.id;
		}
	}

	private void OpneLeagueClassChangeDialog() {
		// Called only from CheckStatus, which clears opneLeagueClassChangeDialogFlag first.
		SetOpenDialog();
		GameObject go = Instantiate (Resources.Load ("Prefab/Dialog/LeagueClassChangeDialog")) as GameObject;
		SetDialogPostion (go);
		LeagueClassChangeDialog dialog = go.GetComponent<LeagueClassChangeDialog> ();
		dialog.Initalize ();

	}

	// ギルドページ
	public IEnumerator SetGuildPage() {
		// The main page is hidden before the room is built. The room gets an identity local
		// transform and opens on the chat tab with the root of this GUI's hierarchy.
		yield return StartCoroutine (MainPageDisabled());
		GameObject go = Instantiate( Resources.Load( "Prefab/Guild/GuildRoom" ) ) as GameObject ;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.GetComponentInChildren<GuildRoom> ().Initalize (GuildCategoryTab.TAB.CHAT, gameObject.transform.root.gameObject);
	}

	private void OpneAlertDeviceChangeDialog(float delay) {
		// A positive delay schedules the dialog by name through Invoke. Zero or a negative delay
		// opens it at once.
		if(0 < delay) {
			Invoke ("OpneAlertDeviceChangeDialog", delay);
		} else {
			OpneAlertDeviceChangeDialog ();
		}
	}
	private void OpneAlertDeviceChangeDialog() {
		SetOpenDialog();
		GameObject go = Instantiate (Resources.Load ("Prefab/AlertDialog/AlertDeviceChangeDialog")) as GameObject;
		SetDialogPostion (go);
		AlertDeviceChangeDialog dialog = go.GetComponent<AlertDeviceChangeDialog> ();
		dialog.Initalize ();
	}

	// イベント全般関連
	public void SetAnnouncementGuildDialog() {
		// Only starts ActionManager; no dialog is created here.
		ActionManager.Start () ;
	}

	public static void SlideInAnnouncementGuildDialog()
	{
		// Two-touch input is disabled and OpenSlideDialog is set while the slide dialog is in.
		// SlideOutAnnouncementGuildDialog restores both but not the cancelled selection.
		InputDirector.boTwoTouchEnable = false ;
		OpenSlideDialog			= true ;
		StageDirectorWithServer.MCancelObject() ;

	}

	public static void SlideOutAnnouncementGuildDialog()
	{
		InputDirector.boTwoTouchEnable = true ;
		OpenSlideDialog			= false ;
	}

	public static void SocialPageFromGuildDialog()
	{
		// Runs from a static context, so it goes through the instance from GetMainGUI and starts
		// the social page coroutine on it.
		GetMainGUI().StartCoroutine (GetMainGUI().SetSocialPage (SocialCategoryTab.TAB.FriendInvite));
	}

	public void CheckStatus() {
		// Runs every frame from Update but returns at once when CurrentPlayer.IsPlayer() is false.
		if (!CurrentPlayer.IsPlayer())
			return;

		// The expansion status picks the button icon. Normal shows Expand1, lab busy shows
		// Expand2, and any other status hides the button.
		switch(CheckExpansionStatus()) {
		case EnumDataStatus.DINOSAUR_NORMAL :
			_expansionButton.SetActive (true) ;
			var spriteIcon = _expansionButton.GetComponent<UISprite>();
			spriteIcon.spriteName = "Icon_Sim_Main_Expand1";
			break;
		case EnumDataStatus.DINOSAUR_LAB_BUSY :
			_expansionButton.SetActive (true) ;
			spriteIcon = _expansionButton.GetComponent<UISprite>();
			spriteIcon.spriteName = "Icon_Sim_Main_Expand2";
			break;
		default:
			_expansionButton.SetActive (false) ;
			break;
		}

		// While the expansion animation plays, none of the tutorial or notification checks run,
		// and the tutorial window and arrow are hidden.
		if (!StageDirectorWithServer.expansionAnimation) {
			// The tutorial check is skipped only while the selected object is in the shop state.
			if (ObjectCollider.goSelectedObject) {
				if (ObjectCollider.goSelectedObject.GetComponent<ObjectCollider>().eState != ObjectCollider.State.STATE_SHOP) {
					// チュートリアルチェック
					TutorialController.CheckTutorialStatus () ;
				}
			} else {
				// チュートリアルチェック
				TutorialController.CheckTutorialStatus () ;
			}


			// At most one branch of this chain runs per frame, and the earliest true condition
			// wins. For example, a pending level up delays a league class change dialog until a
			// later frame. Nothing runs while an action is active or the input-blocking collider
			// is on.
			if ( ActionManager.action || inputCollider.enabled) {
				//アクション中だったり、開発者も強制入力無効化中は
				//なにもしない
			} else if( MainPlayer.Lvup ) {
				// レベルアップチェック
				if (!MainPlayer.GetMainGUiOthreLvInfo()) {
					// A real level up opens the dialog and then grants first league entry.
					// Otherwise both level-up flags are cleared without a dialog.
					MainPlayer.MakeLvUpDialog();
					// 初回資格付与
					LeagueEntryCheck();
				} else {
					// 起動時LvUP以外の処理を優先
					MainPlayer.SetLvUp(false);
					MainPlayer.SetMainGUiOthreLvInfo(false);
				}
				// ギルドレベルアップチェック
				GuildBadgeNameInfo.ForceUpdate();
			} else if( TutorialController.InTutorialNow() ) {
				goalStartArrow.enabled = false ;
				// チュートリアルﾆｭｰｽ中
				CheckTutorialID() ;
			} else if( FriendUtil.NotificationMainGUI () ) {
				// フレンド要求の確認
				_tutorialWindow.SetActive(false) ;
				tutorialArrow.gameObject.SetActive(false) ;
			} else if( GiftManager.NotificationMainGUI () ) {
				// プレゼント通知
				_tutorialWindow.SetActive(false) ;
				tutorialArrow.gameObject.SetActive(false) ;
			} else if( opneLeagueClassChangeDialogFlag ) {
				// The flag is cleared before opening, so the dialog opens once per detected
				// change.
				opneLeagueClassChangeDialogFlag = false;
				OpneLeagueClassChangeDialog ();
			} else if( isAlertDeviceChangeShowFlag == 0) {
				// 初回起動時デバイス変更警告ダイアログ表示
				SetOpenDialog();
				// The flag stays -1 until MainGuiOnceAction reads it, so this branch cannot fire
				// earlier. Only a stored 0 fires it. Saving 1 before the delayed open keeps the
				// alert from showing again on later launches.
				isAlertDeviceChangeShowFlag = 1;
				SetDeviceChangeShowFlag(isAlertDeviceChangeShowFlag);
				OpneAlertDeviceChangeDialog( alertDeviceChangeShowDelay );
			} else if( isRightIconFlag ) {
				isRightIconFlag = false;
				OpenRightIcon ();
			} else if( MainPlayer.Hatch ) {
				// The hatch flag is cleared first, so the five-dragon check runs once per hatch.
				MainPlayer.SetHatch( false ) ;
				// 竜5体会話処理
				CheckFiveDragonCollectDialog();
			} else if( CalcPlayerLv.CalcLv( DApiReceiverData.playerData.totalExp )>=6 ) {
				// フレンド招待可能ﾁｪｯｸﾊﾟｰﾃｨー
				CheckFriendInviteAccessDialog() ;
			} else {
				// 全てのﾁｪｯｸが通った場合
				_tutorialWindow.SetActive(false) ;
				tutorialArrow.gameObject.SetActive(false) ;
			}
		} else {
			// チュートリアルウィンドウ非表示
			_tutorialWindow.SetActive(false) ;
			tutorialArrow.gameObject.SetActive(false) ;
		}
		// 目標報酬情報の取得
		if( !DinosaurLib.DApiAccess.busyMasterGoal ) {
			GoalRewardNumberFromUpdate() ;
		}
		// Called every frame, but it does nothing until the map is loaded and does its work only
		// once.
		MainGuiOnceAction() ;
	}

	private void GoalRewardNumberFromUpdate() {
		// A recount happens only when something requested one, or when the term check time reports
		// a goal.
		if( GoalsDirector.GetMainGuiGoalCheckFlag() || GoalsDirector.CheckTermCheckTimeGoal() ) {
			int tGoalRewardNum = SetGoalRewardNumber() ;
			if( 0 < tGoalRewardNum ) {
				// The icon kind moves from Start to Reward when a finished goal exists. The arrow
				// is shown only if it is hidden and no tutorial runs.
				if ( _goalStartIconKind == GoalStartIcon.Start ) {
					_goalStartIconKind = GoalStartIcon.Reward;			// 目標報酬が「有る」状態に切り替える
					goalStartArrow.enabled = false;
				}
				if ( _goalStartIconKind == GoalStartIcon.Reward ) {
					// 表示されて無くてチュートリアルじゃなかったら矢印を表示
					if( !goalStartArrow.enabled && !TutorialController.InTutorialNow() ) {
						goalStartArrow.spriteName = DinosaurLib.Util.SetImageLanguage(GoalArrowReward);
						goalStartArrow.enabled = true;
					}
				}
			} else {
				// 提出可の報酬がない、無くなったので、目標報酬アイコンを表示しないように修正
				if ( _goalStartIconKind == GoalStartIcon.Reward ) {
					goalStartArrow.enabled = false;
				}
			}
		    // Both triggers are cleared so the next recount waits for a new request.
		    GoalsDirector.SetMainGuiGoalCheckFlag( false ) ;
		    GoalsDirector.ResetTermCheckTime() ;
		}
	}

	// 最初の1回の挙動
	private void MainGuiOnceAction() {
		// Waits until map objects are loaded. The flag is set only at the end, so this block runs
		// once for each instance.
		if( !StageDirectorWithServer.makeMapObjectLoadEnd ) {
			return ;
		}
		if( mainGuiOnceActionFlag == false ) {
			// プレゼント受取り数
			CheckCollectionReward() ;
			SetCollectionNumber() ;
			// タマゴストレージ数
			SetEggStorageNumber() ;
			// メニュー数
			SetMenuNumber() ;
			// ソーシャル数
			SetSocialNumber(); 
			// メンテナンス告知
			CheckAnnouncement();

			// 警告系告知
			CheckWarinigPlayerAnnouncement();

			// デバイス変更警告フラグ取得
			GetDeviceChangeShowFlag();
			// リーグ情報取得
			GetLeagueInfo();

			// ギルド目標報酬取得できているかﾁｪｯｸ
			GuildManager.CheckGoalJoin() ;
			GuildManager.CheckGoalClanScore() ;

			// ギルド宝箱 デイリー累計用のポイントリセット
			GuildManager.ResetOldTreasurePoint() ;

			// 体力回復残り時間の書き換え
			SetRemainTime() ;
			EnergyAnimation() ;

			// フレンド要求削除チェック
			FriendUtil.ReductionFriendRequestViewList() ;

			// デイリーボーナスの自動リセット
			ResetDailyBonus() ;

			//リワード目標通知削除チェック
			DeleteRewardGoalInfo() ;

			// Tapjoyのポイント数取得
			if (Application.platform == RuntimePlatform.Android)
			{
				TapjoyUnity.Tapjoy.GetCurrencyBalance();
			}

			// The bonus opens only outside the tutorial, when today's bonus is not done and the
			// last check is earlier than the next bonus time.
			if (!(TutorialController.InTutorialNow()) 
				&& !DailyBonusDialog.IsCurrentBonusDone() 
				&& DApiReceiverData.playerData.dailyBonusData.lastLoginCheckDateTime < DailyBonusDialog.GetNextBonusDateTime(false)) 
			{
				SetDailyBonusDialog();
				// Recording the check time now keeps the dialog from opening again before the next
				// bonus time.
				DApiReceiverData.playerData.dailyBonusData.lastLoginCheckDateTime = DinoDateTime.GetDinosaurPstTime (false);    // 本日ログインボーナス通知済み
				// A reminder is scheduled only if the next bonus falls before the campaign ends.
				// Its delay is the whole number of seconds from now to the next bonus time.
				if(DailyBonusDialog.GetNextBonusDateTime(true) < DApiReceiverData.masterDailyBonusInfo.endDatetime)
				{
					PlatformManager.SetLocalNotification (Localization.Get ("DailyBonusNotificationText"), (int)(DailyBonusDialog.GetNextBonusDateTime (false) - DinoDateTime.GetDinosaurPstTime (false)).TotalSeconds, "LoginBonus");
				}
			}

			GetStarterBundleDetails(); // スターターパック二段階

			mainGuiOnceActionFlag = true ;
		}
	}

	// メンテナンス告知
	private void CheckAnnouncement()
	{
		// Only the first announcement is used, and only when its enable value is 1 and no tutorial
		// is running.
		if (DApiReceiverData.masterSystemAnnouncements == null || DApiReceiverData.masterSystemAnnouncements.Length == 0) {
			return;
		}
		var info   = DApiReceiverData.masterSystemAnnouncements [0];
		if (info.enable == 1 && !TutorialController.InTutorialNow()) {
			SetOKDinalog (Dialog.ICON_TYPE.Exclamation, info.title, info.announce);
		}
	}

	// 警告系告知
	private void CheckWarinigPlayerAnnouncement()
	{
		// Each entry with announce equal to 1 gets its own waiting coroutine.
		if(DApiReceiverData.announceInfos == null) { 
			return;
		}

		// 複数告知に対応
		foreach(var wpAnnounce in DApiReceiverData.announceInfos)
		{
			if( wpAnnounce.announce == 1 ) {
				StartCoroutine(WarinigPlayerDinalogCoroutine(wpAnnounce));
			}
		}
	}

	/// <summary>
	/// Polls every 0.1 seconds while any AlertBt1Dialog is found under the GUI, including one
	/// opened by an earlier announcement. The caution alert opens only once none is found.
	/// </summary>
	public IEnumerator WarinigPlayerDinalogCoroutine(AnnounceInfo announceInfo)
	{
		// アラートが出るなら表示しない
		while( _mainGUI.GetComponentInChildren<AlertBt1Dialog>() != null ) {
			yield return new WaitForSeconds (0.1f);
		}

		SetOKDinalog( Dialog.ICON_TYPE.Exclamation, Localization.Get("CAUTION"), announceInfo.announcement );
	}

	private void GetDeviceChangeShowFlag()
	{
		// With no saved value the result is 0, which makes CheckStatus show the device change
		// alert.
		isAlertDeviceChangeShowFlag = PlayerPrefs.GetInt( KEY_ALERT_DEVICECHANGE_SHOW, 0 );
	}

	private const string KEY_ALERT_DEVICECHANGE_SHOW = "AlertDeviceChangeShow";
	private const string GoalArrowReward = "Icon_Sim_Main_GoalArrowReward";

	/// <summary>
	/// Set in Awake; the most recent instance to wake is the one GetMainGUI returns.
	/// </summary>
	private static MainGUI _mainGUI;
	public static bool OpenSlideDialog;

	/// <summary>
	/// particleCamera is the normal effect camera. particleCameraSize1 is off from Awake until a
	/// rare dragon dialog turns it on.
	/// </summary>
	[SerializeField] private Camera particleCamera;
	[SerializeField] private Camera particleCameraSize1;
	[SerializeField] private GameObject _expansionButton;
	[SerializeField] private UISprite goalStartArrow;
	[SerializeField] private GameObject _tutorialWindow;
	[SerializeField] private UILabel _tutorialText;
	public GameObject tutorialArrow;
	[SerializeField] private Collider inputCollider;		// 有効の間は入力を受け付けない
	[SerializeField] private GameObject _leagueRankingButton;
	[SerializeField] private GameObject _leagueRankingPoint;
	[SerializeField] private GameObject _statusBg;
	[SerializeField] private Transform _selectionRoot;
	[SerializeField] private UILabel _energy;
	[SerializeField] private UILabel _collectionNumber;
	[SerializeField] private UILabel _eggStorageNumber;
	[SerializeField] private UILabel _menuNumber;
	[SerializeField] private UILabel _socialNumber;
	[SerializeField] private UILabel _leagueNumber;
	[SerializeField] private UILabel _goalNumber;

	public bool loading;						// ページから戻る途中(MainPageEnabledで解除)
	/// <summary>
	/// Set by MainPageDisabled and cleared by MainPageEnabled.
	/// </summary>
	private bool screenProgressBusy;			// 全画面ページを表示中
	private bool opneLeagueClassChangeDialogFlag;
	private int isAlertDeviceChangeShowFlag = -1;	// 保存値を読むまでは未定
	/// <summary>
	/// Seconds before the device change alert opens after CheckStatus picks it.
	/// </summary>
	private float alertDeviceChangeShowDelay = 1.0f;
	/// <summary>
	/// CheckStatus clears this and calls OpenRightIcon when it reaches that branch.
	/// </summary>
	private bool isRightIconFlag;
	/// <summary>
	/// Starts as Start; GoalRewardNumberFromUpdate moves it to Reward.
	/// </summary>
	private GoalStartIcon _goalStartIconKind = GoalStartIcon.Start;
	private bool mainGuiOnceActionFlag;
	private GiftReceiveData _leagueGift;
	private GiftReceiveData _inviteGift;

	/// <summary>
	/// Returns null until an instance has run Awake.
	/// </summary>
	public static MainGUI GetMainGUI() {
		return _mainGUI;
	}

	void Awake() {
		// The input collider starts off so the CheckStatus chain is not blocked, and the size1
		// camera starts off until a rare dialog needs it.
		_mainGUI = this;
		particleCameraSize1.enabled = false;
		inputCollider.enabled = false;
	}

	void Start() {
		SoundManager.PlayBGM(SoundManager.MUSIC_TYPE.SIM_MAP);
		// The status panel is parented under _statusBg, and CallBackShop is its shop callback.
		GameObject statusPanel = Instantiate(Resources.Load("Prefab/Common/StatusPanel")) as GameObject;
		Dialog.SetDialogPostion(statusPanel, _statusBg.transform);
		statusPanel.GetComponent<StatusPanel>().Initalize(gameObject, CallBackShop);
		MainSelection.MakeSelection<NoneSelection>(_selectionRoot);
		RankingButtonSetActive(false);
		// Three background loops start here and last while the component's coroutines run.
		StartCoroutine(StepUpTriggerCheck());
		StartCoroutine(AutoStarterPack());
		StartCoroutine(EggStorageEventItemCheck());
	}

	// The map's UI camera comes back on when a page closes; the energy count, stopped while the
	// page hid it, runs again, and the storage badge counts what the page left unseen.
	void OnEnable() {
		StartCoroutine(MainPageEnabled(false));
		// The flag is false on the first enable, so the first energy loop starts from
		// MainGuiOnceAction instead of here.
		if (mainGuiOnceActionFlag) {
			EnergyAnimation();
			SetEggStorageNumber();
		}
	}

	void Update() {
		// The status checks run on every frame.
		CheckStatus();
	}

	private void ButtonMessageReceiver(string buttonName) {
		Button_Kind kind;
		// The name must match a Button_Kind member exactly. Presses are ignored while a dialog is
		// busy or before the map has loaded. Kinds with no case below only play the sound.
		if (!Enum.TryParse(buttonName, out kind) || Dialog.BusyDialog() || !StageDirectorWithServer.makeMapObjectLoadEnd) {
			return;
		}
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		switch (kind) {
		case Button_Kind.VALUE:
			SetValuesDialog();
			break;
		case Button_Kind.SHOP:
			GoShopPage(CategoryTab.TAB.EGG, SortUI.DINOSAUR_ATTRIBUTE.NO);
			break;
		case Button_Kind.SETTING:
			SetOptionDialog();
			break;
		case Button_Kind.MANAGE:
			StartCoroutine(SetManagePage());
			break;
		case Button_Kind.STORAGE:
			StartCoroutine(SetEggStorege(EggStorageCategoryTab.TAB.EGGS));
			break;
		case Button_Kind.ATTACK:
			StartCoroutine(SetAdventurePage());
			break;
		case Button_Kind.BREED:
			SetBreedingCave();
			break;
		case Button_Kind.LEAGUE_RANKING:
			SetLeagueRankingDialog();
			break;
		case Button_Kind.LEAGUE_LOG:
			SetLeagueLogDialog();
			break;
		case Button_Kind.GUILD:
			StartCoroutine(SetGuildPage());
			break;
		}
	}

	private void SetOpenDialog() {
		// Opening any dialog first cancels the current map object selection.
		StageDirectorWithServer.MCancelObject();
	}

	private void SetDialogPostion(GameObject go) {
		// Parents the dialog under this GUI's transform.
		Dialog.SetDialogPostion(go, transform);
	}

	/// <summary>
	/// Combines the three steps shared by dialog openers and returns the instance so the caller can
	/// initialise its component.
	/// </summary>
	private GameObject OpenDialog(string path) {
		SetOpenDialog();
		GameObject go = Instantiate(Resources.Load(path)) as GameObject;
		SetDialogPostion(go);
		return go;
	}

	// ページ切り替え
	private IEnumerator MainPageDisabled() {
		// Cancels the selection and marks a full-screen page as open, then waits for the loading
		// screen to be shown.
		StageDirectorWithServer.MCancelObject();
		screenProgressBusy = true;
		yield return StartCoroutine(NowLoading.EnableNowLoading(false, 0.0f));
	}

	public IEnumerator MainPageEnabled(bool keepLoading) {
		// Waits one frame first. With keepLoading true the loading screen stays up. loading is
		// cleared in either case, which releases BreedFromAdventure and UseTicketFromEggStorage.
		yield return null;
		screenProgressBusy = false;
		if (!keepLoading) {
			yield return StartCoroutine(NowLoading.DisableNowLoading(0.0f));
		}
		loading = false;
	}

	// Each page hides the map's UI camera it is given and shows it again when it closes.
	public IEnumerator SetEggStorege(EggStorageCategoryTab.TAB tab) {
		// The page gets the grandparent of this transform as its root.
		yield return StartCoroutine(MainPageDisabled());
		GameObject go = Instantiate(Resources.Load(EggStorage.PREFAB_PATH)) as GameObject;
		go.GetComponent<EggStorage>().Init(tab, transform.parent.parent.gameObject);
	}

	private IEnumerator SetAdventurePage() {
		yield return StartCoroutine(MainPageDisabled());
		GameObject go = Instantiate(Resources.Load("Prefab/Adventure/Adventure")) as GameObject;
		go.GetComponent<AdventureGUI>().Init(transform.parent.parent.gameObject);
	}

	private void CallBackShop(SortUI.VALUE_ATTRIBUTE sort) {
		// The status panel's shop button opens the shop on the default values tab with the chosen
		// sort.
		StartCoroutine(MakeShopPage(sort));
	}

	private IEnumerator MakeShopPage(SortUI.VALUE_ATTRIBUTE sort, CategoryTab.TAB tab = CategoryTab.TAB.VALUES) {
		yield return StartCoroutine(MainPageDisabled());
		GameObject go = Instantiate(Resources.Load("Prefab/Shop/Shop")) as GameObject;
		go.GetComponent<ShopGUI>().Init(tab, sort, transform.parent.parent.gameObject);
	}

	public IEnumerator SetSocialPage(SocialCategoryTab.TAB tab) {
		yield break;
	}

	// 管理ページ
	private IEnumerator SetManagePage() {
		// Opens the manage page on the team edit tab, with no second argument and the last flag
		// set.
		yield return StartCoroutine(MainPageDisabled());
		GameObject go = Instantiate(Resources.Load("Prefab/Manage/Manage")) as GameObject;
		go.GetComponent<Manage>().Init(transform.parent.parent.gameObject, null, ManageCategoryTab.TAB.EditTeam, true);
	}

	public void GoShopPage(CategoryTab.TAB tab, SortUI.DINOSAUR_ATTRIBUTE sort) {
		// The tab is passed on, but the sort argument is not; the shop always opens with the JEWEL
		// value sort.
		StartCoroutine(MakeShopPage(SortUI.VALUE_ATTRIBUTE.JEWEL, tab));
	}

	public IEnumerator GoHome() {
		yield break;
	}

	public void SetFriendApplication() {
		// Only clears the dialog busy state.
		Dialog.SetBusy(false);
	}

	// 冒険マップから繁殖へ
	public IEnumerator BreedFromAdventure(GameObject adventure) {
		// Waits until MainPageEnabled clears loading. It then removes the adventure page and opens
		// the breeding cave as a dialog.
		while (loading) {
			yield return null;
		}
		Destroy(adventure);
		SetBreedingCave();
	}

	// The ticket has been applied in the storage; the storage page closes on the map.
	public IEnumerator UseTicketFromEggStorage(GameObject eggStorage, int kind) {
		// Waits for loading to clear. It then refreshes the storage badge and saves before
		// destroying the storage page.
		while (loading) {
			yield return null;
		}
		SetEggStorageNumber();
		AccountManager.SendPlayerData(null, AccountManager.PlayerDataSaveMode.Normal);
		Destroy(eggStorage);
	}

	private void SetBreedingCave() {
		// The breeding cave opens as a dialog on the map, not as a full-screen page.
		OpenDialog(BreedingCave.PREFAB_PATH).GetComponent<BreedingCave>().Initalize();
	}

	public void SetOptionDialog() {
		OpenDialog("Prefab/Dialog/OptionDialog").GetComponent<OptionDialog>().Initalize();
	}

	public void SetPrivacyDialog() {
		OpenDialog(PrivacyDialog.PB_PATH).GetComponent<PrivacyDialog>().Initialize();
	}

	public IEnumerator SelectObstacleObject(Obstacle obstacle) {
		// Waits one frame before building the obstacle selection under _selectionRoot.
		yield return null;
		MainSelection.MakeSelection<ObstacleSelection>(_selectionRoot).Initalize(obstacle);
	}

	public void SetOKDinalog(Dialog.ICON_TYPE type, string title, string text, bool fireworks = false, Action callback = null) {
		// The button label is fixed to OK.
		SetOKDinalogButtonLabel(type, title, text, fireworks, callback, "OK");
	}

	public void SetOKDinalogButtonLabel(Dialog.ICON_TYPE type, string title, string text, bool fireworks, Action callback, string buttonLabel) {
		// Always opens an AlertBt1Dialog for the MAIN page kind. WarinigPlayerDinalogCoroutine
		// waits on this component type.
		OpenDialog("Prefab/AlertDialog/AlertBt1Dialog").GetComponent<AlertBt1Dialog>().Initalize(type, title, text, Dialog.Page_Kind.MAIN, callback, true, buttonLabel);
	}

	public void SetShortageDialog(ShortageDialog.Value value, int needValue, GameObject root) {
		OpenDialog("Prefab/AlertDialog/ShortageDialog").GetComponent<ShortageDialog>().Initalize(value, needValue, root, Dialog.Page_Kind.MAIN);
	}

	public void SetSellDialog(SellDialog.SellType type, int sellValue, GameObject sellObject) {
		OpenDialog("Prefab/AlertDialog/SellDialog").GetComponent<SellDialog>().Initalize(type, sellValue, sellObject);
	}

	public void SetFinishDialog(FinishDialog.ObjectType type, int totalSec, DateTime beginTime, GameObject root, int speedUpTime) {
		OpenDialog(FinishDialog.PREFAB_PATH).GetComponent<FinishDialog>().Initalize(type, totalSec, beginTime, root, speedUpTime);
	}

	public void SetLvUpDialog(int level) {
		AreaLevelUpDialog lvupDialog = OpenDialog("Prefab/Dialog/AreaLevelUpDialog").GetComponent<AreaLevelUpDialog>();
		// The level is reported to both tracking calls before the dialog initialises. The close
		// callback is attached before Initalize.
		TapjoyUnity.Tapjoy.SetUserLevel(level);
		AppsFlyerManager.TrackLevelEvent(level);
		lvupDialog.SetCloseCallBack(CloseLvUpDialog);
		lvupDialog.Initalize(level, AreaLevelUpDialog.Kind.LvUp, AreaLevelUpDialog.Kind.Area);
		GoalsDirector.ExclamationAppear();
	}

	private void CloseLvUpDialog() {
		// Closing requests the level-up placement and sets the goal check flag, so the next
		// CheckStatus recounts goal rewards.
		TapjoyPlacementManager.RequestContent(TapjoyPlacementManager.PlacementTag.Lvup, true, null);
		GoalsDirector.SetMainGuiGoalCheckFlag(true);
	}

	// フレンド申請のお知らせ
	public void SetNewFriendRequestDialog() {
		// When the notice closes, the request view list is updated and marked closed, then the
		// social badge is recounted against it.
		SetOKDinalog(Dialog.ICON_TYPE.Exclamation, Localization.Get("NewFriendRequestTitle"), Localization.Get("NewFriendRequestInfo"), false, CallbackNewFriendRequestDialog);
	}

	private void CallbackNewFriendRequestDialog() {
		FriendUtil.UpdateFriendRequestViewList();
		FriendUtil.SetNewFriendRequestDialogClose(true);
		SetSocialNumber();
	}

	// 受け取るならギフト一覧へ
	private void CallbackGiftReceiveDialog(bool receive) {
		// Declining does nothing.
		if (receive) {
			SetGiftMovieDialog();
		}
	}

	public void SetMovieRewardDialogForGift(int rewardValue, MovieRewardDialog.RewardKind kind, int rewardType) {
		MovieRewardDialog dialog = OpenDialog(MovieRewardDialog.PFB_PATH).GetComponent<MovieRewardDialog>();
		// Effects render through particleCamera. The callback clears them, refreshes the storage
		// badge and saves player data.
		dialog.SetParticleCamera(particleCamera);
		dialog.Initalize(rewardValue, Dialog.Page_Kind.MAIN, CallbackMovieRewardDialog, kind, rewardType);
	}

	private void CallbackMovieRewardDialog(int count, MovieRewardDialog.RewardKind kind) {
		DestroyFireWork();
		SetEggStorageNumber();
		AccountManager.SendPlayerData(null, AccountManager.PlayerDataSaveMode.Normal);
	}

	public void SetLeaguePrizeDragonDialog(GiftReceiveData data) {
		// Gift checking is set, and the selection is cancelled, before the prize dialog coroutine
		// starts.
		GiftManager.GetGiftManager().GiftCheckNo(true);
		SetOpenDialog();
		StartCoroutine(IEnumeratorLeaguePrizeDragonDialog(data));
	}

	// 5体目の竜
	private void CheckFiveDragonCollectDialog() {
		// Matches exactly five collected dragons, so the message shows for the hatch that reaches
		// five.
		if (Dinosaur.CountDragonCollection() == 5) {
			SetOKDinalog(Dialog.ICON_TYPE.Exclamation, Localization.Get("FiveDragonCollectTitle"), Localization.Get("FiveDragonCollectInfo"));
		}
	}

	// The expansion's status is kept in the numbering of EnumDataStatus.
	private EnumDataStatus CheckExpansionStatus() {
		// A status number outside the cases CheckStatus names falls to its default case and hides
		// the expansion button.
		return (EnumDataStatus)DApiReceiverData.playerData.expansionInfo.status;
	}

	private void CheckTutorialID() {
		_tutorialWindow.SetActive(true);
		// The current tutorial event number is cast to its enum, and the member name is used as
		// the localization key.
		_tutorialText.text = Localization.Get(((TutorialController.TutorialEvent)TutorialController.GetCurrentTutorialEvent()).ToString());
	}

	private void RankingButtonSetActive(bool active) {
		_leagueRankingButton.SetActive(active);
	}

	private void SetDeviceChangeShowFlag(int flag) {
		// Saved to PlayerPrefs, so the value outlives the session and is read back by
		// GetDeviceChangeShowFlag.
		PlayerPrefs.SetInt(KEY_ALERT_DEVICECHANGE_SHOW, flag);
	}

	// The league info comes with the player's data; its checks run once the map is in.
	private void GetLeagueInfo() {
		// The class change check runs first so its flag and season reset are in place before the
		// start-up log, notification and entry checks.
		CheckLeagueChange();
		SetLeagueStartUpLogDialog();
		ArenaLocalNotification();
		LeagueEntryCheck();
	}

	// 新しいキャンペーンになったら受取回数を戻す
	private void ResetDailyBonus() {
		DailyBonusData data = DApiReceiverData.playerData.dailyBonusData;
		// A different campaign id resets the claimed count to 0. The same id keeps the count.
		if (data.bonusId != DApiReceiverData.masterDailyBonusInfo.id) {
			data.bonusId = DApiReceiverData.masterDailyBonusInfo.id;
			data.count = 0;
		}
	}

	// 一日を過ぎた目標報酬の通知を消す
	private void DeleteRewardGoalInfo() {
		// Removes goal notices more than one day old from both lists; a null list is skipped. With
		// now at noon on day 2, an entry at 11:59 on day 1 is removed.
		DateTime limit = DinoDateTime.GetDinosaurPstTime(false).AddSeconds(-DinoDateTime.OneDaySec);
		foreach (List<RewardGoalInfo> infos in new[] { DApiReceiverData.playerData.hatchGoalInfo, DApiReceiverData.playerData.brGoalInfo }) {
			if (infos != null) {
				infos.RemoveAll(info => info.time < limit);
			}
		}
	}

	private void SetRemainTime() {
		PlayerData data = DApiReceiverData.playerData;
		// The energy cap comes from the level table at index level - 1, so level 1 reads entry 0.
		int limit = DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1].energyLimit;
		// Whole regeneration steps since the last update. Example: steps of 300 seconds and 1000
		// seconds elapsed give 3.
		int points = (int)((DinoDateTime.GetDinosaurPstTime() - data.energyUpdateTime).TotalSeconds / DApiReceiverData.masterEnergyUpdateTime);
		if (data.nowEnergy < limit && 0 < points) {
			// Gains are capped at the room left. With a limit of 10 and 9 energy, 3 steps give
			// only 1.
			points = Math.Min(points, limit - data.nowEnergy);
			data.nowEnergy += points;
			// The update time advances by the steps granted, not to now. In the example it moves
			// 300 seconds and keeps 700. At the cap nothing is granted, so spending energy later
			// gains the saved steps at once.
			data.energyUpdateTime = data.energyUpdateTime.AddSeconds(points * DApiReceiverData.masterEnergyUpdateTime);
		}
		_energy.text = data.nowEnergy + "/" + limit;
	}

	private void EnergyAnimation() {
		StartCoroutine(EnergyCoroutine());
	}

	/// <summary>
	/// Refreshes the energy label every second with no end of its own.
	/// </summary>
	private IEnumerator EnergyCoroutine() {
		while (true) {
			yield return new WaitForSeconds(1.0f);
			SetRemainTime();
		}
	}

	// バッジ: 0なら非表示
	private static void SetNumber(UILabel badge, int number) {
		// Zero or negative hides the badge; the text is still written.
		badge.gameObject.SetActive(0 < number);
		badge.text = number.ToString();
	}

	// 図鑑: 集めてまだ見ていない竜
	private void CheckCollectionReward() {
		PlayerData data = DApiReceiverData.playerData;
		// Counts indexes where the collected value exceeds the viewed value, checked only up to
		// the view array's length. Collections [2,1,0] with views [1,1] give 1.
		data.collectionExclamationMark = data.dinosaurCollections.Where((got, i) => i < data.dinosaurCollectionViewManages.Length && got > data.dinosaurCollectionViewManages[i]).Count();
	}

	private void SetCollectionNumber() {
		SetNumber(_collectionNumber, DApiReceiverData.playerData.collectionExclamationMark);
	}

	public void SetEggStorageNumber() {
		// Counts unseen entries, those with viewCnt 0, across treasures, tickets and event eggs
		// and tickets. A missing list adds nothing.
		PlayerData data = DApiReceiverData.playerData;
		int number = 0;
		if (data.havingStorageTreasures != null) {
			number += data.havingStorageTreasures.Count(item => item.viewCnt == 0);
		}
		if (data.havingStorageTickets != null) {
			number += data.havingStorageTickets.Count(item => item.viewCnt == 0);
		}
		if (data.havingStorageEventItem != null) {
			number += (data.havingStorageEventItem.eggs ?? new List<StorageEventItemDetailData>()).Concat(data.havingStorageEventItem.tickets ?? new List<StorageEventItemDetailData>()).Count(item => item.viewCnt == 0);
		}
		SetNumber(_eggStorageNumber, number);
	}

	// 新しいバトルアイテム
	private void SetMenuNumber() {
		// Battle items never referenced (referCount below 1) are counted as new.
		SetNumber(_menuNumber, DApiReceiverData.playerData.playerViewManege.battleItems.Count(item => item.referCount < 1));
	}

	// まだ見ていないフレンド申請
	private void SetSocialNumber() {
		// Counts friend entries with status 3 and a dragon id above zero that are not already in
		// the request view list.
		int number = 0;
		if (DApiReceiverData.playerFriendDatas != null) {
			number = DApiReceiverData.playerFriendDatas.Count(friend => friend.status == 3 && 0 < friend.dragonMasId && !FriendUtil.ExistsFriendRequestViewList(friend.id));
		}
		SetNumber(_socialNumber, number);
	}

	private void setLeagueBadge(int number) {
		SetNumber(_leagueNumber, number);
	}

	// 達成して表示中の目標
	private int SetGoalRewardNumber() {
		// Sums, over all goals, the items that are both finished and shown. It sets the badge and
		// returns the total for GoalRewardNumberFromUpdate.
		int number = 0;
		if (DApiReceiverData.playerGoals != null) {
			number = DApiReceiverData.playerGoals.Sum(goal => goal.items.Values.Count(item => item.finish == 1 && item.show == 1));
		}
		SetNumber(_goalNumber, number);
		return number;
	}
}
