/*
 * Calls the game's API methods through Call and checks each DApiAccessResult's code and parsed
 * apiObjData. Some tests also check the device data or the server's guild, player and request
 * records. Error replies are expected to be tried three times before the method returns its error
 * code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Battle;
using DinosaurLib;
using Xunit;
using static DinosaurLib.DApiAccessResult;

public class DApiAccessTests : GameTest
{
	/// <summary>
	/// Reads the server's raw guild record so a test can check the effect of a call on the server
	/// side.
	/// </summary>
	JsonObject GuildState(int id) => server.Guilds.OfType<JsonObject>().First(g => (int)g["id"] == id);

	/// <summary>
	/// Builds a search for every country with memberMax 10. canJoin goes into the type field.
	/// </summary>
	static GuildBaseInfoSearch Criteria(string name, bool canJoin = false)
	{
		GuildBaseInfoSearch search = new GuildBaseInfoSearch();
		search.guildName = name;
		search.localCountryCode = "all";
		search.memberMax = 10;
		search.type = canJoin;
		return search;
	}

	[Fact]
	public void MasterDataFillsTheReceiverDataAndLinksSkills()
	{
		Assert.True(Scene.Load());
		Assert.Equal(12, DApiReceiverData.dinosaurMasters.Length);
		// A master with a leader skill id must also carry the skill object with that same id once
		// loaded.
		MasterDinosaur withLeader = DApiReceiverData.dinosaurMasters.First(d => d.battleLeaderSkillId > 0);
		Assert.Equal(withLeader.battleLeaderSkillId, withLeader.battleLeaderSkill.id);
		Assert.NotNull(DApiReceiverData.dinosaurMasters[0].motion.startFlame);
		Assert.NotEmpty(DApiReceiverData.mastermTicketLists);
		Assert.NotNull(DApiReceiverData.masterDailyBonusInfo);
	}

	[Fact]
	public void OldMasterLoadersFillDinosaursAndHabitats()
	{
		// The arrays are cleared first, so the asserts prove the older loaders filled them again.
		DApiReceiverData.dinosaurMasters = null;
		DApiReceiverData.masterHabitatLists = null;
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.GetDinosaurMstInfo()).code);
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.GetMasterHabitatLists()).code);
		Assert.Equal(12, DApiReceiverData.dinosaurMasters.Length);
		Assert.Equal(server.Master["masterHabitatInfo"].AsArray().Count, DApiReceiverData.masterHabitatLists.Length);
	}

	[Fact]
	public void ArenaLeagueCheckReadsTheDataKey()
	{
		DApiAccessResult result = Call(api => api.CheckTryArenaLeague(1001, 1, true, new List<int> { 1, 2 }));
		Assert.Equal(EnumResult.RECEV_OK, result.code);
		Assert.IsType<CheckTryArenaLeagueResult>(result.apiObjData);
	}

	[Fact]
	public void AreaConditionIsAskedOnlyWithHardMode()
	{
		// With HasHardMode false the call succeeds with null data and sends no request at all. The
		// static flag is set back to false afterwards so it does not carry into other tests.
		StageDirectorAdventure.HasHardMode = false;
		DApiAccessResult none = Call(api => api.GetAreaCondition(2));
		Assert.Equal(EnumResult.RECEV_OK, none.code);
		Assert.Null(none.apiObjData);
		Assert.Empty(server.Requests);

		StageDirectorAdventure.HasHardMode = true;
		DApiAccessResult result = Call(api => api.GetAreaCondition(2));
		StageDirectorAdventure.HasHardMode = false;
		BattleAreaConditions hard = BattleStageConditionParser.ParseHard((JSONObject)result.apiObjData);
		// Areas[1] is the server record the condition came from, so its raw minClearCount must
		// match the parsed one.
		Assert.Equal((int)server.Areas[1]["conditions"]["conditionHard"]["minClearCount"], hard.MinClearCount);
	}

	[Fact]
	public void GuildRankingListsEveryMember()
	{
		DApiAccessResult result = Call(api => api.GetRankingInfo(2));
		Assert.Equal(8, ((List<GuildTopRankInfo>)result.apiObjData).Count);
	}

	[Fact]
	public void KickRemovesTheMember()
	{
		// Guild 1 drops from 5 members to 4.
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.getGuildKickRequest(2005, 2001, 1)).code);
		Assert.Equal(4, (int)GuildState(1)["memberCount"]);
	}

	[Fact]
	public void PromotionAndDemotionFailuresAreReportedAsPromotionError()
	{
		// The promotion sets the third member's role to 1. Swapping the two ids to demote fails,
		// and so does an unknown guild 99, both with URL_GET_GUILD_PROMOTION_ERROR.
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.getGuildPromotionRequest(2003, 2001, 1, (int)EnumGuildPromotionOption.PROMOTE)).code);
		Assert.Equal(1, (int)GuildState(1)["members"][2]["role"]);
		Assert.Equal(EnumResult.URL_GET_GUILD_PROMOTION_ERROR, Call(api => api.getGuildPromotionRequest(2001, 2003, 1, (int)EnumGuildPromotionOption.DEMOTE)).code);
		Assert.Equal(EnumResult.URL_GET_GUILD_PROMOTION_ERROR, Call(api => api.getGuildPromotionRequest(2003, 2001, 99, (int)EnumGuildPromotionOption.PROMOTE)).code);
	}

	[Fact]
	public void MaskedValuesThePlayersRecordLacksReadAsZero()
	{
		// Removing these keys from the server record shows that missing masked values read as 0,
		// while jewels still read as 50.
		JsonObject data = server.Player["playerData"].AsObject();
		data.Remove("nowEnergy");
		data.Remove("nowArenaOrb");
		data.Remove("actionPoint");
		data["statusInfo"].AsObject().Remove("coins");
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.GetPlayerData()).code);
		PlayerData player = DApiReceiverData.playerData;
		Assert.Equal(new long[] { 0, 0, 0, 0, 50 }, new long[] { player.nowEnergy, player.nowArenaOrb, player.actionPoint, player.statusInfo.coins, player.statusInfo.jewels });
	}

	[Fact]
	public void LeaveTakesTheMemberOut()
	{
		// datas of 1 means the member left, and guild 1 goes from 5 to 4 members.
		DApiAccessResult result = Call(api => api.getGuildLeaveRequest(2004, 1));
		Assert.Equal(1, ((GuildLeaveRequest)result.apiObjData).datas);
		Assert.Equal(4, (int)GuildState(1)["memberCount"]);
	}

	[Fact]
	public void JoinEntersAnOpenGuildAndWaitsForApprovalElsewhere()
	{
		// datas of 1 means guild 1 was joined at once (5 to 6 members).
		Assert.Equal(1, ((GuildJoinRequest)Call(api => api.getGuildJoinRequest(1001, 1)).apiObjData).datas);
		Assert.Equal(6, (int)GuildState(1)["memberCount"]);

		// datas of 2 means the request to guild 4 was held as pending, with its message kept.
		Assert.Equal(2, ((GuildJoinRequest)Call(api => api.getGuildJoinRequest(1001, 4, "Hello there")).apiObjData).datas);
		Assert.Equal("Hello there", (string)GuildState(4)["pending"][0]["message"]);
	}

	[Fact]
	public void ApprovalTurnsTheRequestIntoAMember()
	{
		// Approval empties guild 2's pending list and raises its members from 8 to 9.
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.GuildJoinApproval(2, 2101, 2901, GuildSettingParam.JoinRequestReturnKind.APPROVAL)).code);
		Assert.Equal(9, (int)GuildState(2)["memberCount"]);
		Assert.Empty(GuildState(2)["pending"].AsArray());
	}

	[Fact]
	public void UserDetailIsAnswered()
	{
		Assert.IsType<GuildUserDetailInfo>(Call(api => api.getGuildUserInfoDetail(1001, 1, 2002)).apiObjData);
	}

	[Fact]
	public void EditChangesWhatTheGuildInfoSays()
	{
		// A read, edit and read round trip, so the name must come from the server after the edit.
		GuildBaseInfo info = (GuildBaseInfo)Call(api => api.GetGuildInfoForId(1)).apiObjData;
		info.name = "Dino Lords";
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.editGuild(2001, info)).code);
		Assert.Equal("Dino Lords", ((GuildBaseInfo)Call(api => api.GetGuildInfoForId(1)).apiObjData).name);
	}

	[Fact]
	public void SearchFiltersTheGuilds()
	{
		// "FIRE" finds "Fire Fangs", so the name match ignores case. With no match the data is
		// null rather than an empty list.
		List<GuildBaseInfo> found = (List<GuildBaseInfo>)Call(api => api.searchGuild(1001, Criteria("FIRE"))).apiObjData;
		Assert.Equal("Fire Fangs", Assert.Single(found).name);
		Assert.Null(Call(api => api.searchGuild(1001, Criteria("nobody"))).apiObjData);
	}

	[Fact]
	public void FeaturedSearchListsOnlyFeaturedGuilds()
	{
		// An empty name with canJoin set lists only the featured guilds, in this order.
		List<GuildBaseInfo> found = (List<GuildBaseInfo>)Call(api => api.SearchFeaturedGuilds(1001, Criteria("", true))).apiObjData;
		Assert.Equal(new[] { "Dino Knights", "Storm Chasers" }, found.Select(g => g.name));
	}

	[Fact]
	public void StarterBundleDetailsComeAsJsonData()
	{
		// This call returns LitJson data rather than a typed object.
		LitJson.JsonData details = (LitJson.JsonData)Call(api => api.GetStarterBundleDetailsById(1)).apiObjData;
		Assert.Equal(server.StarterBundles["1"].AsArray().Count, details.Count);
		Assert.Equal((int)server.StarterBundles["1"][0]["jewels"], (int)details[0]["jewels"]);
	}

	[Fact]
	public void OrbRecoveryAddsToThePlayersOrbs()
	{
		int before = (int)server.Player["playerData"]["nowArenaOrb"];
		// Recovery adds the given count (2) to the server's orbs.
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.SetOrbRecovery(1001, 1, 2)).code);
		Assert.Equal(before + 2, (int)server.Player["playerData"]["nowArenaOrb"]);
	}

	[Fact]
	public void ErrorLogReachesTheServer()
	{
		Assert.Equal(EnumResult.RECEV_OK, Call(api => api.SetUnityErrorLog(3, "{\"logType\":3}")).code);
		Assert.Equal("{\"logType\":3}", Assert.Single(server.ErrorLogs));
	}

	[Fact]
	public void AnErrorCodeIsTriedThreeTimesThenReported()
	{
		// Guild 99 is unknown. The request is sent three times before ERROR is returned with null
		// data.
		DApiAccessResult result = Call(api => api.GetGuildInfoForId(99));
		Assert.Equal(EnumResult.ERROR, result.code);
		Assert.Null(result.apiObjData);
		Assert.Equal(3, server.Requests.Count(r => r == "getGuildInfo"));

		// A failing guildLeave reports URL_GET_GUILD_INFO_ERROR, also after three tries.
		Assert.Equal(EnumResult.URL_GET_GUILD_INFO_ERROR, Call(api => api.getGuildLeaveRequest(1001, 99)).code);
		Assert.Equal(3, server.Requests.Count(r => r == "guildLeave"));
	}
}
