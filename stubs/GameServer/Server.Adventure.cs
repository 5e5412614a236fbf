// Part of the stand-in for the game's server: the adventure areas (areas.json), each with its normal and, where it has one, its hard data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		Dictionary<string, Func<Request, string>> AdventureRoutes() => new()
		{
			["getBattleAreaInfo"] = r => Ok(new JsonArray(Areas.OfType<JsonObject>().Select(a => (JsonNode)new JsonObject(a.Where(p => p.Key is "normal" or "hard").Select(p => KeyValuePair.Create(p.Key, p.Value.DeepClone())))).ToArray())),
		};
	}
}
