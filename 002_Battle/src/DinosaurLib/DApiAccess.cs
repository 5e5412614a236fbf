/*
 * Calls the game server's HTTP API for arena checks, battle area data, guild actions and player
 * saves, each as a Unity coroutine that ends by reporting one DApiAccessResult. Most methods fill
 * a URL template constant, fetch it through UnityHttpRequestDownload (GET, or POST when a WWWForm
 * is given), URL-unescape the reply, parse it as JSON and treat a "code" of 1 as success, mapping
 * "data" or "datas" into apiObjData. Each call makes at most three tries, waiting five seconds
 * after a failed one, then hands the result to SendMsg. The receiver set by SetSendMsg is shared
 * by every call on this component, so it must be set before a call starts, and every result
 * arrives at that one method. Some calls also write static state: the DApiReceiverData fields
 * through reflection, and the per-area creature counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DinosaurLib
{
	public partial class DApiAccess : MonoBehaviour
	{
		/// <summary>
		/// Asks the checkTryArenaLeague endpoint about the given player, orb count, fever setting
		/// and optional team; on success the reply's "data" object becomes a
		/// CheckTryArenaLeagueResult in apiObjData.
		/// </summary>
		public IEnumerator CheckTryArenaLeague(int uid, int orbCnt, bool feverMode, List<int> iBattleMembers = null)
		{
			// The member uids are joined with commas and no trailing separator, e.g. [3, 7, 9]
			// gives "3,7,9". A null or empty list leaves the query parameter empty.
			string battleMembers = string.Empty;
			if (iBattleMembers != null)
			{
				// i only marks the first item written, which is the one that gets no leading
				// comma.
				int i = 0;
				foreach (int battleMemberUid in iBattleMembers)
				{
					if (i == 0)
						battleMembers = battleMembers + battleMemberUid;
					else
						battleMembers = battleMembers + "," + battleMemberUid;
					i++;
				}
			}

			// The query carries the integer value of the FeverMode.Mode member, not the bool
			// itself.
			int mode = (int)FeverMode.Mode.Off;
			if (feverMode)
				mode = (int)FeverMode.Mode.On;

			// The arguments fill the template in order: base path, uid, orb count, mode, member
			// list. They go in unescaped, which works because the list holds only digits and
			// commas.
			string url = string.Format(URL_CHECK_TRY_ARENA_LEAGUE, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsPlayerdata/", uid, orbCnt, mode, battleMembers);

			bool dlFlag = false;
			CheckTryArenaLeagueResult checkTryArenaLeagueResult = null;
			// Holds the reason for the latest failed try: the server's error code or the parse
			// exception text.
			string errorMsg = "DinosaurAPI down";
			DebugPlayMode.Log("url :" + url);

			// The result starts as ERROR, so if all three tries fail, the receiver gets ERROR with
			// no data.
			DApiAccessResult msg = new DApiAccessResult();
			msg.code = DApiAccessResult.EnumResult.ERROR;

			// At most three tries. A successful one sets dlFlag and breaks out of the loop before
			// the wait.
			for (int i = 0; i < 3; i++)
			{
				IEnumerator download = UnityHttpRequestDownload(url);
				yield return StartCoroutine(download);
				// Once the nested coroutine has finished, Current holds its last yielded value.
				// UnityHttpRequestDownload makes that the response text, or an empty string when
				// the request failed.
				string dinosaurApiData = (string)download.Current;

				// 再更新チェック(おまじない processqueue)
				dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);
				try
				{
					// An empty reply, as after a network or HTTP error, skips parsing and counts
					// as a failed try.
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						// Only a "code" of 1 is success. Any exception from parsing the text or
						// reading this field ends the try in the catch below.
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1)
						{
							dlFlag = true;
							JSONObject jsonData = result.GetField("data");
							// This call reads "data" (singular), while the guild calls below read
							// "datas".
							checkTryArenaLeagueResult = LitJson.JsonMapper.ToObject<CheckTryArenaLeagueResult>(jsonData.ToString());
						}
						else
						{
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					// The exception text is kept and logged, and the loop goes on to the wait and
					// another try.
					errorMsg = "not json data:" + ex;
					DebugPlayMode.LogError("not json data:" + ex);
				}

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					msg.apiObjData = checkTryArenaLeagueResult;
					break;
				}
				else
				{
					// The wait also follows the third failed try, so a total failure reaches the
					// receiver about fifteen seconds plus request time after the start.
					yield return new WaitForSeconds(5f);
				}
			}
			// Delivers the result to the receiver set by SetSendMsg. With no receiver set, the
			// result is dropped.
			SendMsg(msg);
			msg = null;
		}

		/// <summary>
		/// バトルエリア開放条件取得API
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetAreaCondition(int areaId)
		{
			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			string url = string.Format(URL_GET_BATTLE_AREA_CONDITION, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsMasterdata/", areaId);

			DebugPlayMode.Log("url :" + url);

			JSONObject conditionJson = new JSONObject();

			DApiAccessResult msg = new DApiAccessResult();

			// Without hard mode no request is made: the receiver gets RECEV_OK with null data at
			// once, so it must handle null as a normal reply.
			if (StageDirectorAdventure.HasHardMode == true)
			{
				for (int i = 0; i < 3; i++)
				{
					IEnumerator download = UnityHttpRequestDownload(url);
					yield return StartCoroutine(download);
					string dinosaurApiData = (string)download.Current;

					// 再更新チェック(おまじない processqueue)
					dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);
					try
					{
						if (dinosaurApiData.Length > 0)
						{
							JSONObject result = new JSONObject(dinosaurApiData);
							int code = (int)result.GetField("code").n;
							DebugPlayMode.Log("code:" + code);
							if (code == 1)
							{
								dlFlag = true;
								// The "datas" node is passed on as a raw JSONObject and is not
								// mapped to a typed class.
								conditionJson = result.GetField("datas");
							}
							else
							{
								errorMsg = "DinosaurAPI error code:" + code;
							}
						}
					}
					catch (System.Exception ex)
					{
						errorMsg = "not json data:" + ex;
						DebugPlayMode.LogError("not json data:" + ex);
					}

					// The code and message are reset to ERROR and the latest reason on every try
					// and are replaced only on success. After three failures the receiver
					// therefore sees the last try's message.
					msg.code = DApiAccessResult.EnumResult.ERROR;
					msg.msg = errorMsg;

					if (dlFlag)
					{
						msg.code = DApiAccessResult.EnumResult.RECEV_OK;
						msg.apiObjData = conditionJson;
						break;
					}
					else
					{
						yield return new WaitForSeconds(5f);
					}
				}
				SendMsg(msg);
				msg = null;
			}
			else
			{
				msg.code = DApiAccessResult.EnumResult.RECEV_OK;
				msg.apiObjData = null;
				SendMsg(msg);
			}
		}

		/// <summary>
		/// ランキング情報取得API
		/// </summary>
		/// <param name="guildId">ギルドID</param>
		public IEnumerator GetRankingInfo(int guildId)
		{
			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			string url = string.Format(URL_GET_RANKING_INFO, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", guildId);

			DebugPlayMode.Log("getRankingInfo url:" + url);
			DebugPlayMode.Log("getRankingInfo  length:" + url.Length);

			DApiAccessResult msg = new DApiAccessResult();

			List<GuildTopRankInfo> guildTopRankInfo = new List<GuildTopRankInfo>();

			for (int i = 0; i < 3; i++)
			{
				IEnumerator download = UnityHttpRequestDownload(url);
				yield return StartCoroutine(download);
				string dinosaurApiData = (string)download.Current;

				// 再更新チェック(おまじない processqueue)
				dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);

				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1)
						{
							JSONObject jsonData = result.GetField("datas");
							// The "datas" array maps to a list of GuildTopRankInfo. dlFlag is set
							// only after the mapping succeeds, so a reply that fails to map counts
							// as a failed try.
							guildTopRankInfo = LitJson.JsonMapper.ToObject<List<GuildTopRankInfo>>(jsonData.ToString());
							dlFlag = true;
						}
						else
						{
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					errorMsg = "not json data:" + ex;
					DebugPlayMode.Log("not json data:" + ex);
				}

				// Failures here report URL_GET_GUILD_RANKING_INFO_ERROR rather than the generic
				// ERROR, so the receiver can tell which call failed.
				msg.code = DApiAccessResult.EnumResult.URL_GET_GUILD_RANKING_INFO_ERROR;
				msg.msg = errorMsg;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					msg.apiObjData = guildTopRankInfo;
					break;
				}
				else
				{
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}
		
		#region Guild Page API

		/// <summary>
		/// ギルドメンバー除名要求取得API
		/// </summary>
		/// <param name="playerID">プレイヤーID</param>
		/// <param name="leaderID">リーダーのプレイヤーID</param>
		/// <param name="guildID">ギルドID</param>
		/// <returns></returns>
		public IEnumerator getGuildKickRequest(int playerID ,int leaderID ,int guildID) {

			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			// Query order is player, leader, guild, matching the template's placeholders one to
			// three.
			string url = string.Format(URL_GET_GUILD_KICK_RESQUEST, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/" ,playerID,leaderID , guildID);

			DebugPlayMode.Log("guildKickRequest url:" + url);
			DebugPlayMode.Log("guildKickRequest  length:" + url.Length);

			DApiAccessResult msg = new DApiAccessResult();

			GuildKickRequest guildKickRequest = new GuildKickRequest();

			for (int i = 0; i < 3; i++)
			{
				IEnumerator download = UnityHttpRequestDownload(url);
				yield return StartCoroutine(download);
				string dinosaurApiData = (string)download.Current;

				// 再更新チェック(おまじない processqueue)
				dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);

				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1)
						{
							JSONObject jsonData = result.GetField("datas");
							// The mapping comes before dlFlag is set, so a "datas" that does not
							// fit GuildKickRequest throws, is caught, and the call tries again.
							guildKickRequest = LitJson.JsonMapper.ToObject<GuildKickRequest>(jsonData.ToString());
							dlFlag = true;
						}
						else
						{
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					errorMsg = "not json data:" + ex;
					DebugPlayMode.Log("not json data:" + ex);
				}

				// The kick call reports its own failure code, URL_GET_GUILD_KICK_ERROR.
				msg.code = DApiAccessResult.EnumResult.URL_GET_GUILD_KICK_ERROR;
				msg.msg = errorMsg;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					msg.apiObjData = guildKickRequest;
					break;
				}
				else {
					yield return new WaitForSeconds(5f);

				}
			}
			SendMsg(msg);
			msg = null;
		}

		/// <summary>
		/// ギルドメンバー降格・昇格要求取得API
		/// </summary>
		/// <param name="playerID">プレイヤーID</param>
		/// <param name="leaderID">リーダーのプレイヤーID</param>
		/// <param name="guildID">ギルドID</param>
		/// <param name="option">リクエストで入ってくるオプション(降格か昇格かを判別する)</param>
		/// <returns></returns>
		public IEnumerator getGuildPromotionRequest(int playerID, int leaderID, int guildID, int option)
		{

			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			// option goes into the query unchanged as an integer. The server decides what each
			// value means.
			string url = string.Format(URL_GET_GUILD_PROMOTION_RESQUEST, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", playerID, leaderID, guildID, option);

			DebugPlayMode.Log("guildPromotionRequest url:" + url);
			DebugPlayMode.Log("guildPromotionRequest  length:" + url.Length);

			DApiAccessResult msg = new DApiAccessResult();

			GuildPromotionRequest guildPromotionRequest = new GuildPromotionRequest();

			for (int i = 0; i < 3; i++)
			{
				IEnumerator download = UnityHttpRequestDownload(url);
				yield return StartCoroutine(download);
				string dinosaurApiData = (string)download.Current;

				// 再更新チェック(おまじない processqueue)
				dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);

				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1)
						{
							JSONObject jsonData = result.GetField("datas");
							// Same pattern as the kick call: mapping first, then dlFlag, so a
							// reply that cannot be mapped leads to another try.
							guildPromotionRequest = LitJson.JsonMapper.ToObject<GuildPromotionRequest>(jsonData.ToString());
							dlFlag = true;
						}
						else
						{
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					errorMsg = "not json data:" + ex;
					DebugPlayMode.Log("not json data:" + ex);
				}

				// 格下げ・昇格ともに失敗時はエラー
				msg.code = DApiAccessResult.EnumResult.URL_GET_GUILD_PROMOTION_ERROR;

				msg.msg = errorMsg;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					msg.apiObjData = guildPromotionRequest;
					break;
				}
				else {
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}

		/// <summary>
		/// ギルド脱退要求API
		/// </summary>
		public IEnumerator getGuildLeaveRequest(int playerID,  int guildID)
		{

			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			string url = string.Format(URL_GET_GUILD_LEAVE_RESQUEST, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", playerID, guildID);

			DebugPlayMode.Log("GuildLeaveRequest url:" + url);
			DebugPlayMode.Log("GuildLeaveRequest  length:" + url.Length);

			DApiAccessResult msg = new DApiAccessResult();

			GuildLeaveRequest guildLeaveRequest = new GuildLeaveRequest();

			for (int i = 0; i < 3; i++)
			{
				IEnumerator download = UnityHttpRequestDownload(url);
				yield return StartCoroutine(download);
				string dinosaurApiData = (string)download.Current;

				// 再更新チェック(おまじない processqueue)
				dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);

				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1)
						{
							JSONObject jsonData = result.GetField("datas");
							// Here "datas" is a bare number whose JSON text is parsed as an int,
							// e.g. datas 1 gives "1" and then 1. Text that is not an int throws,
							// and the try fails.
							guildLeaveRequest.datas = (int.Parse(jsonData.ToString()));
							dlFlag = true;
						}
						else
						{
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					errorMsg = "not json data:" + ex;
					DebugPlayMode.Log("not json data:" + ex);
				}
				// The leave, join, approval and user-detail calls all report
				// URL_GET_GUILD_INFO_ERROR on failure, so the receiver must know which call it
				// started to interpret that code.
				msg.code = DApiAccessResult.EnumResult.URL_GET_GUILD_INFO_ERROR;
				msg.msg = errorMsg;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					msg.apiObjData = guildLeaveRequest;
					break;
				}
				else
				{
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}

		/// <summary>
		/// ギルド参加申請API
		/// </summary>
		public IEnumerator getGuildJoinRequest(int playerID,  int guildID,string petitionMessage = null)
 		{

			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			string url = string.Format(URL_GET_GUILD_JOIN_RESQUEST, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", playerID ,guildID);

			DebugPlayMode.Log("GetGuildJoinRequest url:" + url);
			DebugPlayMode.Log("GetGuildJoinRequest  length:" + url.Length);

			DApiAccessResult msg = new DApiAccessResult();

			GuildJoinRequest guildJoinRequest = new GuildJoinRequest();

			for (int i = 0; i < 3; i++)
			{
				// The reply is declared inside the loop, so text from an earlier try never carries
				// over into the next one.
				string dinosaurApiData = string.Empty;

				// Without a petition message the request is a plain GET. With one it becomes a
				// POST carrying the message in the "petitionMessage" form field.
				if (petitionMessage == null)
				{
					IEnumerator download = UnityHttpRequestDownload(url);
					yield return StartCoroutine(download);
					dinosaurApiData = (string)download.Current;
					// 再更新チェック(おまじない processqueue)
					dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);
				}
				else
				{
					WWWForm form = new WWWForm();
					string escapedPetitionMessage = WWW.EscapeURL(petitionMessage);
					form.AddField("petitionMessage", escapedPetitionMessage);
					IEnumerator download = UnityHttpRequestDownload(url, form);
					yield return StartCoroutine(download);
					dinosaurApiData = (string)download.Current;
					// 再更新チェック(おまじない processqueue)
					dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);
				}

				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1)
						{
							JSONObject jsonData = result.GetField("datas");
							guildJoinRequest.datas = (int.Parse(jsonData.ToString()));
							dlFlag = true;
						}
						else
						{
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					errorMsg = "not json data:" + ex;
					DebugPlayMode.Log("not json data:" + ex);
				}
				msg.code = DApiAccessResult.EnumResult.URL_GET_GUILD_INFO_ERROR;
				msg.msg = errorMsg;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					msg.apiObjData = guildJoinRequest;
					break;
				}
				else
				{
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}


		/// <summary>
		/// ギルド参加要求応答ＡＰＩ
		/// </summary>
		public IEnumerator GuildJoinApproval(int guildId, int approvalUid, int requestUid, GuildSettingParam.JoinRequestReturnKind guildJoinKind)
		{
			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			// The JoinRequestReturnKind value is sent as its integer in the "kind" parameter.
			string url = string.Format(URL_GET_GUILD_JOIN_APPROVAL, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", guildId ,approvalUid, requestUid, (int)guildJoinKind);

			DebugPlayMode.Log("GuildJoinApproval url:" + url);
			DebugPlayMode.Log("GuildJoinApproval length:" + url.Length);

			DApiAccessResult msg = new DApiAccessResult();

			GuildJoinApproval guildJoinApproval = new GuildJoinApproval();

			for (int i = 0; i < 3; i++)
			{
				IEnumerator download = UnityHttpRequestDownload(url);
				yield return StartCoroutine(download);
				string dinosaurApiData = (string)download.Current;

				// 再更新チェック(おまじない processqueue)
				dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);

				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1)
						{

							JSONObject jsonData = result.GetField("datas");
							guildJoinApproval = LitJson.JsonMapper.ToObject<GuildJoinApproval>(jsonData.ToString());
							dlFlag = true;
						}
						else
						{
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					errorMsg = "not json data:" + ex;
					DebugPlayMode.Log("not json data:" + ex);
				}
				msg.code = DApiAccessResult.EnumResult.URL_GET_GUILD_INFO_ERROR;
				msg.msg = errorMsg;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					msg.apiObjData = guildJoinApproval;
					break;
				}
				else {
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}


		/// <summary>
		/// ユーザー情報詳細ＡＰＩ
		/// </summary>
		public IEnumerator getGuildUserInfoDetail(int uid, int guildID, int playerId)
		{

			bool dlFlag = false;
			// This call and the ones after it use a default message naming the call, where the
			// earlier ones use "DinosaurAPI down".
			string errorMsg = "getGuildUserInfoDetailAPI down";
			string url = string.Format(URL_POST_USER_INFO_DETAIL, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", uid, guildID, playerId);

			DebugPlayMode.Log("getGuildUserInfoDetail url:" + url);
			DebugPlayMode.Log("getGuildUserInfoDetail  length:" + url.Length);

			DApiAccessResult msg = new DApiAccessResult();

			GuildUserDetailInfo guildUserInfoDetail = new GuildUserDetailInfo();

			for (int i = 0; i < 3; i++)
			{
				IEnumerator download = UnityHttpRequestDownload(url);
				yield return StartCoroutine(download);
				string dinosaurApiData = (string)download.Current;

				// 再更新チェック(おまじない processqueue)
				dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);

				try
				{
					// This call tests for null instead of length, so an empty reply goes to the
					// JSON parser. Any exception raised there is caught below and the try counts
					// as failed.
					if (dinosaurApiData != null)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1)
						{
							JSONObject jsonData = result.GetField("datas");
							guildUserInfoDetail = LitJson.JsonMapper.ToObject<GuildUserDetailInfo>(jsonData.ToString());
							dlFlag = true;
						}
						else
						{
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					errorMsg = "not json data:" + ex;
					DebugPlayMode.Log("not json data:" + ex);
				}

				msg.code = DApiAccessResult.EnumResult.URL_GET_GUILD_INFO_ERROR;
				msg.msg = errorMsg;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					msg.apiObjData = guildUserInfoDetail;
					break;
				}
				else
				{
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}


		/// <summary>
		/// ギルド基本情報を登録・更新要求
		/// </summary>
		/// <param name="info"></param>
		public IEnumerator editGuild(int uid,GuildBaseInfo info)
		{
			// The guild id in the URL is info.id cast to int, so info must not be null; this line
			// would throw before any request.
			int guildID = (int)info.id;

			bool dlFlag = false;
			string errorMsg = "EditGuildAPI down";

			DApiAccessResult msg = new DApiAccessResult();

			EditGuildSetting editGuild = new EditGuildSetting();

			// The request body wraps the guild info together with the uid of the editor.
			editGuild.editted_by = uid;
			editGuild.guild_info = info;

			for (int i = 0; i < 3; i++)
			{
				string url = null;
				WWWForm form = new WWWForm();
				string dinosaurApiData = string.Empty;
				// Building the body sits in its own try, because C# forbids yield return inside a
				// try block that has a catch clause. If anything here throws, url stays null.
				try
				{
					string editGuildStr = string.Empty;
					if (editGuild != null)
					{
						editGuildStr = LitJson.JsonMapper.ToJson(editGuild);
					}
					// The wrapper is serialized to JSON, URL-escaped, and posted as the
					// "editGuild" form field.
					editGuildStr = WWW.EscapeURL(editGuildStr);
					url = string.Format(URL_POST_EDIT_GUILD, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/" ,guildID);
					form.AddField("editGuild", editGuildStr);
					DebugPlayMode.Log("editGuild url:" + url);
					DebugPlayMode.Log("editGuild  length:" + url.Length);

				}
				catch (System.Exception ex)
				{
					DebugPlayMode.Log("editGuild e:" + ex);
					errorMsg = "editGuild e:" + ex;
				}
				if (url != null)
				{
					IEnumerator download = UnityHttpRequestDownload(url, form);
					yield return StartCoroutine(download);
					dinosaurApiData = (string)download.Current;
					dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);
				}
				else
				{
					// When no URL could be built, one frame passes and the empty reply makes this
					// a failed try.
					yield return null;
				}

				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						if (code == 1)
						{
							dlFlag = true;
						}
						else
						{
							errorMsg = "editGuildAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					DebugPlayMode.Log("not json data:" + ex);
				}
				msg.code = DApiAccessResult.EnumResult.SET_GUILD_BASE_INFO_ERROR;
				msg.msg = errorMsg;

				if (dlFlag)
				{
					// Success sets only the code. apiObjData stays null because this call returns
					// no data.
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					break;
				}
				else
				{
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}

		/// <summary>
		/// 条件検索して検索結果を返却ＡＰＩ
		/// </summary>
		/// <param name="uid">条件検索を行うユーザーのUID</param>
		/// <param name="info">検索条件</param>
		/// <returns>検索結果</returns>
		public IEnumerator searchGuild(int uid, GuildBaseInfoSearch info)
		{
			bool dlFlag = false;
			string errorMsg = "searchGuildAPI down";

			// Starts as an empty list, and apiObjData is assigned on every try. After three
			// failures the receiver therefore gets an empty list along with the error code.
			List<GuildBaseInfo> guildBaseInfoData = new List<GuildBaseInfo>();
			DApiAccessResult msg = new DApiAccessResult();

			for (int i = 0; i < 3; i++)
			{
				string url = null;
				WWWForm form = new WWWForm();
				string dinosaurApiData = string.Empty;

				try
				{
					string searchGuildStr = string.Empty;
					// A null search condition sends an empty string in the "searchGuild" field
					// instead of JSON.
					if (info != null)
					{
						searchGuildStr = LitJson.JsonMapper.ToJson(info);
					}
					searchGuildStr = WWW.EscapeURL(searchGuildStr);

					url = string.Format(URL_POST_SEARCH_GUILD, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", uid);
					DebugPlayMode.Log("searchGuild url:" + url);
					DebugPlayMode.Log("searchGuild  length:" + url.Length);

					form.AddField("searchGuild", searchGuildStr);


				}
				catch (System.Exception ex)
				{
					DebugPlayMode.Log("searchGuild e:" + ex);
					errorMsg = "searchGuild e:" + ex;
				}

				if (url != null)
				{
					IEnumerator download = UnityHttpRequestDownload(url, form);
					yield return StartCoroutine(download);
					dinosaurApiData = (string)download.Current;
					dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);
				}
				else
				{
					yield return null;
				}

				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						if (code == 1)
						{

							JSONObject jsonData = result.GetField("datas");
							// A missing or JSON-null "datas" still counts as success, but with
							// null in place of a list. Receivers must handle both null and an
							// empty list.
							if (jsonData != null && jsonData.type != JSONObject.Type.NULL)
							{
								guildBaseInfoData = LitJson.JsonMapper.ToObject<List<GuildBaseInfo>>(jsonData.ToString());
							}
							else
							{
								guildBaseInfoData = null;
							}
							dlFlag = true;
						}
						else
						{
							errorMsg = "searchGuildAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					DebugPlayMode.Log("not json data:" + ex);
				}
				// Search failures reuse SET_GUILD_BASE_INFO_ERROR, the same code editGuild
				// reports.
				msg.code = DApiAccessResult.EnumResult.SET_GUILD_BASE_INFO_ERROR;
				msg.msg = errorMsg;
				msg.apiObjData = guildBaseInfoData;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					break;
				}
				else { 
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}

		/// <summary>
		/// Follows the same steps as searchGuild and posts the same "searchGuild" form field, but
		/// to the searchFeaturedGuilds endpoint.
		/// </summary>
		public IEnumerator SearchFeaturedGuilds(int uid, GuildBaseInfoSearch info)
		{
			bool dlFlag = false;
			string errorMsg = "searchGuildAPI down";

			List<GuildBaseInfo> guildBaseInfoData = new List<GuildBaseInfo>();
			DApiAccessResult msg = new DApiAccessResult();

			for (int i = 0; i < 3; i++)
			{
				string url = null;
				WWWForm form = new WWWForm();
				string dinosaurApiData = string.Empty;

				try {
					string searchGuildStr = string.Empty;
					if (info != null) 
						searchGuildStr = LitJson.JsonMapper.ToJson(info);

					searchGuildStr = WWW.EscapeURL(searchGuildStr);
					url = string.Format(URL_POST_SEARCH_FEATURED_GUILDS, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", uid);
					DebugPlayMode.Log("searchGuild url:" + url);
					DebugPlayMode.Log("searchGuild  length:" + url.Length);
					form.AddField("searchGuild", searchGuildStr);
				}
				catch(System.Exception ex) {
					DebugPlayMode.Log("searchGuild e:" + ex);
					errorMsg = "searchGuild e:" + ex;
				}
				if (url != null)
				{
					IEnumerator download = UnityHttpRequestDownload(url, form);
					yield return StartCoroutine(download);
					dinosaurApiData = (string)download.Current;
					dinosaurApiData = WWW.UnEscapeURL(dinosaurApiData);
				}
				else
				{
					yield return null;
				}
				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						if (code == 1)
						{

							JSONObject jsonData = result.GetField("datas");
							if (jsonData != null && jsonData.type != JSONObject.Type.NULL)
							{
								guildBaseInfoData = LitJson.JsonMapper.ToObject<List<GuildBaseInfo>>(jsonData.ToString());
							}
							else
							{
								guildBaseInfoData = null;
							}
							dlFlag = true;
						}
						else
						{
							errorMsg = "searchGuildAPI error code:" + code;
						}
					}
				}
				catch (System.Exception ex)
				{
					DebugPlayMode.Log("not json data:" + ex);
				}
				msg.code = DApiAccessResult.EnumResult.SET_GUILD_BASE_INFO_ERROR;
				msg.msg = errorMsg;
				msg.apiObjData = guildBaseInfoData;

				if (dlFlag)
				{
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					break;
				}
				else
				{
					yield return new WaitForSeconds(5f);
				}
			}
			SendMsg(msg);
			msg = null;
		}

		#endregion
		#region Access

		/// <summary>
		/// Each template takes the base path as {0}, then the call's query parameters in order.
		/// string.Format inserts the values without escaping, so only numbers and URL-safe text are
		/// passed through them.
		/// </summary>
		private const string URL_CHECK_TRY_ARENA_LEAGUE = "{0}checkTryArenaLeague?uid={1}&orbCnt={2}&feverMode={3}&battleMembers={4}";
		private const string URL_GET_BATTLE_AREA_CONDITION = "{0}getBattleAreaCondition?areaId={1}";
		private const string URL_GET_RANKING_INFO = "{0}getGuildRankingInfo?guildId={1}";
		private const string URL_GET_GUILD_KICK_RESQUEST = "{0}guildKick?playerId={1}&leaderId={2}&guildId={3}";
		private const string URL_GET_GUILD_PROMOTION_RESQUEST = "{0}guildPromotion?playerId={1}&leaderId={2}&guildId={3}&option={4}";
		private const string URL_GET_GUILD_LEAVE_RESQUEST = "{0}guildLeave?playerId={1}&guildId={2}";
		private const string URL_GET_GUILD_JOIN_RESQUEST = "{0}guildJoin?playerId={1}&guildId={2}";
		private const string URL_GET_GUILD_JOIN_APPROVAL = "{0}guildJoinApproval?guildId={1}&approvalUid={2}&requestUid={3}&kind={4}";
		private const string URL_POST_USER_INFO_DETAIL = "{0}getGuildUserInfoDetail?uid={1}&guildId={2}&playerId={3}";
		private const string URL_POST_EDIT_GUILD = "{0}editGuild?guildId={1}";
		private const string URL_POST_SEARCH_GUILD = "{0}searchGuild?uid={1}";
		private const string URL_POST_SEARCH_FEATURED_GUILDS = "{0}searchFeaturedGuilds?uid={1}";
		private const string URL_GET_GUILD_INFO_FOR_ID = "{0}getGuildInfo?guildId={1}";
		private const string URL_GET_MASTER_ALL_DATA = "{0}getAllMasterData?lang={1}&os={2}&pass={3}";
		private const string URL_GET_MASTER_DINOSAUR = "{0}getMasterDinosaur";
		private const string URL_GET_MASTER_MAP_OBJECT = "{0}getMasterMapObject?type={1}";
		private const string URL_GET_STARTER_BUNDLE_DETAILS = "{0}getStarterBundleDetails?starterBundleId={1}";
		private const string URL_SET_ORB_RECOVERY = "{0}setOrbRecovery?uid={1}&count={2}&recovery={3}";
		private const string URL_POST_UNITY_ERROR_LOG = "{0}setUnityErrorLog?logType={1}";
		private const string URL_POST_CHECK_RECEIPT = "{0}checkReceipt?uid={1}";
		private const string URL_GET_PLAYER_DATA = "{0}getPlayerData";
		private const string URL_POST_PLAYER_DATA = "{0}setPlayerData?uid={1}&mode={2}";
		private const string URL_POST_EFFECT_MEASURE_DATA = "{0}setEffectMeasureData?uid={1}";

		/// <summary>
		/// True while the goal master downloads.
		/// </summary>
		public static bool busyMasterGoal;
		private const string URL_GET_BATTLE_AREA_INFO = "{0}getBattleAreaInfo";
		private const string URL_GET_BATTLE_STAGE_INFO = "{0}getBattleStageInfo?areaId={1}";
		private const string URL_SEND_GIFT_LIST = "{0}sendGiftList?uid={1}&giftId={2}";

		/// <summary>
		/// Set only by SetSendMsg and read by SendMsg for every call. Concurrent calls on one
		/// component all report to the same target and method.
		/// </summary>
		private GameObject sendTarget;
		private string sendMethod;

		/// <summary>
		/// The result of every call goes to this object's method by SendMessage, so the receiver
		/// may be private.
		/// </summary>
		public void SetSendMsg(GameObject target, string method)
		{
			sendTarget = target;
			sendMethod = method;
		}

		private void SendMsg(DApiAccessResult result)
		{
			// With no target the result is silently dropped. DontRequireReceiver keeps a missing
			// method on the target from raising an error.
			if (sendTarget != null)
			{
				sendTarget.SendMessage(sendMethod, result, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// GET without a form, POST with one. The last value yielded is the response text, or an
		/// empty string when the request failed.
		/// </summary>
		private IEnumerator UnityHttpRequestDownload(string url, WWWForm form = null)
		{
			// A null form selects GET. Any form selects POST, which sends the form's fields as the
			// body.
			UnityEngine.Networking.UnityWebRequest request = form == null ? UnityEngine.Networking.UnityWebRequest.Get(url) : UnityEngine.Networking.UnityWebRequest.Post(url, form);
			yield return request.SendWebRequest();
			string text = string.Empty;
			// Network failures and HTTP error statuses both leave text empty, so callers cannot
			// tell them apart from an empty body.
			if (request.isNetworkError || request.isHttpError)
			{
				DebugPlayMode.Log("request error:" + request.error);
			}
			else
			{
				text = request.downloadHandler.text;
			}
			// The response text is already copied into a string, so the request can be disposed
			// before that string is yielded.
			request.Dispose();
			// This final yield is the value callers read from Current after StartCoroutine has
			// finished.
			yield return text;
		}

		private string setDinosaurApiData(string data)
		{
			// Both null and the empty string become null; any other text is returned unchanged.
			return string.IsNullOrEmpty(data) ? null : data;
		}

		private string setDinosaurApiData(WWW www)
		{
			// A request with an error gives null. Otherwise the body is unescaped and then
			// normalized by the string overload.
			if (!string.IsNullOrEmpty(www.error))
			{
				DebugPlayMode.Log("request error:" + www.error);
				return null;
			}
			return setDinosaurApiData(WWW.UnEscapeURL(www.text));
		}

		public static MasterDinosaur getMasterDinosaurFromId(int id, MasterDinosaur[] masters)
		{
			// Linear search returning the first master whose id matches, or null when none does.
			foreach (MasterDinosaur master in masters)
			{
				if (master.id == id)
				{
					return master;
				}
			}
			return null;
		}

		public IEnumerator SetOrbRecovery(int uid, int count, int recovery)
		{
			string url = string.Format(URL_SET_ORB_RECOVERY, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsPlayerdata/", uid, count, recovery);
			// These wrappers contain no yield of their own, so the URL and any form are built as
			// soon as the method is called. Nothing is sent until the caller runs the returned
			// enumerator with StartCoroutine. Without a parse function, apiObjData stays null even
			// on success.
			return Request(url, null, null);
		}

		public IEnumerator GetStarterBundleDetailsById(int starterBundleId)
		{
			string url = string.Format(URL_GET_STARTER_BUNDLE_DETAILS, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsMasterdata/", starterBundleId);
			// Maps "datas" to untyped LitJson data instead of a specific class.
			return Request(url, null, datas => LitJson.JsonMapper.ToObject(datas.ToString()));
		}

		public IEnumerator GetGuildInfoForId(long guildId)
		{
			string url = string.Format(URL_GET_GUILD_INFO_FOR_ID, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsGuild/", guildId);
			// The reply's "datas" maps to one GuildBaseInfo.
			return Request(url, null, datas => LitJson.JsonMapper.ToObject<GuildBaseInfo>(datas.ToString()));
		}

		public IEnumerator SetUnityErrorLog(int logType, string json)
		{
			string url = string.Format(URL_POST_UNITY_ERROR_LOG, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsPlayerdata/", logType);
			WWWForm form = new WWWForm();
			// The caller's JSON is URL-escaped and posted as the "errorLog" field. logType travels
			// in the query string.
			form.AddField("errorLog", WWW.EscapeURL(json));
			return Request(url, form, null);
		}

		public IEnumerator SendGiftList(int uid, int giftId)
		{
			string url = string.Format(URL_SEND_GIFT_LIST, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsPlayerdata/", uid, giftId);
			return Request(url, null, null);
		}

		/// <summary>
		/// The adventure areas: for each, its normal data and its hard data (null without hard mode).
		/// The creature count each area needs is kept for GetAreaNecessityDragonKind.
		/// </summary>
		public IEnumerator GetBattleAreaInfo()
		{
			string url = string.Format(URL_GET_BATTLE_AREA_INFO, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsMasterdata/");
			return Request(url, null, datas =>
			{
				// Each entry of areas is a two-element array: index 0 holds the normal data, index
				// 1 the hard data or null.
				List<BattleAreaInfo[]> areas = new List<BattleAreaInfo[]>();
				List<Vector2> necessity = new List<Vector2>();
				foreach (JSONObject area in datas.list)
				{
					BattleAreaInfo normal = LitJson.JsonMapper.ToObject<BattleAreaInfo>(area.GetField("normal").ToString());
					BattleAreaInfo hard = area.HasField("hard") ? LitJson.JsonMapper.ToObject<BattleAreaInfo>(area.GetField("hard").ToString()) : null;
					areas.Add(new BattleAreaInfo[] { normal, hard });
					// Only areas with a positive count are recorded, e.g. area 4 needing 12 kinds
					// gives (4, 12). Areas needing none are left out and read as 0 later.
					if (normal.necessityDragonKindCount > 0)
					{
						necessity.Add(new Vector2(normal.id, normal.necessityDragonKindCount));
					}
				}
				// The static table is replaced only after every area has been read. If the parse
				// throws partway, the previous table stays and the try is retried.
				areaNecessityDragonKind = necessity.ToArray();
				return areas;
			});
		}

		/// <summary>
		/// Static, so it is shared by every instance. It stays empty until a GetBattleAreaInfo call
		/// succeeds.
		/// </summary>
		static Vector2[] areaNecessityDragonKind = new Vector2[0];

		/// <summary>
		/// (area id, creatures the player must have collected to enter it) for each area that needs any.
		/// </summary>
		public static Vector2[] GetAreaNecessityDragonKind()
		{
			return areaNecessityDragonKind;
		}

		public static int GetAreaNecessityDragonKindCount(int areaId)
		{
			// Linear search on the truncated x value. An area not listed, or a table not yet
			// loaded, gives 0. Vector2 holds floats, which are exact for integers up to
			// 16,777,216.
			foreach (Vector2 d in areaNecessityDragonKind)
			{
				if ((int)d.x == areaId)
				{
					return (int)d.y;
				}
			}
			return 0;
		}

		/// <summary>
		/// The stages of a battle in the area (a hard area's id is its number plus 90), each with its enemies.
		/// </summary>
		public IEnumerator GetBattleStageInfo(int areaId)
		{
			string url = string.Format(URL_GET_BATTLE_STAGE_INFO, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsMasterdata/", areaId);
			return Request(url, null, datas => LitJson.JsonMapper.ToObject<BattleStageInfo[]>(datas.ToString()));
		}

		/// <summary>
		/// The player's state: each key of "datas" and of its "mapObjects" fills the DApiReceiverData
		/// field of the same name; "playerHelperLists" are the players not befriended who lend a
		/// creature.
		/// </summary>
		public IEnumerator GetPlayerData()
		{
			string url = string.Format(URL_GET_PLAYER_DATA, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsPlayerdata/");
			return Request(url, null, datas =>
			{
				// The top-level keys are copied first, then the keys inside "mapObjects". A key
				// present in both takes its value from "mapObjects".
				SetReceiverData(datas);
				SetReceiverData(datas.GetField("mapObjects"));
				// The helper list is handed to FriendUtil and does not go into DApiReceiverData.
				FriendUtil.SetPlayerHelperLists(LitJson.JsonMapper.ToObject<List<PlayerFriendData>>(datas.GetField("playerHelperLists").ToString()));
				// Returns null, so apiObjData is null on success. Callers read the loaded values
				// from DApiReceiverData's static fields.
				return null;
			});
		}

		private static void SetReceiverData(JSONObject datas)
		{
			// keys and list run in parallel: keys[i] is the name of the value at list[i].
			for (int i = 0; i < datas.Count; i++)
			{
				// Keys with no public field of that name are skipped. The value is written with a
				// null target, so the matched fields must be static.
				System.Reflection.FieldInfo field = typeof(DApiReceiverData).GetField(datas.keys[i]);
				if (field != null)
				{
					// In an array, since LitJson reads no number or text on its own.
					System.Array value = (System.Array)LitJson.JsonMapper.ToObject("[" + datas.list[i] + "]", field.FieldType.MakeArrayType());
					// E.g. a value 150 for an int field is read as "[150]" into int[] {150}, and
					// element 0, 150, is stored in the field.
					field.SetValue(null, value.GetValue(0));
				}
			}
		}

		/// <summary>
		/// Saves the player, the dinosaurs and the map objects (the DApiReceiverData lists named
		/// *DataLists).
		/// </summary>
		public IEnumerator SetPlayerData(int mode)
		{
			// playerNo comes from the static player data, so that data must already be loaded;
			// otherwise this throws as soon as the method is called.
			string url = string.Format(URL_POST_PLAYER_DATA, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsPlayerdata/", DApiReceiverData.playerData.playerNo, mode);
			Dictionary<string, object> mapObjects = new Dictionary<string, object>();
			// Every public field whose name ends in "DataLists" is collected under its own name.
			// Renaming such a field changes the JSON key the server receives.
			foreach (System.Reflection.FieldInfo field in typeof(DApiReceiverData).GetFields())
			{
				if (field.Name.EndsWith("DataLists"))
				{
					mapObjects[field.Name] = field.GetValue(null);
				}
			}
			WWWForm form = new WWWForm();
			// The three fields are each serialized to JSON and URL-escaped here, when the method
			// is called. They are a snapshot: changes made after the call are not sent.
			form.AddField("playerData", WWW.EscapeURL(LitJson.JsonMapper.ToJson(DApiReceiverData.playerData)));
			form.AddField("dinosaurDatas", WWW.EscapeURL(LitJson.JsonMapper.ToJson(DApiReceiverData.dinosaurDatas)));
			form.AddField("mapObjects", WWW.EscapeURL(LitJson.JsonMapper.ToJson(mapObjects)));
			return Request(url, form, null);
		}

		public IEnumerator SetEffectMeasureData(string json)
		{
			// Uses the stored player number like SetPlayerData, and posts the caller's JSON
			// escaped in "effectMeasureData".
			string url = string.Format(URL_POST_EFFECT_MEASURE_DATA, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsPlayerdata/", DApiReceiverData.playerData.playerNo);
			WWWForm form = new WWWForm();
			form.AddField("effectMeasureData", WWW.EscapeURL(json));
			return Request(url, form, null);
		}

		public IEnumerator CheckReceipt(int uid, ReceiptInfo receipt)
		{
			string url = string.Format(URL_POST_CHECK_RECEIPT, "https://prod.dinosaur-api.example/dinosaurPuzzleApi/HttpRequestsPlayerdata/", uid);
			WWWForm form = new WWWForm();
			// productId and receipt are URL-escaped before posting. masterId and signature are
			// added as they are.
			form.AddField("masterId", receipt.masterId);
			form.AddField("productId", WWW.EscapeURL(receipt.productId));
			form.AddField("receipt", WWW.EscapeURL(receipt.receipt));
			form.AddField("signature", receipt.signature);
			return Request(url, form, null);
		}

		/// <summary>
		/// The three tries of the calls above; on code 1 the reply's "datas" goes through parse
		/// into apiObjData, and any failure reports ERROR.
		/// </summary>
		private IEnumerator Request(string url, WWWForm form, System.Func<JSONObject, object> parse)
		{
			DebugPlayMode.Log("url :" + url);
			DApiAccessResult msg = new DApiAccessResult();
			// Starts as ERROR with a default message, which is what the receiver gets if no try
			// succeeds.
			msg.code = DApiAccessResult.EnumResult.ERROR;
			msg.msg = "DinosaurAPI down";
			for (int i = 0; i < 3; i++)
			{
				IEnumerator download = UnityHttpRequestDownload(url, form);
				yield return StartCoroutine(download);
				// The reply is read and unescaped in one step. An empty string stays empty and
				// skips parsing.
				string dinosaurApiData = WWW.UnEscapeURL((string)download.Current);
				try
				{
					if (dinosaurApiData.Length > 0)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						if (code == 1)
						{
							// parse runs only on code 1. If it throws, the code is still ERROR,
							// the catch records the text, and another try follows.
							msg.apiObjData = parse == null ? null : parse(result.GetField("datas"));
							msg.code = DApiAccessResult.EnumResult.RECEV_OK;
							msg.msg = null;
							break;
						}
						// A non-1 code keeps the latest code in the message, and the loop falls
						// through to the wait.
						msg.msg = "DinosaurAPI error code:" + code;
					}
				}
				catch (System.Exception ex)
				{
					msg.msg = "not json data:" + ex;
				}
				// Reached only after a failed try, since success breaks out first. It also runs
				// after the third failure, before the result is sent.
				yield return new WaitForSeconds(5f);
			}
			// The single report for the call: RECEV_OK with the parsed data, or ERROR with the
			// last reason.
			SendMsg(msg);
		}

		#endregion
	}
}
