// Part of the stand-in for the game's server: one handler for each request of the game's DApiAccess.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		const int Leader = 2, SubLeader = 1;
		static readonly string[] Editable = { "name", "coatArms", "titleMark", "localCountryCode", "necPoint", "needApproval" };

		JsonObject PlayerData => Player["playerData"].AsObject();
		int MemberLimit => (int)Master["masterGuildBase"]["memberLimit"];

		Dictionary<string, Func<Request, string>> Routes() => new Dictionary<string, Func<Request, string>>
		{
			["checkTryArenaLeague"] = CheckTryArenaLeague,
			["getBattleAreaCondition"] = r => Ok(Area(r.Int("areaId"))["conditions"] ?? throw new Fail("no hard mode in this area")),
			["getGuildRankingInfo"] = r => Ok(Ranking(Guild(r))),
			["guildKick"] = GuildKick,
			["guildPromotion"] = GuildPromotion,
			["guildLeave"] = GuildLeave,
			["guildJoin"] = GuildJoin,
			["guildJoinApproval"] = GuildJoinApproval,
			["getGuildUserInfoDetail"] = GuildUserInfoDetail,
			["editGuild"] = EditGuild,
			["searchGuild"] = r => SearchGuilds(r, false),
			["searchFeaturedGuilds"] = r => SearchGuilds(r, true),
			["getGuildInfo"] = r => Ok(BaseInfo(Guild(r))),
			["getAllMasterData"] = r => Zipped(Master),
			["getMasterDinosaur"] = r => Ok(Master["masterDinosaurInfo"]),
			["getMasterMapObject"] = r => r.Int("type") == 1 ? Ok(new JsonObject { ["MasterMapObject"] = Master["masterHabitatInfo"].DeepClone() }) : throw new Fail("unknown map object type"),
			["getStarterBundleDetails"] = r => Ok(StarterBundles[r.Int("starterBundleId").ToString()] ?? throw new Fail("unknown starter bundle")),
			["setOrbRecovery"] = SetOrbRecovery,
			["setUnityErrorLog"] = SetUnityErrorLog,
		};

		int PlayerUid(Request r, string key) => r.Int(key) == (int)PlayerData["playerNo"] ? r.Int(key) : throw new Fail("unknown player");

		JsonObject Area(int id) => Areas.OfType<JsonObject>().FirstOrDefault(a => (int)a["id"] == id) ?? throw new Fail("unknown area " + id);

		JsonObject Guild(Request r)
		{
			int id = r.Int("guildId");
			return Guilds.OfType<JsonObject>().FirstOrDefault(g => (int)g["id"] == id) ?? throw new Fail("unknown guild " + id);
		}

		static JsonArray Members(JsonObject g) => g["members"].AsArray();

		static JsonArray Pending(JsonObject g) => g["pending"].AsArray();

		static JsonObject Find(JsonArray list, int uid) => list.OfType<JsonObject>().FirstOrDefault(m => (int)m["uid"] == uid);

		static JsonObject Member(JsonObject g, Request r, string key) => Find(Members(g), r.Int(key)) ?? throw new Fail(key + " is not a member of the guild");

		static void Sync(JsonObject g)
		{
			g["memberCount"] = Members(g).Count;
			g["guildTotalTrophy"] = Members(g).Sum(m => (int)m["points"]);
		}

		void CheckRoom(JsonObject g)
		{
			if (Members(g).Count >= MemberLimit)
			{
				throw new Fail("the guild is full");
			}
		}

		static JsonObject BaseInfo(JsonObject g) => new JsonObject(g.Where(p => p.Key is not ("members" or "pending" or "featured")).Select(p => KeyValuePair.Create(p.Key, p.Value?.DeepClone())));

		static JsonArray Ranking(JsonObject g) => new JsonArray(Members(g).OrderByDescending(m => (int)m["points"]).Select((m, i) =>
		{
			JsonObject o = m.DeepClone().AsObject();
			o["rank"] = i + 1;
			return o;
		}).ToArray<JsonNode>());

		string CheckTryArenaLeague(Request r)
		{
			PlayerUid(r, "uid");
			int orbs = r.Int("orbCnt"), now = (int)PlayerData["nowArenaOrb"];
			if (r.Int("feverMode") is not (0 or 1) || (r.Text("battleMembers") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Any(s => !int.TryParse(s, out _)))
			{
				throw new Fail("bad parameter");
			}
			return Ok(new JsonObject { ["canTry"] = orbs > 0 && now > 0, ["nowArenaOrb"] = now }, "data");
		}

		string GuildKick(Request r)
		{
			JsonObject g = Guild(r), leader = Member(g, r, "leaderId"), m = Member(g, r, "playerId");
			if ((int)leader["role"] <= (int)m["role"])
			{
				throw new Fail("not allowed");
			}
			Members(g).Remove(m);
			Sync(g);
			return Ok(BaseInfo(g));
		}

		string GuildPromotion(Request r)
		{
			JsonObject g = Guild(r), leader = Member(g, r, "leaderId"), m = Member(g, r, "playerId");
			int option = r.Int("option");
			if ((int)leader["role"] != Leader || m == leader || option is not (0 or 1))
			{
				throw new Fail("not allowed");
			}
			m["role"] = option == 0 ? SubLeader : 0;
			return Ok(m);
		}

		string GuildLeave(Request r)
		{
			JsonObject g = Guild(r), m = Member(g, r, "playerId");
			JsonArray members = Members(g);
			members.Remove(m);
			if ((int)m["role"] == Leader && members.Count > 0)
			{
				members.OfType<JsonObject>().OrderByDescending(x => (int)x["role"]).ThenByDescending(x => (int)x["points"]).First()["role"] = Leader;
			}
			Sync(g);
			return Ok(1);
		}

		string GuildJoin(Request r)
		{
			JsonObject g = Guild(r);
			int uid = PlayerUid(r, "playerId");
			string message = r.Field("petitionMessage", false) ?? "";
			if (Find(Members(g), uid) != null)
			{
				throw new Fail("already a member");
			}
			CheckRoom(g);
			JsonObject me = new JsonObject { ["uid"] = uid, ["name"] = (string)PlayerData["playerName"], ["points"] = 0 };
			if (!(bool)g["needApproval"])
			{
				me["role"] = 0;
				Members(g).Add(me);
				Sync(g);
				return Ok(1);
			}
			Pending(g).Remove(Find(Pending(g), uid));
			me["message"] = message;
			Pending(g).Add(me);
			return Ok(2);
		}

		string GuildJoinApproval(Request r)
		{
			JsonObject g = Guild(r), approver = Member(g, r, "approvalUid");
			JsonObject request = Find(Pending(g), r.Int("requestUid")) ?? throw new Fail("no such join request");
			int kind = r.Int("kind");
			if ((int)approver["role"] < SubLeader || kind is not (0 or 1))
			{
				throw new Fail("not allowed");
			}
			if (kind == 0)
			{
				CheckRoom(g);
			}
			Pending(g).Remove(request);
			if (kind == 0)
			{
				request.Remove("message");
				request["role"] = 0;
				Members(g).Add(request);
				Sync(g);
			}
			return Ok(BaseInfo(g));
		}

		string GuildUserInfoDetail(Request r)
		{
			r.Int("uid");
			JsonObject g = Guild(r);
			int id = r.Int("playerId");
			JsonObject m = Ranking(g).OfType<JsonObject>().FirstOrDefault(x => (int)x["uid"] == id) ?? throw new Fail("playerId is not a member of the guild");
			m["guildId"] = g["id"].DeepClone();
			m["guildName"] = g["name"].DeepClone();
			return Ok(m);
		}

		string EditGuild(Request r)
		{
			JsonObject g = Guild(r), edit = r.Json("editGuild");
			JsonObject info = edit["guild_info"] as JsonObject ?? throw new Fail("bad field editGuild");
			JsonObject by = Find(Members(g), (int)edit["editted_by"]);
			if (by == null || (int)by["role"] != Leader)
			{
				throw new Fail("only the leader may edit the guild");
			}
			Dictionary<string, JsonNode> changes = Editable.Where(k => info[k] != null).ToDictionary(k => k, k => (JsonNode)(k is "name" or "localCountryCode"
				? JsonValue.Create((string)info[k]) : k == "needApproval" ? JsonValue.Create((bool)info[k]) : JsonValue.Create((int)info[k])));
			foreach (KeyValuePair<string, JsonNode> c in changes)
			{
				g[c.Key] = c.Value;
			}
			return Ok(BaseInfo(g));
		}

		string SearchGuilds(Request r, bool featured)
		{
			JsonObject c = r.Json("searchGuild");
			string name = (string)c["guildName"] ?? "", country = (string)c["localCountryCode"] ?? "";
			int min = (int?)c["memberMin"] ?? 0, max = (int?)c["memberMax"] ?? int.MaxValue, points = (int?)c["necPointMin"] ?? 0, limit = MemberLimit;
			bool canJoin = (bool?)c["type"] ?? false;
			JsonNode[] found = Guilds.OfType<JsonObject>().Where(g => (!featured || (bool)g["featured"])
				&& ((string)g["name"]).Contains(name, StringComparison.OrdinalIgnoreCase)
				&& (int)g["memberCount"] >= min && (int)g["memberCount"] <= max && (int)g["necPoint"] >= points
				&& (!canJoin || !(bool)g["needApproval"] && (int)g["memberCount"] < limit)
				&& (country is "" or "all" || string.Equals((string)g["localCountryCode"], country, StringComparison.OrdinalIgnoreCase)))
				.Select(BaseInfo).ToArray<JsonNode>();
			return Ok(found.Length == 0 ? null : new JsonArray(found));
		}

		string SetOrbRecovery(Request r)
		{
			PlayerUid(r, "uid");
			int count = r.Int("count"), recovery = r.Int("recovery");
			if (count < 1 || recovery < 0)
			{
				throw new Fail("bad parameter");
			}
			PlayerData["nowArenaOrb"] = (int)PlayerData["nowArenaOrb"] + count * recovery;
			return Ok(PlayerData["nowArenaOrb"]);
		}

		string SetUnityErrorLog(Request r)
		{
			r.Int("logType");
			ErrorLogs.Add(r.Field("errorLog"));
			return Ok(null);
		}
	}
}
