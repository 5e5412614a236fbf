/*
 * Drives a guild search panel whose advanced frame holds member min/max steppers, a minimum-point
 * stepper, an anyone-can-join toggle and a location picker. The stepper values live only as label
 * text, so each read parses them back from the labels. Button messages arrive as strings, update
 * that state, and then re-evaluate whether the search button is enabled. A search reads the
 * labels, builds a GuildBaseInfoSearch, clears the grid and starts a DApiAccess coroutine whose
 * reply reaches SetGuildBaseInfoReceiver by name, which fills the grid with cards. Tapping a card
 * requests that guild's details through a second DApiAccess and opens the info dialog. On the
 * first LateUpdate a featured search runs once, using the device country.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

public class GuildSearch : MonoBehaviour
{
	//ボタン参照 ギルド情報
	[SerializeField] GameObject _advancedFrame;
	[SerializeField] GameObject _advencedInputField;
	[SerializeField] UILabel _advancedTitle;
	[SerializeField] UILabel _locationValue;
	[SerializeField] UILabel _memberMinValue;
	[SerializeField] UILabel _memberMaxValue;
	[SerializeField] UILabel _minPointValue;
	[SerializeField] UILabel _canJoinValue;
	[SerializeField] UISprite _advancedBtn;
	[SerializeField] UISprite _memberMinLeftBtn;
	[SerializeField] UISprite _memberMinRightBtn;
	[SerializeField] UISprite _memberMaxLeftBtn;
	[SerializeField] UISprite _memberMaxRightBtn;
	[SerializeField] UISprite _minPointLeftBtn;
	[SerializeField] UISprite _minPointRightBtn;
	[SerializeField] UIGrid _grid;
	[SerializeField] UIInput _searchInputForMobile;
	[SerializeField] Collider _searchBtnCollider;
	[SerializeField] ButtonBase _searchBtnButtonBase;
	[SerializeField] UILabel _noDataLabel;
	/// <summary>
	/// Flipped by the advanced button; SetAdvancedFramePosition reads it to slide the frame and
	/// swap its title and sprite.
	/// </summary>
	private bool _isAdvancedOpen;
	/// <summary>
	/// The only stored copy of the join filter; _canJoinValue just mirrors it as ON or OFF.
	/// </summary>
	private bool _selectCanJoin;
	private const int MEMBER_MIN_LEFT_BTN = 1;
	private const int MEMBER_MIN_RIGHT_BTN = 2;
	private const int MEMBER_MAX_LEFT_BTN = 3;
	private const int MEMBER_MAX_RIGHT_BTN = 4;
	private const int MIN_POINT_LEFT_BTN = 5;
	private const int MIN_POINT_RIGHT_BTN = 6;
	private const int CHECK_GUILD_NAME_LENGTH = 1;
	private const string ADVANCED_BTN_OPEN = "Btn_Clan_Src_Open";
	private const string ADVANCED_BTN_CLOSE = "Btn_Clan_Src_Close";
	/// <summary>
	/// Local y positions of the advanced frame: -179 when open, 80 when closed.
	/// </summary>
	private const float ADVANCED_FRAME_POSITION_OPEN = -179.0f;
	private const float ADVANCED_FRAME_POSITION_CLOSE = 80.0f;
	private const int MEMBER_MIN_NUM = 1;
	private const int MEMBER_MAX_NUM = 10;
	/// <summary>
	/// Step applied on each press of the point arrows, so 1500 becomes 1000 or 2000.
	/// </summary>
	private const int MIN_POINT_CHANGE_NUM = 500;
	private const int MIN_POINT_MIN_NUM = 0;
	private const int MIN_POINT_MAX_NUM = 100000;
	private const string LEFT_BTN_ON = "Btn_Clan_Clan_ButtonLeft1";
	private const string LEFT_BTN_OFF = "Btn_Clan_Clan_ButtonLeft2";
	private const string RIGHT_BTN_ON = "Btn_Clan_Clan_ButtonRight1";
	private const string RIGHT_BTN_OFF = "Btn_Clan_Clan_ButtonRight2";
	private const string CAN_JOIN_VALUE_ON = "ON";
	private const string CAN_JOIN_VALUE_OFF = "OFF";
	private const bool DEFAULT_SELECT_CAN_JOIN = false;
	private const string DEFAULT_COUNTRY_CODE = "all";
	/// <summary>
	/// Captured when a card is tapped and handed to the info dialog once the reply arrives.
	/// </summary>
	private GuildSettingParam.GuildTreasureState _treasureState;
	#region SampleAPI
	/// <summary>
	/// Created on first use and reused for every later search, so only one receiver registration
	/// exists.
	/// </summary>
	private DApiAccess daSearch;
	private DApiAccess daCardTap;
	#endregion



	/// <summary>
	/// Puts the labels into their default numeric text before LateUpdate parses them for the
	/// featured search.
	/// </summary>
	void Start(){
		ResetAllData();
	}

	/// <summary>
	/// Makes the featured search run exactly once, on the first LateUpdate after Start has reset
	/// the labels.
	/// </summary>
	bool featuredSearched;
	void LateUpdate(){
		if (!featuredSearched) {
			SearchFeaturedGuilds ();
			featuredSearched = true;
		}
	}

	/// <summary>
	/// ボタン処理 検索・詳細クリア・詳細条件設定
	/// </summary>
	/// <param name="val"></param>
	void ButtonMessageReceiver(string val){
		DebugPlayMode.Log("ButtonMessageReceiver val:"+val);
		// While a dialog is busy, every button message is dropped, including the search button
		// state refresh below.
		if(Dialog.BusyDialog()){
			return;
		}
		switch(val){
		case "SearchBtn":
			SearchGuild();
			break;
		case "SearchDeleteBtn":
			InputDelete();
			break;
		case "AdvancedBtn":
			SetAdvancedFrame();
			break;
		case "MemberMinLeftBtn":
			InputButton(MEMBER_MIN_LEFT_BTN);
			break;
		case "MemberMinRightBtn":
			InputButton(MEMBER_MIN_RIGHT_BTN);
			break;
		case "MemberMaxLeftBtn":
			InputButton(MEMBER_MAX_LEFT_BTN);
			break;
		case "MemberMaxRightBtn":
			InputButton(MEMBER_MAX_RIGHT_BTN);
			break;
		case "PointMinLeftBtn":
			InputButton(MIN_POINT_LEFT_BTN);
			break;
		case "PointMinRightBtn":
			InputButton(MIN_POINT_RIGHT_BTN);
			break;
		case "CanJoinBtn":
			CanJoinOnOff();
			break;
		case "LocationBtn":
			SetLocationDialog();
			break;
		}
		// Runs for every value, even unrecognised ones, so the search button always matches the
		// current criteria.
		SetSearchBtnActive(HasSearchInputChanged());
	}

	//must have the same name as ButtonMessageReceiver but with LongTap appended
	void LongTapButtonMessageReceiver(string val){
		DebugPlayMode.Log("LongTapButtonMessageReceiver val:"+val);
		if(Dialog.BusyDialog()){
			return;
		}
		switch(val){
		case "PointMinLeftBtn":
			InputButton(MIN_POINT_LEFT_BTN);
			break;
		case "PointMinRightBtn":
			InputButton(MIN_POINT_RIGHT_BTN);
			break;
		}
		SetSearchBtnActive(HasSearchInputChanged());
	}

	/// <summary>
	/// 入力値に応じて決定ボタンのon/offを決める
	/// </summary>
	/// <returns></returns>
	public bool HasSearchInputChanged(){
		// Returns true as soon as any criterion differs from its default; with all defaults and an
		// empty name it returns false.
		bool canClick = false;
		//input check
		if (CHECK_GUILD_NAME_LENGTH <= _searchInputForMobile.value.Trim().Length)
			canClick = true;
		//memberMin, memberMaxチェック
		int memberMinValue = int.Parse(_memberMinValue.text.Trim());
		int memberMaxValue = int.Parse(_memberMaxValue.text.Trim());
		// For example a member minimum of 2 or a maximum of 9 enables searching.
		if (MEMBER_MIN_NUM < memberMinValue || MEMBER_MAX_NUM > memberMaxValue)
			canClick = true;
		//必要ポイント
		int minPointValue = int.Parse(_minPointValue.text.Trim());
		if (MIN_POINT_MIN_NUM < minPointValue)
			canClick = true;

		//誰でも検索チェック
		if (_selectCanJoin == true)
			canClick = true;
		//場所チェック
		string countryCode = GuildManager.GetCountryCodeByName(_locationValue.text.Trim());
		if (countryCode != DEFAULT_COUNTRY_CODE)
			canClick = true;
		return canClick;
	}

	/// <summary>
	/// detailの初期化
	/// </summary>
	public void ResetAllData(){
		//詳細設定Start
		SetSearchBtnActive(false);
		// The frame always starts closed after a reset.
		_isAdvancedOpen = false;
		SetAdvancedFramePosition(_isAdvancedOpen);
		//country
		_locationValue.text = Localization.Get("GuildAllContryCode");
		//memberMin
		_memberMinValue.text = MEMBER_MIN_NUM.ToString();
		// Each stepper's arrow that can't move further from its default is disabled.
		SetArrowBtn(_memberMinLeftBtn, true, false);
		//memberMax
		_memberMaxValue.text = MEMBER_MAX_NUM.ToString();
		SetArrowBtn(_memberMaxRightBtn, false, false);
		//pointMin
		_minPointValue.text = MIN_POINT_MIN_NUM.ToString();
		SetArrowBtn(_minPointLeftBtn, true, false);
		//canJoin
		_selectCanJoin = false;
		_canJoinValue.text = CAN_JOIN_VALUE_OFF;
	}

	/// <summary>
	/// ギルド検索
	/// </summary>
	private void SearchGuild(){
		GuildBaseInfoSearch guildInfo = new GuildBaseInfoSearch();
		// NGUI markup codes are stripped from the typed name before trimming.
		guildInfo.guildName = NGUIText.StripSymbols(_searchInputForMobile.value).Trim();
		guildInfo.localCountryCode = GuildManager.GetCountryCodeByName(_locationValue.text.Trim());
		guildInfo.memberMin = int.Parse(_memberMinValue.text.Trim());
		guildInfo.memberMax = int.Parse(_memberMaxValue.text.Trim());
		guildInfo.necPointMin = int.Parse(_minPointValue.text.Trim());
		// A member minimum of 0 or below is raised to 1 before sending.
		if (guildInfo.memberMin <= 0)
			guildInfo.memberMin = MEMBER_MIN_NUM;
		guildInfo.type = _selectCanJoin;
		ClearSearchList();
		// The advanced frame is closed as the request starts.
		SetAdvancedFramePosition(false);
		SearchGuild(guildInfo);
	}

	private void SearchFeaturedGuilds(){
		GuildBaseInfoSearch guildInfo = new GuildBaseInfoSearch();
		guildInfo.guildName = NGUIText.StripSymbols(_searchInputForMobile.value).Trim();
		// Unlike SearchGuild, the country comes from the device rather than the location label.
		guildInfo.localCountryCode = GetLocalCountryCodeFromDevice();
		guildInfo.memberMin = int.Parse(_memberMinValue.text.Trim());
		guildInfo.memberMax = int.Parse(_memberMaxValue.text.Trim());
		guildInfo.necPointMin = int.Parse(_minPointValue.text.Trim());
		if (guildInfo.memberMin <= 0)
			guildInfo.memberMin = MEMBER_MIN_NUM;
		guildInfo.type = _selectCanJoin;
		ClearSearchList();
		SetAdvancedFramePosition(false);
		SearchFeaturedGuilds(guildInfo);
	}

	private string GetLocalCountryCodeFromDevice()
	{
		string localCode = PlatformManager.GetLocalCountryCode();
		// Any code other than "JP" becomes "all", so only Japan narrows the featured search.
		if (localCode != "JP") {
			localCode = DEFAULT_COUNTRY_CODE;
		}
		return localCode;
	}

	/// <summary>
	/// ギルド検索文字列を空にする
	/// </summary>
	private void InputDelete(){
		_searchInputForMobile.value = string.Empty;
	}

	/// <summary>
	/// 詳細設定枠用意
	/// </summary>
	private void SetAdvancedFrame(){
		_isAdvancedOpen = !_isAdvancedOpen;
		SetAdvancedFramePosition(_isAdvancedOpen);
	}

	/// <summary>
	/// 詳細設定枠 位置の設定
	/// </summary>
	/// <param name="isOpen"></param>
	private void SetAdvancedFramePosition(bool isOpen){
		Vector3 advancedFramePosition = _advancedFrame.transform.localPosition;
		advancedFramePosition.y = isOpen ? ADVANCED_FRAME_POSITION_OPEN : ADVANCED_FRAME_POSITION_CLOSE;
		_advancedFrame.transform.localPosition = advancedFramePosition;
		_advancedTitle.text = isOpen ? Localization.Get("GuildAdvancedSearchOptions") : Localization.Get("GuildAdvancedSearch");
		// When the frame is open the button shows the close sprite, and vice versa.
		_advancedBtn.spriteName = isOpen ? ADVANCED_BTN_CLOSE : ADVANCED_BTN_OPEN;
		_advencedInputField.SetActive(isOpen);
	}

	/// <summary>
	/// 詳細設定枠 ボタンの見た目調整
	/// </summary>
	/// <param name="choosen"></param>
	private void InputButton(int choosen){
		// All three values are parsed on every press, even though only one of them changes.
		int memberMinValue = int.Parse(_memberMinValue.text.Trim());
		int memberMaxValue = int.Parse(_memberMaxValue.text.Trim());
		int minPointValue = int.Parse(_minPointValue.text.Trim());
		//member min 側
		if (choosen == MEMBER_MIN_LEFT_BTN) {
			// Decrement stops at 1; reaching 1 disables the left arrow, and any value below 10
			// re-enables the right one.
			if (memberMinValue > MEMBER_MIN_NUM)
				memberMinValue -= 1;
			_memberMinValue.text = memberMinValue.ToString();
			if (MEMBER_MIN_NUM >= memberMinValue)
				SetArrowBtn(_memberMinLeftBtn, true, false);
			if (MEMBER_MAX_NUM > memberMinValue)
				SetArrowBtn(_memberMinRightBtn, false, true);
		} else if (choosen == MEMBER_MIN_RIGHT_BTN) {
			// Increment stops at 10; going from 9 to 10 disables the right arrow, and the left
			// arrow is enabled whenever the value is positive.
			if (MEMBER_MAX_NUM > memberMinValue)
				memberMinValue += 1;
			_memberMinValue.text = memberMinValue.ToString();
			if (0 < memberMinValue)
				SetArrowBtn(_memberMinLeftBtn, true, true);
			if (MEMBER_MAX_NUM <= memberMinValue)
				SetArrowBtn(_memberMinRightBtn, false, false);
		} else if (choosen == MEMBER_MAX_LEFT_BTN) {
			//member max 側
			if (memberMaxValue > MEMBER_MIN_NUM)
				memberMaxValue -= 1;
			_memberMaxValue.text = memberMaxValue.ToString();
			if (MEMBER_MIN_NUM >= memberMaxValue)
				SetArrowBtn(_memberMaxLeftBtn, true, false);
			if (memberMaxValue < MEMBER_MAX_NUM)
				SetArrowBtn(_memberMaxRightBtn, false, true);
		} else if (choosen == MEMBER_MAX_RIGHT_BTN) {
			if (MEMBER_MAX_NUM > memberMaxValue)
				memberMaxValue += 1;
			_memberMaxValue.text = memberMaxValue.ToString();
			if (0 < memberMaxValue)
				SetArrowBtn(_memberMaxLeftBtn, true, true);
			if (MEMBER_MAX_NUM <= memberMaxValue)
				SetArrowBtn(_memberMaxRightBtn, false, false);
		} else if (choosen == MIN_POINT_LEFT_BTN) {
			//min point 側
			minPointValue -= MIN_POINT_CHANGE_NUM;
			if (MIN_POINT_MIN_NUM > minPointValue) {
				minPointValue = MIN_POINT_MIN_NUM;
			}
			_minPointValue.text = minPointValue.ToString();
			if (MIN_POINT_MIN_NUM >= minPointValue)
				SetArrowBtn(_minPointLeftBtn, true, false);
			if (minPointValue < MIN_POINT_MAX_NUM)
				SetArrowBtn(_minPointRightBtn, false, true);
		} else if (choosen == MIN_POINT_RIGHT_BTN) {
			// Add first, then clamp: 99800 becomes 100300, is clamped to 100000, and the right
			// arrow is disabled.
			minPointValue += MIN_POINT_CHANGE_NUM;
			if (MIN_POINT_MAX_NUM < minPointValue)
				minPointValue = MIN_POINT_MAX_NUM;
			_minPointValue.text = minPointValue.ToString();
			if (MIN_POINT_MIN_NUM < minPointValue) {
				SetArrowBtn(_minPointLeftBtn, true, true);
			}
			if (minPointValue >= MIN_POINT_MAX_NUM) {
				SetArrowBtn(_minPointRightBtn, false, false);
			}
		}
	}

	/// <summary>
	/// 詳細設定枠のボタン処理
	/// </summary>
	/// <param name="sprite"></param>
	/// <param name="isLeft"></param>
	/// <param name="canPush"></param>
	private void SetArrowBtn(UISprite sprite, bool isLeft, bool canPush){
		// Both the sprite and the collider change, so a disabled arrow also stops receiving taps.
		if(isLeft){
			sprite.spriteName = canPush ? LEFT_BTN_ON : LEFT_BTN_OFF;
		}
		else{
			sprite.spriteName = canPush ? RIGHT_BTN_ON : RIGHT_BTN_OFF;
		}
		// The sprite's GameObject must carry a Collider, or this line throws.
		sprite.gameObject.GetComponent<Collider>().enabled = canPush;
	}

	/// <summary>
	/// 誰でも検索のボタン処理
	/// </summary>
	public void CanJoinOnOff(){
		if(_selectCanJoin){
			_selectCanJoin = false;
			_canJoinValue.text = CAN_JOIN_VALUE_OFF;
		}else{
			_selectCanJoin = true;
			_canJoinValue.text = CAN_JOIN_VALUE_ON;
		}
	}

	private void SetLocationDialog(){
		// Opens the country dialog, passing this panel's GameObject and the SEARCH ui kind.
		GuildRoom.GetGUI().SetGuildInfoCardsCountryDialog(gameObject, (int)GuildManager.UiKind.SEARCH);
	}

	/// <summary>
	/// Writes the chosen location name and recomputes the search button state.
	/// </summary>
	public void ChangeLocationLabel(string locationValue){
		_locationValue.text = locationValue.ToString();
		SetSearchBtnActive(HasSearchInputChanged());
	}


	//SampleAPI
	private void SearchGuild(GuildBaseInfoSearch guildInfo) {
		// Hides the no-data label so an earlier empty result doesn't show while the new request
		// runs.
		_noDataLabel.gameObject.SetActive (false);
		if (this.daSearch == null) {
			daSearch = this.gameObject.AddComponent<DApiAccess> ();
			daSearch.SetSendMsg (this.gameObject, "SetGuildBaseInfoReceiver");
		}
		StartCoroutine (this.daSearch.searchGuild (DApiReceiverData.playerData.playerNo, guildInfo));
	}

	private void SearchFeaturedGuilds(GuildBaseInfoSearch guildInfo) {
		_noDataLabel.gameObject.SetActive (false);
		// Adds a new DApiAccess component on each call instead of caching it, but it replies to
		// the same receiver.
		DApiAccess request = this.gameObject.AddComponent<DApiAccess> ();
		request.SetSendMsg (this.gameObject, "SetGuildBaseInfoReceiver");
		StartCoroutine (request.SearchFeaturedGuilds (DApiReceiverData.playerData.playerNo, guildInfo));
	}

	/// <summary>
	/// Receiver SetSearchList(null だったらif if 処理)
	/// </summary>
	/// <param name="p"></param>
	private void SetGuildBaseInfoReceiver(DApiAccessResult p){
		string message = string.Format("SetGuildBaseInfoReceiver code:{0} p:{1}", p.code, p.msg);
		DebugPlayMode.Log(message);
		// Only RECEV_OK is handled; other codes leave the grid and no-data label unchanged.
		if(p.code == DApiAccessResult.EnumResult.RECEV_OK){
			if (p.apiObjData != null) {
				// Assumes a successful search reply carries a List of GuildBaseInfo.
				List<GuildBaseInfo> res = (List<GuildBaseInfo>)p.apiObjData;
				StartCoroutine (SetSearchList (res));
			} else {
				_noDataLabel.gameObject.SetActive (true);
			}
		}
	}

	public IEnumerator SetSearchList(List<GuildBaseInfo> guildBaseInfoList){
		// The body contains no yield except this one, so the whole list is built in the
		// coroutine's first step.
		if (guildBaseInfoList == null)
			yield break;
		int loadedCount = 0;
		for (int i = 0; i < guildBaseInfoList.Count; i++) {
			// Each card is built inside its own try, so a failing card is logged and skipped while
			// the rest still load.
			try {
				GameObject itemObj = NGUITools.AddChild (_grid.gameObject, Resources.Load (GuildSearchCard.PB_PATH) as GameObject);
				GuildSearchCard guildSearchCard = itemObj.GetComponent<GuildSearchCard> ();
				guildSearchCard.Initalize (i, _grid.gameObject, guildBaseInfoList [i], CallbackGuildSearchCard);
				// Naming each card by its index keeps sibling names distinct inside the grid.
				guildSearchCard.setName (i.ToString ());
				// Member count is shown against the fixed maximum of 10, for example "7/10".
				guildSearchCard.setData (guildBaseInfoList [i].coatArms, guildBaseInfoList [i].guildTotalTrophy.ToString (), guildBaseInfoList [i].name, guildBaseInfoList [i].memberCount.ToString () + "/" + MEMBER_MAX_NUM.ToString (), guildBaseInfoList[i].titleMark);
				loadedCount++;
			} catch (System.Exception ex) {
				DebugPlayMode.Log ("SetSearchList:" + ex);
			}
		}
		StartCoroutine (Reposition ());
		// An empty list, or one where every card failed, shows the no-data label.
		if (loadedCount == 0) {
			_noDataLabel.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// ギルド検索カードのデータをクリアする
	/// </summary>
	private void ClearSearchList(){
		// Called before each search so results never pile up from earlier requests.
		NGUITools.DestroyChildren(_grid.transform);
	}

	//グリッド検索のスクロールエラーを回避するためにコルーチンで再ポジションをセットしている
	private IEnumerator Reposition(){
		// Waits frame by frame until the grid is active, because repositioning an inactive grid
		// leaves scrolling wrong.
		while(!_grid.gameObject.activeInHierarchy){
			yield return null;
		}
		_grid.Reposition();
		_grid.repositionNow = true;
		yield return null;
		// Resets the scroll view one frame after repositioning; the grid's parent must have a
		// UIScrollView.
		_grid.gameObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// カードタップでギルド詳細の実行
	/// </summary>
	/// <param name="guildInfo"></param>
	private void CallbackGuildSearchCard(GuildBaseInfo guildInfo) {
		// The loading indicator stays on until GetGuildInfoForIdReceiver turns it off.
		NowLoading.SetLoadingDragon (true);
		_treasureState = GuildManager.GetGuildTreasureSeason();
		// Created once and reused for every card tap, with replies routed by name to
		// GetGuildInfoForIdReceiver.
		if (this.daCardTap == null) {
			daCardTap = this.gameObject.AddComponent<DApiAccess> ();
			daCardTap.SetSendMsg (this.gameObject, "GetGuildInfoForIdReceiver");
		}
		StartCoroutine(this.daCardTap.GetGuildInfoForId(guildInfo.id));
	}

	private void GetGuildInfoForIdReceiver(DApiAccessResult p){
		string message = string.Format("GetGuildInfoForIdReceiver code:{0} p:{1}", p.code, p.msg);
		DebugPlayMode.Log(message);
		// When the reply holds no guild, no dialog opens, but the loading indicator is still
		// cleared below.
		GuildBaseInfo resGuildBaseInfo = (GuildBaseInfo)p.apiObjData;
		if(resGuildBaseInfo != null){
			GuildRoom.GetGUI().SetGuildInfoDialog(GuildDialog.GetGuildDialog().gameObject, GuildInfoDialog.Parent_Kind.GUILD_SEARCH, GuildManager.isJoinGuild, resGuildBaseInfo, _treasureState);
		}
		NowLoading.SetLoadingDragon(false);
	}

	/// <summary>
	/// 各inputにかかる処理 検索ボタンのアクティブを調整
	/// </summary>
	public void OnSearchInputChange() {
		SetSearchBtnActive(HasSearchInputChanged());
	}

	/// <summary>
	/// アクティブ処理
	/// </summary>
	/// <param name="active"></param>
	void SetSearchBtnActive(bool active) {
		// The collider and colour change only when the state actually flips, so repeated calls
		// with the same value do nothing.
		if (_searchBtnCollider.enabled != active) {
			_searchBtnCollider.enabled = active;
			_searchBtnButtonBase.InitColorRegister(Color.white);
			// Tints the button as disabled when active is false.
			_searchBtnButtonBase.ChangeColor(!active);
		}
	}

	/// <summary>
	/// モバイルからのサーチ処理
	/// </summary>
	public void OnSearchSubmit() {
		SetSearchBtnActive(HasSearchInputChanged());
		// The search starts only when some criterion differs from its default, the same test that
		// enables the button.
		if (HasSearchInputChanged()) {
			SearchGuild();
		}
	}
}
