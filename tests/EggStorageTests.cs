/*
 * Drives the egg storage screen and its tabs (eggs, tickets, treasures, event rewards) by tapping
 * named objects. Each test first edits the server's player and map records, then loads the scene,
 * so the storage is built from the edited data. Results are checked in three places: the screen
 * dump, the device's DApiReceiverData, and the server records, which some tests wait on because
 * they are updated after the screen.
 */
using System.Linq;
using System.Text.Json.Nodes;
using DinosaurLib;
using StandIn;
using UnityEngine;
using Xunit;

public class EggStorageTests : GameTest
{
	JsonNode Data => server.Player["playerData"];

	/// <summary>
	/// Formats the PST clock, moved by the given seconds, in the timestamp form the server records
	/// store.
	/// </summary>
	static string PstTime(double seconds = 0) => DinoDateTime.GetDinosaurPstTime().AddSeconds(seconds).ToString("yyyy-MM-ddTHH:mm:ss");

	static bool StorageOpen => GameObject.Find("EggStorage(Clone)") != null;

	/// <summary>
	/// The main screen's storage button, then a tab of the storage.
	/// </summary>
	void OpenStorage(string tab = "EggsTab")
	{
		Assert.True(Scene.Load());
		Assert.True(Engine.Tap("STORAGE"));
		Assert.True(Engine.RunUntil(() => StorageOpen, 5f));
		Assert.True(Engine.Tap(tab));
		Engine.Run(0.5f);
	}

	/// <summary>
	/// The player holds this one ticket; its use button is tapped.
	/// </summary>
	void UseTicket(int masterId)
	{
		Data["havingStorageTickets"] = new JsonArray(new JsonObject { ["masterId"] = masterId, ["viewCnt"] = 1 });
		OpenStorage("TicketTab");
		Assert.True(Engine.Tap("UseBtn"));
		Engine.Run(0.5f);
	}

	/// <summary>
	/// Using the last ticket leaves the ticket list null, not empty, and the main camera active
	/// again.
	/// </summary>
	void BackOnTheMap()
	{
		Assert.True(Engine.RunUntil(() => !StorageOpen, 5f));
		Assert.True(GameObject.Find("Main").transform.Find("Camera").gameObject.activeSelf);
		Assert.Null(DApiReceiverData.playerData.havingStorageTickets);
	}

	[Fact]
	public void TheTabsListTheItemsWithTheirNewBadgesCountsAndRemainingTimes()
	{
		// Received now with 2 days of validity, this egg shows "1d 23h" remaining on the event
		// tab.
		Data["havingStorageEventItem"]["eggs"] = new JsonArray(new JsonObject { ["masterId"] = 3, ["getKind"] = 1, ["viewCnt"] = 0, ["receiveTime"] = PstTime(), ["validityDays"] = 2 });
		OpenStorage("TicketTab");
		string screen = Engine.Dump();
		// Six held tickets against a limit of 12.
		Assert.Contains("storageCounter \"6/12\"", screen);
		Assert.Contains("newIcon [sprite ]\n          itemIcon [sprite Icon_Sim_Str_Ticket01]\n          name \"Hatch Speed-up 30 min\"", screen);
		Assert.Contains("newIcon\n          itemIcon [sprite Icon_Sim_Str_Ticket06]\n          name \"Arena Orb +1\"", screen);
		Assert.Contains("treasureValue \"1\"", screen);
		Assert.True(Engine.Tap("TreasureTab"));
		Engine.Run(0.5f);
		Assert.Contains("name \"Silver Chest\"", Engine.Dump());
		Assert.True(Engine.Tap("EventRewardTab"));
		Engine.Run(0.5f);
		screen = Engine.Dump();
		Assert.Contains("name \"Pebblehorn\"", screen);
		Assert.Contains("_receiveTime \"1d 23h\"", screen);
		Assert.Contains("eventRewardTicketValue \"1\"", screen);
	}

	[Fact]
	public void SellingAnEggTakesItOffTheListAndPaysHalfItsPrice()
	{
		// Selling the Tidefin egg pays 150, so the coins go from 1500 to 1650. One egg is left
		// against a capacity of 7.
		OpenStorage();
		Assert.True(Engine.Tap("SellBtn"));
		Assert.Contains("_coins \"150\"", Engine.Dump());
		Assert.True(Engine.Tap("SellButton"));
		Engine.Run(0.5f);
		Assert.Equal(1650, DApiReceiverData.playerData.statusInfo.coins);
		Assert.Equal(new[] { 2 }, DApiReceiverData.playerData.havingStorageEggs);
		string screen = Engine.Dump();
		Assert.DoesNotContain("Tidefin", screen);
		Assert.Contains("_coins \"1650\"", screen);
		Assert.Contains("storageCounter \"1/7\"", screen);
	}

	[Fact]
	public void HatchingAnEggLaysItInTheNestAndReturnsToTheMap()
	{
		OpenStorage();
		Assert.True(Engine.Tap("UseBtn"));
		Assert.True(Engine.RunUntil(() => !StorageOpen, 5f));
		// The hatched egg (id 5) takes nest index 1 and starts hatching.
		Assert.Contains(DApiReceiverData.nestDataLists[0].dinosaurDatas, egg => egg.dinosaurMasId == 5 && egg.index == 1 && egg.hatching == 1);
		Assert.Equal(new[] { 2 }, DApiReceiverData.playerData.havingStorageEggs);
		Assert.True(GameObject.Find("Main").transform.Find("Camera").gameObject.activeSelf);
	}

	[Fact]
	public void AFullNestOffersTheUpgradeWhichTakesTheJewelsAndTheEgg()
	{
		// Only egg 5 is stored, and the nest already holds an egg at index 1, so the nest is full
		// and the upgrade is offered.
		Data["havingStorageEggs"] = new JsonArray(5);
		server.Player["mapObjects"]["nestDataLists"][0]["dinosaurDatas"].AsArray().Add(new JsonObject { ["dinosaurMasId"] = 1, ["hatching"] = 1, ["index"] = 1, ["hatchingBeginDateTime"] = PstTime() });
		OpenStorage();
		Assert.True(Engine.Tap("UseBtn"));
		Assert.Contains("_value \"10\"", Engine.Dump());
		Assert.True(Engine.Tap("UpgradeButton"));
		Assert.True(Engine.RunUntil(() => !StorageOpen, 5f));
		// The upgrade costs the 10 shown: 50 jewels become 40, the nest goes from master 1 to 2,
		// and the egg goes in at index 2.
		Assert.Equal(40, DApiReceiverData.playerData.statusInfo.jewels);
		Assert.Equal(2, DApiReceiverData.nestDataLists[0].masterId);
		Assert.Contains(DApiReceiverData.nestDataLists[0].dinosaurDatas, egg => egg.dinosaurMasId == 5 && egg.index == 2);
	}

	[Fact]
	public void TooFewJewelsForTheNestUpgradeOpenTheShortageDialog()
	{
		Data["statusInfo"]["jewels"] = 4;
		server.Player["mapObjects"]["nestDataLists"][0]["dinosaurDatas"].AsArray().Add(new JsonObject { ["dinosaurMasId"] = 1, ["hatching"] = 1, ["index"] = 1, ["hatchingBeginDateTime"] = PstTime() });
		OpenStorage();
		Assert.True(Engine.Tap("UseBtn"));
		Assert.True(Engine.Tap("UpgradeButton"));
		string screen = Engine.Dump();
		Assert.Contains("ShortageDialog(Clone)", screen);
		// The upgrade costs 10 and 4 jewels are held, so the dialog asks for 6 more. Nothing else
		// changes.
		Assert.Contains("_word \"You need 6 jewels.\"", screen);
		Assert.Equal(4, DApiReceiverData.playerData.statusInfo.jewels);
		Assert.Equal(1, DApiReceiverData.nestDataLists[0].masterId);
		Assert.Equal(new[] { 2, 5 }, DApiReceiverData.playerData.havingStorageEggs);
	}

	[Fact]
	public void OpeningAChestPutsItsTicketIntoTheTicketStorage()
	{
		// Opening this chest must add a ticket of master 1, 3 or 5, which is unseen and becomes
		// the seventh ticket. The treasure list becomes null.
		Data["havingStorageTreasures"] = new JsonArray(new JsonObject { ["masterId"] = 1, ["viewCnt"] = 0 });
		OpenStorage("TreasureTab");
		Assert.True(Engine.Tap("OpenBtn"));
		Engine.Run(1.5f);
		Assert.True(Engine.Tap("OkBtn"));
		Engine.Run(0.5f);
		Assert.Null(DApiReceiverData.playerData.havingStorageTreasures);
		MapItemData won = DApiReceiverData.playerData.havingStorageTickets.Last();
		Assert.Equal(7, DApiReceiverData.playerData.havingStorageTickets.Count);
		Assert.Contains(won.masterId, new[] { 1, 3, 5 });
		Assert.Equal(0, won.viewCnt);
		Assert.DoesNotContain("Wooden Chest", Engine.Dump());
	}

	[Fact]
	public void AFullTicketStorageKeepsTheChestShutAndLeadsToTheTickets()
	{
		// Twelve tickets reach the limit of 12, so the chest stays shut. GoButton switches to the
		// ticket tab and both treasures are kept.
		Data["havingStorageTickets"] = new JsonArray(Enumerable.Range(0, 12).Select(i => (JsonNode)new JsonObject { ["masterId"] = 1, ["viewCnt"] = 1 }).ToArray());
		OpenStorage("TreasureTab");
		Assert.True(Engine.Tap("OpenBtn"));
		Assert.Contains("_title \"Shortage_ticketStorage_Title\"", Engine.Dump());
		Assert.True(Engine.Tap("GoButton"));
		Engine.Run(0.5f);
		Assert.Equal(EggStorageCategoryTab.TAB.TICKET, EggStorageCategoryTab.selectTab);
		Assert.Contains("storageCounter \"12/12\"", Engine.Dump());
		Assert.Equal(2, DApiReceiverData.playerData.havingStorageTreasures.Count);
	}

	[Fact]
	public void AHatchTicketSpeedsUpTheHatchingEggs()
	{
		// Starting the hatch now gives an egg that is still hatching for the ticket to speed up.
		server.Player["mapObjects"]["nestDataLists"][0]["dinosaurDatas"][0]["hatchingBeginDateTime"] = PstTime();
		UseTicket(1);
		BackOnTheMap();
		Assert.Equal(1800, DApiReceiverData.nestDataLists[0].dinosaurDatas[0].hatchingSpeedUpTime);
		// The device gets the 1800 seconds at once. The server record is awaited because it is
		// updated later.
		Assert.True(Engine.RunUntil(() => (int)server.Player["mapObjects"]["nestDataLists"][0]["dinosaurDatas"][0]["hatchingSpeedUpTime"] == 1800, 10f));
	}

	[Fact]
	public void AHatchTicketWithNoEggHatchingIsRefusedAndKept()
	{
		// With no egg hatching, the ticket shows HatchNoData, stays held and changes nothing.
		UseTicket(1);
		Assert.Contains("_word \"HatchNoData\"", Engine.Dump());
		Assert.Single(DApiReceiverData.playerData.havingStorageTickets);
		Assert.Equal(0, DApiReceiverData.nestDataLists[0].dinosaurDatas[0].hatchingSpeedUpTime);
	}

	[Fact]
	public void ABreedTicketSpeedsUpTheBreeding()
	{
		JsonNode lab = server.Player["mapObjects"]["labDataLists"][0];
		// A lab that is breeding now, with a result set, is needed for ticket 3 to add its 3600
		// seconds.
		lab["breeding"] = 2;
		lab["breedingBeginDateTime"] = PstTime();
		lab["resultDinosaurMasId"] = 7;
		UseTicket(3);
		BackOnTheMap();
		Assert.Equal(3600, DApiReceiverData.labDataLists[0].breedingSpeedUpTime);
	}

	[Fact]
	public void ABuildTicketSpeedsUpBothTheHabitatAndTheMagicTempleBeingBuilt()
	{
		// Only the second habitat and the temple are being built, so only they gain 3600 seconds,
		// giving [0, 3600].
		server.Player["mapObjects"]["habitatDataLists"][1]["buildBeginDateTime"] = PstTime();
		server.Player["mapObjects"]["magicTempleDataLists"] = new JsonArray(new JsonObject { ["no"] = 1, ["masterId"] = 1, ["status"] = 1, ["buildBeginDateTime"] = PstTime(), ["buildSpeedUpTime"] = 0 });
		UseTicket(4);
		BackOnTheMap();
		Assert.Equal(new[] { 0, 3600 }, DApiReceiverData.habitatDataLists.Select(h => h.buildSpeedUpTime));
		Assert.Equal(3600, DApiReceiverData.magicTempleDataLists[0].buildSpeedUpTime);
	}

	[Fact]
	public void AnEnergyTicketFillsTheEnergyUpToTheLevelsLimit()
	{
		Data["energyUpdateTime"] = PstTime();
		// The energy ticket needs a confirming UseButton. It fills the energy up to the level's
		// limit of 18.
		UseTicket(5);
		Assert.True(Engine.Tap("UseButton"));
		Engine.Run(0.5f);
		Assert.Equal(18, DApiReceiverData.playerData.nowEnergy);
		Assert.Null(DApiReceiverData.playerData.havingStorageTickets);
		Assert.True(Engine.Tap("close"));
		Assert.True(Engine.RunUntil(() => Engine.Dump().Contains("_energy \"18/18\""), 5f));
	}

	[Fact]
	public void AnOrbTicketRecoversTheOrbAtTheServerAndOnTheDevice()
	{
		Data["arenaOrbUpdateTime"] = PstTime();
		UseTicket(6);
		// The server's orbs are already 2 after the first tap. The device count rises by 1 only
		// after UseButton.
		Assert.Equal(2, (int)Data["nowArenaOrb"]);
		Assert.Contains("_name \"Arena Orb +1\"", Engine.Dump());
		int orbs = DApiReceiverData.playerData.nowArenaOrb;
		Assert.True(Engine.Tap("UseButton"));
		Engine.Run(0.5f);
		Assert.Equal(orbs + 1, DApiReceiverData.playerData.nowArenaOrb);
		Assert.Null(DApiReceiverData.playerData.havingStorageTickets);
	}

	[Fact]
	public void ABreedRateTicketBoostsItsRareLevelForItsTime()
	{
		UseTicket(7);
		BackOnTheMap();
		// Ticket 7 adds a boost under the key "3" with a rate of 20 lasting 3600 seconds.
		BreedRateUpTicketBoost boost = DApiReceiverData.playerData.breedRateUpTicketBoosts["3"];
		Assert.Equal(20, boost.boostRate);
		Assert.Equal(3600, boost.remainingTime);
	}

	[Fact]
	public void ThrowingATicketAwayRemovesIt()
	{
		OpenStorage("TicketTab");
		Assert.True(Engine.Tap("TrashBtn"));
		Assert.True(Engine.Tap("YesButton"));
		Engine.Run(0.5f);
		// The trashed ticket was the first listed. The other five keep this order, giving 5/12.
		Assert.Equal(new[] { 1, 6, 5, 3, 4 }, DApiReceiverData.playerData.havingStorageTickets.Select(t => t.masterId));
		string screen = Engine.Dump();
		Assert.DoesNotContain("Breed Rate Up", screen);
		Assert.Contains("storageCounter \"5/12\"", screen);
	}

	[Fact]
	public void ExpiredEventItemsArePurgedWhenTheStorageOpens()
	{
		// Opening the tab purges expired event items, leaving egg 3 and ticket 2.
		OpenStorage("EventRewardTab");
		Assert.Equal(new[] { 3 }, DApiReceiverData.playerData.havingStorageEventItem.eggs.Select(e => e.masterId));
		Assert.Equal(new[] { 2 }, DApiReceiverData.playerData.havingStorageEventItem.tickets.Select(t => t.masterId));
		Assert.DoesNotContain("Flamelet", Engine.Dump());
	}

	[Fact]
	public void AnEventEggThatExpiresWhileShownLeavesItsList()
	{
		OpenStorage("EventRewardTab");
		// Setting the receive time far in the past makes the shown egg expire while the tab is
		// open. Its list then becomes null and the no-data label shows.
		DApiReceiverData.playerData.havingStorageEventItem.eggs[0].receiveTime = DinoDateTime.GetDinosaurPstTime().AddDays(-36500);
		Engine.Run(0.5f);
		Assert.Null(DApiReceiverData.playerData.havingStorageEventItem.eggs);
		string screen = Engine.Dump();
		Assert.DoesNotContain("Pebblehorn", screen);
		Assert.Contains("_noDataLabel \"StorageEventRewardEggNoData\"", screen);
	}

	[Fact]
	public void TheMainScreenWarnsOfAnEventTicketAboutToExpire()
	{
		// This ticket was received 84600 seconds ago (1800 − 86400), which is expected to raise
		// the disappearing alert on the main screen.
		Data["havingStorageEventItem"]["tickets"][1]["receiveTime"] = PstTime(1800 - 86400);
		Assert.True(Scene.Load());
		Assert.True(Engine.RunUntil(() => Engine.Dump().Contains("_word \"EggStorageTicketDisappearAlertInfo\""), 10f));
	}

	[Fact]
	public void CloseReturnsToTheMainScreenWhoseBadgeLeavesOutWhatWasSeen()
	{
		OpenStorage("TicketTab");
		Assert.True(Engine.Tap("close"));
		Assert.True(Engine.RunUntil(() => !StorageOpen, 5f));
		Assert.True(GameObject.Find("Main").transform.Find("Camera").gameObject.activeSelf);
		// The badge counts 3, leaving out the items just seen on the ticket tab.
		Assert.Contains("_eggStorageNumber \"3\"", Engine.Dump());
	}
}
