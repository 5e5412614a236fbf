// Part of the stand-in for the game's server: the receipt check of store purchases (the store's signature, the product, each order once).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		// The key the store signs its receipts with.
		const string StoreSigningKey = "standin-store-signing-key";

		public HashSet<string> CheckedOrders { get; } = new HashSet<string>();

		Dictionary<string, Func<Request, string>> BillingRoutes() => new()
		{
			["checkReceipt"] = CheckReceipt,
		};

		string CheckReceipt(Request r)
		{
			PlayerUid(r, "uid");
			string receipt = r.Field("receipt");
			string signature;
			using (HMACSHA256 h = new HMACSHA256(Encoding.UTF8.GetBytes(StoreSigningKey)))
				signature = Convert.ToHexString(h.ComputeHash(Encoding.UTF8.GetBytes(receipt)));
			if (signature != r.Field("signature"))
			{
				throw new Fail("receipt signature does not match");
			}
			JsonObject order = JsonNode.Parse(receipt) as JsonObject ?? throw new Fail("bad receipt");
			if ((string)order["productId"] != r.Field("productId"))
			{
				throw new Fail("receipt is for another product");
			}
			if (!CheckedOrders.Add((string)order["orderId"]))
			{
				throw new Fail("receipt already used");
			}
			return Ok(null);
		}
	}
}
