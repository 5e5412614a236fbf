// Part of the stand-in for the game's server: a battle's stages (enemies.json): each stage faces the area's enemies, and the last one its boss too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		const int HardAreaOffset = 90;

		public JsonArray Enemies { get; } = Load("enemies.json").AsArray();

		Dictionary<string, Func<Request, string>> BattleRoutes() => new()
		{
			["getBattleStageInfo"] = BattleStageInfo,
		};

		string BattleStageInfo(Request r)
		{
			int id = r.Int("areaId");
			JsonObject area = Area(id > HardAreaOffset ? id - HardAreaOffset : id);
			JsonNode data = area[id > HardAreaOffset ? "hard" : "normal"] ?? throw new Fail("unknown area " + id);
			List<int> enemies = area["enemies"].AsArray().Select(e => (int)e).ToList();
			int count = (int)data["battleCount"], boss = (int)data["bossDragonId"];
			return Ok(new JsonArray(Enumerable.Range(1, count).Select(stage => (JsonNode)new JsonObject
			{
				["enemies"] = new JsonArray(enemies.Concat(stage == count && boss > 0 ? new[] { boss } : new int[0]).Select(Enemy).ToArray()),
			}).ToArray()));
		}

		JsonNode Enemy(int masterId) => (Enemies.OfType<JsonObject>().FirstOrDefault(e => (int)e["masterId"] == masterId) ?? throw new Fail("no enemy " + masterId)).DeepClone();
	}
}
