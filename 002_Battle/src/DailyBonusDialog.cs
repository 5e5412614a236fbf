/*
 * Shows the daily login bonus dialog. It reads the master bonus schedule and the player's bonus
 * progress from DApiReceiverData. SetStatus turns them into flags for today's claim, the last
 * entry, all entries done and the card page, and InitializeMain builds the message, today-bonus
 * and card sections from those flags. FixedUpdate keeps the two countdowns current. Claiming
 * credits the reward straight into player data, advances the count and receive time, and opens a
 * reward or egg dialog. That dialog's close routes back to CloseDialog, which tells the caller
 * whether player data changed and whether an egg was given.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DinosaurLib;

public class DailyBonusDialog : Dialog
{
	public const string PB_PATH = "Prefab/Dialog/DailyBonusDialog";

	[SerializeField] private UIGrid _bonusGrid;
	[SerializeField] private UILabel _season;
	[SerializeField] private UILabel _nextLabel;
	[SerializeField] private UILabel _nextTime;
	[SerializeField] private UILabel _todayLabel;
	[SerializeField] private UILabel _todayBonusValue;
	[SerializeField] private UILabel _todayBonusEggName;
	[SerializeField] private UILabel _claimBtnLabel;
	[SerializeField] private UILabel _nextEggLabel;
	[SerializeField] private UILabel _finishLabel;
	[SerializeField] private UILabel _allFinishLabel;
	[SerializeField] private UILabel _underInfo;
	[SerializeField] private UISprite _title;
	[SerializeField] private UISprite _messageFrame;
	[SerializeField] private UISprite _todayBonusIcon;
	[SerializeField] private UISprite _todayBonusEggIcon;
	[SerializeField] private UISprite _nextEggIcon;
	[SerializeField] private GameObject _claimBtn;
	[SerializeField] private UISprite todayRaritySprite;
	[SerializeField] private UISprite nextRaritySprite;
	/// <summary>
	/// Filled with the integer value of the dinosaur master data's rarity to pick the rarity badge
	/// sprite.
	/// </summary>
	private const string RaritySpriteStringFormat = "Icon_Sim_Dlg_NumberRarity{0}";

	/// <summary>
	/// Card prefab loaded once in Awake and instantiated once per shown bonus entry in
	/// SetBonusCard.
	/// </summary>
	private UnityEngine.Object	_cardObj;

	/// <summary>
	/// Start of the next bonus cycle, read once in Awake; GetBonusNextTime counts down to it, and
	/// it is not refreshed while the dialog stays open.
	/// </summary>
	private DateTime _nextBonusDateTime;

	/// <summary>
	/// Set by SetStatus when the player's last receive time lies inside the current cycle; it
	/// decides whether the stored count already includes today's entry.
	/// </summary>
	private bool _isTodayDone;
	/// <summary>
	/// True when exactly one entry remains once today's entry is counted.
	/// </summary>
	private bool _isLastDay;
	/// <summary>
	/// True once the entries claimed before this cycle reach or pass the number of entries.
	/// </summary>
	private bool _isAllDone;

	/// <summary>
	/// Latches on the first ClaimBtn press so repeated presses cannot claim twice while the dialog
	/// is open.
	/// </summary>
	private bool _isClaim;

	private const string TITLE_SPRITE_NAME = "Bg_Sim_Dlg_DailyLogin4";
	private const string TODAY_BONUS_ICON_SPRITE_NAME = "Icon_Sim_Dyl_TodayBonusIcon{0}";
	private const string MESSAGE_FRAME_PROGRESS_SPRITE_NAME = "Bg_Sim_Dlg_DailyLogin2";
	private const string MESSAGE_FRAME_FINISH_SPRITE_NAME = "Bg_Sim_Dlg_DailyLogin3";
	private const string CURRENT_PAGE_SPRITE_NAME = "Icon_Sim_Dlg_No{0}";

	/// <summary>
	/// Caller's handler, invoked by CloseDialog with playerDataSendFlag and isEggBonus.
	/// </summary>
	private Action<bool, bool>		_callback;
	/// <summary>
	/// Set by ClaimBonus so the caller learns that player data was changed locally.
	/// </summary>
	private bool playerDataSendFlag = false;
	private bool isEggBonus = false; //エッグボーナスで報酬表示に遷移したら、呼び出し元にダイアログClose(ボックスUIオープン)を指示する


	/// <summary>
	/// 現在表示しているページを示す列挙子です。
	/// </summary>
	private enum BonusPageOrder
	{
		First = 1,
		Second = 2
	}

	[SerializeField] private UISprite currentPageSprite;
	/// <summary>
	/// Chosen by SetStatus and toggled by SwitchPages; its value (1 or 2) goes into the page
	/// indicator sprite name, and SetBonusCard uses it to pick which slice of entries to render.
	/// </summary>
	private BonusPageOrder currentPage;

	/// <summary>
	/// ログインボーナスを配付中であれば真を返します。
	/// </summary>
	/// <value><c>true</c> if is daily bonus active; otherwise, <c>false</c>.</value>
	public static bool IsDailyBonusActive {
		// Both comparisons are strict, so the exact begin and end instants count as outside the
		// bonus period.
		get {
			var bonusInfo = DApiReceiverData.masterDailyBonusInfo;
			var nowTime = DinoDateTime.GetDinosaurPstTime (false);

			//期間中なら真
			if (nowTime > bonusInfo.beginDatetime && nowTime < bonusInfo.endDatetime) {
				return true;
			}
		
			return false;
		}
	}

	/// <summary>
	/// 現在の周期の開始または終了時刻を返します
	/// </summary>
	/// <param name="getStart">周期開始時刻を取得する場合は真</param>
	/// <returns>現在の周期における開始または終了時刻</returns>
	public static DateTime GetCurrentBonusDateTime(bool getStart = false)
	{
		// Configures the cycle separator with the bonus period's begin time and
		// LoginBonusTimesPerDay, then takes Start or End of its current tuple; with no argument
		// this returns the end, unlike GetNextBonusDateTime, whose default returns the start.
		var bonusInfo = DApiReceiverData.masterDailyBonusInfo;
		var nowTime = DinoDateTime.GetDinosaurPstTime (false);

		//周期計算用class
		var cycleSep = new TimeUtil.DayTimeCycleSeparator();
		cycleSep.CycleStartDateTime = bonusInfo.beginDatetime;
		cycleSep.PeriodCount = DApiReceiverData.LoginBonusTimesPerDay;

		DateTime returnTime;

		//取得する時刻の指定
		if (getStart)
			//開始時刻
			returnTime = cycleSep.GetCurrentDateTimeTuple ().Start;
		else
			//終了時刻
			returnTime = cycleSep.GetCurrentDateTimeTuple ().End;

		return returnTime;
	}

	/// <summary>
	/// 次の周期の開始または終了時刻を返します
	/// </summary>
	/// <param name="getEnd">周期終了時刻を取得する場合は真</param>
	/// <returns>次の周期における開始または終了時刻</returns>
	public static DateTime GetNextBonusDateTime(bool getEnd = false)
	{
		// Same separator setup as GetCurrentBonusDateTime, but reads the next tuple; Awake calls
		// it with the default, so it yields the next cycle's start.
		var bonusInfo = DApiReceiverData.masterDailyBonusInfo;
		var nowTime = DinoDateTime.GetDinosaurPstTime (false);

		//周期計算用class
		var cycleSep = new TimeUtil.DayTimeCycleSeparator();
		cycleSep.CycleStartDateTime = bonusInfo.beginDatetime;
		cycleSep.PeriodCount = DApiReceiverData.LoginBonusTimesPerDay;

		DateTime returnTime;

		//取得する時刻の指定
		if (getEnd)
			//終了時刻
			returnTime = cycleSep.GetNextDateTimeTuple ().End;
		else
			//開始時刻
			returnTime = cycleSep.GetNextDateTimeTuple ().Start;

		return returnTime;
	}

	/// <summary>
	/// Hides every optional element up front so InitializeMain only has to switch on what the
	/// current state needs.
	/// </summary>
	private void	Awake()
	{
		_cardObj   = Resources.Load("Prefab/Dialog/DailyBonusCard");

		_nextTime.gameObject.SetActive(false);
		_todayLabel.gameObject.SetActive(false);
		_todayBonusIcon.gameObject.SetActive(false);
		_todayBonusValue.gameObject.SetActive(false);
		_todayBonusEggIcon.gameObject.SetActive(false);
		_todayBonusEggName.gameObject.SetActive(false);
		_finishLabel.gameObject.SetActive(false);
		_allFinishLabel.gameObject.SetActive(false);
		_nextEggLabel.gameObject.SetActive(false);
		_nextEggIcon.gameObject.SetActive(false);
		_claimBtn.SetActive(false);

		// Both the initial next-countdown text and the FixedUpdate refresh measure against this
		// single value.
		_nextBonusDateTime = GetNextBonusDateTime ();



	}

	/// <summary>
	/// ダイアログの初期化を行います。
	/// </summary>
	/// <param name="callback">ボタン押下時に呼び出すコールバック。引数(変更フラグ,エッグボーナスフラグ)。</param>

	public void		Initialize(Action<bool, bool> callback)
	{
		SetAnchorCamera(Page_Kind.MAIN);

		// Stored before InitializeMain so any later close path can report back to the caller.
		_callback = callback;

		this.InitializeMain();
	}

	/// <summary>
	/// SetStatus must run first, because every later branch reads the three flags and currentPage.
	/// </summary>
	private void 	InitializeMain()
	{
		//ステータスセット
		this.SetStatus();

		//タイトルイメージのセット
		_title.spriteName = Util.SetImageLanguage (TITLE_SPRITE_NAME);
		currentPageSprite.spriteName = Util.SetImageLanguage (string.Format (CURRENT_PAGE_SPRITE_NAME, (int)currentPage));

		//ログインボーナスに使える残り時間の更新
		this.SetLeftTime ();

		//ボーナスのメッセージ関連をセット
		if(_isLastDay || _isAllDone)
		{
			// The finished wording appears once the final entry is taken or everything is done; on
			// the last day with it still unclaimed, the last-day wording appears instead.
			if( ( _isLastDay && _isTodayDone ) || _isAllDone )
				_nextLabel.text = Localization.Get("DailyBonusDialogNextFinishLabel");
			else
				_nextLabel.text = Localization.Get("DailyBonusDialogNextLastLabel");

			if(_isAllDone)
			{
				_messageFrame.spriteName = MESSAGE_FRAME_FINISH_SPRITE_NAME;
				_allFinishLabel.gameObject.SetActive(true);
				_allFinishLabel.text = Localization.Get("DailyBonusDialogAllFinishLabel");
			}
			else
			{
				_messageFrame.spriteName = MESSAGE_FRAME_PROGRESS_SPRITE_NAME;
				_finishLabel.gameObject.SetActive(true);
				_finishLabel.text = Localization.Get("DailyBonusDialogFinishLabel");
				if(Util.GetLanguage() == Util.Language.Japanese)
					_finishLabel.fontSize = 17;
			}
		}
		else
		{
			_messageFrame.spriteName = MESSAGE_FRAME_PROGRESS_SPRITE_NAME;
			_nextLabel.text = Localization.Get("DailyBonusDialogNextLabel");
			_nextTime.gameObject.SetActive(true);
			_nextTime.text = CalcDateTime.IntToString( this.GetBonusNextTime() );
			var bonusInfoArray = DApiReceiverData.masterDailyBonusInfo.infoDetails;
			// tmpCount is the index of the first entry after today's. Unclaimed today means today
			// sits at index count, so the scan starts at count+1; claimed means count already
			// points past today. Example: count 4, unclaimed: scan starts at 5; an egg entry at
			// index 7 gives nextEggCount 3 (indices 5, 6, 7).
			var tmpCount = 0;
			if( !_isTodayDone )
				tmpCount = DApiReceiverData.playerData.dailyBonusData.count + 1;
			else
				tmpCount = DApiReceiverData.playerData.dailyBonusData.count;
			var nextEggCount = 0;
			var nextEggId = 0;
			for(var i = tmpCount; i < bonusInfoArray.Length; ++i)
			{
				++nextEggCount;
				if(bonusInfoArray[i].attribute == (int)Const.AttributeOfLogInBonus.OneTimeEgg)
				{
					// For egg entries the count field carries the dinosaur id used for the icon
					// and rarity lookups.
					nextEggId = bonusInfoArray[i].count;
					break;
				}
			}
			// Zero means the scan reached the end of the schedule without an egg entry.
			if(0 < nextEggId)
			{
				_nextEggLabel.gameObject.SetActive(true);
				_nextEggLabel.text = string.Format(Localization.Get("DailyBonusDialogNextEggLabel"), nextEggCount);
				_nextEggIcon.gameObject.SetActive(true);
				_nextEggIcon.spriteName = Dinosaur.GetEggName(nextEggId);
				
				nextRaritySprite.gameObject.SetActive(true);
				nextRaritySprite.spriteName = String.Format(RaritySpriteStringFormat,(int)Dinosaur.GetMasterData(nextEggId).rarity);

			}
			else
			{
				_finishLabel.gameObject.SetActive(true);
				_finishLabel.text = Localization.Get("DailyBonusDialogNoEggLabel");
				if(Util.GetLanguage() == Util.Language.Japanese)
					_finishLabel.fontSize = 17;
			}
		}

		//本日受け取るボーナス関連をセット
		if(!_isAllDone || _isTodayDone)
		{
			_todayLabel.gameObject.SetActive(true);
			_todayLabel.text = Localization.Get("DailyBonusDialogTodayLabel");

			// Returns the entry at the claimed count, or one before it when today is already
			// claimed.
			var info = this.GetTodayBonusInfoDetail();

			if(info.attribute != (int)Const.AttributeOfLogInBonus.OneTimeEgg)
			{
				_todayBonusIcon.gameObject.SetActive(true);
				_todayBonusValue.gameObject.SetActive(true);

				int spriteIndex;

				//アトリビュートがコイン、ジュエル、フードの場合とそれ以外の場合でスプライトを区別
				if( (int)Const.AttributeOfLogInBonus.Coins <= info.attribute && info.attribute <= (int)Const.AttributeOfLogInBonus.Foods )
					spriteIndex = info.attribute;
				else
					spriteIndex = info.attribute - 7; // not EggOneTime

				_todayBonusIcon.spriteName = String.Format(TODAY_BONUS_ICON_SPRITE_NAME, spriteIndex);
				// Groups thousands, e.g. 12500 becomes "12,500" under a culture that uses commas.
				_todayBonusValue.text = string.Format("{0:#,0}", info.count);
			}
			else
			{
				_todayBonusEggIcon.gameObject.SetActive(true);
				_todayBonusEggName.gameObject.SetActive(true);
				_todayBonusEggIcon.spriteName = Dinosaur.GetEggName(info.count);
				var nameOfEgg = Dinosaur.GetMasterData(info.count).name;
				// Puts "Dragon" or "Monster" on its own line; Trim drops the newline again when the
				// name starts with one of these words.
				nameOfEgg = nameOfEgg.Replace("Dragon", "\nDragon");
				nameOfEgg = nameOfEgg.Replace("Monster", "\nMonster");
				nameOfEgg = nameOfEgg.Replace("ドラゴン", "\nドラゴン");
				nameOfEgg = nameOfEgg.Replace("モンスター", "\nモンスター");
				nameOfEgg = nameOfEgg.Trim();
				_todayBonusEggName.text = nameOfEgg;
				
				todayRaritySprite.gameObject.SetActive (true);
				todayRaritySprite.spriteName = String.Format(RaritySpriteStringFormat,(int)Dinosaur.GetMasterData(info.count).rarity);
			}

			_claimBtn.SetActive(true);

			// Already claimed this cycle, so the button is tinted through a ChangeColor message
			// and its collider is disabled, which stops further clicks.
			if(_isTodayDone)
			{
				_claimBtn.SendMessage("ChangeColor", true);
				_claimBtn.GetComponent<Collider>().enabled = false;
				_claimBtnLabel.text = Localization.Get("DailyBonusDialogClaimBtnDoneLabel");
			}
			else
			{
				_claimBtnLabel.text = Localization.Get("DailyBonusDialogClaimBtnLabel");
			}
		}

		//注釈文言セット
		if((_isLastDay && _isTodayDone) || _isAllDone)
		{
			_underInfo.text = Localization.Get("DailyBonusDialogUnderFinishInfo");
		}
		else if(DApiReceiverData.playerData.dailyBonusData.count <= 30)
		{
			_underInfo.text = Localization.Get("DailyBonusDialogUnderInfo");
		}else{
			_underInfo.text = Localization.Get("DailyBonusDialogUnderInfoSecond");
		}

		//カードのセット
		StartCoroutine(SetBonusCard());
	}

	/// <summary>
	/// ボーナスを受け取れる残り日数をセットします
	/// </summary>
	private void SetLeftTime()
	{
		// Writes the time left until the bonus period's end into _season; FixedUpdate calls this
		// repeatedly.
		var bonusInfo = DApiReceiverData.masterDailyBonusInfo;
		
		//残り時間を秒で求める
		var leftSec = (int)(bonusInfo.endDatetime - DinoDateTime.GetDinosaurPstTime (false)).TotalSeconds;
		var result_other = string.Empty;
		// With a day or more left, it shows whole days plus truncated leftover hours. Under a day
		// it shows two-digit hours, minutes and seconds, e.g. 3725 s gives "01", "02", "05".
		if (leftSec > 0) {
			var day = leftSec / DinoDateTime.OneDaySec;
			if (0 < day) {
				//日より大きい場合
				var hour = (leftSec -  day * DinoDateTime.OneDaySec) / 3600;
				if (hour < 0)
					hour = 0;
				result_other = string.Format(Localization.Get("DailyBonusDialogSeasonDay"), day, hour);
			} else {
				//時間:分:秒で返す
				var hour = leftSec / 3600;
				var min = (leftSec -  3600 * hour ) / 60;
				var sec = leftSec - 3600 * hour - min * 60;
				result_other = string.Format(Localization.Get("DailyBonusDialogSeasonHour"), hour.ToString("D2"), min.ToString("D2"), sec.ToString("D2"));
			}
		} else {
			// Once the period has ended, zeros are shown through the arena season hour format.
			result_other = string.Format(Localization.Get("ArenaBattleSeasonInfoHour"),"00","00","00");
		}
		_season.text = result_other;
	}

	/// <summary>
	/// Runs each fixed step; the next countdown is refreshed only in the state where InitializeMain
	/// activated _nextTime.
	/// </summary>
	private void FixedUpdate()
	{
		if(!_isLastDay && !_isAllDone)
		{
			_nextTime.text = CalcDateTime.IntToString( this.GetBonusNextTime() );
		}

		this.SetLeftTime ();
	}

	/// <summary>
	/// 状態を保存します
	/// </summary>
	private void	SetStatus()
	{
		// tmpCount is the number of entries claimed before the current cycle. Example with 30
		// entries: count 30 and today claimed gives 29, so last day; count 30 and not claimed
		// gives 30, so all done. Any tmpCount of 30 or more opens on the second page.
		var bonusInfo = DApiReceiverData.masterDailyBonusInfo;
		var bonusData = DApiReceiverData.playerData.dailyBonusData;

		_isTodayDone = IsCurrentBonusDone ();

		var tmpCount = bonusData.count;
		if(_isTodayDone)
			tmpCount -= 1;

		if(bonusInfo.infoDetails.Length == tmpCount + 1)
		{
			DebugPlayMode.Log("[DailyBonus]ステータス:最終日");
			_isLastDay = true;
		}

		if(bonusInfo.infoDetails.Length <= tmpCount)
		{
			DebugPlayMode.Log("[DailyBonus]ステータス:全ボーナス受取済");
			_isAllDone = true;
		}

		//表示するページの決定
		if(tmpCount >= 30) {
			currentPage = BonusPageOrder.Second;
		}else{
			currentPage = BonusPageOrder.First;
		}
	}

	/// <summary>
	/// Static so it can be checked without the dialog; true only when the last receive time lies
	/// strictly between the current cycle's start and end, so a time exactly on a boundary reads as
	/// not claimed.
	/// </summary>
	public static bool IsCurrentBonusDone()
	{
		var bonusInfo = DApiReceiverData.masterDailyBonusInfo;
		var bonusData = DApiReceiverData.playerData.dailyBonusData;
		var nowTime = DinoDateTime.GetDinosaurPstTime (false);
		var lastBonus = bonusData.receiveDateTime;
		
		DebugPlayMode.Log(string.Format("[DailyBonus]今回分と判定する日時の範囲:{0}〜{1}", 
			DailyBonusDialog.GetCurrentBonusDateTime(true), 
			DailyBonusDialog.GetCurrentBonusDateTime(false)));

		DebugPlayMode.Log(string.Format("[DailyBonus]ボーナス受取日時:{0}", 
			lastBonus));

		if(lastBonus > DailyBonusDialog.GetCurrentBonusDateTime(true) &&
			lastBonus < DailyBonusDialog.GetCurrentBonusDateTime(false))
		{
			DebugPlayMode.Log("[DailyBonus]ステータス:本日受取済");
			return true;
		}

		return false;
	}

	/// <summary>
	/// ボーナスボタンをクリックするまでのカウントダウン
	/// </summary>
	/// <returns>The bonus next time.</returns>
	private int	GetBonusNextTime()
	{
		// Seconds until the cached next cycle start, clamped to 0 so the display stops at zero
		// once that moment passes while the dialog is open.
		var nowTime = DinoDateTime.GetDinosaurPstTime (false);

		var leftTime = (int)( _nextBonusDateTime - nowTime).TotalSeconds;

		if( leftTime < 0 )
			leftTime = 0;

		return leftTime;
	}

	/// <summary>
	/// count is how many entries were claimed, so today's entry is at index count if unclaimed and
	/// at count-1 if claimed. Example: count 5 unclaimed gives index 5, the sixth entry.
	/// InitializeMain calls this only inside the section that excludes the all-claimed,
	/// nothing-today case, where count would run past the array.
	/// </summary>
	private DailyBonusInfoDetail GetTodayBonusInfoDetail()
	{
		DailyBonusInfoDetail detail;
		
		if(!_isTodayDone)
		{
			detail = DApiReceiverData.masterDailyBonusInfo.infoDetails[DApiReceiverData.playerData.dailyBonusData.count];
		}else{
			detail = DApiReceiverData.masterDailyBonusInfo.infoDetails[DApiReceiverData.playerData.dailyBonusData.count - 1];
		}
		
		return detail;
	}

	/// <summary>
	/// ボーナスデータのセットを行います
	/// </summary>
	/// <returns></returns>
	private IEnumerator SetBonusCard()
	{
		// The count and schedule are read before the first yield and reused after it.
		var infoDetails = DApiReceiverData.masterDailyBonusInfo.infoDetails;
		var todayCount = DApiReceiverData.playerData.dailyBonusData.count;

		yield return null;

		//既に表示されているカードを削除
		foreach(var card in _bonusGrid.GetChildList())
		{
			Destroy(card.gameObject);
		}

		//現在のページに該当するカードを表示する
		if(currentPage == BonusPageOrder.Second){
			// The second page covers every entry from index 30 to the end of the schedule.
			for(int i = 30; i < infoDetails.Length; i++){
				var cardObj = Instantiate(_cardObj) as GameObject;
				// Setting parent keeps the world transform, so position, scale and rotation are
				// reset to local defaults afterwards.
				cardObj.transform.parent = _bonusGrid.gameObject.transform;
				// Names are 1-based and zero-padded, e.g. index 30 becomes "card031".
				cardObj.name = string.Format("card{0:d3}", i + 1);
				cardObj.transform.localPosition = Vector3.zero;
				cardObj.transform.localScale = Vector3.one;
				cardObj.transform.localRotation = Quaternion.identity;
				
				DailyBonusCard script = cardObj.GetComponent<DailyBonusCard>();
				// Each card receives its entry, its index, the claimed count and the today flag to
				// render its own state.
				script.Initialize(infoDetails[i], i, todayCount, _isTodayDone);
			}
		}else{
			// The first page shows the first 30 entries, or all of them when there are fewer.
			for(int i = 0; i < Math.Min(30, infoDetails.Length); i++){
				var cardObj = Instantiate(_cardObj) as GameObject;
				cardObj.transform.parent = _bonusGrid.gameObject.transform;
				cardObj.name = string.Format("card{0:d3}", i + 1);
				cardObj.transform.localPosition = Vector3.zero;
				cardObj.transform.localScale = Vector3.one;
				cardObj.transform.localRotation = Quaternion.identity;
				
				DailyBonusCard script = cardObj.GetComponent<DailyBonusCard>();
				script.Initialize(infoDetails[i], i, todayCount, _isTodayDone);
			}
		}
		yield return null;

		_bonusGrid.Reposition();
	}

	/// <summary>
	/// Receives button names as strings; BusyDialog blocks input while the dialog system is busy.
	/// </summary>
	private void	ButtonMessageReceiver(string val)
	{
		if(BusyDialog()) return;

		switch (val)
		{
		case "ClaimBtn":
			if(!_isClaim){
				_isClaim = true;
				this.ClaimBonus();
			}
			break;
		case "Close":
			this.CloseDialog();
			break;
		case "SwitchPage":
			this.SwitchPages();
			// SwitchPages only flips the page and indicator, so the cards are rebuilt here.
			StartCoroutine(SetBonusCard());
			break;
		}
	}

	/// <summary>
	/// Credits today's reward into local player data and opens a reward or egg dialog with
	/// CloseDialog as its callback, so closing it also closes this dialog. The day passed is
	/// count+1, the 1-based number of the entry being claimed.
	/// </summary>
	private void ClaimBonus()
	{
		var dailyBonusInfoDetail = GetTodayBonusInfoDetail();

		switch(dailyBonusInfoDetail.attribute)
		{
		case (int)Const.AttributeOfLogInBonus.Coins:
			DApiReceiverData.playerData.statusInfo.coins += dailyBonusInfoDetail.count;
			MainGUI.GetMainGUI().SetDailyBonusRewardDialog(dailyBonusInfoDetail.attribute, dailyBonusInfoDetail.count, DApiReceiverData.playerData.dailyBonusData.count + 1, CloseDialog);
			break;
		case (int)Const.AttributeOfLogInBonus.Jewels:
			DApiReceiverData.playerData.statusInfo.jewels += dailyBonusInfoDetail.count;
			var loginCount = DApiReceiverData.playerData.dailyBonusData.count + 1;
			EffectMeasureManager.AddJewelAddData(loginCount, EffectMeasureManager.JewelAddKind.DailyBonus, dailyBonusInfoDetail.count);
			MainGUI.GetMainGUI().SetDailyBonusRewardDialog(dailyBonusInfoDetail.attribute, dailyBonusInfoDetail.count, loginCount, CloseDialog);
			break;
		case (int)Const.AttributeOfLogInBonus.Foods:
			DApiReceiverData.playerData.statusInfo.foods += dailyBonusInfoDetail.count;
			MainGUI.GetMainGUI().SetDailyBonusRewardDialog(dailyBonusInfoDetail.attribute, dailyBonusInfoDetail.count, DApiReceiverData.playerData.dailyBonusData.count + 1, CloseDialog);
			break;
		case (int)Const.AttributeOfLogInBonus.OneTimeEgg:
			DApiReceiverData.playerData.havingStorageEventItem.eggsInsert(dailyBonusInfoDetail.count,102);
			isEggBonus = true;
			MainGUI.GetMainGUI().SetDailyBonusEggDialog(dailyBonusInfoDetail.count, CloseDialog, DApiReceiverData.playerData.dailyBonusData.count + 1);
			break;
		case (int)Const.AttributeOfLogInBonus.Stone01:
		case (int)Const.AttributeOfLogInBonus.Stone05:
		case (int)Const.AttributeOfLogInBonus.Stone10:
		case (int)Const.AttributeOfLogInBonus.Stone25:
		case (int)Const.AttributeOfLogInBonus.Stone50:
			// The offset from Stone01 selects the stoneData slot, and the reward goes to that
			// slot's first detail.
			int sozaiType = dailyBonusInfoDetail.attribute - (int)Const.AttributeOfLogInBonus.Stone01;
			DApiReceiverData.playerData.stoneData[sozaiType].stoneDetail[0].count += dailyBonusInfoDetail.count;
			MainGUI.GetMainGUI().SetDailyBonusRewardDialog(dailyBonusInfoDetail.attribute, dailyBonusInfoDetail.count, DApiReceiverData.playerData.dailyBonusData.count + 1, CloseDialog);
			break;
		// Unlisted attributes credit nothing and open no dialog, but the bookkeeping below still
		// advances the count.
		default:
			break;
		}

		// Runs after the switch, so the dialogs above received the pre-increment count+1, while
		// AddDailyBonuse below receives the incremented count.
		DApiReceiverData.playerData.dailyBonusData.bonusId = DApiReceiverData.masterDailyBonusInfo.id;
		DApiReceiverData.playerData.dailyBonusData.count++;
		DApiReceiverData.playerData.dailyBonusData.receiveDateTime = DinoDateTime.GetDinosaurPstTime (false);

		//データ送信＆スタック
		EffectMeasureManager.AddDailyBonuse(DApiReceiverData.masterDailyBonusInfo.id, DApiReceiverData.playerData.dailyBonusData.count, dailyBonusInfoDetail.attribute, dailyBonusInfoDetail.count);

		playerDataSendFlag = true;
	}

	/// <summary>
	/// Toggles between the two pages and updates the indicator; the caller rebuilds the cards.
	/// </summary>
	private void SwitchPages()
	{
		if(currentPage == BonusPageOrder.First)
		{
			currentPage = BonusPageOrder.Second;
		}else{
			currentPage = BonusPageOrder.First;
		}
		
		currentPageSprite.spriteName = Util.SetImageLanguage(String.Format(CURRENT_PAGE_SPRITE_NAME, (int)currentPage));

	}

	/// <summary>
	/// Reached from the Close button, the Android back button, and the reward or egg dialog's
	/// callback; the caller is notified before this dialog closes.
	/// </summary>
	public void		CloseDialog()
	{
		if(_callback != null)
			_callback(playerDataSendFlag,isEggBonus);

		this.CloseDialog (true, false);
	}

	/// <summary>
	/// Acts like pressing Close, and only when this dialog is the active one.
	/// </summary>
	protected override void AndroidBackButton()
	{
		if(!Util.AndroidBackButtonCheck()) return;
		if (!Util.IsActiveDialog(this, this.gameObject)) return;
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		ButtonMessageReceiver("Close");
	}
}
