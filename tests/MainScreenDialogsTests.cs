/*
 * Covers the dialogs the main screen opens at start and from its buttons: daily bonus, gifts,
 * offers, values and league prizes. Tests change server.Player or server.Master first, then Start
 * loads the scene and runs one frame so the start-up dialogs are in place. ToThePrizes marks the
 * friend-request alert as already closed so the queue moves on, then waits for the named prize
 * dialog. Results are checked on three sides: the dump text, the client's DApiReceiverData, and
 * the server's JSON, which PlayerData, ServerGifts and ServerHasGift read directly.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using DinosaurLib;
using StandIn;
using UnityEngine;
using Xunit;

public class MainScreenDialogsTests : GameTest
{
	JsonNode PlayerData => server.Player["playerData"];

	JsonArray ServerGifts => server.Player["giftReceiveDatas"].AsArray();

	bool ServerHasGift(int id) => ServerGifts.Any(g => (int)g["giftId"] == id);

	/// <summary>
	/// GameObject.Find only returns active objects, so a hidden dialog counts as not shown.
	/// </summary>
	static bool Shows(string name) => GameObject.Find(name) != null;

	// The main screen as the game starts it, its start-up dialogs open.
	static void Start()
	{
		Assert.True(Scene.Load());
		Engine.Frame();
	}

	// Once the friend request's alert is seen (its flags last the app's session, here the test
	// process), the prizes come one at a time.
	static void ToThePrizes(string prizeDialog)
	{
		FriendUtil.SetNewFriendRequestDialogClose(true);
		Start();
		Assert.True(Engine.RunUntil(() => Shows(prizeDialog), 5f));
	}

	[Fact]
	public void ClaimingTodaysDailyBonusGivesItsCoinsAndTheServerKeepsThem()
	{
		Start();
		Assert.Contains("_todayBonusValue \"1,000\"", Engine.Dump());
		Assert.True(Engine.Tap("ClaimBtn"));
		Assert.True(Engine.Tap("DailyBonusRewardDialog(Clone)/OKButton"));
		// The server's count moving to 3 proves the claim was saved, and waiting on that value
		// covers the request's delay. Coins end 1,000 higher, at 2500.
		Assert.True(Engine.RunUntil(() => (int)PlayerData["dailyBonusData"]["count"] == 3, 10f));
		Assert.Equal(2500, (int)PlayerData["statusInfo"]["coins"]);
		Assert.Contains("_coins \"2500\"", Engine.Dump());
	}

	[Fact]
	public void AnEggDayPutsTheEggInTheEventStorageAndOpensItThere()
	{
		// With the count at 8 the claim falls on an egg day. The egg, master id 7, is stored in
		// the event storage with getKind 102.
		PlayerData["dailyBonusData"]["count"] = 8;
		Start();
		Assert.True(Engine.Tap("ClaimBtn"));
		Assert.Contains("_bonusEgg [sprite Egg007]", Engine.Dump());
		Assert.True(Engine.Tap("DailyBonusEggDialog(Clone)/OKButton"));
		Assert.True(Engine.RunUntil(() => Shows("EggStorage(Clone)"), 5f));
		Assert.Contains(DApiReceiverData.playerData.havingStorageEventItem.eggs, egg => egg.masterId == 7 && egg.getKind == 102);
	}

	[Fact]
	public void TheFirstBonusPageShowsThirtyDaysOfALongerCampaign()
	{
		JsonArray days = server.Master["masterDailyBonusInfo"]["infoDetails"].AsArray();
		// Trimming the campaign to 35 days keeps it longer than one page, yet the first page still
		// shows 30 cells.
		while (days.Count > 35)
		{
			days.RemoveAt(35);
		}
		Start();
		Engine.Run(0.5f);
		Assert.Equal(30, GameObject.Find("DailyBonusDialog(Clone)/_bonusGrid").transform.childCount);
	}

	[Fact]
	public void ABonusTakenThisPeriodDoesNotOpenAtTheStartAndShowsAsTaken()
	{
		// Stamping the receive time with the current game time in sortable form marks this
		// period's bonus as taken.
		PlayerData["dailyBonusData"]["receiveDateTime"] = DinoDateTime.GetDinosaurPstTime().ToString("s");
		Start();
		Assert.False(Shows("DailyBonusDialog(Clone)"));
		Assert.True(Engine.Tap("DailyBonus"));
		Assert.Contains("_claimBtnLabel \"DailyBonusDialogClaimBtnDoneLabel\"", Engine.Dump());
	}

	[Fact]
	public void AfterTheDailyBonusClosesTheBackKeyClosesTheDialogBelowIt()
	{
		Start();
		Assert.True(Engine.Tap("DailyBonusDialog(Clone)/Close"));
		// Once the bonus dialog is closed, Back must close the league point start-up dialog that
		// sat beneath it.
		Engine.Back();
		Engine.Frame();
		Assert.False(Shows("LeaguePointStartupDialog(Clone)"));
	}

	[Fact]
	public void AFriendsGiftIsReceivedFromTheGiftListAndLeavesTheServersList()
	{
		Start();
		Assert.True(Engine.Tap("GiftButton"));
		Assert.True(Engine.Tap("GiftReceiveDialog(Clone)/OKButton"));
		// The tap is retried until the first row exists, because the list fills only after OK.
		Assert.True(Engine.RunUntil(() => Engine.Tap("List000/ReceiveButton"), 5f));
		// With no video to show, the claim is sent; another card's tap waits for its answer.
		Assert.True(Engine.RunUntil(() => Shows("NowLoading(Clone)/loadingDragon"), 1f));
		Assert.True(Engine.RunUntil(() => !Shows("NowLoading(Clone)/loadingDragon"), 10f));
		Assert.True(Engine.Tap("List001/ReceiveButton"));
		// Gift 1 leaves the server's list and jewels rise from 50 to 55, while gift 2 on the
		// second card stays held.
		Assert.True(Engine.RunUntil(() => !ServerHasGift(1) && Shows("MovieRewardDialog(Clone)"), 10f));
		Assert.True(ServerHasGift(2));
		Assert.Equal(55, DApiReceiverData.playerData.statusInfo.jewels);
		string screen = Engine.Dump();
		Assert.DoesNotContain("List000", screen);
		Assert.Contains("List001", screen);
	}

	[Fact]
	public void ALimitedDiscountBoughtWithoutPaymentStaysOpenAndGivesNothing()
	{
		Start();
		Assert.True(Engine.Tap("SpecialOffer"));
		Assert.True(Engine.Tap("LimitedDiscountDialog(Clone)/PurchaseButton"));
		// Without a payment the purchase never completes. The dialog stays open, jewels stay 50,
		// no discount is recorded and no receipt check reaches the server.
		Engine.Run(1f);
		Assert.True(Shows("LimitedDiscountDialog(Clone)"));
		Assert.Equal(50, DApiReceiverData.playerData.statusInfo.jewels);
		Assert.Empty(DApiReceiverData.playerData.discountPackDiscountBillingLists);
		Assert.DoesNotContain("checkReceipt", server.Requests);
	}

	[Fact]
	public void InAStarterBundleWindowTheStarterButtonOffersTheServersBundle()
	{
		JsonObject packs = PlayerData["starterPackStatuses"].AsObject();
		packs.Remove("dd_starterpack15");
		// The starter pack ended a day ago, inside the first bundle's three days.
		double sinceTutorial = (DinoDateTime.GetDinosaurPstTime() - DateTime.Parse((string)PlayerData["tutorialEndeTime"])).TotalSeconds;
		// The int cast drops the fraction of a second from the elapsed time before one OneDaySec
		// is taken off.
		packs["dd_starterpack14"]["remainTime"] = (int)sinceTutorial - DinoDateTime.OneDaySec;
		Start();
		// The starter button appears only after start-up, so the tap is retried.
		Assert.True(Engine.RunUntil(() => Engine.Tap("StarterPack"), 5f));
		string screen = Engine.Dump();
		Assert.Contains("title \"StepUpPackTitle1\"", screen);
		Assert.Contains("coinLabel \"5,000\"", screen);
		Assert.DoesNotContain("SpecialOffer", screen);
	}

	[Fact]
	public void TheValuesDialogListsTheJewelsAtTheirPrices()
	{
		Start();
		Assert.True(Engine.Tap("VALUE"));
		Assert.Contains("Pouch of Jewels x10 $0.99", Engine.Dump());
	}

	[Fact]
	public void ALeaguePrizeHoldsTheNextOnesAndIsAcknowledgedToTheServer()
	{
		ToThePrizes("LeaguePrizeDialog(Clone)");
		// Two seconds without a tap must not bring up the later prize dialogs, which wait for this
		// one to close.
		Engine.Run(2f);
		Assert.False(Shows("LeaguePrizeDragonDialog(Clone)") || Shows("LeagueClassChangeDialog(Clone)"));
		Assert.True(Engine.Tap("LeaguePrizeDialog(Clone)/OKButton"));
		// OK acknowledges gift 4 to the server, and jewels end at 80, 30 above the starting 50.
		Assert.True(Engine.RunUntil(() => !ServerHasGift(4), 10f));
		Assert.Equal(80, DApiReceiverData.playerData.statusInfo.jewels);
	}

	[Fact]
	public void APrizeEggGoesToTheEventStorageAndIsAcknowledged()
	{
		// Dropping the entry at index 3 puts the dragon prize dialog first in line.
		ServerGifts.RemoveAt(3);
		ToThePrizes("LeaguePrizeDragonDialog(Clone)");
		Assert.True(Engine.Tap("LeaguePrizeDragonDialog(Clone)/OKButton"));
		Assert.True(Engine.RunUntil(() => !ServerHasGift(5), 10f));
		// The prize egg, master id 8, is stored with getKind 103, unlike the bonus egg's 102.
		Assert.Contains(DApiReceiverData.playerData.havingStorageEventItem.eggs, egg => egg.masterId == 8 && egg.getKind == 103);
	}

	[Fact]
	public void WithNoPrizeLeftTheClassChangeTheInvitationAndTheDeviceWarningOpenTogether()
	{
		// Keeping only the first three gifts leaves no prize, so the class change opens first.
		while (ServerGifts.Count > 3)
		{
			ServerGifts.RemoveAt(3);
		}
		ToThePrizes("LeagueClassChangeDialog(Clone)");
		Engine.Run(1.5f);
		Assert.True(Shows("FriendInviteAccessDialog(Clone)") && Shows("AlertDeviceChangeDialog(Clone)"));
		Assert.Contains("_nowClass \"3\"", Engine.Dump());
		Assert.True(DApiReceiverData.playerData.friendInviteAccess);
		// The device warning records that it was shown by storing 1 in PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("AlertDeviceChangeShow", 0));
	}
}
