using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The league prize: the place reached and the jewels it brings, which OK gives to the player
/// before the caller reports the gift received.
/// </summary>
public class LeaguePrizeDialog : Dialog
{
	[SerializeField] private UILabel _rank;
	[SerializeField] private UILabel _jewel;

	private GiftReceiveData _giftReceiveData;
	private Action _callback;

	public void Initalize(int rank, GiftReceiveData giftReceiveData, Action callback)
	{
		_giftReceiveData = giftReceiveData;
		_callback = callback;
		SetAnchorCamera(Page_Kind.MAIN);
		_rank.text = Util.OrdinalNumber(rank);
		_jewel.text = string.Format("x{0}", giftReceiveData.acqJewel);
	}

	protected void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
			DApiReceiverData.playerData.statusInfo.jewels += _giftReceiveData.acqJewel;
			if (_callback != null)
				_callback();
			CloseDialog();
			break;
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("OKButton");
	}
}
