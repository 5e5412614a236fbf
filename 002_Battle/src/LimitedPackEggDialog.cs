/*
 * Initialize names the egg from its master data and picks its sprite through GetEggName; OK or the
 * back key runs the callback and then closes.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// After a pack is bought: the egg it brought.
/// </summary>
public class LimitedPackEggDialog : Dialog
{
	[SerializeField] private UILabel _name;
	[SerializeField] private UISprite _egg;

	private Action _callback;

	public void Initialize(int eggId, Action callback)
	{
		_callback = callback;
		SetAnchorCamera(Page_Kind.MAIN);
		_name.text = Dinosaur.GetMasterData(eggId).name;
		_egg.spriteName = Dinosaur.GetEggName(eggId);
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
			// A null callback is allowed; the dialog still closes.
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
