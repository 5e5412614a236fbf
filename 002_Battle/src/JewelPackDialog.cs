/*
 * Initalize shows the pack's name, jewels, days and local price; both the price and the purchase
 * use its Android product id. The purchase button sends a buy request, and the store's answer
 * comes back through BillingManager.purchaseEvent, which this dialog listens to only while
 * enabled. Loading is finished on any answer; only a success closes anything.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// A jewel pack: jewels each day for some days, bought through the store. A failed purchase leaves
/// it open; a purchase made closes it and the selection it came from.
/// </summary>
public class JewelPackDialog : Dialog
{
	[SerializeField] private UILabel _name;
	[SerializeField] private UILabel _jewel;
	[SerializeField] private UILabel _days;
	[SerializeField] private UILabel _price;

	private MasterJewelPack _jewelPack;
	private JewelPackSelectionDialog _selection;

	void OnEnable()
	{
		BillingManager.purchaseEvent += PaymentFinishCallBack;
	}

	void OnDisable()
	{
		// Unsubscribing on disable keeps a closed dialog from reacting to later purchases.
		BillingManager.purchaseEvent -= PaymentFinishCallBack;
	}

	public void Initalize(MasterJewelPack jewelPack, JewelPackSelectionDialog selection, Action callback)
	{
		_jewelPack = jewelPack;
		_selection = selection;
		SetAnchorCamera(Page_Kind.MAIN);
		_name.text = jewelPack.name;
		_jewel.text = string.Format("x{0}", jewelPack.jewels);
		_days.text = jewelPack.days.ToString();
		_price.text = BillingManager.GetLocalCurrencyText(LimitedTimeManager.GetProductPrice(jewelPack.productIdAndroid));
		BillingManager.SetBillingBusy(false);
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "PurchaseButton":
			BillingManager.BuyRequest(_jewelPack.productIdAndroid, gameObject.name);
			break;
		case "Close":
			CloseDialog();
			break;
		}
	}

	public void PaymentFinishCallBack(BillingManager.BillingReturn bill)
	{
		PlatformManager.FinishLoading();
		if (bill == BillingManager.BillingReturn.PurchaseSucceeded)
		{
			// A null selection is allowed; then only this dialog closes.
			if (_selection != null)
				_selection.CloseDialog();
			CloseDialog();
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("Close");
	}
}
