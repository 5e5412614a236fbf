using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Jewels for sale (the purchase master's items), each bought through the store by its button
/// Buy1, Buy2, ... A failed purchase leaves the dialog open; a purchase made closes it.
/// </summary>
public class ValuesDialog : Dialog
{
	[SerializeField] private UILabel _list;

	void OnEnable()
	{
		BillingManager.purchaseEvent += PaymentFinishCallBack;
	}

	void OnDisable()
	{
		BillingManager.purchaseEvent -= PaymentFinishCallBack;
	}

	public void Initalize()
	{
		SetAnchorCamera(Page_Kind.MAIN);
		_list.text = string.Empty;
		foreach (MasterPurchaseItem item in Offers())
		{
			_list.text += string.Format("{0} x{1:#,0} {2}\n", item.name, item.amount, BillingManager.GetLocalCurrencyText(item.price));
		}
		BillingManager.SetBillingBusy(false);
	}

	// The offers of kind 2 are the battle's own (BattleInValue).
	private static MasterPurchaseItem[] Offers()
	{
		return Array.FindAll(DApiReceiverData.masterPurchaseLists.items, item => item.buyKind == 1);
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		if (val.StartsWith("Buy"))
		{
			BillingManager.BuyRequest(Offers()[int.Parse(val.Substring("Buy".Length)) - 1].productID, gameObject.name);
		}
		else if (val == "Close")
		{
			CloseDialog();
		}
	}

	public void PaymentFinishCallBack(BillingManager.BillingReturn bill)
	{
		PlatformManager.FinishLoading();
		if (bill == BillingManager.BillingReturn.PurchaseSucceeded)
		{
			CloseDialog();
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("Close");
	}
}
