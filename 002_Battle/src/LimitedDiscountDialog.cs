using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The limited discount offer: jewels at a discount until its end, bought through the store. A
/// failed purchase leaves the offer open; a purchase made closes it.
/// </summary>
public class LimitedDiscountDialog : Dialog
{
	[SerializeField] private UILabel _remainingTime;
	[SerializeField] private UILabel _jewel;
	[SerializeField] private UILabel _price;

	private LimitedTimeManager.DiscountPrice _priceInfo;

	void OnEnable()
	{
		BillingManager.purchaseEvent += PaymentFinishCallBack;
	}

	void OnDisable()
	{
		BillingManager.purchaseEvent -= PaymentFinishCallBack;
	}

	/// <summary>
	/// startTime and endTime are PST unix times.
	/// </summary>
	public void Initalize(long startTime, long endTime, int availableJewel, LimitedTimeManager.DiscountPrice priceInfo)
	{
		Show(endTime, availableJewel, priceInfo);
	}

	protected void Show(long endTime, int availableJewel, LimitedTimeManager.DiscountPrice priceInfo)
	{
		_priceInfo = priceInfo;
		SetAnchorCamera(Page_Kind.MAIN);
		long unixTimeOfNow = (long)(DinoDateTime.GetDinosaurPstTime(false) - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
		_remainingTime.text = Util.StrRemainingTime((int)(endTime - unixTimeOfNow));
		_jewel.text = string.Format("x{0:#,0}", availableJewel);
		_price.text = BillingManager.GetLocalCurrencyText(LimitedTimeManager.GetProductPrice(priceInfo.productId));
		BillingManager.SetBillingBusy(false);
	}

	protected void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "PurchaseButton":
			BillingManager.BuyRequest(_priceInfo.productId, gameObject.name);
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
			CloseDialog();
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("Close");
	}
}
