/*
 * Drives the guild page through the engine's tap, type and dump calls, then checks both the
 * rendered screen text and the server's guild records. Each test opens the page with
 * OpenGuildPage, acts on it, and reads Engine.Dump, using Cards to count the name cards shown.
 * Guild looks up the server's entry by id, so a test can edit a guild before or during a run or
 * read it afterwards. Edits made before the page opens, such as setting featured, shape the list
 * it loads. Edits made afterwards only affect later requests, such as opening a card.
 */
using System.Linq;
using System.Text.Json.Nodes;
using DinosaurLib;
using StandIn;
using Xunit;

public class GuildSearchTests : GameTest
{
	// The main screen's GUILD button, then the featured list the page asks for on opening.
	static void OpenGuildPage()
	{
		Assert.True(Scene.Load());
		Assert.True(Engine.Tap("GUILD"));
		// Waiting for a name card rather than a fixed time means the list request has finished
		// before any test acts. The assert fails if no card shows within the limit.
		Assert.True(Engine.RunUntil(() => Engine.Dump().Contains("_labelNameCardValue"), 5f));
	}

	/// <summary>
	/// First throws when no guild has the id, so a guild a test has removed cannot be read back
	/// through this helper.
	/// </summary>
	JsonObject Guild(int id) => server.Guilds.OfType<JsonObject>().First(g => (int)g["id"] == id);

	/// <summary>
	/// Counts one per dump line holding a name card label, giving 0 when the list is empty.
	/// </summary>
	static int Cards(string screen) => screen.Split('\n').Count(l => l.Contains("_labelNameCardValue"));

	[Fact]
	public void TheGuildPageListsTheServersFeaturedGuildsOnCards()
	{
		// Featuring guild 3 before the page opens adds it to the loaded list, which brings the
		// count to 4.
		Guild(3)["featured"] = true;
		OpenGuildPage();
		string screen = Engine.Dump();
		Assert.Equal(4, Cards(screen));
		Assert.Contains("_labelNameCardValue \"Leaf Riders\"", screen);
		Assert.Contains("_markIcon [sprite Icon_Clan_Clan_Badge007]", screen);
		Assert.Contains("_titleMark [sprite Icon_Clan_Clan_TitleClan2]", screen);
		Assert.Contains("_labelPointCardValue \"14600\"", screen);
		Assert.Contains("_labelMemberValue \"8/10\"", screen);
		Assert.DoesNotContain("Stone Guard", screen);
	}

	[Fact]
	public void ASearchByNameListsOnlyTheMatchingGuilds()
	{
		OpenGuildPage();
		// The uppercase partial text still finds "Fire Fangs", so the search matches part of a
		// name regardless of case.
		Assert.True(Engine.TypeText("_searchInputForMobile", "FANG"));
		// Typing alone starts the search without a SearchBtn tap, and the one-second run lets the
		// answer arrive.
		Engine.Run(1f);
		string screen = Engine.Dump();
		Assert.Equal(1, Cards(screen));
		Assert.Contains("_labelNameCardValue \"Fire Fangs\"", screen);
	}

	[Fact]
	public void TheAdvancedCriteriaNarrowTheSearch()
	{
		OpenGuildPage();
		Engine.Tap("AdvancedBtn");
		Engine.Tap("LocationBtn");
		Assert.True(Engine.Tap("GuildCountryDialog(Clone)/_grid/JP"));
		// The label shows the country's text key, which confirms the choice before the search is
		// sent.
		Assert.Contains("_locationValue \"GuildContryCodeJP\"", Engine.Dump());
		// Together with JP, a raised member minimum and the joinable-only switch leave just Tide
		// Callers.
		Engine.Tap("MemberMinRightBtn");
		Engine.Tap("CanJoinBtn");
		Assert.True(Engine.Tap("SearchBtn"));
		Engine.Run(1f);
		string screen = Engine.Dump();
		Assert.Equal(1, Cards(screen));
		Assert.Contains("_labelNameCardValue \"Tide Callers\"", screen);
	}

	[Fact]
	public void ASearchNoGuildMatchesShowsTheEmptyResult()
	{
		OpenGuildPage();
		Engine.TypeText("_searchInputForMobile", "nobody");
		Engine.Run(1f);
		string screen = Engine.Dump();
		Assert.Equal(0, Cards(screen));
		// With no match the cards are cleared and the no-data label takes their place.
		Assert.Contains("_noDataLabel", screen);
	}

	[Fact]
	public void AnEmptySearchFieldSendsNoSearchAndKeepsTheList()
	{
		OpenGuildPage();
		Engine.TypeText("_searchInputForMobile", "fire");
		Engine.Run(1f);
		Assert.True(Engine.Tap("SearchDeleteBtn"));
		// Once the field is cleared, SearchBtn can't be tapped, and text of only spaces sends
		// nothing, so only "fire" reached the server.
		Assert.False(Engine.Tap("SearchBtn"));
		Engine.TypeText("_searchInputForMobile", "   ");
		Engine.Run(1f);
		Assert.Single(server.Requests, r => r == "searchGuild");
		Assert.Contains("_labelNameCardValue \"Fire Fangs\"", Engine.Dump());
	}

	[Fact]
	public void ACardOpensItsGuildAndAFreeGuildTakesThePlayerIn()
	{
		OpenGuildPage();
		// Renaming after the list loaded shows that opening a card fetches the guild again rather
		// than reusing the card's data.
		Guild(1)["name"] = "Dino Knights II";
		// A card's path starts with its list index, and index 0 here is guild 1.
		Assert.True(Engine.Tap("0/CardBtn"));
		Engine.Run(1f);
		Assert.Contains("_nameLabel \"Dino Knights II\"", Engine.Dump());
		Assert.True(Engine.Tap("JoinBtn"));
		Engine.Run(1f);
		int uid = DApiReceiverData.playerData.playerNo;
		Assert.Contains(Guild(1)["members"].AsArray(), m => (int)m["uid"] == uid);
		// With the player added, guild 1's memberCount becomes 6 and oldId takes its id.
		Assert.Equal(6, (int)Guild(1)["memberCount"]);
		Assert.Equal(1, DApiReceiverData.playerData.guildData.oldId);
		string screen = Engine.Dump();
		Assert.Contains("_messageLabel \"GuildJoinComplete\"", screen);
		Assert.DoesNotContain("_searchInputForMobile", screen);
	}

	[Fact]
	public void ACardWhoseGuildIsGoneEndsTheLoading()
	{
		OpenGuildPage();
		// Removing guild 1 after the list loaded leaves its card pointing at a guild the server no
		// longer has.
		server.Guilds.Remove(Guild(1));
		Assert.True(Engine.Tap("0/CardBtn"));
		// The long run gives the failed fetch time to end. The loading indicator must close and no
		// guild dialog may open.
		Engine.Run(16f);
		string screen = Engine.Dump();
		Assert.DoesNotContain("loadingDragon", screen);
		Assert.DoesNotContain("_nameLabel", screen);
	}

	[Fact]
	public void AGuildThatAsksForApprovalKeepsTheRequestPending()
	{
		OpenGuildPage();
		// Card 1 is guild 2, which asks for approval. The player lands in pending, memberCount
		// stays 8 and oldId stays 0.
		Engine.Tap("1/CardBtn");
		Engine.Run(1f);
		Engine.Tap("JoinBtn");
		Engine.Run(1f);
		int uid = DApiReceiverData.playerData.playerNo;
		Assert.Contains(Guild(2)["pending"].AsArray(), m => (int)m["uid"] == uid);
		Assert.Equal(8, (int)Guild(2)["memberCount"]);
		Assert.Equal(0, DApiReceiverData.playerData.guildData.oldId);
		Assert.Contains("_messageLabel \"GuildJoinRequested\"", Engine.Dump());
	}

	[Fact]
	public void AFullGuildRefusesTheJoinAndOffersItAgain()
	{
		// Once featured, guild 3 sits at index 2 and already holds 10 members.
		Guild(3)["featured"] = true;
		OpenGuildPage();
		Engine.Tap("2/CardBtn");
		Engine.Run(1f);
		Engine.Tap("JoinBtn");
		Engine.Run(16f);
		string screen = Engine.Dump();
		Assert.Contains("_messageLabel \"GuildJoinError\"", screen);
		Assert.Contains("JoinBtn [button]", screen);
		// The member list is still 10 long, so the refused join changed nothing on the server.
		Assert.Equal(10, Guild(3)["members"].AsArray().Count);
	}
}
