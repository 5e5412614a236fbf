/*
 * Every enabled instance is kept in a static list, so ForceUpdate, which GuildInfoDialog calls
 * after a join, can refresh them all. A refresh hides both widgets unless the player's level
 * reaches the guild minimum and the player is in a guild; otherwise it asks the server for the
 * guild by the stored guild id, and GuildInfoReceiver fills badge and name when the answer
 * arrives.
 */
using System.Collections.Generic;
using DinosaurLib;
using UnityEngine;

namespace Guild
{
	/// <summary>
	/// The badge and the name of the player's guild, shown once the player's level opens the guild
	/// and the player has joined one.
	/// </summary>
	public class GuildBadgeNameInfo : MonoBehaviour
	{
		static readonly List<GuildBadgeNameInfo> infos = new List<GuildBadgeNameInfo>();
		[SerializeField] UISprite _badge;
		[SerializeField] UILabel _name;
		DApiAccess _api;

		public static void ForceUpdate()
		{
			// Iterates a copy, so the list may change during the loop.
			foreach (GuildBadgeNameInfo info in infos.ToArray())
			{
				info.UpdateInfo();
			}
		}

		void OnEnable()
		{
			infos.Add(this);
			UpdateInfo();
		}

		void OnDisable()
		{
			infos.Remove(this);
		}

		void UpdateInfo()
		{
			bool show = CalcPlayerLv.CalcLv() >= DApiReceiverData.masterGuildMinLv && GuildManager.isJoinGuild;
			_badge.gameObject.SetActive(show);
			_name.gameObject.SetActive(show);
			if (!show)
			{
				return;
			}
			if (_api == null)
			{
				// Created once and reused; its replies arrive at GuildInfoReceiver.
				_api = gameObject.AddComponent<DApiAccess>();
				_api.SetSendMsg(gameObject, "GuildInfoReceiver");
			}
			StartCoroutine(_api.GetGuildInfoForId(DApiReceiverData.playerData.guildData.oldId));
		}

		void GuildInfoReceiver(DApiAccessResult p)
		{
			GuildBaseInfo guildInfo = p.apiObjData as GuildBaseInfo;
			if (p.code == DApiAccessResult.EnumResult.RECEV_OK && guildInfo != null)
			{
				// Example: coatArms 5 gives Icon_Clan_Clan_Badge005; a failed reply keeps what was
				// already shown.
				_badge.spriteName = string.Format("Icon_Clan_Clan_Badge{0:d3}", guildInfo.coatArms);
				_name.text = guildInfo.name;
			}
		}
	}
}
