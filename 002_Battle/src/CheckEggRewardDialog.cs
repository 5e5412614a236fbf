/*
 * Shows one day's egg reward: the creature's name, its egg sprite and the day as an ordinal; Close
 * or the back key closes it.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Shows the egg that a day of the daily bonus gives.
/// </summary>
public class CheckEggRewardDialog : Dialog
{
	[SerializeField] private UILabel _name;
	[SerializeField] private UILabel _day;
	[SerializeField] private UISprite _egg;

	/// <summary>
	/// The page kind comes from the caller, so the dialog anchors to whichever page opened it.
	/// </summary>
	public void Initialize(int dragonId, Page_Kind pageKind, int day)
	{
		SetAnchorCamera(pageKind);
		_name.text = Dinosaur.GetMasterData(dragonId).name;
		_day.text = Util.OrdinalNumber(day);
		_egg.spriteName = Dinosaur.GetEggName(dragonId);
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "Close":
			CloseDialog();
			break;
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("Close");
	}
}
