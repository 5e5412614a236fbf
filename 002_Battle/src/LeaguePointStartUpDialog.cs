using System;
using UnityEngine;
using ArenaBattle;
using DinosaurLib;

/// <summary>
/// At the start, the defences fought since the last start: each log is shown once a league.
/// </summary>
public class LeaguePointStartUpDialog : Dialog
{
	[SerializeField] private UILabel _log;

	private const string KEY_SHOWED_LEAGUE_ID = "ShowedDefenseLogLeagueId";
	private const string KEY_SHOWED_LOG_ID = "ShowedDefenseLogId";

	/// <summary>
	/// A new league forgets the logs shown in the last one.
	/// </summary>
	public static void InitShowedDefenseLog(int leagueId)
	{
		if (PlayerPrefs.GetInt(KEY_SHOWED_LEAGUE_ID, 0) != leagueId)
		{
			PlayerPrefs.SetInt(KEY_SHOWED_LEAGUE_ID, leagueId);
			PlayerPrefs.SetInt(KEY_SHOWED_LOG_ID, 0);
		}
	}

	/// <summary>
	/// The logs newer than the last one shown; log ids grow with time.
	/// </summary>
	public static DinoArenaBattleLeagueLogBase[] filterDefendLog(DinoArenaBattleLeagueLogBase[] logs)
	{
		int showedId = PlayerPrefs.GetInt(KEY_SHOWED_LOG_ID, 0);
		return Array.FindAll(logs, log => log.id > showedId);
	}

	public void Initalize(DinoArenaBattleLeagueLogBase[] logs)
	{
		SetAnchorCamera(Page_Kind.MAIN);
		int showedId = PlayerPrefs.GetInt(KEY_SHOWED_LOG_ID, 0);
		_log.text = string.Empty;
		foreach (DinoArenaBattleLeagueLogBase log in logs)
		{
			_log.text += string.Format("{0} {1:+#,0;-#,0;0}\n", log.playerName, log.point);
			showedId = Math.Max(showedId, log.id);
		}
		PlayerPrefs.SetInt(KEY_SHOWED_LOG_ID, showedId);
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
