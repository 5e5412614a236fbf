/*
 * Drives the stack of offer buttons at the top right of the main screen: a starter pack or timed
 * starter bundle, a special discount offer, a daily bonus and a gift button, plus an expansion
 * button that it only positions. Each frame Update decides which buttons are active from server
 * and master data, refreshes their countdown labels, then restacks the active ones so no gaps
 * appear. Discount offer times are cached in fields by SetLimitedDiscountInfo on enable, on
 * resume, or through the static ResetSetLimitedDiscountInfo, which reaches the live instance via a
 * static reference. Clicks arrive as button names in ButtonMessageReceiver and open the matching
 * dialog.
 */
using DinosaurLib;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class TopRightButtonManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; ResetSetLimitedDiscountInfo needs it to be non-null.
	/// </summary>
	private static TopRightButtonManager _topRightButtonManager;

	/// <summary>
	/// Refreshed by checkStarterPack while a starter pack is enabled and passed to the limited
	/// dialog on click.
	/// </summary>
	private int starterPackRemainingTime;

	public GameObject starterPackButton;

	public GameObject specialOfferButton;

	public GameObject dailyBonusButton;

	public UILabel starterPackReaminingTimeLabel;

	public UILabel specialOfferReaminingTimeLabel;

	public UILabel dailyBonusReaminingTimeLabel;

	public GameObject expansionButton;

	public GameObject giftButton;

	private UISprite starterPackSprite;

	private UISpriteAnimation starterPackSpriteAnimation;

	private UISprite specialOfferSprite;

    public long specialOfferStartTime;

    public long specialOfferEndTime;

    public int specialOfferAvailableJewel;

    /// <summary>
    /// 1 shows the jewel discount sprite and dialog, 2 a character sprite and dialog; 0, set when
    /// there is no offer, matches neither.
    /// </summary>
    public int specialOfferUiKind = 1;

    public int specialOfferAvailableEgg;

	/// <summary>
	/// Static and only ever set to true here, so once closed the gift button stays hidden for every
	/// later instance.
	/// </summary>
	private static bool isGiftClose = false;

	/// <summary>
	/// Pos1 is used for the static pack sprites (uiKind 2 and 3), Pos2 for the animated ones (1, 4,
	/// 5) and the bundle position for character sprites.
	/// </summary>
	private readonly Vector3 StarterPackLabelPos1 = new Vector3(73f, -118f, 0);

	private readonly Vector3 StarterPackLabelPos2 = new Vector3(77f, -129f, 0);

	private readonly Vector3 StarterBundleLabelPos = new Vector3(77f, -111f, 0);

	/// <summary>
	/// Deferred query built once by GetStarterDatasFromMaster; each Count() or First() call re-runs
	/// the filter over the master list.
	/// </summary>
	private IEnumerable<LimitedTimeManager.StarterPackItemInfo> starterPack;

    private string starterPackProductId = "dd_starterpack14";

	private void Awake()
	{
		// Runs before the component lookups so the buttons begin stacked; the sprites cached below
		// are used by every later check.
		adjustRightButtonPosition ();
        _topRightButtonManager = this;
        starterPackReaminingTimeLabel.text = string.Empty;
		starterPackSprite = starterPackButton.GetComponent<UISprite> ();
		starterPackSpriteAnimation = starterPackButton.GetComponent<UISpriteAnimation> ();
		specialOfferSprite = specialOfferButton.GetComponent<UISprite> ();
	}

	private void OnDestroy()
	{
		_topRightButtonManager = null;
	}

	private void Start()
	{
		GetStarterDatasFromMaster();
	}

	private void Update()
	{
		// Visibility checks run before adjustRightButtonPosition so the layout reads this frame's
		// activeSelf values.
		checkStarterPack();
		checkSpecialOffer ();
		CheckDailyBonusButton();
		CheckGiftButton();
		adjustRightButtonPosition ();
	}
	
	private void OnEnable()
	{
		checkStarterPack ();
        SetLimitedDiscountInfo();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Only resuming (pauseStatus false) re-reads the discount info; pausing does nothing.
        if ( pauseStatus == false )
        {
            SetLimitedDiscountInfo();
        }
    }

	public void ButtonMessageReceiver(string buttonName)
	{
		// Clicks are ignored until map objects have loaded and while a busy dialog is up.
		if (!StageDirectorWithServer.makeMapObjectLoadEnd) {
			return;
		}
		if (Dialog.BusyDialog()) {
			return;
		}
		StageDirectorWithServer.MCancelObject ();
		switch (buttonName) {
			case "StarterPack":
				if (LimitedTimeManager.IsEnableStarterPack (LimitedTimeManager.GetPackPriceInfo ()))
				{
					MainGUI.GetMainGUI().SetLimitedDialog(starterPackRemainingTime);
				}
				else
				{
					// With no matching master pack there is no bundle start reference, so the
					// click does nothing.
					if (starterPack == null || starterPack.Count() == 0)
					{
						return;
					}
					// Bundle start is the time since tutorial end minus the first pack's
					// remainTime, e.g. 5000 − 3600 = 1400.
					int ssstartTime = (int) LimitedTimeManager.GetPstTimeFromEndTutorial() - starterPack.First().remainTime;
					MainGUI.GetMainGUI().SetStarterBundleDialog(ssstartTime);
				}
				break;
			case "SpecialOffer":
				switch(specialOfferUiKind)
				{
					case 1:
						MainGUI.GetMainGUI().SetLimitedDiscountDialog(specialOfferStartTime, specialOfferEndTime, specialOfferAvailableJewel);
						break;
					case 2:
						MainGUI.GetMainGUI().SetLimitedDiscountCharaDialog(specialOfferStartTime, specialOfferEndTime);
						break;
					default:
						break;
				}
				break;
			case "DailyBonus":
				MainGUI.GetMainGUI().SetDailyBonusDialog();
				break;
			case "GiftButton":
				MainGUI.GetMainGUI().SetGiftReceiveDialog();
				break;
		}
	}

	/// <summary>
	/// Stacks active buttons downward in the fixed order starter pack, special offer, daily bonus,
	/// expansion, gift; the starter pack itself is never moved and each other button takes the next
	/// slot (y −122, −258, −394 …) after those above it. E.g. with only the starter pack and daily
	/// bonus active, the daily bonus goes to −258 and the gift to −396. With every other button
	/// hidden the gift sits alone at (−110, −104).
	/// </summary>
	private void adjustRightButtonPosition()
	{
		if (starterPackButton.activeSelf){
			if (specialOfferButton.activeSelf){
				specialOfferButton.transform.localPosition = new Vector3(-146f, -258f, 0f);
				if (dailyBonusButton.activeSelf){
					dailyBonusButton.transform.localPosition = new Vector3(-146f, -394f, 0f);
					if (expansionButton.activeSelf){
						expansionButton.transform.localPosition = new Vector3(-140f, -529f, 0f);
						giftButton.transform.localPosition = new Vector3(-137f, -631f, 0f);
					}else{
						giftButton.transform.localPosition = new Vector3(-137f, -529f, 0f);
					}
				}else if (expansionButton.activeSelf){
					expansionButton.transform.localPosition = new Vector3(-140f, -394f, 0f);
					giftButton.transform.localPosition = new Vector3(-137f, -496f, 0f);
				}else{
					giftButton.transform.localPosition = new Vector3(-137f, -394f, 0f);
				}
			}else if (dailyBonusButton.activeSelf){
				dailyBonusButton.transform.localPosition = new Vector3(-146f, -258f, 0f);
				if (expansionButton.activeSelf){
					expansionButton.transform.localPosition = new Vector3(-140f, -396f, 0f);
					giftButton.transform.localPosition = new Vector3(-137f, -498f, 0f);
				}else{
					giftButton.transform.localPosition = new Vector3(-137f, -396f, 0f);
				}
			}else if (expansionButton.activeSelf){
				expansionButton.transform.localPosition = new Vector3(-140f, -258f, 0f);
				giftButton.transform.localPosition = new Vector3(-137f, -361f, 0f);
			}else{
				giftButton.transform.localPosition = new Vector3(-137f, -259f, 0f);
			}
		}else if (specialOfferButton.activeSelf){
			specialOfferButton.transform.localPosition = new Vector3(-146f, -122f, 0f);
			if (dailyBonusButton.activeSelf){
				dailyBonusButton.transform.localPosition = new Vector3(-146f, -258f, 0f);
				if (expansionButton.activeSelf){
					expansionButton.transform.localPosition = new Vector3(-140f, -394f, 0f);
					giftButton.transform.localPosition = new Vector3(-137f, -496f, 0f);
				}else{
					giftButton.transform.localPosition = new Vector3(-137f, -394f, 0f);
				}
			}else if (expansionButton.activeSelf){
				expansionButton.transform.localPosition = new Vector3(-140f, -258f, 0f);
				giftButton.transform.localPosition = new Vector3(-137f, -361f, 0f);
			}else{
				giftButton.transform.localPosition = new Vector3(-137f, -259f, 0f);
			}
		}else if (dailyBonusButton.activeSelf){
			dailyBonusButton.transform.localPosition = new Vector3(-146f, -122f, 0f);
			if (expansionButton.activeSelf){
				expansionButton.transform.localPosition = new Vector3(-140f, -258f, 0f);
				giftButton.transform.localPosition = new Vector3(-137f, -360f, 0f);
			}else{
				giftButton.transform.localPosition = new Vector3(-137f, -258f, 0f);
			}
		}else if (expansionButton.activeSelf){
			expansionButton.transform.localPosition = new Vector3(-140f, -122f, 0f);
			giftButton.transform.localPosition = new Vector3(-137f, -224f, 0f);
		}else{
			giftButton.transform.localPosition = new Vector3(-110f, -104f, 0f);
		}
	}

    void GetStarterDatasFromMaster()
    {
        // Builds the filter only once; later calls keep the existing query, matching productId
        // against starterPackProductId and requiring sellFlag to be true.
        if (starterPack == null)
        {
            starterPackProductId = "dd_starterpack14";

            starterPack = LimitedTimeManager._masterStarterPackItemInfos.Where((pack) =>
            {
                var result = true;
                return pack.discountPrice.productId == starterPackProductId && pack.discountPrice.sellFlag == result;
            });
        }
    }

	private void checkStarterPack()
	{
		// An enabled pack takes precedence; otherwise the button falls back to the timed starter
		// bundle schedule below.
		var starterPackItemInfo = LimitedTimeManager.GetPackPriceInfo();
		if (starterPackItemInfo != null && LimitedTimeManager.IsEnableStarterPack (starterPackItemInfo))
		{
			// uiKind 1 and 4 animate the LimitedPack4 frames at 10 fps, 5 animates LimitedPack3 at
			// 20 fps, 2 and 3 show fixed sprites; any other value leaves the sprite settings
			// unchanged.
			switch(starterPackItemInfo.uiKind){
			case 1:
				starterPackSpriteAnimation.enabled = true;
				starterPackSpriteAnimation.framesPerSecond = 10;
				starterPackSpriteAnimation.namePrefix = "Btn_Sim_Main_LimitedPack4_";
				starterPackReaminingTimeLabel.gameObject.transform.localPosition = StarterPackLabelPos2;
				break;
			case 3:
				starterPackSpriteAnimation.enabled = false;
				starterPackSpriteAnimation.namePrefix = string.Empty;
				if (starterPackSprite.spriteName != "Btn_Sim_Main_LimitedPack1")
				{
					starterPackSprite.spriteName = "Btn_Sim_Main_LimitedPack1";
				}
				starterPackReaminingTimeLabel.gameObject.transform.localPosition = StarterPackLabelPos1;
				break;
			case 4:
				starterPackSpriteAnimation.enabled = true;
				starterPackSpriteAnimation.framesPerSecond = 10;
				starterPackSpriteAnimation.namePrefix = "Btn_Sim_Main_LimitedPack4_";
				starterPackReaminingTimeLabel.gameObject.transform.localPosition = StarterPackLabelPos2;
				break;
			case 2:
				starterPackSpriteAnimation.enabled = false;
				starterPackSpriteAnimation.namePrefix = string.Empty;
				if (starterPackSprite.spriteName != "Btn_Sim_Main_LimitedPack2")
				{
					starterPackSprite.spriteName = "Btn_Sim_Main_LimitedPack2";
				}
				starterPackReaminingTimeLabel.gameObject.transform.localPosition = StarterPackLabelPos1;
				break;
			case 5:
				starterPackSpriteAnimation.enabled = true;
				starterPackSpriteAnimation.framesPerSecond = 20;
				starterPackSpriteAnimation.namePrefix = "Btn_Sim_Main_LimitedPack3_";
				starterPackReaminingTimeLabel.gameObject.transform.localPosition = StarterPackLabelPos2;
				break;
			}

			if (!starterPackButton.activeSelf)
			{
				starterPackButton.SetActive(true);
			}
			// Cached so a click can open the limited dialog with the same remaining time.
			starterPackRemainingTime = LimitedTimeManager.GetStartPackRemainingTimeLeft (starterPackItemInfo);
			starterPackReaminingTimeLabel.text = Util.StrRemainingTime(starterPackRemainingTime);
		}
		else
		{
            GetStarterDatasFromMaster();
			if (starterPack == null || starterPack.Count() == 0)
			{
				starterPackButton.SetActive(false);
				return;
			}
			// Hidden when the player has no bundle id, when the whole schedule (first pack's
			// remainTime plus the summed durations) has passed, or when the last bought bundle
			// equals the number of bundles.
			if (DApiReceiverData.playerData.starterBundleId <= 0 ||
			    LimitedTimeManager.GetPstTimeFromEndTutorial() > starterPack.First().remainTime + GetStarterBundleTotalDuration() ||
				DApiReceiverData.playerData.lastBoughtStarterBundle == DApiReceiverData.masterStarterBundleDetails.Count)
			{
				starterPackButton.SetActive(false);
			}
			else
			{
				// Walks bundles in list order, adding each interval then duration to find the
				// window holding the elapsed time. Example with (interval, duration) pairs (0,100)
				// and (50,100), lastBought 0 and second 170: first window [0,100) misses, total
				// becomes 100; second window starts at 150, so [150,250) contains 170 and the
				// button shows 80 remaining.
				var totalDuration = 0;
				foreach (var bundleDetail in DApiReceiverData.masterStarterBundleDetails)
				{
					totalDuration += bundleDetail.packIntervalFromPrevious;
					// Bundles ordered before the last bought one only advance the offset and keep
					// the button hidden.
					if (bundleDetail.order < DApiReceiverData.playerData.lastBoughtStarterBundle)
					{
						totalDuration += bundleDetail.packDuration;
						starterPackButton.SetActive(false);
					}
					else
					{
						double second = LimitedTimeManager.GetPstTimeFromEndTutorial() - starterPack.First().remainTime;
						// The bundle whose order equals lastBoughtStarterBundle is never shown,
						// even inside its window.
						if (second >= totalDuration && second < totalDuration + bundleDetail.packDuration
							&& bundleDetail.order != DApiReceiverData.playerData.lastBoughtStarterBundle)
						{
							if (!starterPackButton.activeSelf)
							{
								starterPackButton.SetActive(true);
							}
							starterPackSpriteAnimation.enabled = false;
							SetStarterBundleCharaSprite(starterPackSprite, bundleDetail.dragonId);
							starterPackReaminingTimeLabel.transform.localPosition = StarterBundleLabelPos;
							// Remaining time is the window end minus elapsed time, e.g. 150 + 100
							// − 170 = 80.
							int starterBundleEndTime = totalDuration + bundleDetail.packDuration - (int)second;
							starterPackReaminingTimeLabel.text = Util.StrRemainingTime((int)starterBundleEndTime);
							break;
						}
						// Missed window: hide for now and move the offset past this bundle's
						// duration.
						starterPackButton.SetActive(false);
						totalDuration += bundleDetail.packDuration;
					}
				}
			}	
		}
	}

	private void checkSpecialOffer()
	{
        
		// An enabled starter pack hides the special offer outright.
		if (starterPack != null && starterPack.Count() > 0 && LimitedTimeManager.IsEnableStarterPack(starterPack.First()))
        {
            specialOfferButton.SetActive(false);
            return;
        }
        // Whole seconds of the PST clock counted from the Unix epoch, the scale compared against
        // specialOfferStartTime and specialOfferEndTime.
        long unixTimeOfNow = (long)(DinoDateTime.GetDinosaurPstTime(false) - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
        bool isStarterBundleActive = false;
        // The bundle schedule counts as active until the time since its start reaches the summed
        // bundle durations.
        isStarterBundleActive = starterPack != null && starterPack.Count() > 0
            && LimitedTimeManager.GetPstTimeFromEndTutorial() - starterPack.First().remainTime < GetStarterBundleTotalDuration();
        // Both bounds are strict, so the button is hidden at exactly the start or end second.
        if (unixTimeOfNow > specialOfferStartTime && unixTimeOfNow < specialOfferEndTime && !TutorialController.InTutorialNow()
            && CurrentPlayer.IsPlayer() && !isStarterBundleActive)
        {
            specialOfferButton.SetActive(true);
			switch(specialOfferUiKind){
				case 1:
					specialOfferSprite.spriteName = "Btn_Sim_Main_LimitedDiscount1";
					break;
				case 2:
					SetSpecialOfferCharaSprite();
					break;
			}
			// Cast to int for the label; the countdown is end minus now.
			long time = specialOfferEndTime - unixTimeOfNow;
			specialOfferReaminingTimeLabel.text = Util.StrRemainingTime((int)time);
        }
        else
        {
			specialOfferButton.SetActive(false);
        }
    }

	private int GetStarterBundleTotalDuration()
	{
		// Sums every interval and duration, e.g. (0,100) and (50,100) give 250; a null list gives
		// 0.
		var totalDuration = 0;
		if (DApiReceiverData.masterStarterBundleDetails != null)
		{
			foreach (var stBundleDetail in DApiReceiverData.masterStarterBundleDetails)
			{
				totalDuration += stBundleDetail.packIntervalFromPrevious;
				totalDuration += stBundleDetail.packDuration;
			}
		}
		return totalDuration;
	}

	private void SetSpecialOfferCharaSprite()
	{
		var atlas = Resources.Load<UIAtlas>("Atlas/Icon/SpecialOfferDragonIconAtlas");
		// Three-digit zero padding, e.g. egg 7 gives the name ending in 007.
		var sprite = string.Format("Btn_Sim_Main_LimitedDiscount{0:000}", specialOfferAvailableEgg);
		// Falls back to the generic character sprite when there is no egg or the atlas lacks that
		// name; the atlas is assigned either way.
		if (specialOfferAvailableEgg == 0 || atlas.GetSprite(sprite) == null)
		{
			sprite = "Btn_Sim_Main_LimitedDiscount2";
		}
		specialOfferSprite.atlas = atlas;
		specialOfferSprite.spriteName = sprite;
	}

	private void SetStarterBundleCharaSprite(UISprite targetSprite, int dragonId)
	{
		var atlas = Resources.Load<UIAtlas>("Atlas/Icon/SpecialOfferDragonIconAtlas");
        var sprite = string.Format("Btn_Sim_Main_LimitedDiscount{0:000}", dragonId);
		// Unlike the special offer, a missing sprite leaves the target sprite unchanged.
		if (dragonId == 0 || atlas.GetSprite(sprite) == null)
		{
			return;
		}
		targetSprite.atlas = atlas;
		targetSprite.spriteName = sprite;
	}

	private void CheckDailyBonusButton()
	{
		if (IsEnableDailyBonus() && !TutorialController.InTutorialNow()
		    && CurrentPlayer.IsPlayer())
		{
			dailyBonusButton.SetActive(true);
			string timeStr = string.Empty;
			var info = DApiReceiverData.masterDailyBonusInfo;
			// Seconds to the bonus end, truncated to int; zero or below shows 00:00:00.
			int leftTime = (int)(info.endDatetime - DinoDateTime.GetDinosaurPstTime(false)).TotalSeconds;
			if (leftTime > 0)
			{
				// One day or more shows days and the remaining hours; less shows hours, minutes
				// and seconds.
				int day = leftTime / DinoDateTime.OneDaySec;
				if (0 < day)
				{
					int hour = (leftTime - day * DinoDateTime.OneDaySec) / 3600;
					if (hour < 0)
					{
						hour = 0;
					}
					timeStr = string.Format(Localization.Get("ArenaBattleSeasonInfoDay"), day, hour);
				}
				else
				{
					// E.g. 3725 seconds gives hour 1, min 2, sec 5, formatted as 01, 02, 05.
					int hour = leftTime / 3600;
					int min = (leftTime - 3600 * hour) / 60;
					int sec = leftTime - 3600 * hour - min * 60;
					timeStr = string.Format(Localization.Get("ArenaBattleSeasonInfoHour"), hour.ToString("D2"), min.ToString("D2"), sec.ToString("D2"));
				}
			}
			else
			{
				timeStr = string.Format(Localization.Get("ArenaBattleSeasonInfoHour"), "00", "00", "00");
			}
			// Assigns only on change, so the label is not rewritten every frame with the same
			// text.
			if (dailyBonusReaminingTimeLabel.text != timeStr)
			{
				dailyBonusReaminingTimeLabel.text = timeStr;
			}
		}
		else
		{
			dailyBonusButton.SetActive(false);
		}
	}

	private bool IsEnableDailyBonus()
	{
		var info =  DApiReceiverData.masterDailyBonusInfo;
		var data =  DApiReceiverData.playerData.dailyBonusData;
		var nowTime = DinoDateTime.GetDinosaurPstTime(false);
		// Missing master info or details means no bonus; the time window includes both its begin
		// and end instants.
		if (info == null || info.infoDetails == null)
		{
			return false;
		}
		if (nowTime < info.beginDatetime || info.endDatetime < nowTime)
		{
			return false;
		}
		return true;
	}

	private void CheckGiftButton()
	{
		// All four conditions must hold; GiftButtonClose makes the second one fail permanently.
		if (GiftManager.ExistsActiveGiftList() &&
		    !isGiftClose &&
		    !TutorialController.InTutorialNow() &&
		    CurrentPlayer.IsPlayer()) {
			giftButton.SetActive (true);
		} else {
			giftButton.SetActive(false);
		}
	}

	public static void ResetSetLimitedDiscountInfo()
	{
		// Only valid while an instance exists, between its Awake and OnDestroy.
		_topRightButtonManager.SetLimitedDiscountInfo();
	}

	void SetLimitedDiscountInfo()
	{
        // Copies the enabled discount into the fields read by checkSpecialOffer and
        // ButtonMessageReceiver.
        var discountInfo = LimitedTimeManager.GetEnableLimitedDiscountInfo();
        if (discountInfo != null)
        {
			specialOfferStartTime = discountInfo.startTime;
			specialOfferEndTime = discountInfo.endTime;
			specialOfferAvailableJewel = discountInfo.availableJewel;
			specialOfferUiKind = discountInfo.uiKind;
			specialOfferAvailableEgg = discountInfo.availableEgg;
			LimitedTimeManager.SetDiscountPackDiscountInfo(discountInfo);
        }
        else
        {
            // Zero start and end keep checkSpecialOffer hiding the button, and uiKind 0 makes a
            // click do nothing.
            specialOfferStartTime = 0;
            specialOfferEndTime = 0;
            specialOfferAvailableJewel = 0;
			specialOfferUiKind = 0;
			specialOfferAvailableEgg = 0;
        }
    }

	public static void GiftButtonClose()
	{
		isGiftClose = true;
	}

    private static DApiAccess limitedDiscountInfoAccess = null;
}
