/*
 * Plays battles through the UI by tapping named scene objects, after first editing area 2's enemy
 * list and enemy stats in the server records. It then checks the screen dump, the device's player
 * data and what the server saved. Every test edits the records before the scene loads, so the
 * battle is built from the edited data.
 */
using System.Linq;
using System.Text.Json.Nodes;
using DinosaurLib;
using StandIn;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	/// <summary>
	/// Area 2 faces these enemies (dinosaur ids) in each of its three stages; the last given may be
	/// made one the team cannot defeat, whose every answer fells a member.
	/// </summary>
	void SetEnemies(bool lastUnbeatable, params int[] ids)
	{
		// Replaces the enemies array of the area whose id is 2. First throws if there is no such
		// area.
		server.Areas.OfType<JsonObject>().First(a => (int)a["id"] == 2)["enemies"] = new JsonArray(ids.Select(id => (JsonNode)id).ToArray());
		if (lastUnbeatable)
		{
			// The change is made on the shared enemy master record, so every use of that id in the
			// area gets the raised stats.
			JsonObject enemy = Enemy(ids[ids.Length - 1]);
			enemy["hp"] = 100000;
			enemy["attack"] = 1000;
		}
	}

	/// <summary>
	/// Looks up an enemy master record by masterId. First throws if the id is absent.
	/// </summary>
	JsonObject Enemy(int id) => server.Enemies.OfType<JsonObject>().First(e => (int)e["masterId"] == id);

	/// <summary>
	/// As a player: attack, area 2, normal, the helper of that card (Mika first), battle.
	/// </summary>
	static void StartBattle(string card = "card1")
	{
		Assert.True(Scene.Load());
		Assert.True(Engine.Tap("ATTACK"));
		// Each RunUntil caps its wait and returns false on timeout, which the assert turns into a
		// failure.
		Assert.True(Engine.RunUntil(() => AdventureGUI.GetAdventureGUI() != null && AdventureGUI.GetAdventureGUI().massLoadFinish, 10f));
		Assert.True(Engine.Tap("mass2/MassCollider"));
		Assert.True(Engine.RunUntil(() => AdventerMenuGUI.GetAdventerMenuGUI().GetMassInfo()?.no == 2, 20f));
		Assert.True(Engine.Tap("EasyBtn"));
		Engine.Frame();
		Assert.True(Engine.Tap(card + "/Button"));
		Assert.True(Engine.Tap("BattleBtn"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("enemy1") != null, 10f));
	}

	/// <summary>
	/// Taps the first enemy standing until the named screen shows.
	/// </summary>
	static void TapEnemiesUntil(string screen)
	{
		// Taps at most 50 times, then fails through the NotNull assert if the screen never
		// appeared.
		for (int i = 0; i < 50 && GameObject.Find(screen) == null; i++)
		{
			// With short-circuit OR, enemy2 is tapped only when tapping enemy1 fails, for example
			// once enemy1 is gone.
			Assert.True(Engine.Tap("enemy1") || Engine.Tap("enemy2"));
		}
		Assert.NotNull(GameObject.Find(screen));
	}

	/// <summary>
	/// Uses card1's helper and stops at the continue dialog. The caller has to make the last enemy
	/// unbeatable first.
	/// </summary>
	static void Lose()
	{
		StartBattle();
		TapEnemiesUntil("continueDialog");
	}

	[Fact]
	public void ABattleAgainstAnEnemyWeakToTheTeamEndsInGameClearWithTheDropsSaved()
	{
		SetEnemies(false, 2);
		// A drop rate of 100 makes the egg drop certain, so the saved eggs can be checked exactly.
		Enemy(2)["eggDropRate"] = 100;
		StartBattle("card3");
		Assert.True(Engine.Tap("enemy1"));
		// Fire ×1.5 on leaf, the leader's +20% on fire: Ember 60→72→108, Blaze 35→42→63, Zappy 50,
		// Sora's Stormcrest 90; all ×1.25 by Sora's leader skill: 311→388.
		Assert.Contains("BattleAttackCounter(Clone) \"388\"", Engine.Dump());
		TapEnemiesUntil("Gameclear(Clone)");
		Assert.Contains("coin \"×30\"", Engine.Dump());
		Assert.True(Engine.Tap("Gameclear(Clone)/OK"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Adventure(Clone)/MapCollider") != null && GameObject.Find("Battle(Clone)") == null, 20f));
		JsonNode saved = server.Player["playerData"];
		// 1530 is the starting coins plus the ×30 shown on the clear screen.
		Assert.Equal(1530, (int)saved["statusInfo"]["coins"]);
		// The stored eggs [2, 5] are expected to end with three more eggs of id 2.
		Assert.Equal(new[] { 2, 5, 2, 2, 2 }, saved["havingStorageEggs"].AsArray().Select(e => (int)e));
		// Index 1 is the second area record, whose clear count is expected to rise to 2.
		Assert.Equal(2, (int)saved["battleAreaInfoDatas"][1]["clearCnt"]);
	}

	[Fact]
	public void ALostBattleOpensGameOverWithTheContinue()
	{
		SetEnemies(true, 12);
		Lose();
		string screen = Engine.Dump();
		Assert.Contains("continueYes [button]", screen);
		// Tidefin at 0 HP is the team's fourth member, so the whole team has fallen.
		Assert.Contains("member4 \"Tidefin 0/200\"", screen);
	}

	[Fact]
	public void ContinueTakesFiveJewelsAndRevivesTheTeam()
	{
		SetEnemies(true, 12);
		Lose();
		Assert.True(Engine.Tap("continueYes"));
		// 50 jewels less the continue's 5 gives 45.
		Assert.Equal(45, DApiReceiverData.playerData.statusInfo.jewels);
		Assert.Null(GameObject.Find("Gameover(Clone)"));
		Assert.Contains("member1 \"Ember 220/220\"", Engine.Dump());
		Assert.True(Engine.Tap("enemy1"));
		// The team is back at full HP, but the enemy is still unbeatable, so one more tap fells
		// Ember again.
		Assert.Contains("member1 \"Ember 0/220\"", Engine.Dump());
	}

	[Fact]
	public void TooFewJewelsOpenTheOfferWhoseUnpaidPurchaseGrantsNothing()
	{
		// 3 jewels are fewer than the continue's 5, so continueYes leads to the jewel purchase
		// offer instead.
		server.Player["playerData"]["statusInfo"]["jewels"] = 3;
		SetEnemies(true, 12);
		Lose();
		Assert.True(Engine.Tap("continueYes"));
		Assert.True(Engine.Tap("PayJewelYes"));
		Assert.Equal(2, GameObject.Find("BattleInValue(Clone)/ScrollView/_grid").transform.childCount);
		Assert.True(Engine.Tap("card1"));
		Engine.Run(1f);
		// Tapping a purchase entry leaves the jewels at 3 and the offer screen open.
		Assert.Equal(3, DApiReceiverData.playerData.statusInfo.jewels);
		Assert.NotNull(GameObject.Find("BattleInValue(Clone)"));
	}

	[Fact]
	public void GiveUpReturnsToTheMapWithWhatWasWon()
	{
		// Enemy 2 can be beaten and enemy 12 cannot, so something is won before the loss.
		SetEnemies(true, 2, 12);
		Lose();
		Assert.True(Engine.Tap("continueNo"));
		Assert.True(Engine.Tap("giveupYes"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Adventure(Clone)/MapCollider") != null && GameObject.Find("Battle(Clone)") == null, 20f));
		// The saved coins are awaited rather than read at once, since they reach the server after
		// the map shows. The expected 1510 reflects what was won before giving up.
		Assert.True(Engine.RunUntil(() => (int)server.Player["playerData"]["statusInfo"]["coins"] == 1510, 10f));
		Assert.True(Engine.RunUntil(() => AdventureGUI.GetAdventureGUI().massLoadFinish, 10f));
		Assert.True(Engine.Tap("mass2/MassCollider"));
		Assert.True(Engine.RunUntil(() => AdventerMenuGUI.GetAdventerMenuGUI()?.GetMassInfo()?.no == 2, 20f));
		Assert.True(Engine.Tap("EasyBtn"));
		Engine.Frame();
		// After the battle, card1's helper is expected to be Ren rather than Mika.
		Assert.Equal("Ren", GameObject.Find("card1/friendName").GetComponent<UILabel>().text);
	}
}
