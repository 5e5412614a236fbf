/*
 * Initalize takes the pack info from LimitedTimeManager and hands it to Show, which subclasses can
 * also call with their own info. Both price and purchase use the discount price's product id. The
 * store's answer arrives through BillingManager.purchaseEvent while the dialog is enabled; on
 * success the virtual PurchaseSucceeded runs, which here only closes, so subclasses can add steps.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The starter pack offer for a limited time: its price and time left, bought through the store.
/// A failed purchase leaves the offer open; a purchase made closes it.
/// </summary>
public class LimitedPackDialog : Dialog
{
	[SerializeField] private UILabel _remainingTime;
	[SerializeField] private UILabel _price;

	private LimitedTimeManager.StarterPackItemInfo _itemInfo;

	void OnEnable()
	{
		BillingManager.purchaseEvent += PaymentFinishCallBack;
	}

	void OnDisable()
	{
		BillingManager.purchaseEvent -= PaymentFinishCallBack;
	}

	public void Initalize(int remainingTime, Action<bool> callback)
	{
		Show(LimitedTimeManager.GetPackPriceInfo(), remainingTime);
	}

	protected void Show(LimitedTimeManager.StarterPackItemInfo itemInfo, int remainingTime)
	{
		_itemInfo = itemInfo;
		SetAnchorCamera(Page_Kind.MAIN);
		// The time left is drawn once, as given.
		_remainingTime.text = Util.StrRemainingTime(remainingTime);
		_price.text = BillingManager.GetLocalCurrencyText(LimitedTimeManager.GetProductPrice(itemInfo.discountPrice.productId));
		BillingManager.SetBillingBusy(false);
	}

	protected void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "PurchaseButton":
			BillingManager.BuyRequest(_itemInfo.discountPrice.productId, gameObject.name);
			break;
		case "Close":
			CloseDialog();
			break;
		}
	}

	public void PaymentFinishCallBack(BillingManager.BillingReturn bill)
	{
		// Loading ends on every answer, failed or not.
		PlatformManager.FinishLoading();
		if (bill == BillingManager.BillingReturn.PurchaseSucceeded)
		{
			PurchaseSucceeded();
		}
	}

	protected virtual void PurchaseSucceeded()
	{
		CloseDialog();
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("Close");
	}
}
