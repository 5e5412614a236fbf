// Stand-in for the app store's billing SDK (StoreStandIn): the store's product prices and price tiers, and purchases, which the store answers as not paid unless a test's own call has turned paying on; a paid purchase comes with a receipt signed by the store.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace StoreStandIn
{
	public sealed class StorePurchase
	{
		public string productId;
		public string orderId;
		public string receipt;
		public string signature;
	}

	public static class Store
	{
		public const string CurrencySymbol = "$";
		public static readonly float[] PriceTiers = { 0.99f, 1.99f, 2.99f, 3.99f, 4.99f, 5.99f, 6.99f, 7.99f, 8.99f, 9.99f, 14.99f, 19.99f, 24.99f, 29.99f, 49.99f, 99.99f };

		// The store's signing key; the game server stand-in checks receipts with the same key.
		const string SigningKey = "standin-store-signing-key";

		static readonly Dictionary<string, float> prices = new Dictionary<string, float>
		{
			["jewels_10"] = 0.99f, ["jewels_55"] = 4.99f, ["jewels_120"] = 9.99f, ["jewels_260"] = 19.99f, ["jewels_700"] = 49.99f,
			["battle_jewels_6"] = 0.99f, ["battle_jewels_15"] = 1.99f,
			["dd_starterpack14"] = 1.99f, ["dd_starterpack15"] = 2.99f, ["dd_starterpack16"] = 2.99f, ["dd_starterpack17"] = 4.99f,
			["starter_pack_1"] = 3.99f, ["starter_pack_2"] = 7.99f, ["starter_pack_3"] = 9.99f,
			["starter_dragon_10"] = 4.99f, ["starter_dragon_11"] = 6.99f, ["starter_dragon_12"] = 9.99f,
			["starter_jewels_100"] = 1.99f, ["starter_jewels_200"] = 3.99f, ["starter_jewels_300"] = 5.99f,
			["starter_coins_5000"] = 1.99f, ["starter_coins_10000"] = 2.99f, ["starter_coins_20000"] = 4.99f,
			["starter_foods_2000"] = 0.99f, ["starter_foods_5000"] = 1.99f, ["starter_foods_8000"] = 2.99f,
			["jewel_pack_platinum"] = 9.99f, ["jewel_pack_gold"] = 4.99f, ["dragon_aurorex"] = 9.99f, ["limited_discount_jewels"] = 1.99f,
		};

		static bool paying;
		static int orders;

		/// <summary>
		/// For tests only: with on, the store takes payment for every later purchase.
		/// </summary>
		public static void SetPaying(bool on)
		{
			paying = on;
		}

		public static bool TryGetPrice(string productId, out float price)
		{
			return prices.TryGetValue(productId, out price);
		}

		/// <summary>
		/// done gets the purchase, or null and the store's reason when nothing was paid.
		/// </summary>
		public static void Purchase(string productId, string payload, Action<StorePurchase, string> done)
		{
			Console.Error.WriteLine("Store Purchase " + productId + (paying ? ": paid" : ": not paid"));
			if (!prices.ContainsKey(productId))
			{
				done(null, "unknown product " + productId);
				return;
			}
			if (!paying)
			{
				done(null, "payment not made");
				return;
			}
			string orderId = "STANDIN." + ++orders;
			string receipt = "{\"orderId\":\"" + orderId + "\",\"productId\":\"" + productId + "\",\"developerPayload\":\"" + payload + "\"}";
			done(new StorePurchase { productId = productId, orderId = orderId, receipt = receipt, signature = Sign(receipt) }, null);
		}

		static string Sign(string receipt)
		{
			using (HMACSHA256 h = new HMACSHA256(Encoding.UTF8.GetBytes(SigningKey)))
				return Convert.ToHexString(h.ComputeHash(Encoding.UTF8.GetBytes(receipt)));
		}
	}
}
