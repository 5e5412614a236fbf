/*
 * Initalize fills every label from the GuildBaseInfo and the guild master data and shows the join
 * button only to a player outside a guild. The join button hides itself and sends a join request.
 * GuildJoinRequestReceiver then either shows an error and brings the button back, or stores the
 * guild as the player's, saves, switches the guild room page and refreshes every
 * GuildBadgeNameInfo, or reports that the request is waiting.
 */
using DinosaurLib;
using Guild;
using UnityEngine;

/// <summary>
/// A guild's detail, with the join request for a player who has no guild.
/// </summary>
public class GuildInfoDialog : Dialog
{
	public const string PREFAB_PATH = "Prefab/Guild/GuildInfoDialog";

	public enum Parent_Kind
	{
		GUILD_SEARCH,
	}

	// guildJoin's answer when the player joined; else the guild keeps the request for its approval.
	private const int JOIN_DONE = 1;
	[SerializeField] UISprite _markIcon;
	[SerializeField] UISprite _titleMark;
	[SerializeField] UILabel _nameLabel;
	[SerializeField] UILabel _memberLabel;
	[SerializeField] UILabel _pointLabel;
	[SerializeField] UILabel _countryLabel;
	[SerializeField] UILabel _necPointLabel;
	[SerializeField] UILabel _approvalLabel;
	[SerializeField] UILabel _treasureLabel;
	[SerializeField] UILabel _messageLabel;
	private GameObject _joinBtn;
	private GuildBaseInfo _guildInfo;

	public void Initalize(Parent_Kind parentKind, bool isJoinGuild, GuildBaseInfo guildInfo, GuildSettingParam.GuildTreasureState treasureState)
	{
		SetAnchorCamera(Page_Kind.MAIN);
		_guildInfo = guildInfo;
		// Example: coatArms 12 gives Icon_Clan_Clan_Badge012.
		_markIcon.spriteName = string.Format("Icon_Clan_Clan_Badge{0:d3}", guildInfo.coatArms);
		_titleMark.spriteName = string.Format("Icon_Clan_Clan_TitleClan{0}", guildInfo.titleMark);
		// The mark shows only for values 1 to 3; 0 or any other value hides it.
		_titleMark.gameObject.SetActive(guildInfo.titleMark >= 1 && guildInfo.titleMark <= 3);
		_nameLabel.text = guildInfo.name;
		// Shows members against the master cap, for example 12/30.
		_memberLabel.text = guildInfo.memberCount + "/" + DApiReceiverData.masterGuildBase.memberLimit;
		_pointLabel.text = guildInfo.guildTotalTrophy.ToString();
		_countryLabel.text = GuildManager.GetCountryName(guildInfo.localCountryCode);
		_necPointLabel.text = guildInfo.necPoint.ToString();
		_approvalLabel.text = Localization.Get(guildInfo.needApproval ? "GuildNeedApproval" : "GuildFreeJoin");
		// In the treasure season the guild's points give the level of its treasure.
		_treasureLabel.gameObject.SetActive(false);
		if (treasureState == GuildSettingParam.GuildTreasureState.OPEN && DApiReceiverData.masterGuildTreasure != null)
		{
			foreach (MasterGuildTreasuresInfo treasure in DApiReceiverData.masterGuildTreasure.masterGuildTreasuresInfos)
			{
				// Bounds are inclusive and the loop does not stop, so where tiers overlap the last
				// match sets the level; with no match the label stays hidden.
				if (treasure.minPoint <= guildInfo.guildTotalTrophy && guildInfo.guildTotalTrophy <= treasure.maxPoint)
				{
					_treasureLabel.text = string.Format(Localization.Get("GuildTreasureLevel"), treasure.level);
					_treasureLabel.gameObject.SetActive(true);
				}
			}
		}
		_messageLabel.text = string.Empty;
		// A direct child named JoinBtn must exist; the reference is kept for JoinRequest and the
		// reply.
		_joinBtn = transform.Find("JoinBtn").gameObject;
		_joinBtn.SetActive(!isJoinGuild);
	}

	void ButtonMessageReceiver(string val)
	{
		if (BusyDialog())
		{
			return;
		}
		switch (val)
		{
		case "JoinBtn":
			JoinRequest();
			break;
		case "CloseBtn":
			CloseDialog();
			break;
		}
	}

	private void JoinRequest()
	{
		// Hidden at once, so a second tap cannot send another request before the reply.
		_joinBtn.SetActive(false);
		DApiAccess request = gameObject.AddComponent<DApiAccess>();
		request.SetSendMsg(gameObject, "GuildJoinRequestReceiver");
		StartCoroutine(request.getGuildJoinRequest(DApiReceiverData.playerData.playerNo, (int)_guildInfo.id));
	}

	private void GuildJoinRequestReceiver(DApiAccessResult p)
	{
		DebugPlayMode.Log("GuildJoinRequestReceiver code:" + p.code + " p:" + p.msg);
		if (p.code != DApiAccessResult.EnumResult.RECEV_OK)
		{
			_messageLabel.text = Localization.Get("GuildJoinError");
			_joinBtn.SetActive(true);
			return;
		}
		if (((GuildJoinRequest)p.apiObjData).datas == JOIN_DONE)
		{
			// The guild id and time are set locally before the save sends the player data.
			DApiReceiverData.playerData.guildData.oldId = (int)_guildInfo.id;
			DApiReceiverData.playerData.guildData.oldIdUpdateTime = DinoDateTime.GetDinosaurPstTime();
			AccountManager.SendPlayerData(null, AccountManager.PlayerDataSaveMode.Normal);
			_messageLabel.text = Localization.Get("GuildJoinComplete");
			GuildRoom.GetGUI().ChangePage();
			// Reads the oldId set above, so it must come after that assignment.
			GuildBadgeNameInfo.ForceUpdate();
		}
		else
		{
			_messageLabel.text = Localization.Get("GuildJoinRequested");
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			CloseDialog();
		}
	}
}
