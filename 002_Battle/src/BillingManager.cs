using System;
using System.Collections.Generic;
using System.Globalization;
using DinosaurLib;
using StoreStandIn;
using UnityEngine;

/// <summary>
/// In-app purchases through the store: a purchase the store reports paid is checked by the game
/// server (receipt), then its contents are given and the player data is saved; purchaseEvent
/// tells the result. Lives on a BillingManager object made by the first purchase.
/// </summary>
public class BillingManager : MonoBehaviour
{
	public enum BillingReturn
	{
		PurchaseSucceeded,
		ReceiptCheckError,
		PlayerDataSendError,
		SDKError,
	}

	public static event Action<BillingReturn> purchaseEvent;

	private static bool _billingBusy = false;
	private static BillingManager _billingManager;

	private string _productId;

	public static void SetBillingBusy(bool busy)
	{
		_billingBusy = busy;
	}

	public static string GetLocalCurrencyText(float price)
	{
		return Store.CurrencySymbol + price.ToString("#,0.00", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Ignored while another purchase runs. callbackObjectName goes with the order as its payload.
	/// </summary>
	public static void BuyRequest(string productId, string callbackObjectName, int kind = 0)
	{
		if (_billingBusy)
		{
			return;
		}
		_billingBusy = true;
		NowLoading.SetLoadingDragon(true, true);
		if (_billingManager == null)
		{
			GameObject go = new GameObject("BillingManager");
			DontDestroyOnLoad(go);
			_billingManager = go.AddComponent<BillingManager>();
			go.AddComponent<DApiAccess>().SetSendMsg(go, "CallbackCheckReceipt");
		}
		_billingManager._productId = productId;
		Store.Purchase(productId, callbackObjectName, _billingManager.PurchaseFinished);
	}

	private void PurchaseFinished(StorePurchase purchase, string error)
	{
		if (purchase == null)
		{
			Debug.Log("BillingManager purchase failed: " + error);
			Finish(BillingReturn.SDKError);
			return;
		}
		MasterPurchaseItem item = Array.Find(DApiReceiverData.masterPurchaseLists.items, i => i.productID == _productId);
		ReceiptInfo receipt = new ReceiptInfo { masterId = item == null ? 0 : item.id, productId = _productId, receipt = purchase.receipt, signature = purchase.signature };
		StartCoroutine(GetComponent<DApiAccess>().CheckReceipt(DApiReceiverData.playerData.playerNo, receipt));
	}

	private void CallbackCheckReceipt(DApiAccessResult result)
	{
		if (result.code != DApiAccessResult.EnumResult.RECEV_OK)
		{
			Finish(BillingReturn.ReceiptCheckError);
			return;
		}
		Give(_productId);
		AccountManager.SendPlayerData(r => Finish(r.code == DApiAccessResult.EnumResult.RECEV_OK ? BillingReturn.PurchaseSucceeded : BillingReturn.PlayerDataSendError), AccountManager.PlayerDataSaveMode.Normal);
	}

	/// <summary>
	/// The contents of the product as its master data states them: jewels of a purchase item, the
	/// coins, jewels, foods and dragon egg of a starter bundle, the days of a jewel pack, and what
	/// the limited offers give.
	/// </summary>
	private static void Give(string productId)
	{
		PlayerData player = DApiReceiverData.playerData;
		foreach (MasterPurchaseItem item in DApiReceiverData.masterPurchaseLists.items)
		{
			if (item.productID == productId)
			{
				player.statusInfo.jewels += item.amount;
			}
		}
		foreach (MasterStarterBundleDetail bundle in DApiReceiverData.masterStarterBundleDetails)
		{
			if (bundle.packProductIdAndroid == productId)
			{
				player.statusInfo.coins += bundle.coins;
				player.statusInfo.jewels += bundle.jewels;
				player.statusInfo.foods += bundle.foods;
				if (player.havingStorageEggs == null)
				{
					player.havingStorageEggs = new List<int>();
				}
				player.havingStorageEggs.Add(bundle.dragonId);
			}
		}
		MasterJewelPack[] packs = DApiReceiverData.masterJewelPacks ?? new MasterJewelPack[0];
		for (int i = 0; i < packs.Length && player.jewelPackStatus != null && i < player.jewelPackStatus.Length; i++)
		{
			if (packs[i].productIdAndroid == productId)
			{
				player.jewelPackStatus[i] = (int)(DinoDateTime.GetDinosaurPstTime() - DateTime.MinValue).TotalDays + packs[i].days;
			}
		}
		LimitedTimeManager.SetPurchased(productId);
	}

	private static void Finish(BillingReturn result)
	{
		_billingBusy = false;
		if (purchaseEvent != null)
		{
			purchaseEvent(result);
		}
	}
}
