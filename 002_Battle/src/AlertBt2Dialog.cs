using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// An alert with yes and no: icon, title and text; either button closes it and tells the callback
/// which one it was. The back key counts as no.
/// </summary>
public class AlertBt2Dialog : Dialog
{
	[SerializeField]
	private UISprite _icon;
	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _word;

	private Action<bool> _callback;

	public void Initalize(ICON_TYPE type, string title, string word, Page_Kind kind, string[] buttonLabels, Action<bool> callback)
	{
		SetAnchorCamera(kind);
		_icon.spriteName = "Icon_Cmm_" + type;
		_title.text = title;
		_word.text = word;
		_callback = callback;
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (buttonName == "YesButton" || buttonName == "NoButton")
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
			CloseDialog();
			if (_callback != null)
			{
				_callback(buttonName == "YesButton");
			}
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			ButtonMessageReceiver("NoButton");
		}
	}
}
