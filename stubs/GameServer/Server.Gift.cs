// Part of the stand-in for the game's server: the player's gifts (player.json "giftReceiveDatas") and their receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		Dictionary<string, Func<Request, string>> GiftRoutes() => new()
		{
			["sendGiftList"] = SendGiftList,
		};

		/// <summary>
		/// The player has received the gift: it leaves the player's gift list.
		/// </summary>
		string SendGiftList(Request r)
		{
			PlayerUid(r, "uid");
			int id = r.Int("giftId");
			JsonArray gifts = Player["giftReceiveDatas"].AsArray();
			gifts.Remove(gifts.FirstOrDefault(g => (int)g["giftId"] == id) ?? throw new Fail("unknown gift " + id));
			return Ok(null);
		}
	}
}
