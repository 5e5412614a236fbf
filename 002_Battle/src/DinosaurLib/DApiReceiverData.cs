/*
 * Keeps server-fed game state in static fields that every caller in the process shares: master
 * tables, the player's data and map object lists, league settings and event flags. The static
 * constructor allocates most player objects and lists so they start empty rather than null.
 * MapObjectInit later swaps the map object lists for fresh empty ones. League id and attribute
 * lists are filled only by their Set methods, which append, and they are exposed as read-only
 * views. Extra map data lives in a private MapVariousData, which is created on demand, replaced
 * from JSON, or written back out as JSON.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LitJson;
using ArenaBattle;

namespace DinosaurLib
{
	/// <summary>
	/// 戻りデータ群
	/// </summary>
	public class DApiReceiverData
	{
		/// <summary>
		/// No code in this class assigns the master tables, so they stay null (or 0) until
		/// something outside sets them, and readers must handle that.
		/// </summary>
		public static MasterDinosaur[] dinosaurMasters = null;
        public static MasterNameList[] masterDinosaurNameLists = null;
        public static MasterDinosaurAttribute[] masterDinosaurAttributes = null;
        public static MasterPurchase masterPurchaseLists = null;
        public static MasterPlayerLvUpTotalExp[] masterPlayerLvUpTotalExpeLists = null;
        public static MasterPlayerLevelLimit[] masterPlayerLevelLimitLists = null;
        public static MasterGoalJsonFormat[] masterGoals = null;
        public static MasterHabitat[] masterHabitatLists = null;
        public static MasterDecoration[] masterDecorationLists = null;
        public static MasterNest[] masterNestLists = null;
        public static MasterSeinegeneration[] masterSeinegenerations = null;
        public static MasterBreedingCave[] masterLabLists = null;
        public static MasterFoodHouse[] masterFoodHouseLists = null;
        public static MasterObstacle[] masterObstacleLists = null;
        public static MasterCoinPot[] masterCoinPotLists = null;
        public static MasterJewelMine[] masterJewelMineLists = null;
        public static MasterStorage[] masterStorages = null;
        public static MasterFood[] masterFoods = null;
        public static MasterExpand masterExpands = null;
        public static MasterExpandSpecial masterExpandSpecials = null;
        public static MasterDeleteObstacle masterDeleteObstacleLists = null;
        public static MasterJackPot masterJackPots = null;
        public static MasterAnnouncement[] masterAnnouncements = null;
        public static MasterSystemAnnouncement[] masterSystemAnnouncements = null;
        public static MasterBreedingCave[] masterBreedingCaves = null;
        public static MasterEvolutionTemple[] masterEvolutionTemples = null;
        public static MasterMagicTemple[] masterMagicTemples = null;
        public static MasterAlanMansion[] masterAlanMansions = null;
        public static MasterBreedBase masterBreedBase = null;
        public static MasterExploreCampBase masterExCampBase = null;
        public static MasterExBreedSpecial[] masterExBreedSpecials = null;
        public static int masterBreedMaxPeriod = 0;
        public static string[] masterWhatNewLevel = null;
        public static string[] masterWhatNewArea = null;
        public static EvolutionBreed[] masterEvolutionBreed = null;
        public static MasterBattleItem[] masterBattleItems = null;
        public static BattleSkill[] masterBattleSkills = null;
        public static BattleLeaderSkill[] masterLeaderBattleSkills = null;
        public static MasterCollectionReward[] masterCollectionRewards = null;
        public static MasterLimitedDiscountInfo[] masterLimitedDiscountInfos;
        public static MasterBreedingFirstList[] masterMasterBreedingFirstLists;
        public static MasterEvolutionFirstList[] masterEvolutionFirstLists;
        public static MasterBreedingBoostHint[] masterBreedingBoostHints;
        public static MasterBreedingHint[] masterBreedingHints;
        public static MasterBreedBoostCompound[] masterBreedBoostCompounds;
        public static int masterArenaOrbUpdateTime = 0;
        public static MasterArenaInfoMessage masterArenaInfoMessage = null;
        public static int masterEnergyUpdateTime = 0;
        public static float masterBottomUpRation = 0.0f;
        public static MasterDeviceChangeGuide masterDeviceChangeGuide = null;
        public static MasterStone[] masterStones;
        public static MasterAttributeFood[] masterAttributeFoods;
        public static MasterAlanMansionItem[] masterAlanMansionItems;
        public static MasterGuildBase masterGuildBase;
        public static int masterGuildMinLv;
        public static List<MasterStarterBundleDetail> masterStarterBundleDetails;
        public static MasterGuildTreasure masterGuildTreasure;
        public static DailyBonusInfo masterDailyBonusInfo;
		public static LeagueBonusEvent leagueBonusEvent;
        public static LeagueFeverEvent leagueFeverEvent;
		public static int hatchSpeedUpGoalIcon;
		public static int breedSpeedUpGoalIcon;
		public static int breedSpeedUpActHatchSpeedUpOff;
		public static int[] AlanMansionBuildingFinishItems;
        public static MasterPurchaseDragonJewelAndProductId[] masterPurchaseDragonJewelAndProductIds;
        public static int storageEventPeriodData = -1;
        public static int storageEventPeriodEggData = -1;

		/// <summary>
		/// MapObjectInit replaces dinosaurDatas and the map lists below rather than clearing them,
		/// so references taken earlier keep pointing at the old lists.
		/// </summary>
		public static List<DinosaurData> dinosaurDatas;
        public static PlayerData playerData = null;
        public static PlayerGoalJsonFormat[] playerGoals = null;
        public static LeagueData leagueData = null;
		public static int billingCnt;
		public static int billingTotalPrice;
        public static List<HabitatData> habitatDataLists =  null;
        public static List<DecorationData> decorationDataLists =  null;
        public static List<NestData> nestDataLists = null;
        /// <summary>
        /// labDataLists is the only map list the static constructor leaves null. It becomes an
        /// empty list only after MapObjectInit runs.
        /// </summary>
        public static List<LabData> labDataLists = null;
        public static List<FoodHouseData> foodHouseDataLists =  null;
        public static List<ObstacleData> obstacleDataLists =  null;
        public static List<CoinPotData> coinPotDataLists = null;
        public static List<JewelMineData> jewelMineDataLists =  null;
        public static List<StorageData> storageDataLists =  null;
        public static List<EvolutionTempleData> evolutionTempleDataLists =  null;
        public static List<MagicTempleData> magicTempleDataLists =  null;
        public static List<AlanMansionData> alanMansionDataLists =  null;
        /// <summary>
        /// This field is private and is reached only through the seine data accessors,
        /// GetMapVariousData and SetMapVariousDataJsonToOject. It stays null until one of them
        /// creates it.
        /// </summary>
        private static MapVariousData mapVariousData = null;
        public static PlayerData friendPlayerData = null;
        public static List<GiftReceiveData> giftReceiveDatas = null;
        public static List<PlayerFriendData> playerFriendDatas = null;
        public static DateTime apiUtcDateTime;
		public static LeagueInfo leagueInfo;
		public static AnnounceInfo[] announceInfos;
		public static int giftReceiveLimitTime;
		public static string nickName;

		/// <summary>
		/// Event flags default to false and change only through their Set methods, because the
		/// properties themselves have no setter.
		/// </summary>
		public static bool isBattleMapEventActive
		{
			get { return masterEventBattleMapUnlock; }
		}
		private static bool masterEventBattleMapUnlock=false;
		public static void SetEventBattleMapUnlock(bool value)
		{
			masterEventBattleMapUnlock = value;
		}

		public static bool isBattleArea2EventActive
		{
			get { return masterEventBattleArea2Unlock; }
		}
		private static bool masterEventBattleArea2Unlock=false;
		public static void SetEventBattleArea2Unlock(bool value)
		{
			masterEventBattleArea2Unlock = value;
		}

		public static bool isBreedEvolveEventActive
		{
			get { return masterEventBreedEvolveUnlock; }
		}
		private static bool masterEventBreedEvolveUnlock=false;
		public static void SetEventBreedEvolveUnlock(bool value)
		{
			masterEventBreedEvolveUnlock = value;
		}
		public static MastermTicket[] mastermTicketLists;
        public static MastermTreasure[] mastermTreasureLists;
        /// <summary>
        /// A fixed two-element array whose entries default to DateTime.MinValue until assigned.
        /// </summary>
        public static DateTime[] masterGuildRankEventTermSetting=new DateTime[2];
        public static MasterJewelPack[] masterJewelPacks;

		/// <summary>
		/// The backing list exists from the start, so the read-only view below is never null, even
		/// before any Set call.
		/// </summary>
		private static List<int> masterLeagueLimitedDragonIds = new List<int>();
		public static ReadOnlyCollection<int> leagueLimitedDragonIds
		{
			// AsReadOnly wraps the list instead of copying it, so a view obtained earlier also
			// shows values appended later.
			get {return masterLeagueLimitedDragonIds.AsReadOnly();}
		}
		public static void SetLeagueLimitedDragonIds(int[] values)
		{
			// Null input is ignored. Otherwise values are appended to what is already there:
			// calling twice with {1, 2} leaves {1, 2, 1, 2}, and nothing in this class clears the
			// list.
			if( values != null )
			{
				masterLeagueLimitedDragonIds.AddRange(values);
			}
		}

		private static List<int> masterLeagueTimeLimitedAttributes = new List<int>();
		public static ReadOnlyCollection<int> leagueTimeLimitedAttributes
		{
			get {return masterLeagueTimeLimitedAttributes.AsReadOnly();}
		}
		public static void SetLeagueTimeLimitedAttributes(int[] values)
		{
			if( values != null )
			{
				masterLeagueTimeLimitedAttributes.AddRange(values);
			}
		}

		private static List<int> masterLeagueSeasonalAttributes = new List<int>();
		public static ReadOnlyCollection<int> leagueSeasonalAttributes
		{
			get {return masterLeagueSeasonalAttributes.AsReadOnly();}
		}
		public static void SetLeagueSeasonalAttributes(int[] values)
		{
			if( values != null )
			{
				masterLeagueSeasonalAttributes.AddRange(values);
			}
		}
		/// <summary>
		/// Returns 0.5 until SetMasterLeagueStaringSkillPoint supplies a value. The bonus below has
		/// the same default.
		/// </summary>
		private static float masterLeagueStartingSkillPoint = 0.5f;
		public static float MasterLeagueStartingSkillPoint
		{
			get {return masterLeagueStartingSkillPoint;}
		}
		public static void SetMasterLeagueStaringSkillPoint(float value)
		{
			masterLeagueStartingSkillPoint = value;
		}
		private static float masterLeagueStartingSkillPointBonus = 0.5f;
		public static float MasterLeagueStartingSkillPointBonus
		{
			get {return masterLeagueStartingSkillPointBonus;}
		}
		public static void SetMasterLeagueStaringSkillPointBonus(float value)
		{
			masterLeagueStartingSkillPointBonus = value;
		}

		private static List<int> masterLeagueBonusDragons = new List<int>();
		public static ReadOnlyCollection<int> MasterLeagueBonusDragons
		{
			get {return masterLeagueBonusDragons.AsReadOnly();}
		}
		public static void SetLeagueBonusDragonIds(int[] values)
		{
			if( values != null )
			{
				masterLeagueBonusDragons.AddRange(values);
			}
		}

		private static int masterLoginBonusTimesPerDay = 0;
		public static int LoginBonusTimesPerDay
		{
			get {return masterLoginBonusTimesPerDay;}
			// Any value below 2 is raised to 2: 0, 1 and -3 are all stored as 2, while 5 stays 5.
			// The getter returns 0 until this setter is first used.
			set{
				// 0, 1だったらば、DMの処理の都合上、2に補正する。
				if( value < 2 )
				{
					value = 2;
				}

				masterLoginBonusTimesPerDay = value;
			}
		}

        /// <summary>
        /// Runs once before the class is first used. It sets up player, league and friend data plus
        /// most list fields, so they start empty instead of null; the league lists are created at
        /// their declarations instead.
        /// </summary>
        static DApiReceiverData()
        {
            DebugPlayMode.Log("DApiReceiverData static begin");
            masterStarterBundleDetails = new List<MasterStarterBundleDetail>();
            playerData = new PlayerData();
            leagueData = new LeagueData();
            habitatDataLists = new List<HabitatData>();
            decorationDataLists = new List<DecorationData>();
            nestDataLists = new List<NestData>();
            foodHouseDataLists = new List<FoodHouseData>();
            obstacleDataLists = new List<ObstacleData>();
            coinPotDataLists = new List<CoinPotData>();
            jewelMineDataLists = new List<JewelMineData>();
            storageDataLists = new List<StorageData>();
            evolutionTempleDataLists = new List<EvolutionTempleData>();
            magicTempleDataLists = new List<MagicTempleData>();
            alanMansionDataLists = new List<AlanMansionData>();
            friendPlayerData = new PlayerData();
            dinosaurDatas = new List<DinosaurData>();
            giftReceiveDatas = new List<GiftReceiveData>();
        }

        /// <summary>
        /// Replaces the dinosaur list and every map object list with new empty lists. playerData,
        /// friend data, gifts, the MapVariousData holder and master tables are left unchanged.
        /// </summary>
        public static void MapObjectInit()
        {
            dinosaurDatas = new List<DinosaurData>();
            habitatDataLists = new List<HabitatData>();
            decorationDataLists = new List<DecorationData>();
            nestDataLists = new List<NestData>();
            labDataLists = new List<LabData>();
            foodHouseDataLists = new List<FoodHouseData>();
            obstacleDataLists = new List<ObstacleData>();
            coinPotDataLists = new List<CoinPotData>();
            jewelMineDataLists = new List<JewelMineData>();
            storageDataLists = new List<StorageData>();
            evolutionTempleDataLists = new List<EvolutionTempleData>();
            magicTempleDataLists = new List<MagicTempleData>();
            alanMansionDataLists = new List<AlanMansionData>();
        }

        /// <summary>
        /// Creates the holder on first use, so this works even when no JSON has been loaded. The
        /// holder's other contents are kept.
        /// </summary>
        public static void UpdateMapVariousDataSeineGeneratingData(SeineGeneratingData value)
        {
            if( mapVariousData == null )
            {
                mapVariousData = new MapVariousData();
            }
            mapVariousData.seineGeneratingData = value;
        }
        /// <summary>
        /// Returns null both when no holder exists and when the holder has no seine data.
        /// </summary>
        public static SeineGeneratingData GetMapVariousDataSeineGeneratingData()
        {
            SeineGeneratingData ret = null;
            if( mapVariousData != null )
            {
                ret = mapVariousData.seineGeneratingData;
            }
            return ret;
        }
        /// <summary>
        /// Returns the shared object itself, so changes the caller makes affect the stored state.
        /// </summary>
        public static MapVariousData GetMapVariousData()
        {
            return mapVariousData;
        }

        /// <summary>
        /// うちの仕様のJSONをDM側の仕様(コンバート前提の JSON)に変換してセットする
        /// </summary>
        public static void SetMapVariousDataJsonToOject(JSONObject mapObjects)
        {
            // Only a JSON object is converted, via its string form and LitJson's JsonMapper. Any
            // other JSON type clears the holder to null, discarding earlier seine data.
            if( mapObjects.type == JSONObject.Type.OBJECT )
            {
                mapVariousData = JsonMapper.ToObject<MapVariousData>( mapObjects.ToString() );
            }else{
                mapVariousData = null;
            }
        }
        /// <summary>
        /// マップの様々なデータをJSONのstring型で出力
        /// </summary>
        public static string MapVariousDataToJson( MapVariousData mapVariousData)
        {
            // Works on the passed object, which may differ from the private field of the same
            // name. Null input yields an empty string.
            string jsondata = string.Empty;
            if( mapVariousData != null )
            {
                // An empty seineDatas list is set to null on the passed object itself before
                // serializing. The JSON then holds null there instead of an empty array, and the
                // caller sees this change.
                if( mapVariousData.seineGeneratingData != null && mapVariousData.seineGeneratingData.seineDatas != null && mapVariousData.seineGeneratingData.seineDatas.Count == 0)
                {
                    mapVariousData.seineGeneratingData.seineDatas = null;
                }
                jsondata = JsonMapper.ToJson(mapVariousData);
            }
            return jsondata;
        }
    }//public class DApiReceiverData
}//namespace DinosaurLib
