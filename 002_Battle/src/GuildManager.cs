using System;
using DinosaurLib;

/// <summary>
/// The player's guild state and the guild's shared rules: countries, the treasure season.
/// </summary>
public static class GuildManager
{
	public enum UiKind
	{
		SEARCH,
	}

	public const string ALL_COUNTRY_CODE = "all";
	public static readonly string[] COUNTRY_CODES = { ALL_COUNTRY_CODE, "JP", "US", "GB", "FR", "DE", "KR", "TW", "CN", "CA", "AU" };

	/// <summary>
	/// The player belongs to the guild kept in guildData.oldId; 0 is none.
	/// </summary>
	public static bool isJoinGuild
	{
		get { return DApiReceiverData.playerData.guildData.oldId != 0; }
	}

	public static string GetCountryName(string countryCode)
	{
		return Localization.Get(countryCode == ALL_COUNTRY_CODE ? "GuildAllContryCode" : "GuildContryCode" + countryCode);
	}

	/// <summary>
	/// The labels hold the country's name; a name of no country stands for all.
	/// </summary>
	public static string GetCountryCodeByName(string countryName)
	{
		foreach (string code in COUNTRY_CODES)
		{
			if (GetCountryName(code) == countryName)
			{
				return code;
			}
		}
		return ALL_COUNTRY_CODE;
	}

	/// <summary>
	/// The treasure season is the term of the guild ranking event.
	/// </summary>
	public static GuildSettingParam.GuildTreasureState GetGuildTreasureSeason()
	{
		DateTime now = DinoDateTime.GetDinosaurPstTime();
		DateTime[] term = DApiReceiverData.masterGuildRankEventTermSetting;
		if (now < term[0])
		{
			return GuildSettingParam.GuildTreasureState.BEFORE;
		}
		return now <= term[1] ? GuildSettingParam.GuildTreasureState.OPEN : GuildSettingParam.GuildTreasureState.CLOSED;
	}

	/// <summary>
	/// The treasure points kept for the guild count only while the player is in a guild during a
	/// season.
	/// </summary>
	public static void ResetOldTreasurePoint()
	{
		if (!isJoinGuild || GetGuildTreasureSeason() != GuildSettingParam.GuildTreasureState.OPEN)
		{
			DApiReceiverData.playerData.guildData.oldTreasurePoint = 0;
		}
	}

	// The goals of the guild (joining, the clan score) are not among GoalsDirector's goal kinds.
	public static void CheckGoalJoin()
	{
	}

	public static void CheckGoalClanScore()
	{
	}
}
