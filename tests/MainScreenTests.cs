/*
 * Loads the main screen with server data adjusted per test, then checks the header values, energy
 * refill, settings dialogs, logout, error reporting, storage, and a save-then-load round trip of
 * the player. Most tests call Scene.Load, then Engine.Frame or Engine.Run to let the screen update
 * before reading Engine.Dump or the client's DApiReceiverData.
 */
using System;
using System.IO;
using System.Linq;
using DinosaurLib;
using StandIn;
using UnityEngine;
using Xunit;

public class MainScreenTests : GameTest
{
	[Fact]
	public void TheMainScreenShowsThePlayersLevelCoinsAndJewelsFromTheServer()
	{
		// 2250 total experience puts the player at level 10.
		server.Player["playerData"]["totalExp"] = 2250;
		server.Player["playerData"]["statusInfo"]["coins"] = 4321;
		server.Player["playerData"]["statusInfo"]["jewels"] = 87;
		Assert.True(Scene.Load());
		Engine.Frame();
		string screen = Engine.Dump();
		Assert.Contains("_LvText \"10\"", screen);
		Assert.Contains("_coins \"4321\"", screen);
		Assert.Contains("_jewels \"87\"", screen);
	}

	[Fact]
	public void EnergyComesBackAPointEachUpdateTimeUpToTheLevelsLimit()
	{
		// Formatting with "s" and parsing back drops the milliseconds, so the later comparison
		// matches the stored time exactly.
		DateTime since = DateTime.Parse(DinoDateTime.GetDinosaurPstTime().AddSeconds(-1500).ToString("s"));
		server.Player["playerData"]["energyUpdateTime"] = since.ToString("s");
		// Starting from 15 energy 1500 seconds ago, two points return (17/18) using 1200 seconds.
		// That makes each point 600 seconds, and the update time moves forward by 1200 seconds,
		// keeping the 300-second remainder.
		server.Player["playerData"]["nowEnergy"] = 15;
		Assert.True(Scene.Load());
		Engine.Run(1f);
		Assert.Contains("_energy \"17/18\"", Engine.Dump());
		Assert.Equal(since.AddSeconds(1200), DApiReceiverData.playerData.energyUpdateTime);
		// Another 1200 seconds would add two points, but 18 is the limit at this level.
		Engine.Run(1200f);
		Assert.Contains("_energy \"18/18\"", Engine.Dump());
	}

	[Fact]
	public void WithoutLeagueInfoOrAnnouncementsTheStartStillOpensTheDailyBonus()
	{
		// Null league info and an empty announcement list must not stop the start-up dialogs.
		server.Player["leagueInfo"] = null;
		server.Master["masterSystemAnnouncement"] = new System.Text.Json.Nodes.JsonArray();
		Assert.True(Scene.Load());
		Engine.Frame();
		Assert.NotNull(GameObject.Find("DailyBonusDialog(Clone)"));
	}

	[Fact]
	public void TheOptionSwitchesChangeThePlayersSettingsAndTheSavedOptions()
	{
		Assert.True(Scene.Load());
		Assert.True(Engine.Tap("SETTING"));
		Assert.True(Engine.Tap("OptionDialog(Clone)/Gift"));
		Assert.True(Engine.Tap("OptionDialog(Clone)/Music"));
		// Both switches turn off: the gift option and notification flag become off, the music
		// source is muted, and the gift switch turns gray.
		Assert.False(Option.GetOption(Option.OPTION_TYPE.GIFT_NOTIFICATION_ENABLED));
		Assert.Equal(0, DApiReceiverData.playerData.playerNotification.gift);
		Assert.True(GameObject.Find("BGMObject").GetComponent<AudioSource>().mute);
		Assert.Contains("Gift [sprite Btn_Cmm_Slice_Gray2]", Engine.Dump());
		Assert.True(Engine.Tap("OptionDialog(Clone)/Close"));
		Engine.Frame();
		Assert.DoesNotContain("OptionDialog", Engine.Dump());
	}

	[Fact]
	public void ThePrivacyDialogShowsThePolicyOneLabelAPart()
	{
		Assert.True(Scene.Load());
		Engine.Tap("SETTING");
		Assert.True(Engine.Tap("privacy"));
		string screen = Engine.Dump();
		// The policy text is split at each '&', and every trimmed part must appear as its own
		// quoted label.
		foreach (string part in File.ReadAllText(Path.Combine(Engine.ResourcesFolder, "Files/PrivacyPolicyEN.txt")).Split('&'))
		{
			Assert.Contains("\"" + part.Trim() + "\"", screen);
		}
	}

	[Fact]
	public void LogoutSignsOutAndItsFinishDialogEndsTheGame()
	{
		Assert.True(Scene.Load());
		Engine.Tap("SETTING");
		Assert.Contains("\"YOUR ID:1001\"", Engine.Dump());
		Assert.True(Engine.Tap("logoutRoot/logout"));
		Engine.Frame();
		Assert.True(Engine.Tap("LogoutDialog(Clone)/YesButton"));
		Engine.Frame();
		// After Yes, the social sign-in is no longer in use.
		Assert.False(PlatformManager.UsedSocial());
		Assert.True(Engine.Tap("OKDialog(Clone)/OKButton"));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void AnErrorTheGameLogsReachesTheServer()
	{
		Assert.True(Scene.Load());
		Debug.LogError("the nest has no egg");
		// An error logged through Debug.LogError is sent to the server's error log, and the wait
		// covers the send.
		Assert.True(Engine.RunUntil(() => server.ErrorLogs.Any(log => log.Contains("the nest has no egg")), 10f));
	}

	[Fact]
	public void TheStorageButtonOpensTheEggStorageOverTheHiddenMap()
	{
		Assert.True(Scene.Load());
		Assert.True(Engine.Tap("STORAGE"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("EggStorage(Clone)") != null, 5f));
		Assert.False(GameObject.Find("Main").transform.Find("Camera").gameObject.activeSelf);
	}

	[Fact]
	public void ASavedPlayerLoadsBackWithItsDinosaurIds()
	{
		Assert.True(Scene.Load());
		// The milliseconds in this dinosaur's no must survive the save and the load.
		DateTime no = new DateTime(2026, 12, 1, 10, 20, 30, 456);
		DApiReceiverData.dinosaurDatas[0].no = no;
		DApiReceiverData.playerData.statusInfo.coins = 777;
		DApiAccessResult saved = null;
		AccountManager.SendPlayerData(result => saved = result, AccountManager.PlayerDataSaveMode.Normal);
		Assert.True(Engine.RunUntil(() => saved != null, 10f));
		Assert.Equal(777, (int)server.Player["playerData"]["statusInfo"]["coins"]);
		// Clearing the client's list makes the load the only source of the dinosaur data.
		DApiReceiverData.dinosaurDatas = null;
		DApiAccessResult loaded = null;
		AccountManager.LoadPlayerData(result => loaded = result);
		Assert.True(Engine.RunUntil(() => loaded != null, 10f));
		Assert.Equal(no, DApiReceiverData.dinosaurDatas[0].no);
	}
}
