// Part of the stand-in for the game's server: the player's state (player.json) loaded and saved whole, and the effect-measure reports.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		Dictionary<string, Func<Request, string>> PlayerRoutes() => new()
		{
			["getPlayerData"] = r =>
			{
				JsonObject reply = Player.DeepClone().AsObject();
				reply["apiUtcDateTime"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffffff");
				return Ok(reply);
			},
			["setPlayerData"] = SetPlayerData,
			["setEffectMeasureData"] = r =>
			{
				PlayerUid(r, "uid");
				r.Field("effectMeasureData");
				return Ok(null);
			},
		};

		/// <summary>
		/// The player, the dinosaurs and the map objects replace what was saved; the rest (gifts,
		/// friends, league) stays the server's.
		/// </summary>
		string SetPlayerData(Request r)
		{
			PlayerUid(r, "uid");
			foreach (string key in new[] { "playerData", "dinosaurDatas", "mapObjects" })
			{
				Player[key] = JsonNode.Parse(r.Field(key));
			}
			return Ok(null);
		}
	}
}
