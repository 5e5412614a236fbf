using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Battle;
using DinosaurLib;
using StandIn;
using UnityEngine;
using Xunit;

public class AdventureTests : GameTest
{
	static void OpenMap()
	{
		// Tap and RunUntil both return a bool that must be true, so a missing ATTACK button, or a
		// map that hasn't finished loading within 10 s, fails here rather than at a later lookup.
		Assert.True(Engine.Tap("ATTACK"));
		Assert.True(Engine.RunUntil(() => AdventureGUI.GetAdventureGUI() != null && AdventureGUI.GetAdventureGUI().massLoadFinish, 10f));
	}

	/// <summary>
	/// The area's info panel is set once its hard-mode conditions have come; an area without them
	/// takes three tries, 5 s apart.
	/// </summary>
	static void ChooseArea(int no)
	{
		Assert.True(Engine.Tap("mass" + no + "/MassCollider"));
		// GetMassInfo can still be null before the panel is set, hence the ?.; 20 s leaves room
		// beyond the three 5 s tries described above.
		Assert.True(Engine.RunUntil(() => AdventerMenuGUI.GetAdventerMenuGUI().GetMassInfo()?.no == no, 20f));
	}

	/// <summary>
	/// Area, difficulty ("EasyBtn" is Normal, "NormalBtn" Hard) and helper: the confirm page.
	/// </summary>
	static void Prepare(int no, string difficulty = "EasyBtn", string card = "card1")
	{
		Assert.True(Scene.Load());
		OpenMap();
		ChooseArea(no);
		Assert.True(Engine.Tap(difficulty));
		// The friend page is looked for only after one frame in these tests, so a frame runs
		// before its card is tapped.
		Engine.Frame();
		Assert.True(Engine.Tap(card + "/Button"));
	}

	/// <summary>
	/// GameObject.Find gives null for a missing or inactive object, so a wrong path in this helper
	/// or in Sprite ends the test with a NullReferenceException instead of an assertion message.
	/// </summary>
	static string Text(string path) => GameObject.Find(path).GetComponent<UILabel>().text;

	static string Sprite(string path) => GameObject.Find(path).GetComponent<UISprite>().spriteName;

	/// <summary>
	/// Every finger sits at y 500, so only the x values and their distances matter in the drag and
	/// pinch test.
	/// </summary>
	static Touch Finger(int id, float x, TouchPhase phase) => new Touch { fingerId = id, position = new Vector2(x, 500), phase = phase };

	[Fact]
	public void TheMapShowsEachAreaOfTheServerWithItsStatus()
	{
		Assert.True(Scene.Load());
		OpenMap();
		// One object carrying MassUnit is expected for each area the server sends.
		Assert.Equal(server.Areas.Count, Engine.SceneObjects.Count(g => g.GetComponents<MassUnit>().Length > 0));
		// Area 4's four kinds are collected, area 5's eight are not.
		string[] expected = { "3", "3", "7", "1", "4", "6" };
		for (int no = 1; no <= 6; no++)
		{
			Assert.Equal("Icon_Battle_Adv_AreaPosition" + expected[no - 1], Sprite("mass" + no + "/image"));
		}
	}

	[Fact]
	public void BossesStandOnTheirAreasWhileNoMenuIsOpen()
	{
		Prepare(1);
		// Find skips inactive objects, so null here means the boss is hidden while area 1's pages
		// are up; two back taps are needed before no menu is left open.
		Assert.Null(GameObject.Find("boss3"));
		Assert.True(Engine.Tap("menuPanel/back"));
		Assert.True(Engine.Tap("menuPanel/back"));
		Assert.Equal(new[] { "boss3", "boss6" }, Engine.SceneObjects.Where(g => g.activeInHierarchy && g.name.StartsWith("boss")).Select(g => g.name));
		Assert.Equal(DApiReceiverData.dinosaurMasters[7].motion.startFlame[7], GameObject.Find("boss3/sDragon").GetComponent<SsSprite>()._startAnimeFrame);
	}

	[Fact]
	public void ALockedDifficultyShowsItsReasonAndTakesNoTap()
	{
		Assert.True(Scene.Load());
		OpenMap();
		ChooseArea(6);
		// Each ChooseArea refills the same normalButton labels, so every label is read right after
		// its own area is chosen.
		Assert.Equal("Clear Normal 4 times", Text("normalButton/conditionLabel"));
		ChooseArea(2);
		Assert.Equal("BattleConditionPrevClear", Text("normalButton/conditionLabel"));
		Assert.NotNull(GameObject.Find("normalButton/lockIconSprite"));
		Assert.False(Engine.Tap("NormalBtn"));
		// Area 3's hard button shows an energy cost of 10 and still refuses the tap, while Normal
		// goes on to the helper list after one frame.
		ChooseArea(3);
		Assert.Equal("10", Text("normalButton/energyCountLabel"));
		Assert.False(Engine.Tap("NormalBtn"));
		Assert.True(Engine.Tap("EasyBtn"));
		Engine.Frame();
		Assert.NotNull(GameObject.Find("friendSelectPanel"));
	}

	[Fact]
	public void ADragMovesTheMapAndAPinchZoomsItWithinItsLimits()
	{
		Assert.True(Scene.Load());
		OpenMap();
		Camera camera = Camera.main;
		Engine.SetTouches(Finger(0, 320, TouchPhase.Began));
		Engine.Frame();
		Engine.SetTouches(Finger(0, 300, TouchPhase.Moved));
		Engine.Frame();
		// Moving one finger from x 320 to 300, 20 to the left, is expected to move the camera 20
		// the other way, to x 20.
		Assert.Equal(new Vector3(20, 0, 0), camera.transform.localPosition);
		// Single also checks that the scene has exactly one InputDirectorAdventure, and its
		// boIsInput must be on after the drag.
		Assert.True(Engine.SceneObjects.SelectMany(g => g.GetComponents<InputDirectorAdventure>()).Single().boIsInput);
		Engine.SetTouches(Finger(0, 200, TouchPhase.Began), Finger(1, 400, TouchPhase.Began));
		Engine.Frame();
		Engine.SetTouches(Finger(0, 290, TouchPhase.Moved), Finger(1, 310, TouchPhase.Moved));
		Engine.Frame();
		// The fingers close from 200 apart (200 and 400) to 20 apart (290 and 310); that pinch is
		// expected to give size 2.1, and the camera's scale follows the size on all three axes.
		Assert.Equal(2.1f, camera.orthographicSize);
		Assert.Equal(new Vector3(2.1f, 2.1f, 2.1f), camera.transform.localScale);
		Engine.SetTouches(Finger(0, 0, TouchPhase.Moved), Finger(1, 600, TouchPhase.Moved));
		Engine.Frame();
		// Spreading the fingers to 600 apart is expected to stop the size at 1.
		Assert.Equal(1f, camera.orthographicSize);
	}

	[Fact]
	public void AnAreaNeedingMoreCreaturesShowsTheNecessityDialog()
	{
		Assert.True(Scene.Load());
		OpenMap();
		// Area 5 is the one whose eight kinds are not all collected (see the first test), so
		// Normal opens the necessity dialog instead of the helper list.
		ChooseArea(5);
		Assert.True(Engine.Tap("EasyBtn"));
		Engine.Frame();
		Assert.Equal("You need 8 kinds of dinosaurs to go on (levels 9 to 18).", Text("AdventureNecessityDialog(Clone)/_word"));
		Assert.Null(GameObject.Find("friendSelectPanel"));
		Assert.True(Engine.Tap("OKButton"));
		// Half a second lets the dialog close; map input must be allowed again afterwards.
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("AdventureNecessityDialog(Clone)"));
		Assert.True(InputDirectorAdventure.InputAllow);
	}

	[Fact]
	public void CollectedCreaturesReleaseTheAreaKeysOnce()
	{
		Assert.True(Scene.Load());
		OpenMap();
		Assert.NotNull(GameObject.Find("AdventureKeyRelease(Clone)"));
		// The release is stored in PlayerPrefs as 6, and with that value stored the second opening
		// shows no release popup.
		Assert.Equal(6, PlayerPrefs.GetInt("ReleaseAreaKey"));
		Assert.True(Engine.Tap("Adventure(Clone)/AdventureGUICamera/Panel/close"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Adventure(Clone)") == null, 5f));
		OpenMap();
		Assert.Null(GameObject.Find("AdventureKeyRelease(Clone)"));
	}

	[Fact]
	public void TheMenuRefusesABattleWithoutEnergyAndStartsOneWithIt()
	{
		Prepare(2);
		// Energy is set on the data the game already received, so the server copy is untouched; 3
		// is refused and 12 is accepted.
		DApiReceiverData.playerData.nowEnergy = 3;
		Assert.True(Engine.Tap("BattleBtn"));
		Engine.Run(0.5f);
		Assert.Equal("Shortage_energy_Title", Text("ShortageDialog(Clone)/_title"));
		Assert.True(Engine.Tap("ShortageDialog(Clone)/Close"));
		DApiReceiverData.playerData.nowEnergy = 12;
		Assert.True(Engine.Tap("BattleBtn"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Battle(Clone)") != null, 5f));
		// 12 − 8 puts this battle's cost at 4; the refusal tests below expect the untouched 18.
		Assert.Equal(8, DApiReceiverData.playerData.nowEnergy);
		Assert.Null(GameObject.Find("Adventure(Clone)"));
		// Mika is the first name in the helper list test, and Prepare taps card1 by default.
		Assert.Equal("Mika", Text("Battle(Clone)/friendName"));
	}

	[Fact]
	public void AFullEggStorageTakesThePlayerToTheStorage()
	{
		// Seven stored eggs count as a full storage here.
		server.Player["playerData"]["havingStorageEggs"] = new System.Text.Json.Nodes.JsonArray(1, 2, 3, 4, 5, 6, 7);
		Prepare(2);
		Assert.True(Engine.Tap("BattleBtn"));
		Engine.Run(0.5f);
		Assert.Equal("Shortage_eggStorage_Title", Text("ShortageDialog(Clone)/_title"));
		Assert.True(Engine.Tap("GoButton"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("EggStorage(Clone)") != null && GameObject.Find("Adventure(Clone)") == null, 5f));
		// Going to the storage spends no energy.
		Assert.Equal(18, DApiReceiverData.playerData.nowEnergy);
	}

	[Fact]
	public void ATeamMemberBreedingKeepsTheTeamFromBattle()
	{
		// The first lab entry is marked as breeding, with its baseADinosaurId set so that, per the
		// test's name, a team member is the one breeding.
		server.Player["mapObjects"]["labDataLists"][0]["breeding"] = 1;
		server.Player["mapObjects"]["labDataLists"][0]["baseADinosaurId"] = "2026-01-05T10:00:01";
		Prepare(2);
		Assert.True(Engine.Tap("BattleBtn"));
		Engine.Run(0.5f);
		// The busy alert stops the battle before any energy is spent.
		Assert.Equal("AdventureDragonBreedingEvoBusy", Text("AlertBt1Dialog(Clone)/_word"));
		Assert.Null(GameObject.Find("Battle(Clone)"));
		Assert.Equal(18, DApiReceiverData.playerData.nowEnergy);
	}

	[Fact]
	public void AreaTwoWantsAFullTeamBeforeItsFirstClear()
	{
		// With only area 1 cleared, area 2 has not been cleared yet, and that is when a full team
		// of 5 is demanded.
		server.Player["playerData"]["clearAreaId"] = 1;
		Prepare(2);
		Assert.True(Engine.Tap("BattleBtn"));
		Engine.Run(0.5f);
		Assert.Equal("You need 5 dinosaurs in your team.", Text("AlertBt2Dialog(Clone)/_word"));
		// Yes leads to the team management screen without spending energy.
		Assert.True(Engine.Tap("YesButton"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Manage(Clone)") != null, 5f));
		Assert.Equal(18, DApiReceiverData.playerData.nowEnergy);
	}

	[Fact]
	public void TheHelperListShowsFriendsFreeToHelpFavouritesFirst()
	{
		Assert.True(Scene.Load());
		OpenMap();
		ChooseArea(2);
		Assert.True(Engine.Tap("EasyBtn"));
		Engine.Frame();
		// Active friendName labels in scene order give the card order, card1 to card5; card5 is
		// shown as an empty card and card3 is not.
		Assert.Equal(new[] { "Mika", "Ren", "Sora", "Yuki", "Hana" }, Engine.SceneObjects.Where(g => g.activeInHierarchy && g.name == "friendName").Select(g => g.GetComponent<UILabel>().text));
		Assert.NotNull(GameObject.Find("card5/noFriendFrame"));
		Assert.Null(GameObject.Find("card3/noFriendFrame"));
		Engine.Frame();
		Assert.Empty(GameObject.Find("FriendListsScrollView").GetComponents<UIGrid>());
		// card2 holds the second name, Ren, and tapping it opens the confirm page with Ren as the
		// helper.
		Assert.True(Engine.Tap("card2/Button"));
		Assert.Equal("Ren", FriendSelectPage.GetFriendSelectPage().GetPlayerFriendData().friendName);
		Assert.NotNull(GameObject.Find("organizeConfirmPanel"));
	}

	[Fact]
	public void TheItemPageSetsAnItemAndItsNumberIntoASlot()
	{
		Prepare(2);
		Assert.True(Engine.Tap("OrganizeBtn"));
		Engine.Frame();
		// slot1 writes to setting[1], just as slot3 writes to battleMemberData[3] in the team edit
		// test.
		Assert.True(Engine.Tap("slot1"));
		Assert.True(Engine.Tap("item2"));
		for (int i = 0; i < 3; i++)
		{
			Assert.True(Engine.Tap("plus"));
		}
		// Three plus taps still show 2; after deciding, the slot holds 2 of item 2 and none is
		// left in hand.
		Assert.Equal("2", Text("numberPage/number"));
		Assert.True(Engine.Tap("decide"));
		Assert.Equal(2, DApiReceiverData.playerData.itemData.setting[1].id);
		Assert.Equal(2, DApiReceiverData.playerData.itemData.setting[1].value);
		Assert.Equal(0, Item.GetHavingItem(2).value);
		Assert.Equal("Fire Bomb", Text("slot1/itemName"));
	}

	[Fact]
	public void EachSortOrdersTheCreaturesTeamFirst()
	{
		// Changes the second creature's no and strength, two of the sort keys below.
		server.Player["dinosaurDatas"][1]["no"] = "2025-12-09T10:00:00";
		server.Player["dinosaurDatas"][1]["dinosaurBattleData"]["strength"] = 1000;
		Assert.True(Scene.Load());
		OpenMap();
		Assert.True(Engine.Tap("Panel/manage"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Manage(Clone)") != null, 5f));
		Assert.True(Engine.Tap("Summary"));
		Engine.Frame();
		// keys is indexed by (int)sort, so its order has to follow SortCategory's values, and
		// adding or moving a category needs the matching key here. The attribute key is negated so
		// that descending order puts lower attribute ids first, for example 1 before 5.
		Func<DinosaurData, double>[] keys =
		{
			d => -Dinosaur.GetAttributeId(d.dinosaurMasId), d => Dinosaur.GetMasterData(d.dinosaurMasId).rarity, d => Dinosaur.CalcDinosaurLv(d.exp),
			d => d.dinosaurBattleData.strength, d => d.dinosaurBattleData.attack, d => d.dinosaurBattleData.def, d => d.dinosaurBattleData.heal,
			d => d.no.Ticks, d => d.dinosaurBattleData.attack + d.dinosaurBattleData.strength,
		};
		foreach (ManageSummaryController.SortCategory sort in Enum.GetValues(typeof(ManageSummaryController.SortCategory)))
		{
			// Recommend is reached through its own button, while ChangeOrder at the end of each
			// pass moves on to the next category, as the sortName check shows.
			if (sort == ManageSummaryController.SortCategory.Recommend)
			{
				Assert.True(Engine.Tap("Recommend"));
			}
			Assert.Equal("ManageView" + sort, Text("manageGui/sortName"));
			// Team members come first. OrderBy and ThenBy are stable, so creatures tied on both
			// keys keep DApiReceiverData's order, and the shown list must match that too.
			IEnumerable<DinosaurData> expected = DApiReceiverData.dinosaurDatas.OrderByDescending(d => Dinosaur.CheckTeam(d.no)).ThenByDescending(keys[(int)sort]);
			IEnumerable<DinosaurData> shown = Engine.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<CharaTeamEditThumbnail>()).Select(t => t._dinosaurData);
			Assert.Equal(expected, shown);
			Engine.Tap("ChangeOrder");
		}
	}

	[Fact]
	public void TheTeamEditPutsTheChosenCreatureIntoTheTappedSlot()
	{
		Assert.True(Scene.Load());
		OpenMap();
		Assert.True(Engine.Tap("Panel/manage"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Manage(Clone)") != null, 5f));
		// Tapping slot3 shows 3 thumbnails to choose from.
		Assert.True(Engine.Tap("slot3"));
		Assert.Equal(3, Engine.SceneObjects.Count(g => g.activeInHierarchy && g.GetComponents<CharaTeamEditThumbnail>().Length > 0));
		Assert.True(Engine.Tap("chara1"));
		// The first thumbnail holds master 2, which lands in index 3 for slot3.
		BattleMemberData member = DApiReceiverData.playerData.battleMemberData[3];
		Assert.Equal(2, member.masterId);
		Assert.Equal("Icon_Cmm_Dinosaur002_Battle1St", Sprite("slot3/CharaIcon(Clone)/icon"));
		// One frame after closing, the map is back.
		Assert.True(Engine.Tap("Manage(Clone)/close"));
		Engine.Frame();
		Assert.NotNull(GameObject.Find("Adventure(Clone)"));
	}

	[Fact]
	public void OnArea13AnEquippedItemNoLongerHeldLeavesTheItemHintOff()
	{
		// Adds areas 7 to 13 as copies of the first area with new ids; each hard id is 90 more, so
		// area 13's is 103.
		for (int id = 7; id <= 13; id++)
		{
			JsonNode area = server.Areas[0].DeepClone();
			area["id"] = id;
			area["normal"]["id"] = id;
			area["hard"]["id"] = 90 + id;
			server.Areas.Add(area);
		}
		// With clearAreaId at 12, area 13 can be chosen. Removing the first held item means an
		// item set in a slot is no longer held.
		server.Player["playerData"]["clearAreaId"] = 12;
		server.Player["playerData"]["itemData"]["having"].AsArray().RemoveAt(0);
		Prepare(13);
		Assert.Null(GameObject.Find("organizeConfirmPanel/secondTutorialArrow"));
		// The confirm page must have no item hint arrow, and its team grid must have 4 children.
		Assert.Equal(4, GameObject.Find("organizeConfirmPanel/Manage/bg/CharaGrid").transform.childCount);
	}

	[Fact]
	public void TheConfirmPageShowsTheTeamsAndTheFriendsLeaderSkills()
	{
		// Hard mode on area 1, with card3's friend as the helper.
		Prepare(1, "NormalBtn", "card3");
		Assert.Equal("Blazing Heart", Text("organizeConfirmPanel/leaderSkillName"));
		Assert.Equal("Primal Fury", Text("organizeConfirmPanel/friendLeaderSkillName"));
		Assert.Equal("4", Text("organizeConfirmPanel/battleCount"));
		Assert.Equal("1.7", Text("organizeConfirmPanel/aveRarity"));
	}

	[Fact]
	public void TheMapsCloseReturnsToTheMainScreenAndTheJewelButtonOpensTheShop()
	{
		Assert.True(Scene.Load());
		OpenMap();
		Assert.True(Engine.Tap("Adventure(Clone)/AdventureGUICamera/Panel/close"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Adventure(Clone)") == null, 5f));
		Assert.NotNull(GameObject.Find("MainGUI/ATTACK"));
		OpenMap();
		Assert.True(Engine.Tap("JewelBtn"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("Shop(Clone)") != null && GameObject.Find("Adventure(Clone)") == null, 5f));
	}

	[Fact]
	public void EachLeaderSkillFormulaAddsTheTeamsAndTheFriendsValue()
	{
		Assert.True(Scene.Load());
		BattleUtil.LeaderSkillStatus s = new BattleUtil.LeaderSkillStatus { leaderSKillKindOfTeam = BattleLeaderSkillKind.LEADER_SKILL_KIND_1_ACT_UP, leaderSkillCValueOfTeam = 20, leaderSkillAttributeOfTeam = 1, leaderSKillKindOfFriend = BattleLeaderSkillKind.LEADER_SKILL_KIND_1_ACT_UP, leaderSkillCValueOfFriend = 10, leaderSkillAttributeOfFriend = 5 };
		// The team's 20 applies to chara 6 and the friend's 10 to chara 5, each through its own
		// attribute (1 and 5); chara 2 gets neither.
		Assert.Equal(20f, BattleUtil.GetAttackUpRateForSameAttribute(s, new CharaStatus { charaNo = 6 }));
		Assert.Equal(10f, BattleUtil.GetAttackUpRateForSameAttribute(s, new CharaStatus { charaNo = 5 }));
		Assert.Equal(0f, BattleUtil.GetAttackUpRateForSameAttribute(s, new CharaStatus { charaNo = 2 }));
		s.leaderSKillKindOfTeam = s.leaderSKillKindOfFriend = BattleLeaderSkillKind.LEADER_SKILL_KIND_2_DEF_UP;
		s.leaderSkillAttributeOfFriend = 1;
		// With both skills on attribute 1, 20 + 10 = 30 is taken off 100 for attribute 1, leaving
		// 70; attribute 5 gets no cut.
		Assert.Equal(70, BattleUtil.CalcDamageReduce(s, 1, 100f));
		Assert.Equal(100, BattleUtil.CalcDamageReduce(s, 5, 100f));
		s.leaderSKillKindOfTeam = BattleLeaderSkillKind.LEADER_SKILL_KIND_3_BC_UP;
		s.leaderSKillKindOfFriend = BattleLeaderSkillKind.LEADER_SKILL_KIND_4_HC_UP;
		// Each rate comes from the side that has that kind: BC from the team's 20, HC from the
		// friend's 10.
		Assert.Equal(20f, BattleUtil.GetBCUpRate(s));
		Assert.Equal(10f, BattleUtil.GetHCUpRate(s));
		s.leaderSKillKindOfTeam = s.leaderSKillKindOfFriend = BattleLeaderSkillKind.LEADER_SKILL_KIND_5_HP_UP;
		List<Player> players = new List<Player> { new Player { status = new CharaStatus { maxHp = 200, hp = 50 } }, new Player { dead = true, status = new CharaStatus { maxHp = 200 } } };
		BattleUtil.IncreaseMaxHPForAll(s, players);
		// Both skills add 20 % + 10 % to a living player: 200 becomes 260 and hp is raised to the
		// new maximum, while the dead player keeps 200.
		Assert.Equal(new[] { 260, 200 }, players.Select(p => p.status.maxHp));
		Assert.Equal(260, players[0].status.hp);
		s.leaderSKillKindOfTeam = BattleLeaderSkillKind.LEADER_SKILL_KIND_6_DAMAGE_UP;
		s.leaderSKillKindOfFriend = BattleLeaderSkillKind.LEADER_SKILL_KIND_7_COIN_UP;
		// Only the team has DAMAGE_UP, so 125 × 1.2 = 150; the coin rate is the friend's 10.
		Assert.Equal(150, BattleUtil.CalcDamageUp(s, 125f));
		Assert.Equal(10, BattleUtil.GetCoinUpRate(s));
	}

	[Fact]
	public void OnlyAGrownLeaderOrAFriendsGrownCreatureLeads()
	{
		Assert.True(Scene.Load());
		// A leader needs exp 1000 (900 is not enough), and chara 1 does not lead even then; a
		// friend's chara 5 leads with status 2 but not with status 20.
		Assert.True(BattleUtil.CheckLeaderSkill(new CharaStatus { charaNo = 6, exp = 1000, leader = true }));
		Assert.False(BattleUtil.CheckLeaderSkill(new CharaStatus { charaNo = 6, exp = 900, leader = true }));
		Assert.False(BattleUtil.CheckLeaderSkill(new CharaStatus { charaNo = 1, exp = 1000, leader = true }));
		CharaStatus friend = new CharaStatus { charaNo = 5, exp = 1000, memberKind = BattleSettingParam.MemberKind.Friend };
		Assert.True(BattleUtil.CheckFrLeaderSkill(friend, new PlayerFriendData { status = 2 }));
		Assert.False(BattleUtil.CheckFrLeaderSkill(friend, new PlayerFriendData { status = 20 }));
	}
}
