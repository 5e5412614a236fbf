/*
 * Reads the previous and current class ids from the stored league info and shows both; OK, or the
 * Android back button routed through the same handler, closes the dialog.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Tells that the player's league class went up or down: the class before and the class now.
/// </summary>
public class LeagueClassChangeDialog : Dialog
{
	[SerializeField] private UILabel _beforeClass;
	[SerializeField] private UILabel _nowClass;
	[SerializeField] private UILabel _info;

	public void Initalize()
	{
		SetAnchorCamera(Page_Kind.MAIN);
		ArenaBattle.LeagueInfoBase infoBase = DApiReceiverData.leagueInfo.infoBase;
		_beforeClass.text = infoBase.beforeLeagueClassId.ToString();
		_nowClass.text = infoBase.leagueClassId.ToString();
		// A higher id than before shows the rise text; any other case, including equal ids such as
		// 3 and 3, shows LeagueClassDown.
		_info.text = Localization.Get(infoBase.leagueClassId > infoBase.beforeLeagueClassId ? "LeagueClassUp" : "LeagueClassDown");
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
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
