using System;
using System.Collections.Generic;
using DinosaurLib;
using StoreStandIn;

/// <summary>
/// The limited-time offers: the starter packs of the player's starterPackStatuses (keyed by the
/// pack's product id), the limited discounts of masterLimitedDiscountInfos, the jewel packs, and
/// the store prices they are sold at.
/// </summary>
public static class LimitedTimeManager
{
	public class DiscountPrice
	{
		public string productId;
		public bool sellFlag;
	}

	public class StarterPackItemInfo
	{
		public int uiKind;
		/// <summary>
		/// When the offer ends, in seconds from the end of the tutorial.
		/// </summary>
		public int remainTime;
		public DiscountPrice discountPrice;
	}

	public class LimitedDiscountInfo
	{
		public int masterID;
		public long startTime;
		public long endTime;
		public int availableJewel;
		public int availableEgg;
		public int uiKind;
	}

	/// <summary>
	/// Refilled in place from the player's data by GetPackPriceInfo, so queries kept on it stay
	/// current.
	/// </summary>
	public static readonly List<StarterPackItemInfo> _masterStarterPackItemInfos = new List<StarterPackItemInfo>();

	private static LimitedDiscountInfo _discountPackDiscountInfo;

	private static void SetMasterStarterPackItemInfos()
	{
		_masterStarterPackItemInfos.Clear();
		if (DApiReceiverData.playerData == null || DApiReceiverData.playerData.starterPackStatuses == null)
		{
			return;
		}
		foreach (KeyValuePair<string, StarterPackStatus> pack in DApiReceiverData.playerData.starterPackStatuses)
		{
			_masterStarterPackItemInfos.Add(new StarterPackItemInfo
			{
				uiKind = pack.Value.uiKind,
				remainTime = (int)pack.Value.activatedPstTimeFromEndTutorial + pack.Value.remainTime,
				discountPrice = new DiscountPrice { productId = pack.Key, sellFlag = !pack.Value.hasPurchased },
			});
		}
	}

	/// <summary>
	/// The pack on offer now: the first one not bought whose offer has not ended, else null.
	/// </summary>
	public static StarterPackItemInfo GetPackPriceInfo()
	{
		SetMasterStarterPackItemInfos();
		return _masterStarterPackItemInfos.Find(IsEnableStarterPack);
	}

	public static bool IsEnableStarterPack(StarterPackItemInfo info)
	{
		return info != null && info.discountPrice.sellFlag && GetStartPackRemainingTimeLeft(info) > 0;
	}

	public static int GetStartPackRemainingTimeLeft(StarterPackItemInfo info)
	{
		return info.remainTime - (int)GetPstTimeFromEndTutorial();
	}

	/// <summary>
	/// Seconds since the player ended the tutorial (its time unset reads as long ago).
	/// </summary>
	public static double GetPstTimeFromEndTutorial()
	{
		return (DinoDateTime.GetDinosaurPstTime() - DApiReceiverData.playerData.tutorialEndeTime).TotalSeconds;
	}

	/// <summary>
	/// Seconds left of the bought jewel pack, 0 when none runs; its status is the PST day the pack
	/// ends on (days from DateTime.MinValue), 0 while not bought.
	/// </summary>
	public static int GetJewelPackRemainingTimeLeft(MasterJewelPack jewelPack)
	{
		int index = Array.IndexOf(DApiReceiverData.masterJewelPacks, jewelPack);
		int[] status = DApiReceiverData.playerData.jewelPackStatus;
		if (index < 0 || status == null || index >= status.Length || status[index] == 0)
		{
			return 0;
		}
		double left = (DateTime.MinValue.AddDays(status[index]) - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
		return left > 0 ? (int)left : 0;
	}

	private static long GetPstUnixTime()
	{
		return (long)(DinoDateTime.GetDinosaurPstTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
	}

	private static bool IsBoughtDiscount(int masterID)
	{
		List<int> bought = DApiReceiverData.playerData.discountPackDiscountBillingLists;
		return bought != null && bought.Contains(masterID);
	}

	/// <summary>
	/// The first limited discount running now that the player has not bought, else null.
	/// </summary>
	public static LimitedDiscountInfo GetEnableLimitedDiscountInfo()
	{
		if (DApiReceiverData.masterLimitedDiscountInfos == null)
		{
			return null;
		}
		long now = GetPstUnixTime();
		foreach (MasterLimitedDiscountInfo master in DApiReceiverData.masterLimitedDiscountInfos)
		{
			if (master.startTime < now && now < master.endTime && !IsBoughtDiscount(master.id))
			{
				return new LimitedDiscountInfo { masterID = master.id, startTime = master.startTime, endTime = master.endTime, availableJewel = master.availableJewel, availableEgg = master.availableEgg, uiKind = master.uiKind };
			}
		}
		return null;
	}

	public static DiscountPrice GetLimitedDiscountPriceInfo(int masterID)
	{
		MasterLimitedDiscountInfo master = Array.Find(DApiReceiverData.masterLimitedDiscountInfos, m => m.id == masterID);
		return master == null ? null : new DiscountPrice { productId = master.productId, sellFlag = !IsBoughtDiscount(masterID) };
	}

	/// <summary>
	/// The discount whose product the store sells now; buying that product gives its contents.
	/// </summary>
	public static void SetDiscountPackDiscountInfo(LimitedDiscountInfo info)
	{
		_discountPackDiscountInfo = info;
	}

	/// <summary>
	/// Records a bought product: a starter pack is no longer sold, the discount set now gives its
	/// jewels and egg once.
	/// </summary>
	public static void SetPurchased(string productId)
	{
		PlayerData player = DApiReceiverData.playerData;
		StarterPackStatus status;
		if (player.starterPackStatuses != null && player.starterPackStatuses.TryGetValue(productId, out status))
		{
			status.hasPurchased = true;
		}
		LimitedDiscountInfo info = _discountPackDiscountInfo;
		DiscountPrice price = info == null ? null : GetLimitedDiscountPriceInfo(info.masterID);
		if (price != null && price.productId == productId && price.sellFlag)
		{
			if (player.discountPackDiscountBillingLists == null)
			{
				player.discountPackDiscountBillingLists = new List<int>();
			}
			player.discountPackDiscountBillingLists.Add(info.masterID);
			player.statusInfo.jewels += info.availableJewel;
			if (info.availableEgg > 0)
			{
				if (player.havingStorageEggs == null)
				{
					player.havingStorageEggs = new List<int>();
				}
				player.havingStorageEggs.Add(info.availableEgg);
			}
			_discountPackDiscountInfo = null;
		}
	}

	public static float GetProductPrice(string productId)
	{
		float price;
		return Store.TryGetPrice(productId, out price) ? price : 0f;
	}

	/// <summary>
	/// The store's next price tier above price (shown as the price before the discount).
	/// </summary>
	public static float CalUpperTier(string productId, float price)
	{
		foreach (float tier in Store.PriceTiers)
		{
			if (tier > price)
			{
				return tier;
			}
		}
		return price;
	}
}
