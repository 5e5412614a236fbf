/*
 * Exercises the main map's selection bars, obstacle removal, nest egg handling and breeding-cave
 * hints by tapping scene objects by name. It then checks both the client's player state in
 * DApiReceiverData and the dump text. Open loads the scene, runs three seconds so the start-up
 * dialogs come up, then taps each name with half a second between taps. Every tap must succeed,
 * and the name that failed becomes the assert's message. Tests that need other starting data edit
 * server.Player before Open, because the scene loads the player from the server. Coins and Jewels
 * read the client's copy of the player's status.
 */
using System.Linq;
using DinosaurLib;
using StandIn;
using UnityEngine;
using Xunit;

public class MainMapSelectionTests : GameTest
{
	static long Coins => DApiReceiverData.playerData.statusInfo.coins;
	static long Jewels => DApiReceiverData.playerData.statusInfo.jewels;

	/// <summary>
	/// Loads the main scene, lets its opening dialogs come up, then taps each name in turn.
	/// </summary>
	static void Open(params string[] taps)
	{
		Assert.True(Scene.Load());
		Engine.Run(3f);
		foreach (string tap in taps)
		{
			Assert.True(Engine.Tap(tap), tap);
			// The half second lets the dialog a tap opens appear before the next name is looked
			// up.
			Engine.Run(0.5f);
		}
	}

	[Fact]
	public void TheShopButtonOfTheBarOfNothingSelectedOpensTheShopOnTheEggTab()
	{
		Open("NoneSelection(Clone)/_prefab/shop");
		// Find returns null when the shop is absent, so the chained GetComponent call fails the
		// test.
		Assert.Equal(CategoryTab.TAB.EGG, GameObject.Find("Shop(Clone)").GetComponent<ShopGUI>().tab);
		// The map camera is switched off while the shop covers the screen.
		Assert.False(GameObject.Find("Main").transform.Find("Camera").gameObject.activeSelf);
	}

	[Fact]
	public void TheShopBadgeCountsAJewelMineOnSaleThatWasNeverPlaced()
	{
		Open();
		Assert.Equal("4", GameObject.Find("_prefab/shop/_badgeLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void RemovingAnObstacleSpendsItsCoinsAndStartsItsTimer()
	{
		Open("Obstacle1", "eliminate");
		// Coins start at 1500, as the refused-area test shows, so removing Obstacle1 costs 50 and
		// leaves 1450.
		Assert.Equal(1450, Coins);
		// canceling 0 marks a removal under way, and the shortage test shows 1 for an obstacle
		// left alone.
		Assert.Equal(0, DApiReceiverData.obstacleDataLists[0].canceling);
		string screen = Engine.Dump();
		Assert.Contains("_coins \"1450\"", screen);
		Assert.Contains("_upLabel \"00:00:30\"", screen);
	}

	[Fact]
	public void TooFewCoinsOpenTheShortageDialogAndLeaveTheObstacle()
	{
		// 40 coins is below the 50 the removal costs, so nothing is spent and the obstacle keeps
		// canceling 1.
		server.Player["playerData"]["statusInfo"]["coins"] = 40;
		Open("Obstacle1", "eliminate");
		Assert.Contains("_title \"Shortage_coin_Title\"", Engine.Dump());
		Assert.Equal(40, Coins);
		Assert.Equal(1, DApiReceiverData.obstacleDataLists[0].canceling);
	}

	[Fact]
	public void AnObstacleOfAnAreaNotClearedIsRefusedWithTheAreaMessage()
	{
		// clearAreaId 0 means no area is cleared, so Obstacle3 is refused with its area message
		// before any coins are spent.
		server.Player["playerData"]["clearAreaId"] = 0;
		Open("Obstacle3", "eliminate");
		Assert.Contains("_word \"Clear area 1 to remove this.\"", Engine.Dump());
		Assert.Equal(1500, Coins);
	}

	[Fact]
	public void FinishingARemovalEarlySpendsAJewelAndClearsTheObstacle()
	{
		// FinishButton belongs to the dialog that the finish tap opens, and it costs one jewel.
		Open("Obstacle1", "eliminate", "finish");
		long jewels = Jewels;
		Assert.True(Engine.Tap("FinishButton"));
		Assert.Equal(jewels - 1, Jewels);
		Assert.DoesNotContain(DApiReceiverData.obstacleDataLists, o => o.no == 1);
		Assert.Null(GameObject.Find("Obstacle1"));
	}

	[Fact]
	public void ARemovalWhoseTimeHasRunTakesTheObstacleOffTheMap()
	{
		// Setting canceling 0 on the second obstacle marks its removal as started, and the load
		// takes it off the map. Two of the three obstacles remain in the client's list.
		server.Player["mapObjects"]["obstacleDataLists"][1]["canceling"] = 0;
		Open();
		Assert.Null(GameObject.Find("Obstacle2"));
		Assert.Equal(2, DApiReceiverData.obstacleDataLists.Count);
	}

	[Fact]
	public void SellingTheEggFromTheAlertAddsHalfItsPrice()
	{
		// Master id 4 is Sparkwing, which is not rare, so the nest's alert opens directly instead
		// of the rare dialog.
		server.Player["mapObjects"]["nestDataLists"][0]["dinosaurDatas"][0]["dinosaurMasId"] = 4;
		Open("Nest/Collider", "AlertBtPlace(Clone)/SellButton", "SellDialog(Clone)/SellButton");
		// 1650 is 1500 plus half the egg's price, which puts that price at 300.
		Assert.Equal(1650, Coins);
		Assert.Empty(DApiReceiverData.nestDataLists[0].dinosaurDatas);
		Assert.DoesNotContain("AlertBtPlace", Engine.Dump());
	}

	[Fact]
	public void ARareDragonHatchedInTheNestIsShownBeforeItsAlert()
	{
		Open("Nest/Collider");
		// The default egg is rare, so its rare dialog comes first and the alert appears only after
		// OK.
		Assert.Contains("_name \"Aurorex\"", Engine.Dump());
		Assert.Null(GameObject.Find("AlertBtPlace(Clone)"));
		Assert.True(Engine.Tap("DragonRareDialog(Clone)/OKButton"));
		Assert.Contains("_title \"Aurorex\"", Engine.Dump());
	}

	[Fact]
	public void PlacingTheEggFromTheAlertAddsTheDragonToThePlayer()
	{
		server.Player["mapObjects"]["nestDataLists"][0]["dinosaurDatas"][0]["dinosaurMasId"] = 4;
		Open("Nest/Collider");
		int count = DApiReceiverData.dinosaurDatas.Count;
		Assert.Contains("_title \"Sparkwing\"", Engine.Dump());
		Assert.True(Engine.Tap("SetButton"));
		Assert.Equal(count + 1, DApiReceiverData.dinosaurDatas.Count);
		// The placed dragon is appended at the end of the player's list.
		Assert.Equal(4, DApiReceiverData.dinosaurDatas.Last().dinosaurMasId);
		Assert.Empty(DApiReceiverData.nestDataLists[0].dinosaurDatas);
	}

	[Fact]
	public void BuyingAHintSpendsTheJewelsAndRecordsTheHint()
	{
		Open("BREED", "BreedingHint7");
		long jewels = Jewels;
		Assert.True(Engine.Tap("BuyButton"));
		// Hint 7 costs 3 jewels, and buying it records 7 in breedHintPurchase and shows the
		// pairing.
		Assert.Equal(jewels - 3, Jewels);
		Assert.Contains(7, DApiReceiverData.playerData.breedHintPurchase);
		Assert.Contains("_hint \"Flamelet + Leafback\"", Engine.Dump());
	}

	[Fact]
	public void TwoBoostStepsCostTwiceTheFirstAndRaiseTheRank()
	{
		// Each PlusBtn tap raises the boost one step, and two steps go from LOW to MEDIUM. With
		// the first step at 5 jewels, the purchase costs 10.
		Open("BREED", "BreedingBoostHint7", "PlusBtn", "PlusBtn");
		long jewels = Jewels;
		string screen = Engine.Dump();
		Assert.Contains("_compoundLeftLabel \"LOW\"", screen);
		Assert.Contains("_compoundRightLabel \"MEDIUM\"", screen);
		Assert.True(Engine.Tap("BoostBuyBtn"));
		Assert.Equal(jewels - 10, Jewels);
		Assert.Contains("_ratio \"35%\"", Engine.Dump());
	}

	[Fact]
	public void TooFewJewelsForABoostOpenTheCavesShortageDialog()
	{
		server.Player["playerData"]["statusInfo"]["jewels"] = 0;
		// With 0 jewels even a single step cannot be bought. The shortage dialog opens under the
		// breeding cave and hint 7 stays unboosted.
		Open("BREED", "BreedingBoostHint7", "PlusBtn", "BoostBuyBtn");
		Assert.NotNull(GameObject.Find("BreedingCave(Clone)").transform.Find("ShortageDialog(Clone)"));
		Assert.False(Dinosaur.IsBreedHintBoost(7));
	}
}
