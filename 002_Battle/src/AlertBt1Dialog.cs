using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// An alert with one button: icon, title and text; the button, or the device's back key, closes it
/// and runs the callback.
/// </summary>
public class AlertBt1Dialog : Dialog
{
	[SerializeField]
	private UISprite _icon;
	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _word;
	[SerializeField]
	private UILabel _buttonLabel;

	private Action _callback;

	public void Initalize(ICON_TYPE type, string title, string word, Page_Kind kind, Action callback, bool backKey = true, string buttonLabel = "OK")
	{
		SetAnchorCamera(kind);
		_icon.spriteName = "Icon_Cmm_" + type;
		_title.text = title;
		_word.text = word;
		_buttonLabel.text = buttonLabel;
		_callback = callback;
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (buttonName == "OKButton")
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
			CloseDialog();
			if (_callback != null)
			{
				_callback();
			}
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			ButtonMessageReceiver("OKButton");
		}
	}
}
