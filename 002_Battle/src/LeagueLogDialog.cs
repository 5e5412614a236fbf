/*
 * Initalize sets the title from the key LeagueLog plus the tab's name and lists each defense log
 * entry as player name and points; the tab changes only the title. A missing league info leaves
 * the list empty.
 */
using UnityEngine;
using ArenaBattle;
using DinosaurLib;

/// <summary>
/// The league log: who attacked the player's team this season and the points won or lost.
/// </summary>
public class LeagueLogDialog : Dialog
{
	[SerializeField] private UILabel _title;
	[SerializeField] private UILabel _log;

	public void Initalize(LeagueLogCategoryTab.TAB tab)
	{
		SetAnchorCamera(Page_Kind.MAIN);
		_title.text = Localization.Get("LeagueLog" + tab);
		_log.text = string.Empty;
		if (DApiReceiverData.leagueInfo != null && DApiReceiverData.leagueInfo.defenseLogs != null)
		{
			foreach (DinoArenaBattleLeagueLogBase log in DApiReceiverData.leagueInfo.defenseLogs)
			{
				// Signed points with grouping: 1200 shows +1,200, -30 shows -30 and 0 shows 0.
				_log.text += string.Format("{0} {1:+#,0;-#,0;0}\n", log.playerName, log.point);
			}
		}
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
