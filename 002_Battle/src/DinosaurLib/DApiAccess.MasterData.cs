/*
 * Downloads the game's master data, decodes it, and stores every table in static fields on
 * DApiReceiverData, then reports one DApiAccessResult through SendMsg. GetAllMasterData fetches
 * one bundled payload through the UnityHttpRequestDownload coroutine. It undoes URL escaping,
 * Base64 and gzip, hands the text to setDinosaurApiData, and then parses each table with
 * JSONObject for lookups and LitJson's JsonMapper for typed arrays. After the tables are stored,
 * it runs SetSkillData and MasterLineReplace, which rely on arrays assigned earlier in the same
 * pass. GetDinosaurMstInfo and GetMasterHabitatLists each fetch a single table with WWW and use
 * Thread Ninja to hop between the Unity main thread and a background thread. All three methods
 * make up to three attempts with a five-second pause between them.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using CielaSpike;
using LitJson;
using ICSharpCode.SharpZipLib.GZip;
using System.Security.Cryptography;

namespace DinosaurLib {
	/// <summary>
	/// ダイナソーAPIとの通信を行うクラス
	/// </summary>
	public partial class DApiAccess : MonoBehaviour {

		/// <summary>
		/// マスターデータ取得
		/// </summary>
		/// <returns>The dinosaur mst info.</returns>
		public IEnumerator GetAllMasterData() {
			// Becomes true only once a response with code 1 has been parsed; it is what ends the
			// retry loop early and turns the result into RECEV_OK.
			bool dlFlag = false;
			// Stays the reported message if no attempt reaches a non-1 code or an exception, for
			// example when setDinosaurApiData returns null on every try.
			string errorMsg = "DinosaurAPI down";
			// Stays empty outside admin mode, so the last placeholder of the URL format receives
			// an empty string.
			string adminPass = string.Empty;
			
			// Only in admin mode is a non-empty value passed in the URL.
			if (Setting.IsAdminMode()) {
				// リハーサルモードで書き出しされるはずのデータにアクセスする
				adminPass = "ADMIN_CODE_PLACEHOLDER";
			}
			
			// The placeholders of URL_GET_MASTER_ALL_DATA receive, in this order, the base
			// address, the local language code, the OS value from Util.osJudgment, and adminPass.
			string url = string.Format(URL_GET_MASTER_ALL_DATA, "https://masterdata.example/dinosaurPuzzleApi/HttpRequestsMasterdata/", PlatformManager.GetLocalLanguageCode(), Util.osJudgment(), adminPass);
            // Splitting on '?' logs only the part before the query string, so the language, OS and
            // admin values are left out of the log.
            DebugPlayMode.Log ("url :" + url.Split('?')[0]);
			// One result object is reused across attempts; each attempt overwrites both code and
			// msg, so only the last attempt's outcome is sent.
			DApiAccessResult msg = new DApiAccessResult();
			// At most three attempts are made, and the loop breaks early on the first success.
			for (int ic = 0; ic < 3; ic++)
			{
				// Runs the download as a nested coroutine; when the yield below resumes,
				// download.Current holds the last value that coroutine yielded, which is read as
				// the response text.
				IEnumerator download = UnityHttpRequestDownload(url, null);
				yield return StartCoroutine(download);
			    
                String dinosaurApiData = (string)download.Current;
                try {
				    String base64ZippedDravaCore;
				    byte[] gzippedDravaCore;
                    
                    // The body is undone in reverse order of its encoding: URL-unescape to get
                    // Base64 text, Base64 to get gzip bytes, then gunzip to get the raw bytes.
                    base64ZippedDravaCore = WWW.UnEscapeURL(dinosaurApiData);
                    
                    gzippedDravaCore = Convert.FromBase64String(base64ZippedDravaCore);
                    
                    gzippedDravaCore = Util.UnGZip(gzippedDravaCore);
                    
                    // ASCII decoding turns every byte above 127 into '?', so only 7-bit text
                    // survives unchanged.
                    string dravaCore = Encoding.ASCII.GetString(gzippedDravaCore);
                    
                    // This overload takes the decoded string, while the single-table methods pass
                    // the WWW object. A null return skips parsing for this attempt without
                    // changing errorMsg.
                    dinosaurApiData = setDinosaurApiData(dravaCore);
                    
					if (dinosaurApiData != null)
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						// JSONObject keeps numbers as a float in n; the cast truncates it, and
						// only exactly 1 counts as success.
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1) {
							JSONObject datas = result.GetField("datas");

							// The dinosaur masters are parsed first because the two
							// DinoStorageDataAccess calls, SetSkillData, MasterLineReplace and the
							// breed-evolve loop further down all walk this array.
							DApiReceiverData.dinosaurMasters = JsonMapper.ToObject<MasterDinosaur[]>(datas.GetField("masterDinosaurInfo").ToString());
							
							DinoStorageDataAccess.SetMotionDinoData(DApiReceiverData.dinosaurMasters);
							DinoStorageDataAccess.SetAttackNormalFrameDinoData(DApiReceiverData.dinosaurMasters);
							
							
							// Mandatory tables from here on call ToString on GetField directly. A
							// missing key gives null, the call throws, and the catch turns the
							// whole attempt into a failure.
							DApiReceiverData.masterPlayerLevelLimitLists = JsonMapper.ToObject<MasterPlayerLevelLimit[]>(datas.GetField("masterPlayerLevelLimit").ToString());
							DApiReceiverData.masterHabitatLists = JsonMapper.ToObject<MasterHabitat[]>(datas.GetField("masterHabitatInfo").ToString());
							DApiReceiverData.masterDecorationLists = JsonMapper.ToObject<MasterDecoration[]>(datas.GetField("masterDecoration").ToString());
							DApiReceiverData.masterFoodHouseLists = JsonMapper.ToObject<MasterFoodHouse[]>(datas.GetField("masterFoodHouse").ToString());
							DApiReceiverData.masterFoods = JsonMapper.ToObject<MasterFood[]>(datas.GetField("masterFood").ToString());
							DApiReceiverData.masterDinosaurNameLists = JsonMapper.ToObject<MasterNameList[]>(datas.GetField("masterNameList").ToString());
							DApiReceiverData.masterDinosaurAttributes = JsonMapper.ToObject<MasterDinosaurAttribute[]>(datas.GetField("masterDinosaurAttribute").ToString());
							DApiReceiverData.masterNestLists = JsonMapper.ToObject<MasterNest[]>(datas.GetField("masterNest").ToString());
							// The same masterLab field is deserialized twice into two independent
							// arrays. Only masterLabLists is later passed through
							// MasterLineReplace.
							DApiReceiverData.masterBreedingCaves = JsonMapper.ToObject<MasterBreedingCave[]>(datas.GetField("masterLab").ToString());
							DApiReceiverData.masterLabLists = JsonMapper.ToObject<MasterBreedingCave[]>(datas.GetField("masterLab").ToString());
                            DApiReceiverData.masterEvolutionTemples = JsonMapper.ToObject<MasterEvolutionTemple[]>(datas.GetField("masterEvolutionTemple").ToString());

                            // Optional table: if the key is absent or holds something other than
                            // an array, an empty array is stored instead. This keeps
                            // MasterLineReplace's foreach over masterMagicTemples from meeting
                            // null.
                            JSONObject jsonobj = datas.GetField("masterMagicTemple");
                            if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
                            {
                                DApiReceiverData.masterMagicTemples = JsonMapper.ToObject<MasterMagicTemple[]>(jsonobj.ToString());
                            }
                            else
                            {
                                DApiReceiverData.masterMagicTemples = new MasterMagicTemple[0];
                            }

                            // Same empty-array fallback as the magic temples, for the same reason:
                            // MasterLineReplace iterates masterAlanMansions.
                            jsonobj = datas.GetField("masterAlanMansion");
                            if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
                            {
                                DApiReceiverData.masterAlanMansions = JsonMapper.ToObject<MasterAlanMansion[]>(jsonobj.ToString());
                            }
                            else
                            {
                                DApiReceiverData.masterAlanMansions = new MasterAlanMansion[0];
                            }


							// These three are single objects rather than arrays. The
							// expandConditions inside masterExpands are rewritten later by
							// MasterLineReplace.
							DApiReceiverData.masterPurchaseLists = JsonMapper.ToObject<MasterPurchase>(datas.GetField("masterPurchase").ToString());
							DApiReceiverData.masterExpands = JsonMapper.ToObject<MasterExpand>(datas.GetField("masterExpand").ToString());
							DApiReceiverData.masterExpandSpecials = JsonMapper.ToObject<MasterExpandSpecial>(datas.GetField("masterExpandSpecial").ToString());
							DApiReceiverData.masterObstacleLists = JsonMapper.ToObject<MasterObstacle[]>(datas.GetField("masterObstacle").ToString());
							DApiReceiverData.masterCoinPotLists = JsonMapper.ToObject<MasterCoinPot[]>(datas.GetField("masterCoinPot").ToString());
							DApiReceiverData.masterJewelMineLists = JsonMapper.ToObject<MasterJewelMine[]>(datas.GetField("masterJewelMine").ToString());
							DApiReceiverData.masterPlayerLvUpTotalExpeLists = JsonMapper.ToObject<MasterPlayerLvUpTotalExp[]>(datas.GetField("masterPlayerLvUpTotalExp").ToString());
							DApiReceiverData.masterJackPots = JsonMapper.ToObject<MasterJackPot>(datas.GetField("masterJackPot").ToString());
							DApiReceiverData.masterStorages = JsonMapper.ToObject<MasterStorage[]>(datas.GetField("masterStorage").ToString());
							DApiReceiverData.masterAnnouncements = JsonMapper.ToObject<MasterAnnouncement[]>(datas.GetField("masterAnnouncement").ToString());
							
							// お知らせ機能
							jsonobj = datas.GetField("masterSystemAnnouncement");
							// There is no else branch here, so when the key is absent or not an
							// array, the previously stored announcements are kept unchanged.
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterSystemAnnouncements = JsonMapper.ToObject<MasterSystemAnnouncement[]>(jsonobj.ToString());
							}
							
							// Cleared to null on every successful parse; no field of the response
							// feeds it.
							DApiReceiverData.masterDeleteObstacleLists = null;
							
							//バトル
							DApiReceiverData.masterBattleSkills = JsonMapper.ToObject<BattleSkill[]>(datas.GetField("masterSkill").ToString());
							DApiReceiverData.masterLeaderBattleSkills = JsonMapper.ToObject<BattleLeaderSkill[]>(datas.GetField("masterLeaderSkill").ToString());
							DApiReceiverData.masterBattleItems = JsonMapper.ToObject<MasterBattleItem[]>(datas.GetField("masterBattleItem").ToString());
							
							//ニューフラグ
							DApiReceiverData.masterWhatNewLevel = JsonMapper.ToObject<string[]>(datas.GetField("masterWhatNewLevel").ToString());
							DApiReceiverData.masterWhatNewArea = JsonMapper.ToObject<string[]>(datas.GetField("masterWhatNewArea").ToString());
							
							//進化
							DApiReceiverData.masterEvolutionBreed = JsonMapper.ToObject<EvolutionBreed[]>(datas.GetField("masterEvolutionBreed").ToString());

                            //期間限定割引
							jsonobj = datas.GetField("masterLimitedDiscountInfo");
							// There is no else branch, so an absent or non-array value keeps
							// whatever discount list was stored before.
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterLimitedDiscountInfos = JsonMapper.ToObject<MasterLimitedDiscountInfo[]>(jsonobj.ToString());
							}

							jsonobj = datas.GetField("masterBreedingFirstList");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterMasterBreedingFirstLists = JsonMapper.ToObject<MasterBreedingFirstList[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterMasterBreedingFirstLists = new MasterBreedingFirstList[0];
							}

							jsonobj = datas.GetField("masterEvolutionFirstList");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterEvolutionFirstLists = JsonMapper.ToObject<MasterEvolutionFirstList[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterEvolutionFirstLists = new MasterEvolutionFirstList[0];
							}

							//実績
							jsonobj = datas.GetField("masterCollectionReward");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterCollectionRewards = JsonMapper.ToObject<MasterCollectionReward[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterCollectionRewards = new MasterCollectionReward[0];
							}

							// ブリードスピードアップ
							DApiReceiverData.masterBreedingBoostHints = JsonMapper.ToObject<MasterBreedingBoostHint[]>(datas.GetField("masterBreedingBoostHint").ToString());
							DApiReceiverData.masterBreedingHints = JsonMapper.ToObject<MasterBreedingHint[]>(datas.GetField("masterBreedingHint").ToString());

							jsonobj = datas.GetField("masterBreedboostCompound");
							// There is no else branch, so absence keeps the earlier compound
							// table.
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterBreedBoostCompounds = JsonMapper.ToObject<MasterBreedBoostCompound[]>(jsonobj.ToString());
							}

							// アリーナオーブのまとめ取得
							jsonobj = datas.GetField("masterArenaOrbUpdateTime");
							// Numeric settings use the response value truncated to int when the
							// key exists, and the literal fallback otherwise.
							if (jsonobj != null)
							{
								DApiReceiverData.masterArenaOrbUpdateTime = (int)jsonobj.n;
							}
							else
							{
								DApiReceiverData.masterArenaOrbUpdateTime = 14400;
							}
							
							// アリーナ案内メッセージ
							jsonobj = datas.GetField("masterArenaInfoMessage");
							if (jsonobj != null)
							{
								// After parsing, the three message strings are passed through
								// Util.ReplaceBRNewLine. If the key is absent, the previous
								// message object is kept as is.
								DApiReceiverData.masterArenaInfoMessage = JsonMapper.ToObject<MasterArenaInfoMessage>(jsonobj.ToString());
								// 改行文字変換
								DApiReceiverData.masterArenaInfoMessage.seasonOffMessage = Util.ReplaceBRNewLine(DApiReceiverData.masterArenaInfoMessage.seasonOffMessage);
								DApiReceiverData.masterArenaInfoMessage.noLevelMessage = Util.ReplaceBRNewLine(DApiReceiverData.masterArenaInfoMessage.noLevelMessage);
								DApiReceiverData.masterArenaInfoMessage.noLevelSeasonOff = Util.ReplaceBRNewLine(DApiReceiverData.masterArenaInfoMessage.noLevelSeasonOff);
							}
							
							// 機変案内メッセージ
							jsonobj = datas.GetField("masterDeviceChangeGuide");
							if (jsonobj != null)
							{
								// There is no else branch, so an absent guide keeps the previous
								// value.
								DApiReceiverData.masterDeviceChangeGuide = JsonMapper.ToObject<MasterDeviceChangeGuide>(jsonobj.ToString());
							}
							
							//アイテム
							jsonobj = datas.GetField("masterTreasure");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								// Item and ticket tables fall back to empty arrays rather than
								// null when the key is absent or not an array.
								DApiReceiverData.mastermTreasureLists = JsonMapper.ToObject<MastermTreasure[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.mastermTreasureLists = new MastermTreasure[0];
							}
							
							//チケット
							jsonobj = datas.GetField("masterTicket");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{ 
								DApiReceiverData.mastermTicketLists = JsonMapper.ToObject<MastermTicket[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.mastermTicketLists = new MastermTicket[0];
							}
							
							//アランの館の建物が完成した時に使用するアイテムＩＤ
							jsonobj = datas.GetField("masterAlanMansionBuildingFinishItems");
							if(jsonobj != null){
								// When the key is present, it is parsed as an int array; otherwise
								// the field refers to the same array instance as
								// TicketUtil.AlanMansionBuildingFinishItems.
								DApiReceiverData.AlanMansionBuildingFinishItems = JsonMapper.ToObject<int[]>(jsonobj.ToString());
							}else{
								DApiReceiverData.AlanMansionBuildingFinishItems = TicketUtil.AlanMansionBuildingFinishItems;
							}

							//スキルデータを移行
							SetSkillData();
							//行を連結する
							MasterLineReplace();

							// 体力回復時間（秒）
							jsonobj = datas.GetField("masterEnergyUpdateTime");
							if (jsonobj != null)
							{
								DApiReceiverData.masterEnergyUpdateTime = (int)jsonobj.n;
							}
							else
							{
								// Falls back to BattleSettingParam.ENERGY_UPDATE_TIME when the
								// response omits the value.
								DApiReceiverData.masterEnergyUpdateTime = BattleSettingParam.ENERGY_UPDATE_TIME;
							}

							// 下取率
							jsonobj = datas.GetField("masterBreedBottomUpRation");
							if (jsonobj != null)
							{
								// Kept as a float, unlike the other numeric settings; 0.5 is used
								// when the key is absent.
								DApiReceiverData.masterBottomUpRation = (float)jsonobj.n;
							}
							else
							{
								DApiReceiverData.masterBottomUpRation = 0.5f;
							}

							// デイリーボーナスマスタ取得
							jsonobj = datas.GetField("masterDailyBonusInfo");
							// Unlike most optional objects, this one also rejects an explicit JSON
							// null, storing null in both cases.
							if (jsonobj != null && jsonobj.type != JSONObject.Type.NULL)
							{
								DApiReceiverData.masterDailyBonusInfo = JsonMapper.ToObject<DailyBonusInfo>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterDailyBonusInfo = null;	// データが無い
							}

							//リーグロコボーナスイベント
							jsonobj = datas.GetField("masterLeagueBonusEvent");
							if(jsonobj != null){
								// There is no else branch, so absence of either league event key
								// keeps the earlier event object.
								DApiReceiverData.leagueBonusEvent = JsonMapper.ToObject<LeagueBonusEvent>(jsonobj.ToString());
							}

							//リーグフィーバーイベント
							jsonobj = datas.GetField("masterLeagueFeverEvent");
							if(jsonobj != null){
								DApiReceiverData.leagueFeverEvent = JsonMapper.ToObject<LeagueFeverEvent>(jsonobj.ToString());
							}

							// スピードアップボタンの必要ギャザ
							jsonobj = datas.GetField("masterHatchSpeedUpGoalIcon");
							if (jsonobj != null)
							{
								DApiReceiverData.hatchSpeedUpGoalIcon = (int)jsonobj.n;
							}
							else
							{
								// Both speed-up thresholds fall back to 10 when their keys are
								// absent.
								DApiReceiverData.hatchSpeedUpGoalIcon = 10;
							}
							jsonobj = datas.GetField("masterBreedSpeedUpGoalIcon");
							if (jsonobj != null)
							{
								DApiReceiverData.breedSpeedUpGoalIcon = (int)jsonobj.n;
							}
							else
							{
								DApiReceiverData.breedSpeedUpGoalIcon = 10;
							}

							//星の世代
							jsonobj = datas.GetField("masterSeinegeneration");
							if(jsonobj != null){
								// The key is only checked for presence, not for being an array,
								// before deserializing.
								DApiReceiverData.masterSeinegenerations = JsonMapper.ToObject<MasterSeinegeneration[]>(jsonobj.ToString());
							}else{
								DApiReceiverData.masterSeinegenerations = null;
							}

							// 石
							jsonobj = datas.GetField("masterStoneInfo");
							// The stone, attribute-food, jewel-pack and product-id tables fall
							// back to null rather than to an empty array, so readers must handle
							// null.
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterStones = JsonMapper.ToObject<MasterStone[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterStones = null;
							}
							
							// アランの館
							jsonobj = datas.GetField("masterAlanMansionItemInfo");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterAlanMansionItems = JsonMapper.ToObject<MasterAlanMansionItem[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterAlanMansionItems = new MasterAlanMansionItem[0];
							}
							

							//イベントによって、ハッチスピードアップの条件が変わる場合があるので、フラグをセットする。（デフォルトは０）
							jsonobj = datas.GetField("masterBreedSpeedUpActHatchSpeedUpOff");
							if (jsonobj != null)
							{
								// The response number truncated to int is stored as is; 0 is used
								// when the key is absent.
								DApiReceiverData.breedSpeedUpActHatchSpeedUpOff = (int)jsonobj.n;
							}
							else
							{
								DApiReceiverData.breedSpeedUpActHatchSpeedUpOff = 0;
							}

							// ギルド拠点
							jsonobj = datas.GetField("masterGuildBase");
							// A present but JSON-null value is treated the same as an absent one
							// and stores null.
							if (jsonobj != null && jsonobj.type != JSONObject.Type.NULL)
							{
								DApiReceiverData.masterGuildBase = JsonMapper.ToObject<MasterGuildBase>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterGuildBase = null;	// データが無い
							}

							// ギルド拠点の最低レベルを取得する
							jsonobj = datas.GetField("masterGuildMinLv");
							if (jsonobj != null)
							{
								// The minimum guild level falls back to 8 when the key is absent.
								DApiReceiverData.masterGuildMinLv = (int)jsonobj.n;
							}
							else
							{
								DApiReceiverData.masterGuildMinLv = 8;
							}

							// ランキングイベント期間設定
							jsonobj = datas.GetField("masterGuildRankEventTermSetting");
							if (jsonobj != null)
							{
								// Both begin and end must be present as strings. DateTime.Parse
								// uses the current culture, and any unparsable text throws into
								// the catch, failing this attempt.
								string strBegin = jsonobj.GetField("begin").str;
								string strEnd = jsonobj.GetField("end").str;
								// Writes into the existing two-element array in place. The else
								// branch instead replaces the field with a fresh array of two
								// MinValue entries.
								DApiReceiverData.masterGuildRankEventTermSetting[0] = DateTime.Parse(strBegin);
								DApiReceiverData.masterGuildRankEventTermSetting[1] = DateTime.Parse(strEnd);
							}
							else
							{
								DApiReceiverData.masterGuildRankEventTermSetting =
									new DateTime[] { DateTime.MinValue, DateTime.MinValue };
							}

							// ギルド拠点お宝マスタを取得する
							jsonobj = datas.GetField("masterGuildTreasure");
							if (jsonobj != null && jsonobj.type != JSONObject.Type.NULL)
							{
								DApiReceiverData.masterGuildTreasure = JsonMapper.ToObject<MasterGuildTreasure>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterGuildTreasure = null;	// データが無い
							}

							// 属性アイテムマスター情報を取得する
							jsonobj = datas.GetField("masterAttributeFood");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterAttributeFoods = JsonMapper.ToObject<MasterAttributeFood[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterAttributeFoods = null;
							}

							// ドラゴンジュエル課金パック情報
							jsonobj = datas.GetField("masterJewelPack");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterJewelPacks = JsonMapper.ToObject<MasterJewelPack[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterJewelPacks = null;
							}

							// プレイヤーに贈るドラゴンジュエルの数と、紐付けストア課金対象アイテムのプロダクトIDを取得する
							jsonobj = datas.GetField("masterPurchaseDragonJewelAndProductId");
							if (jsonobj != null && jsonobj.type == JSONObject.Type.ARRAY)
							{
								DApiReceiverData.masterPurchaseDragonJewelAndProductIds = JsonMapper.ToObject<MasterPurchaseDragonJewelAndProductId[]>(jsonobj.ToString());
							}
							else
							{
								DApiReceiverData.masterPurchaseDragonJewelAndProductIds = null;
							}

							// バトルマップイベント情報
							jsonobj = datas.GetField("masterEventBattleMapUnlock");
							if (jsonobj != null)
							{
								// The event flag is on only when the number truncates to exactly
								// 1. A value of 2, or an absent key, turns it off.
								DApiReceiverData.SetEventBattleMapUnlock((int)jsonobj.n == 1);
							}
							else
							{
								DApiReceiverData.SetEventBattleMapUnlock(false);
							}

							// バトルエリア2イベント情報
							jsonobj = datas.GetField("masterEventBattleArea2Unlock");
							if (jsonobj != null)
							{
								DApiReceiverData.SetEventBattleArea2Unlock((int)jsonobj.n == 1);
							}
							else
							{
								DApiReceiverData.SetEventBattleArea2Unlock(false);
							}

							// 交配・進化「ブリード」イベント情報
							jsonobj = datas.GetField("masterEventBreedEvolveUnlock");
							if (jsonobj != null)
							{
								DApiReceiverData.SetEventBreedEvolveUnlock((int)jsonobj.n == 1);
							}
							else
							{
								DApiReceiverData.SetEventBreedEvolveUnlock(false);
							}

							// While the breed-evolve event is active, every dinosaur master's
							// allowLeagueClass is forced to 0, overwriting the value just parsed.
							if (DApiReceiverData.isBreedEvolveEventActive)
							{
								foreach (MasterDinosaur dinosaurMaster in DApiReceiverData.dinosaurMasters)
								{
									dinosaurMaster.allowLeagueClass = 0;
								}
							}

							// 限定リーグドラゴンの取得
							jsonobj = datas.GetField("masterLeagueLimitedDragonIds");
							if (jsonobj != null)
							{
                                // A JSON null prints as "null", so this case-insensitive
                                // comparison routes it to a null id list instead of letting
                                // JsonMapper parse it.
                                if (String.Equals(jsonobj.ToString(), "Null", StringComparison.OrdinalIgnoreCase))
                                {
                                    DApiReceiverData.SetLeagueLimitedDragonIds(null);
                                }
                                else
                                {
                                    DApiReceiverData.SetLeagueLimitedDragonIds(JsonMapper.ToObject<int[]>(jsonobj.ToString()));
                                }
                            }
							else
							{
								DApiReceiverData.SetLeagueLimitedDragonIds(null);
							}

							// 限定リーグアトリビュートの取得
							jsonobj = datas.GetField("masterLeagueTimeLimitedAttributeIds");
							if (jsonobj != null)
							{
                                if (String.Equals(jsonobj.ToString(), "Null", StringComparison.OrdinalIgnoreCase))
                                {
                                    DApiReceiverData.SetLeagueTimeLimitedAttributes(null);
                                }
                                else
                                {
                                    DApiReceiverData.SetLeagueTimeLimitedAttributes(JsonMapper.ToObject<int[]>(jsonobj.ToString()));
                                }
                            }
							else
							{
								DApiReceiverData.SetLeagueTimeLimitedAttributes(null);
							}

							// リーグブースト用アトリビュート
							jsonobj = datas.GetField("masterLeagueSeasonalAttributeIds");
							if (jsonobj != null)
							{
                                if (String.Equals(jsonobj.ToString(), "Null", StringComparison.OrdinalIgnoreCase))
                                {
                                    DApiReceiverData.SetLeagueSeasonalAttributes(null);
                                }
                                else
                                {
                                    DApiReceiverData.SetLeagueSeasonalAttributes(JsonMapper.ToObject<int[]>(jsonobj.ToString()));
                                }
                            }
							else
							{
								DApiReceiverData.SetLeagueSeasonalAttributes(null);
							}

							// リーグ開始時スキルポイント
							jsonobj = datas.GetField("masterLeagueStartingSkillPoint");
							if (jsonobj != null)
							{
								// There is no else branch for either starting skill point value,
								// so an absent key leaves the earlier setting untouched.
								DApiReceiverData.SetMasterLeagueStaringSkillPoint((float)jsonobj.n);
							}
							// リーグ開始時ボーナススキルポイント
							jsonobj = datas.GetField("masterLeagueStartingSkillPointBonus");
							if (jsonobj != null)
							{
								DApiReceiverData.SetMasterLeagueStaringSkillPointBonus((float)jsonobj.n);
							}

							// リーグボーナスドラゴンIDリスト
							jsonobj = datas.GetField("masterLeagueBonusDragons");
							// Unlike the two lists above, an absent key here has no else branch,
							// so the previously set bonus dragon ids remain.
							if (jsonobj != null)
							{
                                if (String.Equals(jsonobj.ToString(), "Null", StringComparison.OrdinalIgnoreCase))
                                {
                                    DApiReceiverData.SetLeagueBonusDragonIds(null);
                                }
                                else
                                {
                                    DApiReceiverData.SetLeagueBonusDragonIds(JsonMapper.ToObject<int[]>(jsonobj.ToString()));
                                }
                            }

							// 1日あたりのログインボーナス回数
							jsonobj = datas.GetField("masterLoginBonusTimesPerDay");
							if (jsonobj != null)
							{
								DApiReceiverData.LoginBonusTimesPerDay = (int)jsonobj.n;
							}
							else
							{
								DApiReceiverData.LoginBonusTimesPerDay = 2;
							}

							// Once dlFlag is true, an exception in the two storage-period reads
							// below still leaves the attempt counted as RECEV_OK, with msg.msg
							// holding the exception text.
							dlFlag = true;
							
							// 保管庫イベント期間
							jsonobj = datas.GetField("masterStorageEventPeriodData");
							if (jsonobj != null)
							{
								DApiReceiverData.storageEventPeriodData = (int)jsonobj.n;
							}
							else
							{
								// Both storage periods fall back to 30 when their keys are absent.
								DApiReceiverData.storageEventPeriodData = 30;
							}
							
							// 保管庫イベント期間（卵）
							jsonobj = datas.GetField("masterStorageEventPeriodEggData");
							if (jsonobj != null)
							{
								DApiReceiverData.storageEventPeriodEggData = (int)jsonobj.n;
							}
							else
							{
								DApiReceiverData.storageEventPeriodEggData = 30;
							}
							
							dlFlag = true;
						}
						else 
						{
							// A non-1 code keeps dlFlag false, so the loop waits and tries again.
							errorMsg = "DinosaurAPI error code:" + code;
						}
                    	}
                } catch (Exception e) {
                    // Any exception from decoding or parsing lands here. Tables already assigned
                    // earlier in this attempt stay in DApiReceiverData until a later attempt
                    // overwrites them.
                    errorMsg = "not json data:" + e.ToString();
                    DebugPlayMode.LogError("not json data:" + e.ToString());
                }
                
                // The error code is set first and replaced with RECEV_OK only on success, so after
                // three failures the error code and the last errorMsg are what get sent.
                msg.code = DApiAccessResult.EnumResult.DINOSAUR_ALL_MST_INFO_RECEV_ERROR;
				msg.msg = errorMsg;

				if (dlFlag) {
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					break;
				}
				// The wait also runs after the third failed attempt, so a complete failure is
				// reported after three downloads and three five-second pauses.
				yield return new WaitForSeconds(5.0f);
			}
			
			// ここから結果通知
			SendMsg(msg);
			// The reference is dropped after notification; SendMsg has already received the
			// object.
			msg = null;
		}
		
		
		/// <summary>
		/// スキルデータを該当コードにセットする
		/// </summary>
		private void SetSkillData()
		{
			// Nested linear search: for each dinosaur, the first skill with a matching id is
			// attached. If no id matches, battleSkill keeps the value it got from deserialization.
			for (int i = 0; i < DApiReceiverData.dinosaurMasters.Length; i++)
			{
				for (int j = 0; j < DApiReceiverData.masterBattleSkills.Length; j++)
				{
					if (DApiReceiverData.dinosaurMasters[i].battleSkillId == DApiReceiverData.masterBattleSkills[j].id)
					{
						DApiReceiverData.dinosaurMasters[i].battleSkill = DApiReceiverData.masterBattleSkills[j];
						break;
					}
				}
			}
			// Called between the two linking passes, after normal skills are attached and before
			// leader skills are.
			DinoStorageDataAccess.SetAttackSkillFrameData(DApiReceiverData.dinosaurMasters);
			DinoStorageDataAccess.SetAttackNormalSE(DApiReceiverData.dinosaurMasters);
			
			for (int i = 0; i < DApiReceiverData.dinosaurMasters.Length; i++)
			{
				// Same first-match search, this time linking leader skills through
				// battleLeaderSkillId.
				for (int j = 0; j < DApiReceiverData.masterLeaderBattleSkills.Length; j++)
				{
					if (DApiReceiverData.dinosaurMasters[i].battleLeaderSkillId == DApiReceiverData.masterLeaderBattleSkills[j].id)
					{
						DApiReceiverData.dinosaurMasters[i].battleLeaderSkill = DApiReceiverData.masterLeaderBattleSkills[j];
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// 改行を連結する
		/// </summary>
		private void MasterLineReplace()
		{
			// 行を連結する
			foreach (MasterDinosaur dinosaurMaster in DApiReceiverData.dinosaurMasters)
			{
				// Each text field is replaced by the result of Util.ReplaceNewLine. A null array
				// at any step throws, and in GetAllMasterData the catch turns that into a failed
				// attempt.
				dinosaurMaster.info = Util.ReplaceNewLine(dinosaurMaster.info);
				dinosaurMaster.hint = Util.ReplaceNewLine(dinosaurMaster.hint);
			}
			
			foreach (MasterHabitat habitat in DApiReceiverData.masterHabitatLists)
			{
				habitat.info = Util.ReplaceNewLine(habitat.info);
			}
			
			foreach (MasterDecoration decoration in DApiReceiverData.masterDecorationLists)
			{
				decoration.info = Util.ReplaceNewLine(decoration.info);
			}
			
			foreach (MasterFoodHouse foodHouse in DApiReceiverData.masterFoodHouseLists)
			{
				foodHouse.info = Util.ReplaceNewLine(foodHouse.info);
			}
			
			foreach (MasterNest nest in DApiReceiverData.masterNestLists)
			{
				nest.info = Util.ReplaceNewLine(nest.info);
			}
			
			// Only masterLabLists is rewritten here; masterBreedingCaves, parsed from the same
			// field, keeps its text unchanged.
			foreach (MasterBreedingCave m_lab in DApiReceiverData.masterLabLists)
			{
				m_lab.info = Util.ReplaceNewLine(m_lab.info);
			}
			
			// Iterates the conditions inside the single masterExpands object, so that object and
			// its expandConditions must both be non-null.
			foreach (ExpandCondition expand in DApiReceiverData.masterExpands.expandConditions)
			{
				expand.info = Util.ReplaceNewLine(expand.info);
			}
			
			foreach (MasterObstacle obstacle in DApiReceiverData.masterObstacleLists)
			{
				obstacle.info = Util.ReplaceNewLine(obstacle.info);
			}
			
			foreach (MasterCoinPot coinPot in DApiReceiverData.masterCoinPotLists)
			{
				coinPot.info = Util.ReplaceNewLine(coinPot.info);
			}
			
			foreach (MasterJewelMine jewelMine in DApiReceiverData.masterJewelMineLists)
			{
				jewelMine.info = Util.ReplaceNewLine(jewelMine.info);
			}
			
			// Relies on the empty-array fallback in GetAllMasterData when the response has no
			// magic temple array.
			foreach (MasterMagicTemple masterMagicTemple in DApiReceiverData.masterMagicTemples) {
				masterMagicTemple.info = Util.ReplaceNewLine(masterMagicTemple.info);
			}
			
			foreach(MasterAlanMansion masterAlanMansion in DApiReceiverData.masterAlanMansions)
			{
				masterAlanMansion.info = Util.ReplaceNewLine(masterAlanMansion.info);
			}
		}

		/// <summary>
		/// ドラゴンマスターデータ取得
		/// </summary>
		/// <returns>The dinosaur mst info.</returns>
		public IEnumerator GetDinosaurMstInfo() {
			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			// This format receives only the base address, with no language, OS or admin value.
			string url = string.Format(URL_GET_MASTER_DINOSAUR, "https://masterdata.example/dinosaurPuzzleApi/HttpRequestsMasterdata/");
            DebugPlayMode.Log ("url :" + url);
			DApiAccessResult msg = new DApiAccessResult();
			// Same pattern as GetAllMasterData: three attempts, breaking on the first code 1.
			for (int ic = 0; ic < 3; ic++) 
			{
				//------------------
				// ---- マルチスレッド対応ここから
				//------------------
				yield return Ninja.JumpToUnity;
	            
				// Yielding the WWW object suspends the coroutine until the download completes.
				var www = new WWW(url);
	
				//Return When download complete!!
				yield return www;
				
	
				//------------------
				// ---- マルチスレッド対応ここまで
				//------------------        
				string dinosaurApiData = setDinosaurApiData(www);
	
				// JumpBack returns to the background thread, so JSON parsing and the Thread.Sleep
				// below run off the main thread.
				yield return Ninja.JumpBack;
	
				try {
					if (dinosaurApiData != null) 
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1) {
							// ドラゴンインフォをパースして取り出す
							DApiReceiverData.dinosaurMasters = JsonMapper.ToObject<MasterDinosaur[]>(result.GetField("datas").ToString());
							
							dlFlag = true;
						}
						else {
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				} catch (Exception e) {
					errorMsg = "not json data:" + e.ToString();
					DebugPlayMode.Log("not json data:" + e.ToString());
				}
				// Error code first, replaced with RECEV_OK only when dlFlag was set in this
				// attempt.
				msg.code = DApiAccessResult.EnumResult.DINOSAUR_MST_INFO_RECEV_ERROR;
				msg.msg = errorMsg;
				if (dlFlag) {
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					break;
				}
				// Blocks the background thread for five seconds, including after the last failed
				// attempt, before the loop ends.
				Thread.Sleep(5000);
			}
			// ここから結果通知
			yield return Ninja.JumpToUnity;
			SendMsg(msg);
			msg = null;
		}

		/// <summary>
		/// ハビタットマスターデータ取得
		/// </summary>
		/// <returns>The master map object.</returns>
		public IEnumerator GetMasterHabitatLists() {
			bool dlFlag = false;
			string errorMsg = "DinosaurAPI down";
			// The map-object type is passed as its int value, selecting the habitat table on the
			// server side of this request.
			string url = string.Format(URL_GET_MASTER_MAP_OBJECT, "https://masterdata.example/dinosaurPuzzleApi/HttpRequestsMasterdata/", (int)Define.MasterMapObjectType.HABITAT);
            DebugPlayMode.Log ("url :" + url);
			DApiAccessResult msg = new DApiAccessResult();
			for (int ic = 0; ic < 3; ic++) 
			{
				//------------------
				// ---- マルチスレッド対応ここから
				//------------------
				yield return Ninja.JumpToUnity;
	            
				var www = new WWW(url);
	
				//Return When download complete!!
				yield return www;
				
	
				//------------------
				// ---- マルチスレッド対応ここまで
				//------------------        
				string dinosaurApiData = setDinosaurApiData(www);
	
				yield return Ninja.JumpBack;
	
				try {
					if (dinosaurApiData != null) 
					{
						JSONObject result = new JSONObject(dinosaurApiData);
						int code = (int)result.GetField("code").n;
						DebugPlayMode.Log("code:" + code);
						if (code == 1) {
							JSONObject datas = result.GetField("datas");
							// The habitat array sits one level deeper than in the dinosaur
							// request, under datas.MasterMapObject. A missing key throws into the
							// catch.
							JSONObject habitatInfo = datas.GetField("MasterMapObject");
							
							// This replaces masterHabitatLists without passing the info texts
							// through Util.ReplaceNewLine, unlike GetAllMasterData.
							DApiReceiverData.masterHabitatLists = JsonMapper.ToObject<MasterHabitat[]>(habitatInfo.ToString());
							
							dlFlag = true;
						}
						else {
							errorMsg = "DinosaurAPI error code:" + code;
						}
					}
				} catch (Exception e) {
					errorMsg = "not json data:" + e.ToString();
					DebugPlayMode.Log("not json data:" + e.ToString());
				}
				// Uses the habitat-specific error code, replaced with RECEV_OK only on success.
				msg.code = DApiAccessResult.EnumResult.HABITAT_MST_INFO_RECEV_ERROR;
				msg.msg = errorMsg;
				if (dlFlag) {
					msg.code = DApiAccessResult.EnumResult.RECEV_OK;
					break;
				}
				// Same background-thread pause as in GetDinosaurMstInfo, which also runs after the
				// final failure.
				Thread.Sleep(5000);
			}
			// ここから結果通知
			yield return Ninja.JumpToUnity;
			// Runs on the main thread after the JumpToUnity above, sending exactly one result per
			// call.
			SendMsg(msg);
			msg = null;
		}
	}
}
