/*
 * Initalize lists each detail ranking as its rank and guild id, for example 1. 42, one per line; a
 * missing ranking leaves the list empty. Close and the back key only close it.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The guilds' ranking in the current league.
/// </summary>
public class LeagueClanRankingDialog : Dialog
{
	[SerializeField] private UILabel _ranking;

	public void Initalize()
	{
		SetAnchorCamera(Page_Kind.MAIN);
		ClanMasterRanking clanRanking = DApiReceiverData.leagueData.comClanRanking;
		_ranking.text = string.Empty;
		if (clanRanking != null && clanRanking.detailRankings != null)
		{
			foreach (ClanDetailRanking detail in clanRanking.detailRankings)
			{
				_ranking.text += string.Format("{0}. {1}\n", detail.ranking, detail.guildId);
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
