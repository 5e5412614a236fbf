using UnityEngine;
using DinosaurLib;

/// <summary>
/// Tells that the creatures collected now open a new area (the one the map stored last).
/// </summary>
public class AdventureKeyRelease : Dialog
{
	public UILabel word;

	public void Initalize()
	{
		SetAnchorCamera(Page_Kind.ADVENTER_TO_SHOP);
		word.text = string.Format(Localization.Get("AdventureKeyReleaseWord"), PlayerPrefs.GetInt("ReleaseAreaKey", 0));
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && IsTopDialog(this))
		{
			ButtonMessageReceiver("OK");
		}
	}

	void ButtonMessageReceiver(string buttonName)
	{
		CloseDialog(true, true);
	}
}
