/*
 * Shows the area-cleared or level-up notice with the level number and a particle effect, then
 * closes on a button or the back key and runs the close callback.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The area-cleared or the player-level-up notice (kind); closing calls the close callback.
/// </summary>
public class AreaLevelUpDialog : Dialog
{
	public enum Kind
	{
		Area,
		LvUp,
	}

	public UILabel title;
	public UILabel word;
	Action _closeCallBack;

	public void Initalize(int level, Kind kind, Kind place)
	{
		SetAnchorCamera(Page_Kind.BATTLE);
		title.text = Localization.Get(kind == Kind.Area ? "AreaClearTitle" : "LvUpTitle");
		// The localized text is a format string whose {0} receives the level.
		word.text = string.Format(Localization.Get(kind == Kind.Area ? "AreaClearWord" : "LvUpWord"), level);
		Instantiate(Resources.Load("Prefab/Particle/LevelUpEffectAdventure"), transform);
	}

	public void SetCloseCallBack(Action callBack)
	{
		_closeCallBack = callBack;
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && IsTopDialog(this))
		{
			ButtonMessageReceiver("OK");
		}
	}

	/// <summary>
	/// Every button name closes the dialog; the name is not checked.
	/// </summary>
	void ButtonMessageReceiver(string buttonName)
	{
		CloseDialog(true, true);
		if (_closeCallBack != null)
		{
			_closeCallBack();
		}
	}
}
