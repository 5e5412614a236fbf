// Stand-in for the app store's billing SDK (StoreStandIn): the store's product prices and price tiers, and purchases, which the store answers as not paid.
using System;
using System.Collections.Generic;

namespace StoreStandIn
{
	public sealed class StorePurchase
	{
		public string receipt;
		public string signature;
	}

	public static class Store
	{
		public const string CurrencySymbol = "$";
		public static readonly float[] PriceTiers = { 0.99f, 1.99f, 2.99f, 3.99f, 4.99f, 5.99f, 6.99f, 7.99f, 8.99f, 9.99f, 14.99f, 19.99f, 24.99f, 29.99f, 49.99f, 99.99f };

		static readonly Dictionary<string, float> prices = new Dictionary<string, float>
		{
			["jewels_10"] = 0.99f, ["jewels_55"] = 4.99f, ["jewels_120"] = 9.99f, ["jewels_260"] = 19.99f, ["jewels_700"] = 49.99f,
			["battle_jewels_6"] = 0.99f, ["battle_jewels_15"] = 1.99f,
			["dd_starterpack14"] = 1.99f, ["dd_starterpack15"] = 2.99f, ["dd_starterpack16"] = 2.99f, ["dd_starterpack17"] = 4.99f,
			["starter_pack_1"] = 3.99f, ["starter_pack_2"] = 7.99f,
			["starter_dragon_10"] = 4.99f, ["starter_dragon_11"] = 6.99f,
			["starter_jewels_100"] = 1.99f, ["starter_jewels_200"] = 3.99f,
			["starter_coins_5000"] = 1.99f, ["starter_coins_10000"] = 2.99f,
			["starter_foods_2000"] = 0.99f, ["starter_foods_5000"] = 1.99f,
			["jewel_pack_platinum"] = 9.99f, ["jewel_pack_gold"] = 4.99f, ["limited_discount_jewels"] = 1.99f,
		};

		public static bool TryGetPrice(string productId, out float price)
		{
			return prices.TryGetValue(productId, out price);
		}

		public static void Purchase(string productId, string payload, Action<StorePurchase, string> done)
		{
			Console.Error.WriteLine("Store Purchase " + productId + ": not paid");
			// Answers at once and never with a purchase: a listed product gets "payment not made",
			// any other id "unknown product"; nothing is charged.
			done(null, prices.ContainsKey(productId) ? "payment not made" : "unknown product " + productId);
		}
	}
}
