using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DinosaurLib
{
/// <summary>
/// プレイヤーのデータが超えてはいけない最大値など
/// </summary>
public class DinoConst
{
	public const long MAX_JEWELS = 999999999L;	//ジュエルの最大値
	public const long MAX_COINS  = 999999999L;	//コインの最大値
	public const long MAX_FOODS  = 999999999L;	//フードの最大値

	/// <summary>
	/// Keys for the XOR masking of stored numbers. Changing them makes every value masked under the
	/// old key read back wrong.
	/// </summary>
	public const int XOR_INT_KEY = 792469950;
	public const long XOR_LONG_KEY = 6861834082971886014L;
}

/// <summary>
/// プレイヤーのステータス情報
/// </summary>
[Serializable]
public class PlayerStatusInfo
{
	long _jewels = 0L ^ DinoConst.XOR_LONG_KEY;
	long _coins = 0L ^ DinoConst.XOR_LONG_KEY;
	long _foods = 0L ^ DinoConst.XOR_LONG_KEY;

	/// <summary>
	/// ジュエル
	/// </summary>
	public long jewels
	{
		// The cap is applied to the plain value before masking, because comparing the masked field
		// against the cap would be meaningless. There is no lower bound, so negative values are
		// stored unchanged.
		get { return this._jewels ^ DinoConst.XOR_LONG_KEY; }
		set
		{
			this._jewels = value;
			if( this._jewels > DinoConst.MAX_JEWELS ){
				this._jewels = DinoConst.MAX_JEWELS;
			}
			this._jewels = this._jewels ^ DinoConst.XOR_LONG_KEY;
		}
	}

	/// <summary>
	/// コイン
	/// </summary>
	public long coins
	{
		get { return this._coins ^ DinoConst.XOR_LONG_KEY; }
		set
		{
			// Same order as jewels: clamp to MAX_COINS first, then mask. For example, 1000000000
			// is stored as 999999999.
			this._coins = value;
			if( this._coins > DinoConst.MAX_COINS ){
				this._coins = DinoConst.MAX_COINS;
			}
			this._coins = this._coins ^ DinoConst.XOR_LONG_KEY;
		}
	}

	/// <summary>
	/// フード
	/// </summary>
	public long foods
	{
		get { return this._foods ^ DinoConst.XOR_LONG_KEY; }
		set
		{
			// Clamp to MAX_FOODS, then mask. Values below the cap, including negatives, pass
			// through unchanged.
			this._foods = value;
			if( this._foods > DinoConst.MAX_FOODS ){
				this._foods = DinoConst.MAX_FOODS;
			}
			this._foods = this._foods ^ DinoConst.XOR_LONG_KEY;
		}
	}

	/// <summary>
	/// ゲーム最初の状態
	/// </summary>
	public void gameInit()
	{
		jewels = 10L;
		coins  = 500L;
		foods  = 300L;
	}
}

/// <summary>
/// 保有数の見えないアイテム
/// </summary>
[Serializable]
public class PlayerViewItem
{
	public PlayerViewItem(){}

	/// <summary>
	/// マスターID
	/// </summary>
	public int masterId {get; set;}

	/// <summary>
	/// 参照数
	/// </summary>
	public int referCount {get; set;}
}

/// <summary>
/// プレイヤーの施設管理クラス
/// </summary>
[Serializable]
public class PlayerViewManage
{
	public PlayerViewManage(){}

	/// <summary>
	/// 寝ている卵
	/// </summary>
	public PlayerViewItem[] eggs {get;set;}

	/// <summary>
	/// 孵化場に保管されている卵
	/// </summary>
	public PlayerViewItem[] eggStorage {get;set;}

	/// <summary>
	/// 保持館
	/// </summary>
	public PlayerViewItem[] habitats {get;set;}

	/// <summary>
	/// 装飾館
	/// </summary>
	public PlayerViewItem[] decorations {get;set;}

	/// <summary>
	/// 拡張
	/// </summary>
	public PlayerViewItem[] expansion {get;set;}

	/// <summary>
	/// 増殖場 データを持たない増殖場なので-1が支払っていない状態 それ以外は支払い済
	/// </summary>
	public int[] factory {get;set;}

	/// <summary>
	/// 食事会場
	/// </summary>
	public PlayerViewItem[] foods { get; set; }

	/// <summary>
	/// 貯蔵庫
	/// </summary>
	public PlayerViewItem[] storages { get; set; }

	/// <summary>
	/// スペシャル拡張
	/// </summary>
	public PlayerViewItem[] expansionSpecial {get;set;}

    /// <summary>
    /// バトルのアイテム
    /// </summary>
    public PlayerViewItem[] battleItems { get; set; }

    /// <summary>
    /// 神殿
    /// </summary>
    public PlayerViewItem[] shrines { get; set; }
}

/// <summary>
/// プレイヤーの通知
/// </summary>
[Serializable]
public class PlayerNotification : ISerializable
{
	public PlayerNotification(){}

	/// <summary>
	/// データを読みだす
	/// </summary>
	/// <param name="info"></param>
	/// <param name="ctxt"></param>
	public PlayerNotification(SerializationInfo info, StreamingContext ctxt)
	{
		this.gift     = (int)info.GetValue( "gift", typeof(int) );
		this.explore  = (int)info.GetValue( "explore", typeof(int) );
		this.eggs     = (int)info.GetValue( "eggs", typeof(int) );
		this.habitats = (int)info.GetValue( "habitats", typeof(int) );
		this.breed    = (int)info.GetValue( "breed", typeof(int) );
	}

	/// <summary>
	/// ギフトから
	/// </summary>
	public int gift {get;set;}

	/// <summary>
	/// 探索から
	/// </summary>
	public int explore {get;set;}

	/// <summary>
	/// 卵から
	/// </summary>
	public int eggs {get;set;}

	/// <summary>
	/// 保有館から
	/// </summary>
	public int habitats {get;set;}

	/// <summary>
	/// 増殖から
	/// </summary>
	public int breed {get;set;}

	/// <summary>
	/// データをセーブする時用
	/// </summary>
	/// <param name="info"></param>
	/// <param name="ctxt"></param>
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
		info.AddValue("gift"    , this.gift);
		info.AddValue("explore" , this.explore);
		info.AddValue("eggs"    , this.eggs);
		info.AddValue("habitats", this.habitats);
		info.AddValue("breed"   , this.breed);
	}
}

/// <summary>
/// プレイヤーGoal情報
/// </summary>
[Serializable]
public class PlayerGoalInfo
{
	public PlayerGoalInfo(){}

	/// <summary>
	/// GoalのID
	/// </summary>
	public int id {get; set;}

	/// <summary>
	/// ゴールしたかどうか
	/// </summary>
	public int finish {get; set;}

	/// <summary>
	/// カウント
	/// </summary>
	public long count {get; set;}

	/// <summary>
	/// 表示しているかどうか
	/// </summary>
	public int show {get; set;}

	/// <summary>
	/// 表示した時間もっていないと公開日が変わったときにリクエストしてしまう
	/// </summary>
	public DateTime viewTime {get;set;}
}

/// <summary>
/// プレイヤーゴール管理クラス
/// </summary>
[Serializable]
public class PlayerGoalJsonFormat
{
	public PlayerGoalJsonFormat(){}

	/// <summary>
	/// ゴールタイプ
	/// </summary>
	public int Type {get;set;}

	/// <summary>
	/// マスターのID
	/// </summary>
	public Dictionary<string,PlayerGoalInfo> items {get;set;}
}

/// <summary>
/// 拡張施設の情報
/// </summary>
public class ExpansionInfo
{
	public ExpansionInfo(){ }

	/// <summary>
	/// インデックス
	/// </summary>
	public int no {get;set;}

	/// <summary>
	/// 状態
	/// </summary>
	public int status {get; set;}

	/// <summary>
	/// スペシャル用建設開始時間
	/// </summary>
	public DateTime buildBeginDateTime {get; set;}
}

/// <summary>
/// スペシャル用の拡張
/// </summary>
public class ExpansionSpecialData
{
	public ExpansionInfo[] items;

	public ExpansionSpecialData(){}
}

/// <summary>
/// 今までやったことのヤギエリア
/// </summary>
public class GoalsItem
{
	public GoalsItem(){}

	/// <summary>
	/// イベントNo
	/// </summary>
	public int eventNo {get;set;}

	/// <summary>
	/// アイテムNo
	/// </summary>
	public int itemsNo {get;set;}
}

/// <summary>
/// ゴール報酬の受け取り情報
/// </summary>
[Serializable]
public class RewardGoalInfo
{
	public RewardGoalInfo(){}

	/// <summary>
	/// ID
	/// </summary>
	public int id { get; set; }

	/// <summary>
	/// 時間
	/// </summary>
	public DateTime time { get; set; }
}

/// <summary>
/// プレイヤーデータの定数
/// </summary>
public class PlayerDataConst
{
	/// <summary>
	/// Offset used for hard-mode values; leave it as it is.
	/// </summary>
	public const int HardModeOffset = 90;
}

/// <summary>
/// プレイヤーデータ
/// </summary>
[Serializable]
public class PlayerData
{
	//
	//初期化等
	public void init()
	{
		dinosaurCollections           = new int[0];
		dinosaurCollectionViewManages = new int[0];
		hintPurchase                  = new int[0];
		seeAnnounces                  = new int[0];
		playerNotification            = new PlayerNotification();
		statusInfo                    = new PlayerStatusInfo();
		playerViewManege              = new PlayerViewManage();
		collectionExclamationMark     = 0;
		// Zero ticks (year 1, kind Unspecified) marks a time that has not been set yet.
		tutorialEndeTime              = DateTime.FromBinary(0L) ;

		this.breedHintBoosts = new BreedHintBoost[0];
		this.breedHintBoostViewManages = new int[0];
		this.breedRateUpTicketBoosts = new Dictionary<string, BreedRateUpTicketBoost>();

		dailyBonusData = new DailyBonusData();
	}

	//プレイヤーの状態情報
	public  PlayerStatusInfo statusInfo;

	/// <summary>
	/// プレイヤーの番号
	/// </summary>
	public int playerNo {get; set;}

	/// <summary>
	/// プレイヤーの種類
	/// </summary>
	public int type {get; set; }

	/// <summary>
	/// 全体の経験値 = LV
	/// </summary>
	public int totalExp {get; set;}

	/// <summary>
	/// クリアしたエリアの中での一番大きいマスターのID
	/// </summary>
	public int clearAreaId {get ; set; }
	/// <summary>
	/// ハードモードでクリアしたエリアの中での一番大きいマスターのID
	/// </summary>
	public int clearAreaIdHard {get ; set; }

	/// <summary>
	/// チュートリアル終了してるか
	/// </summary>
	public  int tutorialEnd {get; set;}

    /// <summary>
    /// バトルアイテムチュートリアルを終了してるか
    /// </summary>
    public int battleItemtutorialEnd { get; set; }

	/// <summary>
	/// プレイヤー名
	/// </summary>
	public string playerName { get; set; }

	/// <summary>
	/// どこまでチュートリアルが終わっているか
	/// </summary>
	public  int tutorialClearId {get; set;}

	//
	// 施設などの見えないデータの管理
	
	/// <summary>
	/// 施設管理データ
	/// </summary>
	public PlayerViewManage playerViewManege { get; set; }

	/// <summary>
	/// コレクション
	/// </summary>
	public int[] dinosaurCollections {get; set;}

	/// <summary>
	/// コレクションの見えない情報
	/// </summary>
	public int[] dinosaurCollectionViewManages {get; set; }

	/// <summary>
	/// もっているドラゴンのコレクション
	/// </summary>
	public DinosaurData[] dinosaurCollectionDetails { get; set; }

	/// <summary>
	/// 拡張施設の情報
	/// </summary>
	public ExpansionInfo expansionInfo {get;set;}

	/// <summary>
	/// スペシャル用の拡張
	/// </summary>
	public ExpansionSpecialData expansionSpecialData {get;set;}

	/// <summary>
	/// 通知
	/// </summary>
	public PlayerNotification playerNotification {get;set;}

	/// <summary>
	/// ゲームを最後に遊んだ時間
	/// </summary>
	public DateTime lastPlayTime {get; set;}

	/// <summary>
	/// フレンドにギフトを送った回数
	/// </summary>
	public int friendGiftSendCount {get; set;}

	/// <summary>
	/// ギフトを送った人(最後にチェックした時間)
	/// </summary>
	public DateTime friendGiftCheckTime {get; set;}

	/// <summary>
	/// ギフトを送った人
	/// </summary>
	public List<PlayerFriendData> friendGiftSendList { get; set; }

	/// <summary>
	/// friendを見た最後の日時
	/// </summary>
	public List<int> friendRequestViewList {get; set; }

	/// <summary>
	/// ジャックポットのアクション回数
	/// </summary>
	public int jackPotActionCount {get; set;}

	/// <summary>
	/// 達成したやぎエリアの集合
	/// </summary>
	public List<GoalsItem> playerGoalsCompleteItems { get; set; }

	/// <summary>
	/// コレクションのマーク必要なら○
	/// </summary>
	public int collectionExclamationMark {get;set;}

	/// <summary>
	/// ASMで購入が失敗した場合の月額を行った人の購入処理が終了しているか
	/// </summary>
	public int purchaseFlag {get; set;}

	/// <summary>
	/// スタータバンドルのステータス
	/// </summary>
	public Dictionary<string, StarterPackStatus> starterPackStatuses { get; set; }

	/// <summary>
	/// 更新API 最後に取得した時のバージョンコード
	/// </summary>
	public int versionCode {get; set;}

	/// <summary>
	/// ヒント購入したか
	/// </summary>
	public int[] hintPurchase {get; set; }

	/// <summary>
	/// おしらせ画面 ID一覧
	/// </summary>
	public int[] seeAnnounces {get; set; }

	/// <summary>
	/// 探索達成をして、貰った報酬
	/// </summary>
	public int[] collectionReward {get; set;}

	/// <summary>
	/// 探索報酬の見えないアイテム 何度申請しているかの記録
	/// </summary>
	public int[] collectionRewardViewManages {get; set;}

	/// <summary>
	/// 探索報酬の見えないアイテムの情報 すでに登録されていたら新しいデータで書き換える
	/// </summary>
	public RewardViewNeedDragon[] collectionRewardViewNeedDragon { get; set; }

	/// <summary>
	/// 探索に必要な達成したやぎエリア
	/// </summary>
	public int[] collectionRewardComp {get; set; }

	/// <summary>
	/// ふ化解体速度Goalの技術的数値が少なかった項目NO
	/// </summary>
	public int[] hatchGoal {get ; set; }

	/// <summary>
	/// 増殖解体速度Goalの技術的数値が少なかった項目NO
	/// </summary>
	public int[] breedingSpeedUpGoal {get; set; }

	/// <summary>
	/// HatchBoost画面で受け取った報酬
	/// </summary>
	public List<RewardGoalInfo> hatchGoalInfo {get; set;}

	/// <summary>
	/// BrBoost画面で受け取った報酬
	/// </summary>
	public List<RewardGoalInfo> brGoalInfo { get; set; }

	/// <summary>
	/// アイテム画面の2への表示数
	/// </summary>
	public BreedHintBoost[] breedHintBoosts { get; set; }

	/// <summary>
	/// アイテム画面の2への表示数の見えないアイテム
	/// </summary>
	public int[] breedHintBoostViewManages { get; set; }

	/// <summary>
	/// ヒントまとめ購入データ
	/// </summary>
	public int[] breedHintPurchase { get; set; }

	/// <summary>
	/// ブリードブーストチケットのリカバリー情報
	/// </summary>
	public Dictionary<string,BreedRateUpTicketBoost> breedRateUpTicketBoosts { get; set; }

	/// <summary>
	/// レベルアップ時間
	/// </summary>
	public DateTime[] levelUpTime {get; set;}

	/// <summary>
	/// 巣に配置して除去されたドラゴンをここに突っ込む
	/// </summary>
	public List<DinosaurData> bugRemoveDinosaurData {get; set; }

	/// <summary>
	/// 保持アイテムデータ
	/// </summary>
	public ItemData itemData {get; set;}

    /// <summary>
    /// clear情報保存
    /// </summary>
    public BattleAreaInfoData[]  battleAreaInfoDatas { get; set; }
	
    /// <summary>
    /// バトルメンバーのセーブデータ
    /// </summary>
    public BattleMemberData[] battleMemberData { get; set; }
		
    /// <summary>
    /// エナジー更新時間
    /// </summary>
    public DateTime energyUpdateTime { get; set; }

    /// <summary>
    /// 保持エナジー
    /// </summary>
	private int _nowEnergy = 0 ^ DinoConst.XOR_INT_KEY;
    /// <summary>
    /// Masked like the status values: the field holds value XOR key, so always access it through
    /// this property. There is no clamping.
    /// </summary>
    public int nowEnergy
    {  
    	get { return this._nowEnergy ^ DinoConst.XOR_INT_KEY; }
    	set { this._nowEnergy = value ^ DinoConst.XOR_INT_KEY; }
    }

    /// <summary>
    /// アリーナオーブの更新時間
    /// </summary>
    public DateTime arenaOrbUpdateTime { get; set; }

    /// <summary>
    /// 保持アリーナオーブ
    /// </summary>
	private int _nowArenaOrb = 0 ^ DinoConst.XOR_INT_KEY;
    /// <summary>
    /// Same masking as nowEnergy: read and write only through the property.
    /// </summary>
    public int nowArenaOrb
    {  
    	get { return this._nowArenaOrb ^ DinoConst.XOR_INT_KEY; }
    	set { this._nowArenaOrb = value ^ DinoConst.XOR_INT_KEY; }
    }
    /// <summary>
    /// 保存してる卵のマスターＩＤ
    /// </summary>
    public List<int> havingStorageEggs {get; set;}

    /// <summary>
    /// 保存してる宝のマスターＩＤ
    /// </summary>
    public List<MapItemData> havingStorageTreasures { get; set; }

    /// <summary>
    /// 保存してるチケットのマスターＩＤ
    /// </summary>
    public List<MapItemData> havingStorageTickets { get; set; }
    /// <summary>
    /// 限定アイテム
    /// </summary>
    public StorageEventItemData havingStorageEventItem { get; set; }
    /// <summary>
    /// 初フスリスト
    /// </summary>
    public List<FirstBreeding> firstBreedHistories { get; set; }
    /// <summary>
    /// 初エボリスト
    /// </summary>
    public List<FirstEvolution> firstEvolutionHistories {get; set;}

    /// <summary>
    /// 得たことある初フスIDのリスト（マスターダウンロードで白アイコンを更新する）
    /// </summary>
    public List<int> firstBreedListHistories {get; set;}

    /// <summary>
    /// 得たことある初エボIDのリスト（マスターダウンロードで白アイコンを更新する）
    /// </summary>
    public List<int> firstEvolutionListHistories {get; set;}

    /// <summary>
    /// 期間限定パック割引用の変数
    /// </summary>
    public List<int> discountPackDiscountBillingLists { get; set; }


	/// <summary>
	/// Its only default comes from init, which sets zero ticks.
	/// </summary>
	public DateTime tutorialEndeTime {get; set;}

	public DateTime movieEndTime { get; set; }

	/// <summary>
	/// アリーナ閲覧回数
	/// </summary>
	public int arenaViewCount { get; set; }

	/// <summary>
	/// リーグ戦閲覧回数
	/// </summary>
	public int leagueViewCount { get; set; }

	public DailyBonusData dailyBonusData { get; set; }

	/// <summary>
	/// Tapjoy広告を見て景品が1度でもでたフラグ
	/// </summary>
	public int tapjoyAwardFlag { get; set; }

	/// <summary>
	/// 神殿にストーンを設置した情報
	/// </summary>
	public StoneData[] stoneData { get; set; }
    public GuildData guildData { get; set; }
    
	public List<int> guildFriendCheckedMessage { get; set; }
	/// <summary>
	/// 進化属性用フードの所持数を保存.全て0で初期化
	/// </summary>
	public int[] attributeFoods { get; set; }

	/// <summary>
	/// たまごぱかん状態
	/// </summary>
	private int _actionPoint = 0 ^ DinoConst.XOR_INT_KEY;
	/// <summary>
	/// Masked in the same way as nowEnergy. The field is private, so the stored form never leaves
	/// this class directly.
	/// </summary>
	public  int actionPoint 
	{ 
		get { return this._actionPoint ^ DinoConst.XOR_INT_KEY; } 
		set { this._actionPoint = value ^ DinoConst.XOR_INT_KEY; } 
	}

	/// <summary>
	/// 招待ボタンを行動済み
	/// </summary>
	public bool friendInviteAccess {get; set;}


    /// <summary>
    /// 買っているジュエルパックの情報
    /// </summary>
    public int[] jewelPackStatus {get;set;}

    /// <summary>
    /// アップセルトリガーとして利用できる変数
    /// </summary>
    public StepUpTrigger stepUpTrigger { get; set; }

    /// <summary>
    /// スタータバンドルのマスターID
    /// </summary>
    public int starterBundleId { get; set; }
    public int lastBoughtStarterBundle { get; set; }
}//public class PlayerData

/// <summary>
/// Leagueのデータ
/// </summary>
[Serializable]
public class LeagueData
{
	/// <summary>
	/// Every field is left at its default. The ranking references are null until they are assigned.
	/// </summary>
	public LeagueData(){}

	public int leagueMatchId { get; set; }

	/// <summary>
	/// クラス更新時のクラス取得依頼を投げる時間
	/// </summary>
	public DateTime leagueClassUpdateTime { get; set; }

	/// <summary>
	/// 対戦数
	/// </summary>
	public int battleCount { get; set; }

	/// <summary>
	/// LeagueRanking
	/// </summary>
	public LeagueRanking preMyLeagueRanking { get; set; }

	/// <summary>
	/// LeagueRanking
	/// </summary>
	public LeagueRanking comMyLeagueRanking { get; set; }

	/// <summary>
	/// LeagueRanking
	/// </summary>
	public LeagueRanking preTopPlayerRanking { get; set; }

	/// <summary>
	/// LeagueRanking
	/// </summary>
	public LeagueRanking comTopPlayerRanking { get; set; }

	/// <summary>
	/// ClanMasterRanking
	/// </summary>
	public ClanMasterRanking preClanRanking { get; set; }

	/// <summary>
	/// ClanMasterRanking
	/// </summary>
	public ClanMasterRanking comClanRanking { get; set; }
}//public class LeagueData
}//namespace DinosaurLib
