/*
 * Runs the adventure map screen. Init hides or destroys the screen that opened it, and
 * ReceiverMassFinish, called once the map squares have loaded, queues the area-clear, level-up and
 * key-release dialogs. Button names arrive through ButtonMessageReceiver, where TutorialAction can
 * swallow a press before it opens the stage panel, the friend-select menu, the manage page or
 * closes the screen. Battle entry is also gated by dragon-collection requirements, and the screen
 * can route to storage, shop and breeding screens, destroying itself on the way out. Static entry
 * points reach the live instance through _adventureGUI, which Awake sets and OnDestroy clears, so
 * they only work while the screen exists. The file also holds two static integer tables, the
 * difficulty-button panel and a boss sprite view.
 */
using System.Threading;
using DinosaurLib;
using System.Collections;
using Battle;
using Facebook.Unity;
using UnityEngine;

public class AdventureGUI : MonoBehaviour 
{
	public enum Button_Kind {
		Close,
		FriendSelect,
		ManageBtn,
		BattleBtn,
		OrganizeBtn,
	}
	/// <summary>
	/// Singleton instance. The static navigation methods dereference it without a null check, so
	/// they must only run between Awake and OnDestroy.
	/// </summary>
	static private AdventureGUI _adventureGUI;
	/// <summary>
	/// Screen that opened the map. When Init keeps it, it is only hidden, and Close or
	/// GoBreedingCaveMain reactivate it. When Init destroys it, this stays null and those methods
	/// reactivate the main GUI hierarchy instead.
	/// </summary>
	private GameObject _rootObject;

	/// <summary>
	/// Replaced by a new one-slot semaphore on every Init call.
	/// </summary>
	public static Semaphore _pool;

	public GameObject stageInfo;
	public UILabel _battleCount;
	public UILabel _energyCount;
	public UILabel _stage;
	[SerializeField]
	private AreaDescription stageDesc;

	/// <summary>
	/// Difficulty used for the next battle. It is set by Init and by the buttons, where EasyBtn
	/// maps to Normal and NormalBtn maps to Hard. ReceiverMassFinish reads it to choose which
	/// cleared-area id the clear dialog shows.
	/// </summary>
	private MassItem.Difficulty selectedDiff;
	public MassItem.Difficulty SelectedDifficulty {
		get {
			return selectedDiff;
		}
	}

	public AdventerMenuGUI menuPanel;
	private MassItem _massItem;

	// アンダーステージ文言
	public UILabel underAnnounce;

	public GameObject _friendBtnArrow;
	public GameObject _closeBtnArrow;

	public Tutorial _tutorial;
	[SerializeField]
	private GameObject topLeft;
	[SerializeField]
	private GameObject buttomLeft;
	[SerializeField]
	private UIAnchor[] _anchor;
	
	/// <summary>
	/// Y offsets for the tutorial bubble. OpenTutorial reads index 0 for the top anchor and index 2
	/// for the bottom anchor.
	/// </summary>
	private readonly int[] TUTORIAL_Y = {-68, -332, 300};
	public Camera _mainCamera;

	/// <summary>
	/// Set by Init when arriving after an area clear. ReceiverMassFinish consumes it once, showing
	/// the clear dialog instead of the immediate level-up check, and then resets it.
	/// </summary>
	private bool _clearArea = false;

	/// <summary>
	/// Limits the area-2 collection check in FriendSelectOpen to one evaluation per screen
	/// instance.
	/// </summary>
	private bool _noAreaFlag = false;

	private const string ReleaseAreaKey = "ReleaseAreaKey";
    /// <summary>
    /// Set at the end of ReceiverMassFinish. Once it is true, re-enabling the screen hides the
    /// loading overlay directly in OnEnable.
    /// </summary>
    public bool massLoadFinish = false;

	private void Awake()
	{
		_friendBtnArrow.gameObject.SetActive (false);
		_closeBtnArrow.gameObject.SetActive (false);

		// Re-allows map input, which the difficulty buttons switch off while the friend-select
		// menu opens.
		InputDirectorAdventure.InputAllow = true;

		_adventureGUI = this;

		// Clears any leftover battle-item-set tutorial phase. Otherwise TutorialAction would keep
		// blocking the close, manage and difficulty buttons.
		if (TutorialController.GetTutorialBattleItemSetPhase () != TutorialController.TutorialBattleItemSetPhase.NONE) {
			TutorialController.SetTutorialBattleItemSetPhase (TutorialController.TutorialBattleItemSetPhase.NONE);
		}
	}

	void Start() {
		CameraRevise.Revise(GetComponent<UIRoot>());
		menuPanel.Init (gameObject);
		menuPanel.gameObject.SetActive (false);
		gameObject.GetComponentInChildren<StageDirectorAdventure>().ViewBoss(true);
		TapjoyPlacementManager.RequestContent(TapjoyPlacementManager.PlacementTag.AdventureMapStartup, true,null);
	}

	void Update()
	{
		AndroidBackButton ();
	}

	/// <summary>
	/// Enables the serialized anchors after skipping two frames. A null array is tolerated.
	/// </summary>
	private IEnumerator AnchorOn(){
		yield return null;
		yield return null;
		if (_anchor != null) {
			foreach (UIAnchor a in _anchor) {
				a.enabled = true;
			}
		}
	}

	/// <summary>
	/// Handler for AccountManager.returnTips, added in OnEnable and removed in OnDisable. The kind
	/// is ignored. Pressing OK on the dialog opens the tips screen and destroys this screen's whole
	/// root hierarchy.
	/// </summary>
	private void ReturnTips(AccountManager.ActionRetureKind kind){
		SetOKDinalog (Dialog.ICON_TYPE.Cancel,Localization.Get("ReturnTipsNetworkTitle"),Localization.Get("ReturnTipsNetworkWord"), false, ReturnTipsGo);
	}

	private void ReturnTipsGo(){
		TipsGUI.CreateTipsGui ();
		Destroy (gameObject.transform.root.gameObject);
	}
	
	private void SetOKDinalog(Dialog.ICON_TYPE type, string title, string ward, bool fireworks = false, System.Action action = null){
		GameObject dialogObj = (GameObject)Instantiate (Resources.Load ("Prefab/AlertDialog/AlertBt1Dialog"));
		Dialog.SetDialogPostion (dialogObj, this.gameObject.transform);
		AlertBt1Dialog alertDialog = dialogObj.GetComponent<AlertBt1Dialog>();
		// The dialog is parented under this screen's transform, and action runs when OK is
		// pressed.
		alertDialog.Initalize(type, title, ward, Dialog.Page_Kind.ADVENTER_TO_SHOP, action, true, "OK");
	}


	private void SetAdventureNesDinalog(int area,string info,string buttonCap,System.Action<AdventureNecessityDialog.ActionKind> act){
		GameObject dialogObj = (GameObject)Instantiate (Resources.Load ("Prefab/AlertDialog/AdventureNecessityDialog"));
		// Unlike the other dialogs here, this one is positioned under the main camera's transform.
		Dialog.SetDialogPostion (dialogObj, _mainCamera.gameObject.transform);
		AdventureNecessityDialog alertDialog = dialogObj.GetComponent<AdventureNecessityDialog>();
		alertDialog.Initalize(area, info,buttonCap, act);
		
	}

	void OnEnable() {
		if (massLoadFinish) {
			StartCoroutine(DisableNowLoading());
		}
		// Tutorial arrows and the bubble are re-evaluated on every enable, not only the first.
		CheckTutorial ();
		AccountManager.returnTips += ReturnTips;
	}
	void OnDisable() {
		AccountManager.returnTips -= ReturnTips;
	}

	/// <summary>
	/// With delFlag false, rootObj is only hidden so it can be restored on exit. With delFlag true,
	/// it is destroyed and _rootObject becomes null. clearArea and diff decide what
	/// ReceiverMassFinish shows later.
	/// </summary>
	public void Init(GameObject rootObj, bool delFlag = false, bool clearArea = false, MassItem.Difficulty diff = MassItem.Difficulty.Normal)
	{
		_pool = new Semaphore(1, 1);

		AddStatusPanel ();
		_rootObject = rootObj;
		if( delFlag == false){
			_rootObject.SetActive(false);
		}else{
			_rootObject = null;
			Destroy(rootObj);
		}

		underAnnounce.text = Localization.Get ("AdventerMap1UnderDescription");

		SoundManager.PlayBGM( SoundManager.MUSIC_TYPE.ADVENTURE );
		
		_clearArea = clearArea;
		selectedDiff = diff;

		StartCoroutine (AnchorOn ());
	}

	void OnDestroy() {
		_adventureGUI = null;
	}
		
	/// <summary>
	/// When an area was just cleared, the clear dialog for the chosen difficulty is shown, and
	/// CheckLvUp runs from that dialog's close callback. Otherwise any pending level-up is shown at
	/// once. The key-release check runs in both cases.
	/// </summary>
	public void ReceiverMassFinish()
	{
		StartCoroutine(DisableNowLoading());
			if (_clearArea==false) {
				CheckLvUp();
			} else {
			_clearArea = false;
			if(selectedDiff == MassItem.Difficulty.Hard){
				StartCoroutine(MakeClearAreaDialog(DApiReceiverData.playerData.clearAreaIdHard));
			}else{
				StartCoroutine(MakeClearAreaDialog(DApiReceiverData.playerData.clearAreaId));
			}
			}
		
		if( CheckAreaKeyRelease() ){
			SetAreaKeyReleaseDialog();
		}

        massLoadFinish = true;
	}

	/// <summary>
	/// チェック アレア キー解放
	/// </summary>
	/// <returns><c>true</c> if a new area key was released; otherwise, <c>false</c>.</returns>
	private bool CheckAreaKeyRelease(){
		// Each entry's x is compared with area ids and its y with the dragon collection count. An
		// entry fires when x is past the cleared area and past the value stored in PlayerPrefs,
		// and the count has reached y. The local releaseArea is never refreshed, so every firing
		// entry overwrites the stored value. For example, with entries (5,10) then (7,20), cleared
		// area 3, stored 0 and 25 kinds, both entries fire, 7 is stored and one dialog opens.
		bool ret = false;
		Vector2[] keyData = DApiAccess.GetAreaNecessityDragonKind ();
		int releaseArea = PlayerPrefs.GetInt (ReleaseAreaKey,0);
		foreach(Vector2 d in keyData){
			if( DApiReceiverData.playerData.clearAreaId < (int)d.x && releaseArea < d.x && d.y <= Dinosaur.CountDragonCollection()){
				PlayerPrefs.SetInt (ReleaseAreaKey, (int)d.x);
				ret = true;
			}
		}
		return ret;
	}

	private void SetAreaKeyReleaseDialog(){
		GameObject dialogObj = (GameObject)Instantiate (Resources.Load ("Prefab/Dialog/AdventureKeyRelease"));
		Dialog.SetDialogPostion (dialogObj, this.gameObject.transform);
		AdventureKeyRelease alertDialog = dialogObj.GetComponent<AdventureKeyRelease>();
		alertDialog.Initalize ();
	}

	private IEnumerator DisableNowLoading()
	{
		yield return StartCoroutine (NowLoading.DisableNowLoading(0.0f));
	}

	// Singleton accessing member
	static public AdventureGUI GetAdventureGUI()
	{
		return _adventureGUI;
	}

	private void AddStatusPanel()
	{
		// Find returns null if the child path is missing from the hierarchy, and the .gameObject
		// access then throws.
		GameObject parentObj = this.gameObject.transform.Find ("AdventureGUICamera/Panel/StatusBg").gameObject;
		GameObject panelObj = (GameObject)Instantiate(Resources.Load("Prefab/Common/StatusPanel"));
		panelObj.transform.parent = parentObj.transform;
		panelObj.transform.localPosition = Vector3.zero;
		panelObj.transform.localRotation = Quaternion.identity;
		panelObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		StatusPanel status = panelObj.GetComponent<StatusPanel>();
		// The panel's shop callback leads to CallBackShop and then MakeShopPage.
		status.Initalize(_rootObject, CallBackShop);
	}

	//  ----------------------  ADB Responder Functions ----------------------
	public void ButtonMessageReceiver(string buttonName)
	{
		switch (buttonName) {
		case "close":
			if (TutorialAction (Button_Kind.Close) == false) {
				return;
			}
			StartCoroutine (Close ());
			break;
		case "TabClose":
			StartCoroutine (StageInfoTabClose ());
			break;
		case "EasyBtn":
			if (TutorialAction (Button_Kind.FriendSelect) == false) {
				return;
			}
			InputDirectorAdventure.InputAllow = false;
			StartCoroutine (FriendSelectOpen ());
			selectedDiff = MassItem.Difficulty.Normal;
			break;
		case "NormalBtn":
			if (TutorialAction (Button_Kind.FriendSelect) == false) {
				return;
			}
			InputDirectorAdventure.InputAllow = false;
			StartCoroutine (FriendSelectOpen ());
			selectedDiff = MassItem.Difficulty.Hard;
			break;
		case "manage":
			if (TutorialAction (Button_Kind.ManageBtn) == false) {
				return;
			}
			StartCoroutine (SetManagePage ());
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// An open dialog gets 0.2 seconds before it is destroyed. It is null-checked again because it
	/// may have been destroyed during the wait. The manage page is then spawned with this screen as
	/// its parent, and CallbackManagePage refreshes the leader dragon on the map when it calls
	/// back.
	/// </summary>
	public IEnumerator SetManagePage(ManageCategoryTab.TAB mode = ManageCategoryTab.TAB.EditTeam)
	{
		Dialog d = gameObject.GetComponentInChildren<Dialog> ();
		if (d != null) {
			yield return new WaitForSeconds (0.2f);
			if (d != null) {
				Destroy (d.gameObject);
			}
		}
		yield return StartCoroutine (NowLoading.EnableNowLoading (false,0.0f));
		GameObject go = (GameObject)Instantiate (Resources.Load ("Prefab/Manage/Manage"));
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.GetComponent<Manage> ().Init (gameObject, CallbackManagePage,mode,true);
	}

	private void CallbackManagePage(object obj){
		gameObject.GetComponentInChildren<StageDirectorAdventure>().SetLeaderDragonMap();
	}

	/// <summary>
	/// Skips two frames, then opens the area-clear dialog. Its close callback is CheckLvUp, which
	/// chains a level-up dialog after it when one is pending.
	/// </summary>
	private IEnumerator MakeClearAreaDialog(int level){
		yield return null;
		yield return null;

		GameObject dialog = (GameObject)Instantiate (Resources.Load ("Prefab/Dialog/AreaLevelUpDialog"));
		Dialog.SetDialogPostion (dialog,this.gameObject.transform);
		dialog.GetComponent<AreaLevelUpDialog> ().Initalize (level, AreaLevelUpDialog.Kind.Area, AreaLevelUpDialog.Kind.Area);
		dialog.GetComponent<AreaLevelUpDialog> ().SetCloseCallBack (CheckLvUp);

	}

	public void CheckLvUp()
	{
		if (MainPlayer.Lvup) {
			SetLvUpDialog (CalcPlayerLv.CalcLv());
		}
	}
	/// <summary>
	/// MainPlayer.LvupEnd runs first so a later CheckLvUp will not reopen the dialog. The level is
	/// reported to the analytics SDKs. Closing the dialog requests the level-up placement and sets
	/// the goal-check flag.
	/// </summary>
	public void SetLvUpDialog(int level){
		MainPlayer.LvupEnd ();
		MainPlayer.SetMainGUiOthreLvInfo (true);

		GameObject dialog = (GameObject)Instantiate (Resources.Load ("Prefab/Dialog/AreaLevelUpDialog"));
		Dialog.SetDialogPostion (dialog,this.gameObject.transform);
		AreaLevelUpDialog lvupDialog = dialog.GetComponent<AreaLevelUpDialog> ();
		
		TapjoyUnity.Tapjoy.SetUserLevel (level);
		AppsFlyerManager.TrackLevelEvent (level);
		dialog.GetComponent<AreaLevelUpDialog> ().SetCloseCallBack (CloseLvUpDialog);
		lvupDialog.Initalize (level, AreaLevelUpDialog.Kind.LvUp, AreaLevelUpDialog.Kind.Area);
		GoalsDirector.ExclamationAppear();
	}

	private void CloseLvUpDialog(){
		TapjoyPlacementManager.RequestContent(TapjoyPlacementManager.PlacementTag.Lvup, true,null);
		GoalsDirector.SetMainGuiGoalCheckFlag(true);
	}

	/// <summary>
	/// _massItem is assigned only after the difficulty buttons finish their server request. Until
	/// then, FriendSelectOpen and TutorialAction still see the previously tapped square, or null
	/// before the first tap.
	/// </summary>
	public IEnumerator OnMassUnit(MassItem massItem)
	{
		_battleCount.text = string.Format("{0}", massItem.masterBattleAreaInfo.battleCount);
		_energyCount.text = string.Format("{0}", massItem.masterBattleAreaInfo.consumptionEnergy);
		_stage.text = string.Format (Localization.Get("BattleMapArea"),massItem.masterBattleAreaInfo.id);
		yield return StartCoroutine (stageDesc.InitializeButtons (massItem));
		TweenPosition tPos = stageInfo.GetComponent<TweenPosition> ();
		tPos.Play (true);

		_massItem = massItem;
		AdventerMenuGUI.GetAdventerMenuGUI ().SetMassInfo (_massItem);
	}

	private IEnumerator StageInfoTabClose(){
		yield return 0;
		TweenPosition tPos = stageInfo.GetComponent<TweenPosition> ();
		tPos.Play (false);
	}

	/// <summary>
	/// The gates below apply only to areas not yet cleared. Each one that stops the flow shows a
	/// dialog and exits without opening the menu.
	/// </summary>
	private IEnumerator FriendSelectOpen(){
		yield return 0;
		if( Manager.checkAreaCleared(_massItem.masterBattleAreaInfo.id) == false ){

			if( CheckNecessityDragonKindCount() == false && DApiReceiverData.isBattleMapEventActive == false ){
				// For a requirement of 20, the message receives 20, 21 and 30. Requirements of
				// exactly 30, 40, 50 and 60 use the fixed pairs below instead of the +1 and +10
				// rule.
				int lowLv = _massItem.masterBattleAreaInfo.necessityDragonKindCount+1;
				int higLv = _massItem.masterBattleAreaInfo.necessityDragonKindCount+10;
				if( _massItem.masterBattleAreaInfo.necessityDragonKindCount == 30){
					lowLv = 37;
					higLv = 54;
				}else if( _massItem.masterBattleAreaInfo.necessityDragonKindCount == 40){
					lowLv = 55;
					higLv = 66;
				}else if( _massItem.masterBattleAreaInfo.necessityDragonKindCount == 50){
					lowLv = 67;
					higLv = 84;
				}else if( _massItem.masterBattleAreaInfo.necessityDragonKindCount == 60){
					lowLv = 85;
					higLv = 90;
				}
				string nes = string.Format(Localization.Get ("AdventureNecessityDragonKind")
				                           ,_massItem.masterBattleAreaInfo.necessityDragonKindCount
				                           ,lowLv
				                           ,higLv);

				SetAdventureNesDinalog(_massItem.no, nes,Localization.Get ("AdventureNecessityDragonButton"), CallBackAdventureNecessity);
				InputDirectorAdventure.InputAllow = true;
				yield break;
			}
			// A one-time check for square 2. It applies when area 2 is not yet cleared and the
			// area-2 event is off, and it warns only if the collection count is below 5.
			if( _massItem.no == 2 && DApiReceiverData.playerData.clearAreaId < 2 && !_noAreaFlag && !DApiReceiverData.isBattleArea2EventActive ){
				_noAreaFlag = true;
				if(Dinosaur.CountDragonCollection() < 5){
					SetAdventureNesDinalog(_massItem.no, Localization.Get ("AdventureNecessityDragonStage2"),Localization.Get ("OK"), CallBackAdventureNecessity);
					yield break;
				}
			}
		}
		
		// Reached when the area is cleared or passes every gate. This swaps the stage panel and
		// boss view for the friend-select menu.
		menuPanel.gameObject.SetActive (true);
		gameObject.GetComponentInChildren<StageDirectorAdventure>().ViewBoss(false);
		AdventerMenuGUI.GetAdventerMenuGUI ().OpenMenu (AdventerMenuGUI.OpenMenuItem.FriendSelect);
		stageInfo.SetActive (false);
	}

	private void CallBackAdventureNecessity(AdventureNecessityDialog.ActionKind kind){
		if(kind == AdventureNecessityDialog.ActionKind.BreedingCave){
			StartCoroutine (GoBreedingCaveMain ());
		}
	}

	/// <summary>
	/// Does nothing, not even show the loading overlay, when GameObjectList.lab is null. Otherwise
	/// it restores whichever screen lies behind the map before handing this object to
	/// MainGUI.BreedFromAdventure.
	/// </summary>
	private IEnumerator GoBreedingCaveMain(){
		if (GameObjectList.lab != null) {
			yield return StartCoroutine(NowLoading.EnableNowLoading (false,0.0f));
			MainGUI.GetMainGUI ().loading = true;
			if(_rootObject == null){
				MainGUI.GetMainGUI ().transform.root.gameObject.SetActive (true);
			}else{
				_rootObject.gameObject.SetActive (true);
			}
			SoundManager.PlayBGM( SoundManager.MUSIC_TYPE.SIM_MAP );
			StartCoroutine(MainGUI.GetMainGUI ().MainPageEnabled (false));
			StartCoroutine (MainGUI.GetMainGUI ().BreedFromAdventure (gameObject));
		}
	}
	
	/// <summary>
	/// Check SDC of NecessityDragonKindCount. 
	/// </summary>
	private bool CheckNecessityDragonKindCount(){
		bool ret = false;
		int cnt = CountDragonCollection ();
		if (_massItem.masterBattleAreaInfo.necessityDragonKindCount <= cnt ) {
			ret = true;
		}
		return ret;
	}
	/// <summary>
	/// Counts the dragon collection.
	/// </summary>
	/// <returns>The dragon collection.</returns>
	private int CountDragonCollection()
	{
		return Dinosaur.CountDragonCollection ();
	}

	/// <summary>
	/// Reverses FriendSelectOpen: it shows the stage panel and boss again and re-allows map input.
	/// </summary>
	public void MenuCloseMessageReceiver()
	{
		stageInfo.SetActive(true);
		InputDirectorAdventure.InputAllow = true;
		gameObject.GetComponentInChildren<StageDirectorAdventure>().ViewBoss(true);
	}

	public static void AdventureClose()
	{
		_adventureGUI.StartCoroutine (_adventureGUI.Close());

	}

	/// <summary>
	/// Waits for the loading overlay on the live instance, then starts the storage build on it
	/// without waiting for it.
	/// </summary>
	public static IEnumerator ToEggStoragePage()
	{
		yield return _adventureGUI.StartCoroutine(NowLoading.EnableNowLoading(false,0.0f));
		_adventureGUI.StartCoroutine (_adventureGUI.SetEggStorege ());
		SoundManager.PlayBGM (SoundManager.MUSIC_TYPE.SIM_MAP);
	}

	/// <summary>
	/// Spawns egg storage attached to the grandparent of the main GUI, then destroys this screen.
	/// </summary>
	private IEnumerator SetEggStorege()
	{
		yield return null;
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/EggStorage/EggStorage"));
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.GetComponent<EggStorage> ().Init (EggStorageCategoryTab.TAB.EGGS, MainGUI.GetMainGUI ().gameObject.transform.parent.parent.gameObject);
		Destroy (_adventureGUI.gameObject);
		
		yield return new WaitForEndOfFrame();
		yield return Resources.UnloadUnusedAssets();
	}

	public static IEnumerator ToTreasureStoragePage()
	{
		yield return _adventureGUI.StartCoroutine(NowLoading.EnableNowLoading(false,0.0f));
		_adventureGUI.StartCoroutine (_adventureGUI.SetTreasureStorege ());
		SoundManager.PlayBGM (SoundManager.MUSIC_TYPE.SIM_MAP);
	}
	
	private IEnumerator SetTreasureStorege()
	{
		yield return null;
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/EggStorage/EggStorage"));
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.GetComponent<EggStorage> ().Init (EggStorageCategoryTab.TAB.TREASURE, MainGUI.GetMainGUI ().gameObject.transform.parent.parent.gameObject);
		Destroy (_adventureGUI.gameObject);
		
		yield return new WaitForEndOfFrame();
		yield return Resources.UnloadUnusedAssets();
	}

	public static IEnumerator AdventerToShopPage(SortUI.VALUE_ATTRIBUTE attribute = SortUI.VALUE_ATTRIBUTE.JEWEL)
	{
		yield return _adventureGUI.StartCoroutine(NowLoading.EnableNowLoading(false,0.0f));
		_adventureGUI.StartCoroutine (_adventureGUI.MakeShopPage(attribute));
		SoundManager.PlayBGM (SoundManager.MUSIC_TYPE.SIM_MAP);
	}
	/// <summary>
	/// Shows loading itself because CallBackShop reaches this method directly, without going
	/// through AdventerToShopPage.
	/// </summary>
	private IEnumerator MakeShopPage(SortUI.VALUE_ATTRIBUTE sort)
	{
		SoundManager.PlayBGM (SoundManager.MUSIC_TYPE.SIM_MAP);
		yield return StartCoroutine(NowLoading.EnableNowLoading(false,0.0f));
		GameObject go = (GameObject)Instantiate (Resources.Load ("Prefab/Shop/Shop"));
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.GetComponent<ShopGUI> ().Init (CategoryTab.TAB.VALUES, sort, MainGUI.GetMainGUI ().gameObject.transform.parent.parent.gameObject);
		Destroy (_adventureGUI.gameObject);

		yield return new WaitForEndOfFrame();
		yield return Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Restores the kept root screen, or the main GUI hierarchy when none was kept. It then reports
	/// tutorial step 5 and destroys this screen.
	/// </summary>
	private IEnumerator Close()
	{
		yield return StartCoroutine(NowLoading.EnableNowLoading(false,0.0f));
		if ( _rootObject != null ) {
			_rootObject.SetActive (true);
		} else {
			MainGUI.GetMainGUI().gameObject.transform.parent.parent.gameObject.SetActive (true);
		}
		SoundManager.PlayBGM( SoundManager.MUSIC_TYPE.SIM_MAP );
		SdkEvent.TutorialProgress (5);

		Destroy(this.gameObject);
		yield return new WaitForEndOfFrame();
		yield return Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Returns false to block a button. In the main tutorial, manage is always blocked, and close
	/// is blocked during the area-1 event. Friend-select is allowed on square 1 only during area-1
	/// and is blocked once that event has finished. During the battle-item-set phase, close, manage
	/// and friend-select are all blocked. Any other case allows the press.
	/// </summary>
	private bool TutorialAction(Button_Kind kind)
	{
		bool ret = true;

		if (TutorialController.InTutorialNow ()) {
			int tutorialNo = TutorialController.GetCurrentTutorialEvent ();
			switch (kind) {
				case Button_Kind.ManageBtn: //編成ボタン
					ret = false;
					break;
				case Button_Kind.Close:
					switch (tutorialNo) {
						case (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1: //・１エリア挑戦チュートリアル
							ret = false;
							break;
						case (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1_FINISH: //バトルチュートリアル終了
							ret = true;
							break;
					}
					break;
				case Button_Kind.FriendSelect:
					switch (tutorialNo) {
						case (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1: //・１エリア挑戦チュートリアル
							// This reads _massItem, so it depends on OnMassUnit having run for a
							// tapped square.
							if (_massItem.no != 1) {
								ret = false;
							}
							break;
						case (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1_FINISH: //バトルチュートリアル終了
							ret = false;
							break;
					}
					break;
				default:
					break;
			}
		} else if (TutorialController.InTutorialBattleItemSetPhaseNow ()) {
			int phase = (int)TutorialController.GetTutorialBattleItemSetPhase ();
			switch (kind) {
				case Button_Kind.ManageBtn: //編成ボタン
					ret = false;
					break;
				case Button_Kind.Close:
					ret = false;
					break;
				case Button_Kind.FriendSelect:
					ret = false;
					break;
				default:
					break;
			}
		}
		
		return ret;
	}

	private void CheckTutorial()
	{
		// Always opens the bottom bubble first. The friend-button arrow appears only when
		// tutorialCount is 1.
		if (TutorialController.InTutorialNow ()) {
			OpenTutorial (false);
			
			int tutorialNo = TutorialController.GetCurrentTutorialEvent ();
			switch (tutorialNo) {
				case (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1: //・１エリア挑戦チュートリアル
					if (TutorialController.tutorialCount == 1) {
						_friendBtnArrow.gameObject.SetActive(true);
					}
					_tutorial.gameObject.SetActive (true);
					_tutorial.SetInfo (Localization.Get ("TutorialBattleArea1_ADV_MAP"));
					break;
				case (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1_FINISH: //バトルチュートリアル終了
					_closeBtnArrow.gameObject.SetActive(true);
					_tutorial.gameObject.SetActive (true);
					_tutorial.SetInfo (Localization.Get ("TutorialBattleAreaFinish"));
					break;
				default:
					break;
			}
		}
	}
	
	/// <summary>
	/// Creates a new bubble each call and replaces _tutorial. x is fixed at -320, and up selects
	/// the top-left anchor with TUTORIAL_Y[0] instead of the bottom-left anchor with TUTORIAL_Y[2].
	/// </summary>
	public void OpenTutorial(bool up){
		if (up == true) {
			Vector3 pos = new Vector3( -320, TUTORIAL_Y[0],0 );
			_tutorial = Tutorial.OpenTutorial (pos, topLeft);
		}
		else {
			Vector3 pos = new Vector3( -320, TUTORIAL_Y[2],0 );
			_tutorial = Tutorial.OpenTutorial (pos, buttomLeft);
		}
	}

	private void CallBackShop(SortUI.VALUE_ATTRIBUTE sort)
	{
		StartCoroutine (MakeShopPage(sort));
	}

	// Androidのバックキーを有効化する
	protected void AndroidBackButton()
	{
		if( Util.AndroidBackButtonCheck() == false ){
			return;
		}

		if ( menuPanel.gameObject.activeSelf == true) {
			return;
		}
		if (Util.IsDialog (gameObject) == false) {
			// The close button Sound effect
			SoundManager.PlaySE( SoundManager.SE_TYPE.OBJECT_SELECT );
			ButtonMessageReceiver ("close");
		}
	}
}

/// <summary>
/// Static tables of integer pairs: massData has 90 rows and stoneData has 6. readonly fixes only
/// the array references, so their elements can still be written.
/// </summary>
public class AdventureMassUnitData
{
	public static readonly int[,] massData = new int[,] {
		{341, 327},
		{516, 333},
		{645, 473},
		{546, 567},
		{366, 555},
		{353, 767},
		{610, 721},
		{525, 811},
		{378, 933},
		{510, 973},
		{690, 947},
		{807, 883},
		{916, 723},
		{1022, 641},
		{1167, 642},
		{1216, 765},
		{1122, 853},
		{976, 907},
		{1044, 1013},
		{1130, 1152},
		{1014, 1367},
		{838, 1449},
		{726, 1569},
		{662, 1367},
		{514, 1418},
		{774, 1217},
		{954, 1157},
		{807, 1070},
		{662, 1139},
		{528, 1209},
		{797, 1985},
		{664, 2043},
		{518, 2081},
		{451, 2184},
		{562, 2278},
		{718, 2238},
		{797, 2386},
		{672, 2505},
		{876, 2531},
		{1056, 2526},
		{1210, 2537},
		{1341, 2612},
		{1263, 2836},
		{1153, 2910},
		{1011, 2978},
		{906, 2893},
		{920, 2749},
		{767, 2795},
		{526, 2749},
		{448, 2861},
		{465, 2997},
		{610, 3018},
		{650, 3151},
		{791, 3093},
		{1016, 3216},
		{1141, 3293},
		{1011, 3378},
		{854, 3435},
		{968, 3540},
		{1329, 3482},
		{671, 3905},
		{477, 3913},
		{501, 4073},
		{739, 4110},
		{926, 4041},
		{1045, 3901},
		{1414, 3985},
		{1511, 4086},
		{1474, 4375},
		{1367, 4233},
		{1168, 4192},
		{987, 4247},
		{639, 4255},
		{577, 4402},
		{768, 4370},
		{926, 4469},
		{753, 4592},
		{533, 4596},
		{1150, 4852},
		{1359, 4857},
		{1292, 5118},
		{1220, 4990},
		{952, 5014},
		{1058, 5162},
		{899, 5322},
		{741, 5254},
		{770, 5458},
		{622, 5475},
		{590, 5283},
		{508, 5401},
	};

	public static readonly int[,] stoneData = new int[,] {
		{684, 1058},
		{860, 1400},
		{846, 2436},
		{1062, 3176},
		{1456, 3927},
		{752, 5383},
	};
}


/// <summary>
/// Fills the stage panel's three difficulty buttons from a server area-condition request.
/// </summary>
public class AreaDescription : MonoBehaviour {

	[SerializeField]
	private DifficultyButton easyButton;

	[SerializeField]
	private DifficultyButton normalButton;

	[SerializeField]
	private DifficultyButton hardButton;

	private MassItem currentMassItem;

	/// <summary>
	/// Reuses or adds a DApiAccess component and registers InitializeButtonsMain by its name as the
	/// reply receiver, so that method name and the string must match.
	/// </summary>
	public IEnumerator InitializeButtons(MassItem massItem) {
		currentMassItem = massItem;
		
		DApiAccess api = gameObject.GetComponent<DApiAccess> ();
		if (api == null) {
			api = gameObject.AddComponent<DApiAccess> ();		
		}
		api.SetSendMsg (gameObject, "InitializeButtonsMain");
		yield return StartCoroutine (api.GetAreaCondition (massItem.no));		
	}
	
	/// <summary>
	/// A reply without data passes null to ParseHard. The easy button uses the normal area info.
	/// The normal button uses the hard info and the parsed conditions when hard info exists, and
	/// otherwise a fixed 10 energy, not cleared, with no conditions. The hard button always gets a
	/// fixed 20.
	/// </summary>
	private void InitializeButtonsMain(DApiAccessResult result) {
		JSONObject jsonObject = null;
		if (result.apiObjData != null) {
			jsonObject = (JSONObject)result.apiObjData;
		}
		var conditions = BattleStageConditionParser.ParseHard (jsonObject);
		easyButton.Initialize (currentMassItem.no, currentMassItem.masterBattleAreaInfo.consumptionEnergy, currentMassItem.battleAreaInfoData.clearCnt > 0);
		if (currentMassItem.masterBattleAreaInfoHard != null) {
			normalButton.Initialize (currentMassItem.no, currentMassItem.masterBattleAreaInfoHard.consumptionEnergy, currentMassItem.battleAreaInfoDataHard.clearCnt > 0,conditions);
		} else {
			normalButton.Initialize (currentMassItem.no, 10, false,null);
		}
		hardButton.Initialize (currentMassItem.no, 20, false,null);
	}
	
}

public class BossMapDisplay : MonoBehaviour {

	public const string PB_PATH = "Prefab/Adventure/BossMapDisplay";
	[SerializeField]
	private SsSprite sDragon;

	public void Initalize(int dragonId, int dragonDirection){
		SetDragon (dragonId);
		DragonDirection (dragonDirection);
	}
	
	public void SetDragon(int dragonId)
	{
		// dragonId is 1-based: id 1 reads dinosaurMasters[0]. The sprite is paused while its
		// animation is swapped, then plays the frame range of motion slot 7.
		MasterDinosaur dino = DApiReceiverData.dinosaurMasters [dragonId - 1];
		sDragon.Pause();
		sDragon.Animation = Util.MakeCharaSsAnimation(Util.SSFileKind.DragonRGBA,dragonId,Dinosaur.Generation.GENERATION_2ND);
		sDragon._startAnimeFrame = dino.motion.startFlame [7];
		sDragon._endAnimeFrame = dino.motion.endFlame [7];
		sDragon.Play();
	}

	/// <summary>
	/// Only direction 2 flips the sprite horizontally, and every other value leaves it unflipped.
	/// </summary>
	public void DragonDirection(int dir){
		if (dir == 2) {
			sDragon.hFlip = true;
		}else{
			sDragon.hFlip = false;
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
