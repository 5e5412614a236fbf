/*
 * Shows MainGUI's pop-up dialogs: league and guild prizes, the building-finish celebration, the
 * friend-invite reward and prompt, jewel packs, the automatic starter-pack offer, the egg-storage
 * expiry alert and the quit confirmation, and it fetches starter-bundle details. Most openers
 * follow the same order: SetOpenDialog, instantiate a prefab from Resources, place it with
 * SetDialogPostion, then call its Initalize with a callback. Gift dialogs store their
 * GiftReceiveData in _leagueGift or _inviteGift so the close callback can report that giftId via
 * SendGiftListNow, and CallBackSendGiftListNow finishes that exchange. Coroutines poll until the
 * map has loaded and no other dialog or screen transition is active before they show anything.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DinosaurLib;

public partial class MainGUI : MonoBehaviour
{
    /// <summary>
    /// Waits half a second, then opens the league dragon prize, handing the dialog the prize egg,
    /// aValue and the particle camera, with particleCameraSize1 turned off first.
    /// </summary>
    private IEnumerator IEnumeratorLeaguePrizeDragonDialog(DinosaurLib.GiftReceiveData data)
    {
        yield return new WaitForSeconds(0.5f);

        // Stored here because CallbackLeaguePrizeDragonDialog later reads _leagueGift.giftId;
        // opening another league or guild prize before this one closes replaces it.
        _leagueGift = data;
        particleCameraSize1.enabled = false;
        GameObject dialog = Instantiate(Resources.Load("Prefab/Dialog/LeaguePrizeDragonDialog")) as GameObject;
        SetDialogPostion(dialog);

        LeaguePrizeDragonDialog leaguePrizeDragonDialog = dialog.GetComponent<LeaguePrizeDragonDialog>();
        leaguePrizeDragonDialog.SetParticleCamera(particleCamera);
        leaguePrizeDragonDialog.Initalize(data.acqEgg, data.aValue, CallbackLeaguePrizeDragonDialog);
    }

    /// <summary>
    /// Puts the chosen egg into event-item egg storage with its getKind and refreshes the storage
    /// count. It then reports the gift as received. The send-gift callback is registered before
    /// SendGiftListNow so the reply reaches CallBackSendGiftListNow.
    /// </summary>
    private void CallbackLeaguePrizeDragonDialog(DinosaurLib.GiftEggData giftEggData, int getKind)
    {
        DApiReceiverData.playerData.havingStorageEventItem.eggsInsert(giftEggData, getKind);
        SetEggStorageNumber();

        GiftManager.GetGiftManager().SetSendGiftListCallBack(CallBackSendGiftListNow);
        GiftManager.GetGiftManager().SendGiftListNow(_leagueGift.giftId);
        DestroyFireWork();
    }

    /// <summary>
    /// b reports whether the gift send succeeded; player data is saved only on success and outside
    /// the tutorial. The callback is removed and GiftCheckNo(false) runs whether or not b is true,
    /// which balances the GiftCheckNo(true) made when a gift dialog opens.
    /// </summary>
    public void CallBackSendGiftListNow(bool b)
    {
        if (b && !TutorialController.InTutorialNow())
        {
            AccountManager.SendPlayerData(null, AccountManager.PlayerDataSaveMode.Normal);
        }
        GiftManager.GetGiftManager().DeleteSendGiftListCallBack();
        GiftManager.GetGiftManager().GiftCheckNo(false);
    }

    public enum ArrowBase
    {
        TopLeft,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// These arrow positions use two scales: some are whole-number offsets such as (126, -155),
    /// others fractions below 1 such as (0.82, 0.39); keep each value in the scale it already uses
    /// when editing.
    /// </summary>
    public static readonly Vector3 GOAL_ARROW_POSITION = new Vector3(126, -155, 1);

    public static readonly Vector3 EXPANSION_ARROW_POSITION = new Vector3(0.82f, 0.39f, 1);

    public static readonly Vector3 PLACE_IN_HABITAT_ARROW_POSITION = new Vector3(0.5f, 0.44f, 0);

    /// <summary>
    /// The five object-button arrows share y = 121 and step left by about 118 each, from -71 to
    /// -540; the _UP_ variants reuse the first two x values at y = 255.
    /// </summary>
    public static readonly Vector3 OBJECT_BUTTON_ARROW_POSITION1 = new Vector3(-71, 121, 1);

    public static readonly Vector3 OBJECT_BUTTON_ARROW_POSITION2 = new Vector3(-189, 121, 1);

    public static readonly Vector3 OBJECT_BUTTON_ARROW_POSITION3 = new Vector3(-308, 121, 1);

    public static readonly Vector3 OBJECT_BUTTON_ARROW_POSITION4 = new Vector3(-424, 121, 1);

    public static readonly Vector3 OBJECT_BUTTON_ARROW_POSITION5 = new Vector3(-540, 121, 1);

    public static readonly Vector3 OBJECT_BUTTON_ARROW_ATTACK = new Vector3(196, 121, 1);

    public static readonly Vector3 OBJECT_BUTTON_ARROW_POSITION_UP_1 = new Vector3(-71, 255, 1);

    public static readonly Vector3 OBJECT_BUTTON_ARROW_POSITION_UP_2 = new Vector3(-189, 255, 1);

    public static readonly Vector3 FEED_BUTTON_ARROW_POSITION = new Vector3(0.735f, 0.32f, 0);

    public static readonly Vector3 NAME_BUTTON_ARROW_POSITON = new Vector3(0.21f, 0.475f, 0);

    public static readonly Vector3 EGG_STORAGE_POSITION = new Vector3(88, 182, 0);

    public enum Button_Kind
    {
        VALUE,
        COLLECTION,
        GOAL,
        SHOP,
        SETTING,
        SOCIAL,
        FRIEND,
        EXPANSION,
        STORAGE,
        MANAGE,
        ATTACK,
        BREED,
        LEAGUE_RANKING,
        LEAGUE_LOG,
        GUILD
    }

    public enum GoalStartIcon
    {
        Non,
        Start,
        Reward
    }

    /// <summary>
    /// Opens the league prize right away (no delay, unlike the dragon prize) with aValue and the
    /// whole gift; closing it only reports _leagueGift.giftId.
    /// </summary>
    public void SetLeaguePrizeDialog(DinosaurLib.GiftReceiveData data)
    {
        SetOpenDialog();

        _leagueGift = data;

        GiftManager.GetGiftManager().GiftCheckNo(true);

        GameObject dialog = Instantiate(Resources.Load("Prefab/Dialog/LeaguePrizeDialog")) as GameObject;
        SetDialogPostion(dialog);
        dialog.GetComponent<LeaguePrizeDialog>().Initalize(data.aValue, data, CallbackLeaguePrizeDialog);
    }

    private void CallbackLeaguePrizeDialog()
    {
        GiftManager.GetGiftManager().SetSendGiftListCallBack(CallBackSendGiftListNow);
        GiftManager.GetGiftManager().SendGiftListNow(_leagueGift.giftId);
    }

    /// <summary>
    /// Same flow as SetLeaguePrizeDialog but passes bValue instead of aValue, and reuses
    /// CallbackLeaguePrizeDialog since both only need the stored giftId.
    /// </summary>
    public void SetGuildLeaguePrizeDialog(DinosaurLib.GiftReceiveData data)
    {
        SetOpenDialog();

        _leagueGift = data;
        GiftManager.GetGiftManager().GiftCheckNo(true);

        GameObject dialog = Instantiate(Resources.Load("Prefab/Dialog/GuildLeaguePrizeDialog")) as GameObject;
        SetDialogPostion(dialog);
        dialog.GetComponent<GuildLeaguePrizeDialog>().Initalize(data.bValue, data, CallbackLeaguePrizeDialog);
    }

    /// <summary>
    /// GiftCheckNo(true) and SetOpenDialog run at once, while the dialog itself appears only after
    /// the coroutine's half-second wait.
    /// </summary>
    public void SetGuildPrizeDragonDialog(DinosaurLib.GiftReceiveData data)
    {
        GiftManager.GetGiftManager().GiftCheckNo(true);

        SetOpenDialog();
        StartCoroutine(IEnumeratorGuildPrizeDragonDialog(data));
    }

    /// <summary>
    /// Mirrors IEnumeratorLeaguePrizeDragonDialog with the guild prefab and reuses
    /// CallbackLeaguePrizeDragonDialog, so the egg insert and gift report are the same.
    /// </summary>
    private IEnumerator IEnumeratorGuildPrizeDragonDialog(DinosaurLib.GiftReceiveData data)
    {
        yield return new WaitForSeconds(0.5f);

        _leagueGift = data;
        particleCameraSize1.enabled = false;
        GameObject dialog = Instantiate(Resources.Load("Prefab/Dialog/GuildPrizeDragonDialog")) as GameObject;
        SetDialogPostion(dialog);

        GuildPrizeDragonDialog guildPrizeDragonDialog = dialog.GetComponent<GuildPrizeDragonDialog>();
        guildPrizeDragonDialog.SetParticleCamera(particleCamera);
        guildPrizeDragonDialog.Initalize(data.acqEgg, data.aValue, CallbackLeaguePrizeDragonDialog);
    }

    /// <summary>
    /// Keeps the arena-end local notification in step with the season. In season it schedules one
    /// for the number of seconds left, cancelling first so only one stays pending; out of season it
    /// just cancels.
    /// </summary>
    public void ArenaLocalNotification()
    {
        bool isArenaSeason = ArenaBattle.ArenaManager.IsArenaSeason();
        if (isArenaSeason)
        {
            TimeSpan endTime = DApiReceiverData.leagueInfo.infoBase.endDatetime - DinoDateTime.GetDinosaurPstTime(false);

            // The cast drops fractional seconds, so 59.9 seconds left becomes 59. If the end time
            // has already passed the value is negative and nothing is cancelled or scheduled.
            int endTimeSec = (int)endTime.TotalSeconds;

            if (endTimeSec >= 0)
            {
                NotificationSetting.CancelLocalArenaGlobalEndKeyNotification();
                NotificationSetting.SetLocalArenaGlobalEndKeyNotification( endTimeSec );
            }
        }
        else
        {
            NotificationSetting.CancelLocalArenaGlobalEndKeyNotification();
        }
    }

    /// <summary>
    /// Opens the mansion-finish dialog and grants every ticket in AlanMansionBuildingFinishItems
    /// while it opens, not on close, then refreshes the egg storage count and logs the event to
    /// AppsFlyer and Firebase.
    /// </summary>
    public void ShowAlanTutorialDialog()
    {
        particleCameraSize1.enabled = false;
        SetOpenDialog ();
        GameObject dialog = Instantiate( Resources.Load( "Prefab/Dialog/AlanMansionBuildingFinish" ) ) as GameObject;
        SetDialogPostion (dialog);
        AlanMansionBuildingFinish alanMansionBuildingFinish = dialog.GetComponent<AlanMansionBuildingFinish>();
        alanMansionBuildingFinish.SetParticleCamera(particleCamera);
        alanMansionBuildingFinish.Initalize(AlanMansionBuildingFinish.SelectType.AlanMansion, CallbackAlanMansionBuildingFinish );

        foreach (int ticketId in DApiReceiverData.AlanMansionBuildingFinishItems)
        {
            TicketUtil.addTicket(ticketId);
        }

        SetEggStorageNumber();

        AppsFlyerManager.TrackEvent("alan_mansion_finish", "1", 1);
        FirebaseManager.LogEvent("alan_mansion_finish");
    }

    private void CallbackAlanMansionBuildingFinish()
    {
        DestroyFireWork();
    }

    /// <summary>
    /// Uses the same prefab as ShowAlanTutorialDialog but with SelectType.SeineGenerating, and
    /// grants no tickets.
    /// </summary>
    public void ShowSeineGeneratingBuildingFinishDialog()
    {
        particleCameraSize1.enabled = false;
        SetOpenDialog ();
        GameObject dialog = Instantiate( Resources.Load( "Prefab/Dialog/AlanMansionBuildingFinish" ) ) as GameObject;
        SetDialogPostion(dialog);
        AlanMansionBuildingFinish alanMansionBuildingFinish = dialog.GetComponent<AlanMansionBuildingFinish>();
        alanMansionBuildingFinish.SetParticleCamera(particleCamera);
        alanMansionBuildingFinish.Initalize(AlanMansionBuildingFinish.SelectType.SeineGenerating, CallbackSeineGeneratingBuildingFinish );

        AppsFlyerManager.TrackEvent("seine_generating_finish", "1", 1);
        FirebaseManager.LogEvent("seine_generating_finish");
    }

    private void CallbackSeineGeneratingBuildingFinish()
    {
        DestroyFireWork();
    }

    /// <summary>
    /// Acts only from player level 8; below that the ranking button is left as it is. The collider
    /// and colour change only when leagueInfo's presence differs from the collider's current state,
    /// so repeat calls do nothing. The ranking point shows only during an arena season.
    /// </summary>
    private void LeagueEntryCheck()
    {
        if (8 <= CalcPlayerLv.CalcLv())
        {
            RankingButtonSetActive(true);

            if (_leagueRankingButton.activeSelf)
            {
                // SendMessage is only sent while the button is active.
                _leagueRankingButton.SendMessage("InitColorRegister", new Color(1.0f, 1.0f, 1.0f, 1.0f));
            }

            if (DApiReceiverData.leagueInfo != null)
            {
                if (!_leagueRankingButton.GetComponent<Collider>().enabled)
                {
                    _leagueRankingButton.GetComponent<Collider>().enabled = true;
                    if (_leagueRankingButton.activeSelf)
                    {
                        _leagueRankingButton.SendMessage("ChangeColor", false);
                    }
                }
                if (ArenaBattle.ArenaManager.IsArenaSeason())
                {
                    _leagueRankingPoint.SetActive(true);
                }
                else
                {
                    _leagueRankingPoint.SetActive(false);
                }
            }
            else
            {
                if (_leagueRankingButton.GetComponent<Collider>().enabled)
                {
                    _leagueRankingButton.GetComponent<Collider>().enabled = false;
                    if (_leagueRankingButton.activeSelf)
                    {
                        _leagueRankingButton.SendMessage("ChangeColor", true);
                    }
                }
            }
        }
    }

    private void OpenRightIcon()
    {
    }

    /// <summary>
    /// Adds acqJewel to the player's jewels as soon as the dialog opens, before the gift is
    /// reported. side equal to (int)FREIND_STATE_INVITED is recorded as that state; any other value
    /// is recorded as FREIND_STATE_INVITED_2.
    /// </summary>
    public void SetInviteFriendRewardDialog(DinosaurLib.GiftReceiveData data, int side)
    {
        SetOpenDialog();
        _inviteGift = data;
        Debug.Log("giftId: " + _inviteGift.giftId);
        Debug.Log("acqJewel: " + _inviteGift.acqJewel);

        GiftManager.GetGiftManager().GiftCheckNo(true);

        GameObject dialog = Instantiate(Resources.Load("Prefab/Dialog/InviteFriendRewardDialog")) as GameObject;
        SetDialogPostion(dialog);

        DApiReceiverData.playerData.statusInfo.jewels += _inviteGift.acqJewel;

        EnumFriend player = side == (int)EnumFriend.FREIND_STATE_INVITED ? EnumFriend.FREIND_STATE_INVITED : EnumFriend.FREIND_STATE_INVITED_2;
        EffectMeasureManager.AddJewelAddData((int)player, EffectMeasureManager.JewelAddKind.FriendInvite, _inviteGift.acqJewel );
        dialog.GetComponent<InviteFriendRewardDialog>().SetParticleCamera(particleCamera);
        dialog.GetComponent<InviteFriendRewardDialog>().Initalize(_inviteGift, CallbackInviteFriendRewardDialog, side);
    }

    /// <summary>
    /// Reads _inviteGift rather than _leagueGift, so an invite reward and a league prize do not
    /// overwrite each other's giftId.
    /// </summary>
    private void CallbackInviteFriendRewardDialog()
    {
        GiftManager.GetGiftManager().SetSendGiftListCallBack(CallBackSendGiftListNow);
        GiftManager.GetGiftManager().SendGiftListNow(_inviteGift.giftId);
    }

    private void SetFriendInviteAccessDialog()
    {
        // Returns early if a FriendInviteAccessDialog already exists under _mainGUI, so repeated
        // checks never stack two prompts.
        FriendInviteAccessDialog existingDialog = _mainGUI.GetComponentInChildren<FriendInviteAccessDialog>();

        if (existingDialog != null) return;

        SetOpenDialog();
        GameObject dialog = Instantiate(Resources.Load("Prefab/Dialog/FriendInviteAccessDialog")) as GameObject;
        SetDialogPostion(dialog);
        dialog.GetComponent<FriendInviteAccessDialog>().Initialize(CallbackFriendInviteAccessDialog);
    }

    /// <summary>
    /// Does nothing until the map objects have loaded, and prompts only while
    /// playerData.friendInviteAccess is false.
    /// </summary>
    private void CheckFriendInviteAccessDialog()
    {
        if (!StageDirectorWithServer.makeMapObjectLoadEnd)
        {
            return;
        }

        if (!DApiReceiverData.playerData.friendInviteAccess)
        {
            ActionManager.Start();
            SetFriendInviteAccessDialog();
        }
    }

    /// <summary>
    /// Only a yes answer moves on, opening the social page on its FriendInvite tab.
    /// </summary>
    private void CallbackFriendInviteAccessDialog(bool yes)
    {
        if (yes)
        {
            StartCoroutine(SetSocialPage(SocialCategoryTab.TAB.FriendInvite));
        }
    }

    public void SetJewelPackSelector()
    {
        SetOpenDialog();
        GameObject dialog = Instantiate(Resources.Load("Prefab/Dialog/JewelPackSelectionDialog")) as GameObject;
        SetDialogPostion(dialog);
        dialog.GetComponent<JewelPackSelectionDialog>().Initialize();
    }

    /// <summary>
    /// selection may be null when the pack is opened directly rather than from the selector.
    /// </summary>
    public void SetJewelPackDialog(DinosaurLib.MasterJewelPack data, JewelPackSelectionDialog selection = null)
    {
        SetOpenDialog();
        var dialog = Instantiate(Resources.Load<GameObject>("Prefab/Dialog/JewelPackDialog"));
        SetDialogPostion(dialog);
        dialog.GetComponent<JewelPackDialog>().Initalize(data, selection, null);
    }

    // ##### STARTER PACK #####

    public static bool FirstTimeOpen
    {
        get { return firstTimeOpen; }
        private set { firstTimeOpen = value; }
    }

    /// <summary>
    /// Static, so both flags outlive the MainGUI instance. Once autoStarterShown is true, later
    /// runs of AutoStarterPack stop at their first check.
    /// </summary>
    private static bool autoStarterShown = false;
    private static bool firstTimeOpen = false;


    /// <summary>
    /// Waits for the map to load, then refreshes tutorial status and marks FirstTimeOpen if a
    /// tutorial is running. If that flag is set, it waits for the tutorial to end and shows
    /// ValuesDialog. Otherwise it shows the limited-time starter pack only if that pack is enabled,
    /// recording the decision in autoStarterShown either way.
    /// </summary>
    private IEnumerator AutoStarterPack()
    {
        if (autoStarterShown)
        {
            yield break;
        }
        while (true)
        {
            if (!StageDirectorWithServer.makeMapObjectLoadEnd)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else break;
        }

        TutorialController.CheckTutorialStatus();
        if (!FirstTimeOpen && TutorialController.InTutorialNow())
        {
            FirstTimeOpen = true;
        }

        LimitedTimeManager.StarterPackItemInfo currentStarterPackItemInfo = LimitedTimeManager.GetPackPriceInfo();

        if (!LimitedTimeManager.IsEnableStarterPack(currentStarterPackItemInfo) && !FirstTimeOpen)
        {
            autoStarterShown = true;
            yield break;
        }

        if (FirstTimeOpen)
        {
            while (TutorialController.InTutorialNow())
            {
                yield return null;
            }

            currentStarterPackItemInfo = LimitedTimeManager.GetPackPriceInfo();

            while (true)
            {
                // Keeps polling every 0.25 s while any dialog is open, the screen is busy, or the
                // player holds any jewels; so ValuesDialog only appears once jewels are 0 or
                // below.
                if (Dialog.dialogCount > 0 || DApiReceiverData.playerData.statusInfo.jewels > 0 || screenProgressBusy)
                    yield return new WaitForSeconds(0.25f);
                else
                {
                    // Checked again because the wait above can be long and another run may have
                    // shown the dialog meanwhile.
                    if (autoStarterShown)
                    {
                        yield break;
                    }

                    autoStarterShown = true;
                    yield return new WaitForSeconds(1);

                    SetValuesDialog();

                    yield break;
                }
            }
        }
        else
        {
            yield return new WaitForSeconds(1);

            while (true)
            {
                if (Dialog.dialogCount > 0 || screenProgressBusy)
                    yield return new WaitForSeconds(0.1f);
                else
                {
                    autoStarterShown = true;
                    // The remaining time comes from the pack info read before the one-second wait.
                    GetMainGUI().SetLimitedDialog(LimitedTimeManager.GetStartPackRemainingTimeLeft(currentStarterPackItemInfo));
                    yield break;
                }
            }
        }
    }

    private void SetValuesDialog()
    {
        GameObject dialog = Instantiate(Resources.Load("Prefab/Dialog/ValuesDialog")) as GameObject;
        SetDialogPostion(dialog);
        dialog.GetComponent<ValuesDialog>().Initalize();
    }



    /// <summary>
    /// Set once the expiry alert has been shown, so later EggStorageEventItemCheck runs exit at the
    /// start.
    /// </summary>
    private static bool _eggStorageEventItemDialogOpen = false;

    /// <summary>
    /// Runs only for the player's own map and outside the tutorial. An empty string from
    /// CheckDisappearAlertDialog means nothing is about to expire, so no alert is shown. Otherwise
    /// it waits for the map and for a free screen, then shows the alert with a Go button.
    /// </summary>
    private IEnumerator EggStorageEventItemCheck()
    {
        if (!CurrentPlayer.IsPlayer()) yield break;
        if (TutorialController.InTutorialNow()) yield break;
        if (_eggStorageEventItemDialogOpen) yield break;

        string info = EggStorage.CheckDisappearAlertDialog();
        if (info.Length == 0) yield break;

        while (true)
        {
            if (!StageDirectorWithServer.makeMapObjectLoadEnd)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else break;
        }

        while (true)
        {
            if (Dialog.dialogCount > 0 || screenProgressBusy)
                yield return new WaitForSeconds(0.1f);
            else
            {
                GetMainGUI().SetOKDinalogButtonLabel(Dialog.ICON_TYPE.Exclamation, Localization.Get("EggStorageDisappearAlertTitle"), info, false, CallBackEventItemDialog, Localization.Get("GoDialogButton"));
                _eggStorageEventItemDialogOpen = true;
                break;
            }
        }
    }

    /// <summary>
    /// The Go button opens egg storage on its EVENT_REWARD tab.
    /// </summary>
    private void CallBackEventItemDialog()
    {
        StartCoroutine(SetEggStorege(EggStorageCategoryTab.TAB.EVENT_REWARD));
    }



    /// <summary>
    /// Two-button quit confirmation; the Page_Kind.MAIN argument and a null first callback are
    /// passed before CallbackGameEndDialog.
    /// </summary>
    public void SetGameEndDialog()
    {
        SetOpenDialog();
        GameObject dialog = Instantiate(Resources.Load("Prefab/AlertDialog/AlertBt2Dialog")) as GameObject;
        SetDialogPostion(dialog);
        AlertBt2Dialog alertDialog = dialog.GetComponent<AlertBt2Dialog>();
        alertDialog.Initalize(Dialog.ICON_TYPE.Exclamation
                              , Localization.Get("GameEndDialogTitle"), Localization.Get("GameEndDialogInfo"), Dialog.Page_Kind.MAIN, null,
                              CallbackGameEndDialog);
    }

    /// <summary>
    /// Only the confirming answer sends effect-measure data; the app quits later, in
    /// CallbackSendPlayerData.
    /// </summary>
    private void CallbackGameEndDialog(bool rtn)
    {
        if (rtn)
        {
            AccountManager.SendEffectMeasureData(CallbackSendPlayerData);
        }
    }

    private void CallbackSendPlayerData(DinosaurLib.DApiAccessResult result)
    {
        DebugPlayMode.Log("CallbackSendPlayerData result code: " + result.code);
        // The app quits only when the send returns RECEV_OK; any other result leaves the game
        // running.
        if (result.code == DApiAccessResult.EnumResult.RECEV_OK)
        {
            Application.Quit();
        }
    }


    /// <summary>
    /// Skipped when starterBundleId is 0 or negative. The reply is delivered by SendMessage to the
    /// method named "StarterBundleDetailsReceiver", so renaming that method breaks delivery.
    /// </summary>
    private void GetStarterBundleDetails()
    {
        if (DApiReceiverData.playerData.starterBundleId <= 0)
            return;

        DApiAccess starterBundleDetailsApi = gameObject.AddComponent<DApiAccess>();
        starterBundleDetailsApi.SetSendMsg(gameObject, "StarterBundleDetailsReceiver");
        StartCoroutine(starterBundleDetailsApi.GetStarterBundleDetailsById(DApiReceiverData.playerData.starterBundleId));
    }

    private void StarterBundleDetailsReceiver(DApiAccessResult result)
    {
        if (result.code == DApiAccessResult.EnumResult.RECEV_OK)
        {
            // apiObjData is expected to be a JSON array with one object per bundle entry; each key
            // is read with an explicit cast to int or string.
            LitJson.JsonData jsonData = (LitJson.JsonData)result.apiObjData;
            List<MasterStarterBundleDetail> masterStarterBundleDetails = new List<MasterStarterBundleDetail>();
            for (int i = 0; i < jsonData.Count; i++)
            {
                MasterStarterBundleDetail details = new MasterStarterBundleDetail();
                
                details.order = (int)jsonData[i]["order"];
                details.packProductIdAndroid =  (string)jsonData[i]["packProductIdAndroid"];
                details.packProductIdIOS =  (string)jsonData[i]["packProductIdIOS"];
                details.packDuration = (int)jsonData[i]["packDuration"];
                details.packIntervalFromPrevious = (int)jsonData[i]["packIntervalFromPrevious"];
                details.dragonId = (int)jsonData[i]["dragonId"];
                details.dragonProductId =  (string)jsonData[i]["dragonProductId"];
                details.jewels = (int)jsonData[i]["jewels"];
                details.jewelsProductId =  (string)jsonData[i]["jewelsProductId"];
                details.coins = (int)jsonData[i]["coins"];
                details.coinsProductId =  (string)jsonData[i]["coinsProductId"];
                details.foods = (int)jsonData[i]["foods"];
                details.foodsProductId =  (string)jsonData[i]["foodsProductId"];

                masterStarterBundleDetails.Add(details);
            }
            // The stored list is replaced only on RECEV_OK; an empty array still replaces it with
            // an empty list.
            DApiReceiverData.masterStarterBundleDetails = masterStarterBundleDetails;
        }
    }
}
