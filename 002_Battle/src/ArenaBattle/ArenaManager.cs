using System;
using DinosaurLib;

namespace ArenaBattle
{
	public static class ArenaManager
	{
		/// <summary>
		/// Orbs come back one every masterArenaOrbUpdateTime seconds up to this count.
		/// </summary>
		private const int ARENA_ORB_MAX = 3;

		public static bool IsArenaSeason()
		{
			LeagueInfo info = DApiReceiverData.leagueInfo;
			return info != null && info.infoBase != null && DinoDateTime.GetDinosaurPstTime() < info.infoBase.endDatetime;
		}

		public static bool CheckLeagueFeverEvent()
		{
			LeagueFeverEvent fever = DApiReceiverData.leagueFeverEvent;
			return fever != null && DinoDateTime.GetDinosaurPstTime() < fever.end;
		}

		/// <summary>
		/// Adds the orbs recovered since arenaOrbUpdateTime and moves that time on by the orbs
		/// added; at the maximum the clock stays at now.
		/// </summary>
		public static void ArenaOrbUp()
		{
			PlayerData player = DApiReceiverData.playerData;
			DateTime now = DinoDateTime.GetDinosaurPstTime();
			if (player.nowArenaOrb >= ARENA_ORB_MAX)
			{
				player.arenaOrbUpdateTime = now;
				return;
			}
			int up = (int)((now - player.arenaOrbUpdateTime).TotalSeconds / DApiReceiverData.masterArenaOrbUpdateTime);
			if (up <= 0)
			{
				return;
			}
			player.nowArenaOrb = Math.Min(player.nowArenaOrb + up, ARENA_ORB_MAX);
			player.arenaOrbUpdateTime = player.nowArenaOrb >= ARENA_ORB_MAX ? now : player.arenaOrbUpdateTime.AddSeconds(up * DApiReceiverData.masterArenaOrbUpdateTime);
		}
	}
}
