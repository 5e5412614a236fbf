/*
 * A server call's outcome: code is RECEV_OK on success and any other value on failure, and
 * apiObjData holds the payload that the receiver casts.
 */
namespace DinosaurLib
{
	public class DApiAccessResult
	{
		public enum EnumResult
		{
			RECEV_OK,
			ERROR,
			URL_GET_GUILD_RANKING_INFO_ERROR,
			URL_GET_GUILD_KICK_ERROR,
			URL_GET_GUILD_PROMOTION_ERROR,
			URL_GET_GUILD_INFO_ERROR,
			SET_GUILD_BASE_INFO_ERROR,
			DINOSAUR_ALL_MST_INFO_RECEV_ERROR,
			DINOSAUR_MST_INFO_RECEV_ERROR,
			HABITAT_MST_INFO_RECEV_ERROR,
		}

		public EnumResult code { get; set; }
		public string msg { get; set; }
		public object apiObjData { get; set; }
	}
}
