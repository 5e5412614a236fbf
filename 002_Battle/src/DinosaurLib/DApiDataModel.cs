/*
 * Defines the serializable records for a player's dinosaurs, map buildings, account, purchases,
 * rankings, stored items and stones. Each map building subclass of MapObjectData has a
 * deserialization constructor that chains to the base to read the shared position and status keys,
 * then reads its own keys. Its GetObjectData does the reverse: it writes the base keys and then
 * adds its own. The key names in each constructor and GetObjectData pair must therefore match
 * exactly. List members are stored as arrays and rebuilt as lists, and a null list survives the
 * round trip as null. A few counters are held XOR-masked in memory, while their properties expose
 * the plain value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
#pragma warning disable 0219

namespace DinosaurLib
{
	///////////////////////////////////////////////////////////////////////////////////
	// DinosaurData
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class DinosaurData : ISerializable
	{
        // 難読化対象
        int _exp = 0 ^ 792469950;
        /// <summary>
        /// Masked the same way as _exp and with the same constant, so status also reads as 0 until
        /// set.
        /// </summary>
        int _status = 0 ^ 792469950;

		/// <summary>
		/// A DateTime serves as the per-user dinosaur number here, and HabitatData.dinosaurNo lists
		/// values of this same type.
		/// </summary>
		public DateTime no {get;set;}	// 恐竜No(恐竜ページ上のユーザ毎にユニークな値)
		public int dinosaurMasId {get;set;}	// 恐竜マスタID
		/// <summary>
		/// The getter XORs the field with the constant again, which undoes the mask because x ^ k ^
		/// k == x. For example, setting 1500 stores 1500 ^ k, and reading it returns 1500. Inside
		/// the class, reads and writes must both go through this property so the mask is applied
		/// exactly once in each direction.
		/// </summary>
		public int exp {				// EXP(Encoded)
            get
            {
                return _exp ^ 792469950;
            }
            set
            {
                _exp = value ^ 792469950;
            }
		}
		/// <summary>
		/// Uses the same constant as exp in the initialiser, getter and setter. All three must stay
		/// in step, or a stored value will not decode back to what was set.
		/// </summary>
		public int status {				// ステータス(Encoded)
            get
            {
                return _status ^ 792469950;
            }
            set
            {
                _status = value ^ 792469950;
            }
		}
		public string dinosaur_name {get;set;}	// 恐竜の名前
		public int habitatNo {get;set;}	// 恐竜の出身(生まれた)生息地Index (admin サービス管理コンソール用データ)
		public DinosaurBattleData dinosaurBattleData {get;set;}	// 簡易合戦用の恐竜データ

        // デシリアライズコンストラクタ
		public DinosaurData(SerializationInfo info, StreamingContext ctxt)
		{
		    // The formatter calls this constructor with the keys that GetObjectData wrote. Every
		    // key must be present, because SerializationInfo.GetValue throws when a name is
		    // missing.
		    no 		  = (DateTime) info.GetValue("no", typeof(DateTime));
		    dinosaurMasId = (int) info.GetValue("dinosaurMasId", typeof(int));
		    // Assigning through the exp and status properties re-applies the in-memory mask,
		    // because GetObjectData wrote the decoded values.
		    exp 		  = (int) info.GetValue("exp", typeof(int));
		    status 		  = (int) info.GetValue("status", typeof(int));
		    dinosaur_name = (string) info.GetValue("dinosaur_name", typeof(string));
		    habitatNo 	  = (int) info.GetValue("habitatNo", typeof(int));
		    dinosaurBattleData 	  = (DinosaurBattleData) info.GetValue("dinosaurBattleData", typeof(DinosaurBattleData));
		}
		/// <summary>
		/// Used for ordinary creation. The masked fields keep their initialisers, so exp and status
		/// start at 0.
		/// </summary>
		public DinosaurData(){}

		/// <summary>
		/// Writes each property under its own name. exp and status go through their getters, so the
		/// serialized form holds plain numbers rather than masked ones.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			// Any exception while adding values is logged through DebugPlayMode.Log and not
			// rethrown, so the caller sees no failure and the info holds only the keys added
			// before it.
			try
			{
				info.AddValue("no", no);
				info.AddValue("dinosaurMasId", dinosaurMasId);
				info.AddValue("exp", exp);
				info.AddValue("status", status);
				info.AddValue("dinosaur_name", dinosaur_name);
				info.AddValue("habitatNo", habitatNo);
				info.AddValue("dinosaurBattleData", dinosaurBattleData);
			}
			catch (Exception e)
			{
				DebugPlayMode.Log("DinosaurData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// MapObjectData
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class MapObjectData : ISerializable
	{
		/// <summary>
		/// These eight properties are shared by the fourteen MapObjectData subclasses in this file,
		/// and each subclass reads and writes them first through base(info, ctxt) and
		/// base.GetObjectData.
		/// </summary>
		public int no {get;set;}		// No
		public int masterId {get;set;}	// マスタID
		/// <summary>
		/// A position is kept as X and Z only, so a map object has no stored height.
		/// </summary>
		public double posX {get;set;}		// 座標X
		public double posZ {get;set;}		// 座標Z
		public int status {get;set;}		// ステータス
		public int jackpot {get;set;}	// ジャックポット
		public int expandVer {get;set;}	// 拡張バージョン
		/// <summary>
		/// An object made with the parameterless constructor starts with DateTime's default, which
		/// is exactly this no-data value.
		/// </summary>
		public DateTime buildBeginDateTime {get;set;}	// 建設開始日時 (データなしの場合は 0001/01/01 00:00:00)

        // デシリアライズコンストラクタ
		public MapObjectData(SerializationInfo info, StreamingContext ctxt)
		{
		    // Subclass constructors reach this body before reading their own keys. Subclasses must
		    // not reuse any of these eight names, because AddValue throws on a duplicate name
		    // within one SerializationInfo.
		    no 		  = (int) info.GetValue("no", typeof(int));
		    masterId  = (int) info.GetValue("masterId", typeof(int));
		    posX 	  = (double) info.GetValue("posX", typeof(double));
		    posZ 	  = (double) info.GetValue("posZ", typeof(double));
		    status 	  = (int) info.GetValue("status", typeof(int));
		    jackpot   = (int) info.GetValue("jackpot", typeof(int));
		    expandVer = (int) info.GetValue("expandVer", typeof(int));
		    buildBeginDateTime = (DateTime) info.GetValue("buildBeginDateTime", typeof(DateTime));
		}
		public MapObjectData(){}

		/// <summary>
		/// This method is not virtual, so each subclass hides it with new and calls it explicitly.
		/// The formatter still reaches the subclass version because each subclass lists
		/// ISerializable again, which re-maps the interface method to the subclass's own
		/// GetObjectData.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("no", no);
			info.AddValue("masterId", masterId);
			info.AddValue("posX", posX);
			info.AddValue("posZ", posZ);
			info.AddValue("status", status);
			info.AddValue("jackpot", jackpot);
			info.AddValue("expandVer", expandVer);
			info.AddValue("buildBeginDateTime", buildBeginDateTime);
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// HabitatData 生息地データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class HabitatData : MapObjectData, ISerializable
	{
		/// <summary>
		/// May be null, empty, or hold default DateTime entries. The constructor and GetObjectData
		/// below carry each of these forms through serialization unchanged.
		/// </summary>
		public List<DateTime> dinosaurNo {get;set;}	// 入居している恐竜No(入居していない場合はLengthが0 (無)か、もしくは0001/01/01)
		public int savingCoin {get;set;}	// 貯まっているコイン
		public DateTime eventTime {get;set;}// 入居している恐竜の仕事完了時間(入居していない場合は0001/01/01)
		public int buildSpeedUpTime {get;set;}	// 建設スピードアップ時刻

        // デシリアライズコンストラクタ
		public HabitatData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    // The list travels as a DateTime array. A null array, written when the list itself was
		    // null, leaves dinosaurNo null rather than empty, so readers of a deserialized habitat
		    // must check for null.
		    DateTime[] tmpList = (DateTime[]) info.GetValue("dinosaurNo", typeof(DateTime[]));
		    dinosaurNo = null;
		    if(tmpList != null)
            {
                dinosaurNo = new List<DateTime>(tmpList);
            }
		    savingCoin = (int) info.GetValue("savingCoin", typeof(int));
		    eventTime = (DateTime) info.GetValue("eventTime", typeof(DateTime));
		    buildSpeedUpTime = (int) info.GetValue("buildSpeedUpTime", typeof(int));
		}
		public HabitatData() : base(){}

		/// <summary>
		/// Because HabitatData re-declares ISerializable, the formatter calls this version rather
		/// than MapObjectData's. It writes the base keys first, then the four habitat keys.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			// The base keys are written outside the try block. A failure there propagates to the
			// caller, while failures in the habitat keys below are only logged.
			base.GetObjectData(info, ctxt);
			try
			{
		        if(dinosaurNo!=null)
                {
			        // The list is converted to an array so the deserialization constructor can
			        // read it back as DateTime[] under the same key.
			        info.AddValue("dinosaurNo", dinosaurNo.ToArray());
                }
                else
                {
			        // Null is still added under the key, so GetValue in the constructor finds the
			        // name and returns null instead of throwing for a missing key.
			        info.AddValue("dinosaurNo", null);
                }
			    info.AddValue("savingCoin", savingCoin);
			    info.AddValue("eventTime", eventTime);
			    info.AddValue("buildSpeedUpTime", buildSpeedUpTime);
            }
			catch (Exception e)
			{
				DebugPlayMode.Log("HabitatData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// DecorationData 充実度アイテム
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class DecorationData : MapObjectData, ISerializable
	{
        // デシリアライズコンストラクタ
		public DecorationData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		}
		public DecorationData():base(){}

		/// <summary>
		/// DecorationData adds no fields of its own, so its serialized form is exactly the eight
		/// MapObjectData keys.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// NestItem 小屋の中の巣のデータクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class NestItem: ISerializable
	{
		public int dinosaurMasId {get;set;}	// 恐竜マスタID
		public int hatching {get;set;}		// 孵化中フラグ(trueは１、falseは0)
		public int index {get;set;}	// 巣の場所(複数ある場合)
		public DateTime hatchingBeginDateTime {get;set;}	// 孵化開始日時
		public int hatchingSpeedUpTime {get;set;}	// 孵化時間に影響のあるスピードアップの時刻
		public int getDinosaurKind {get;set;}	// どこで手に入れた卵か(1:ガチャ 2:報酬)
        /// <summary>
        /// This is a public field rather than a property, but it is written and read under the key
        /// "neo" like the other members.
        /// </summary>
        public int neo;                         // 孵化させるのに使ったネオコイン数

        // デシリアライズコンストラクタ
		public NestItem(SerializationInfo info, StreamingContext ctxt)
		{
		    // Every key, including neo, must exist in the stored data, because GetValue throws for
		    // an absent name.
		    dinosaurMasId = (int) info.GetValue("dinosaurMasId", typeof(int));
		    hatching = (int) info.GetValue("hatching", typeof(int));
		    index = (int) info.GetValue("index", typeof(int));
		    hatchingBeginDateTime = (DateTime) info.GetValue("hatchingBeginDateTime", typeof(DateTime));
		    hatchingSpeedUpTime = (int) info.GetValue("hatchingSpeedUpTime", typeof(int));
		    getDinosaurKind = (int) info.GetValue("getDinosaurKind", typeof(int));
		    neo = (int) info.GetValue("neo", typeof(int));
		}
		public NestItem(){}

		/// <summary>
		/// NestItem sits only inside NestData.dinosaurDatas in this file. Each element of that
		/// stored array is written through this method.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			try
			{
				info.AddValue("dinosaurMasId", dinosaurMasId);
				info.AddValue("hatching", hatching);
				info.AddValue("index", index);
				info.AddValue("hatchingBeginDateTime", hatchingBeginDateTime);
				info.AddValue("hatchingSpeedUpTime", hatchingSpeedUpTime);
				info.AddValue("getDinosaurKind", getDinosaurKind);
				info.AddValue("neo", neo);
			}
			catch (Exception e)
			{
				DebugPlayMode.Log("NestItem GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// Lab 生誕場データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class LabData : MapObjectData, ISerializable
	{
		public int breeding {get;set;}	// 生誕場利用状態フラグ
		public DateTime breedingBeginDateTime {get;set;}	// 生誕場利用開始日時
		public int breedingSpeedUpTime {get;set;}	// 生誕場利用スピードアップ時刻
		/// <summary>
		/// The material identifiers are typed DateTime, the same type as DinosaurData.no, not int.
		/// </summary>
		public DateTime baseADinosaurId {get;set;}	// 素材AのDB用ID
		public DateTime baseBDinosaurId {get;set;}	// 素材BのDB用ID
		public int resultDinosaurMasId {get;set;}	// 生誕場利用結果恐竜種類(マスタID) (以下IDはデータベースのプライマリキー)

        // デシリアライズコンストラクタ
		public LabData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    // Reads the six lab keys after the base constructor has already filled the shared
		    // MapObjectData fields.
		    breeding 			  = (int) info.GetValue("breeding", typeof(int));
		    breedingBeginDateTime = (DateTime) info.GetValue("breedingBeginDateTime", typeof(DateTime));
		    breedingSpeedUpTime   = (int) info.GetValue("breedingSpeedUpTime", typeof(int));
		    baseADinosaurId 	  = (DateTime) info.GetValue("baseADinosaurId", typeof(DateTime));
		    baseBDinosaurId 	  = (DateTime) info.GetValue("baseBDinosaurId", typeof(DateTime));
		    resultDinosaurMasId   = (int) info.GetValue("resultDinosaurMasId", typeof(int));
		}
		public LabData() : base(){}

		/// <summary>
		/// Uses the same layering as HabitatData: the base keys are written unguarded, then the six
		/// lab keys are written inside the logged try block.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
			    info.AddValue("breeding", breeding);
			    info.AddValue("breedingBeginDateTime", breedingBeginDateTime);
			    info.AddValue("breedingSpeedUpTime", breedingSpeedUpTime);
			    info.AddValue("baseADinosaurId", baseADinosaurId);
			    info.AddValue("baseBDinosaurId", baseBDinosaurId);
			    info.AddValue("resultDinosaurMasId", resultDinosaurMasId);
			}
			catch (Exception e)
			{
				DebugPlayMode.Log("LabData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// Nest 孵化小屋のデータクラス NestItemはその小屋内の巣に対応
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class NestData : MapObjectData, ISerializable
	{
		/// <summary>
		/// May be null after deserialization when a null array was stored, so callers check it
		/// before iterating.
		/// </summary>
		public List<NestItem> dinosaurDatas {get;set;}	// 小屋の中の巣のデータリスト

        // デシリアライズコンストラクタ
		public NestData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    // A null stored array leaves the list null.
		    NestItem[] tmpList = (NestItem[]) info.GetValue("dinosaurDatas", typeof(NestItem[]));
		    dinosaurDatas = null;
		    if(tmpList != null)
            {
                dinosaurDatas = new List<NestItem>(tmpList);
            }
		}
		public NestData() : base(){}

		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			// The base keys are written first and outside the try, matching the order the
			// constructor reads them.
			base.GetObjectData(info, ctxt);
			try
			{
		        if(dinosaurDatas!=null)
                {
			        info.AddValue("dinosaurDatas", dinosaurDatas.ToArray());
                }
                else
                {
			        // Null is written explicitly so the constructor's GetValue finds the key and
			        // yields a null list.
			        info.AddValue("dinosaurDatas", null);
                }
            }
			catch (Exception e)
			{
				DebugPlayMode.Log("HabitatData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 恐竜食料小屋データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class FoodHouseData : MapObjectData, ISerializable
	{
		public int foodMasId {get;set;}	// 製造中の食料マスタID
		public int making {get;set;}		// 製造中フラグ(trueは１、falseは0)
		public DateTime makingBeginDateTime {get;set;}	// 製造開始日時
		/// <summary>
		/// An int flag like making. Its meaning comes only from the values callers assign.
		/// </summary>
		public int research {get;set;}	// 生誕場破壊フラグ
		public int foodType {get;set;}	// 開けた宝箱からもらった食料タイプ

        // デシリアライズコンストラクタ
		public FoodHouseData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    foodMasId = (int) info.GetValue("foodMasId", typeof(int));
		    making = (int) info.GetValue("making", typeof(int));
		    // Keys are looked up by name, so this constructor can read research before
		    // makingBeginDateTime even though GetObjectData writes them in a different order.
		    research = (int) info.GetValue("research", typeof(int));
		    makingBeginDateTime = (DateTime) info.GetValue("makingBeginDateTime", typeof(DateTime));
		    foodType = (int) info.GetValue("foodType", typeof(int));
		}
		public FoodHouseData() : base(){}

		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
			    info.AddValue("foodMasId", foodMasId);
			    info.AddValue("making", making);
			    info.AddValue("research", research);
			    info.AddValue("makingBeginDateTime", makingBeginDateTime);
			    info.AddValue("foodType", foodType);
			}
			catch (Exception e)
			{
				DebugPlayMode.Log("FoodHouseData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// ObstacleData 障害物データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class ObstacleData : MapObjectData, ISerializable
	{
		/// <summary>
		/// An int flag paired with cancelingBeginDateTime, in the same pattern as making and
		/// makingBeginDateTime in FoodHouseData.
		/// </summary>
		public int canceling {get;set;}		// 消去中フラグ
		public DateTime cancelingBeginDateTime {get;set;}	// 消去開始日時

        // デシリアライズコンストラクタ
		public ObstacleData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    // Reads two keys on top of the shared MapObjectData fields.
		    canceling = (int) info.GetValue("canceling", typeof(int));
		    cancelingBeginDateTime = (DateTime) info.GetValue("cancelingBeginDateTime", typeof(DateTime));
		}
		public ObstacleData() : base(){}

		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
			    info.AddValue("canceling", canceling);
			    info.AddValue("cancelingBeginDateTime", cancelingBeginDateTime);
			}
			catch (Exception e)
			{
				DebugPlayMode.Log("ObstacleData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// CoinPotData コイン貯蓄機能データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class CoinPotData : MapObjectData, ISerializable
	{
		/// <summary>
		/// Separate from HabitatData.savingCoin. The two classes never share one SerializationInfo,
		/// so reusing the key name causes no clash.
		/// </summary>
		public int savingCoin {get;set;}// 貯まっているコイン

        // デシリアライズコンストラクタ
		public CoinPotData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    // The base constructor has already read the eight shared keys before this line runs.
		    savingCoin = (int) info.GetValue("savingCoin", typeof(int));
		}
		public CoinPotData() : base(){}

		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
			    info.AddValue("savingCoin", savingCoin);
            }
			catch (Exception e)
			{
				DebugPlayMode.Log("CoinPotData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 宝石発掘機供用データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class JewelMineData : MapObjectData, ISerializable
	{
		public DateTime collectTime {get;set;}	// 宝石回収時刻

        // デシリアライズコンストラクタ
		public JewelMineData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    // Reads the single collection time after the shared fields, so a stored CoinPotData or
		    // any other subclass cannot be read as JewelMineData without this key.
		    collectTime = (DateTime) info.GetValue("collectTime", typeof(DateTime));
		}
		public JewelMineData() : base(){}

		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
			    info.AddValue("collectTime", collectTime);
            }
			catch (Exception e)
			{
				DebugPlayMode.Log("JewelMineData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// StorageData 恐竜保管所
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class StorageData : MapObjectData, ISerializable
	{
		public int upgradeLevel {get;set;}	// 強化Level

        // デシリアライズコンストラクタ
		public StorageData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    // upgradeLevel is the only key StorageData adds to the shared set.
		    upgradeLevel = (int) info.GetValue("upgradeLevel", typeof(int));
		}
		public StorageData() : base(){}

		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
			    info.AddValue("upgradeLevel", upgradeLevel);
            }
			catch (Exception e)
			{
				DebugPlayMode.Log("StorageData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 繁殖の洞窟データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class BreedingCaveData : MapObjectData, ISerializable
	{
        // デシリアライズコンストラクタ
		public BreedingCaveData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		}
		public BreedingCaveData() : base(){}

		/// <summary>
		/// BreedingCaveData has no fields of its own, so serialization is exactly the MapObjectData
		/// keys.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 進化の神殿データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class EvolutionTempleData : MapObjectData, ISerializable
	{
		public int evolution {get;set;}	// 進化施設利用状態フラグ
		public DateTime evolutionBeginDateTime {get;set;}	// 進化開始日時
		public DateTime baseADinosaurId {get;set;}	// 素材AのDB用ID
		public DateTime baseBDinosaurId {get;set;}	// 素材BのDB用ID
		/// <summary>
		/// Uses the same key names as LabData's material and result fields. Each class writes into
		/// its own SerializationInfo, so the names do not collide.
		/// </summary>
		public int resultDinosaurMasId {get;set;}	// 生誕場利用結果恐竜種類(マスタID) (以下IDはデータベースのプライマリキー)

        // デシリアライズコンストラクタ
		public EvolutionTempleData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    evolution 			  = (int) info.GetValue("evolution", typeof(int));
		    evolutionBeginDateTime = (DateTime) info.GetValue("evolutionBeginDateTime", typeof(DateTime));
		    baseADinosaurId 	  = (DateTime) info.GetValue("baseADinosaurId", typeof(DateTime));
		    baseBDinosaurId 	  = (DateTime) info.GetValue("baseBDinosaurId", typeof(DateTime));
		    resultDinosaurMasId   = (int) info.GetValue("resultDinosaurMasId", typeof(int));
		}
		public EvolutionTempleData() : base(){}

		/// <summary>
		/// Base keys are written first, then the five evolution keys inside the logged try block.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
			    info.AddValue("evolution", evolution);
			    info.AddValue("evolutionBeginDateTime", evolutionBeginDateTime);
			    info.AddValue("baseADinosaurId", baseADinosaurId);
			    info.AddValue("baseBDinosaurId", baseBDinosaurId);
			    info.AddValue("resultDinosaurMasId", resultDinosaurMasId);
			}
			catch (Exception e)
			{
				DebugPlayMode.Log("EvolutionTempleData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 魔術神殿データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class MagicTempleData : MapObjectData, ISerializable
	{
		/// <summary>
		/// An int, like HabitatData.buildSpeedUpTime, and written under the same key name in this
		/// class's own info.
		/// </summary>
		public int buildSpeedUpTime {get;set;}	// 建設スピードアップ時刻

        // デシリアライズコンストラクタ
		public MagicTempleData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    buildSpeedUpTime = (int) info.GetValue("buildSpeedUpTime", typeof(int));
		}
		public MagicTempleData() : base(){}

		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
			    info.AddValue("buildSpeedUpTime", buildSpeedUpTime);
            }
			catch (Exception e)
			{
				DebugPlayMode.Log("MagicTempleData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 巨大礫の邸宅データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class AlanMansionData : MapObjectData, ISerializable
	{
        // デシリアライズコンストラクタ
		public AlanMansionData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		}
		public AlanMansionData() : base(){}

		/// <summary>
		/// AlanMansionData adds no fields, so only the shared MapObjectData keys are written.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// SeineItem 網データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class SeineItem: ISerializable
	{
		public int seineId {get;set;}	// 網ID
		public int generating {get;set;}			// 生成中フラグ(trueは１、falseは0)
		/// <summary>
		/// Together with seineId, this identifies which slot of the SeineGeneratingData list an
		/// item occupies.
		/// </summary>
		public int index {get;set;}					// 生成Index(0～2)
		public DateTime generatingBeginDateTime {get;set;}	// 生成開始日時

        // デシリアライズコンストラクタ
		public SeineItem(SerializationInfo info, StreamingContext ctxt)
		{
		    // Reads all four keys. Each must be present, since GetValue throws for a missing name.
		    seineId = (int) info.GetValue("seineId", typeof(int));
		    generating = (int) info.GetValue("generating", typeof(int));
		    index = (int) info.GetValue("index", typeof(int));
		    generatingBeginDateTime = (DateTime) info.GetValue("generatingBeginDateTime", typeof(DateTime));
		}
		public SeineItem(){}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			try
			{
			    info.AddValue("seineId", seineId);
			    info.AddValue("generating", generating);
			    info.AddValue("index", index);
			    info.AddValue("generatingBeginDateTime", generatingBeginDateTime);
			}
			catch (Exception e)
			{
				DebugPlayMode.Log("generatingBeginDateTime GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// SeineGeneratingData 網生成場データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class SeineGeneratingData : MapObjectData, ISerializable
	{
		/// <summary>
		/// Stored as a SeineItem array and rebuilt as a list. A null list stays null after the
		/// round trip.
		/// </summary>
		public List<SeineItem> seineDatas {get;set;}	// 網のデータリスト

        // デシリアライズコンストラクタ
		public SeineGeneratingData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		    // When the stored array is null, seineDatas is left null rather than set to an empty
		    // list.
		    SeineItem[] tmpList = (SeineItem[]) info.GetValue("seineDatas", typeof(SeineItem[]));
		    seineDatas = null;
		    if(tmpList != null)
            {
                seineDatas = new List<SeineItem>(tmpList);
            }
		}
		public SeineGeneratingData() : base(){}

		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			try
			{
		        if(seineDatas!=null)
                {
			        info.AddValue("seineDatas", seineDatas.ToArray());
                }
                else
                {
			        info.AddValue("seineDatas", null);
                }
            }
			catch (Exception e)
			{
				DebugPlayMode.Log("SeineGeneratingData GetObjectData error e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// MapVariousData  種々雑多なマップ配下データの置き場 「マップオブジェクト」のサブ構造はMapObjectDataに含める
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class MapVariousData
	{
		/// <summary>
		/// MapVariousData does not implement ISerializable, so a formatter stores its property's
		/// backing field directly. The SeineGeneratingData inside is then written through its own
		/// GetObjectData.
		/// </summary>
		public SeineGeneratingData seineGeneratingData {get;set;}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 最初の生誕データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class FirstBreeding
	{
		public int baseDraAId {get;set;}		// 素材AのID
		public int baseDraBId {get;set;}		// 素材BのID
		public int resultDraId {get;set;}		// 生誕場利用結果恐竜種類(マスタID)

        // デシリアライズコンストラクタ
		public FirstBreeding(SerializationInfo info, StreamingContext ctxt)
		{
		    // Reads the three ids by key. FirstEvolution reaches this body through its own
		    // deserialization constructor.
		    baseDraAId = (int) info.GetValue("baseDraAId", typeof(int));
		    baseDraBId = (int) info.GetValue("baseDraBId", typeof(int));
		    resultDraId = (int) info.GetValue("resultDraId", typeof(int));
		}
		public FirstBreeding(){}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			try
			{
			    info.AddValue("baseDraAId", baseDraAId);
			    info.AddValue("baseDraBId", baseDraBId);
			    info.AddValue("resultDraId", resultDraId);
			}
			catch (Exception e)
			{
				DebugPlayMode.Log("FirstBreeding  e:" + e);
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 最初の進化データクラス
	///////////////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class FirstEvolution : FirstBreeding, ISerializable
	{
        // デシリアライズコンストラクタ
		public FirstEvolution(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		}
		public FirstEvolution():base(){}

		/// <summary>
		/// FirstEvolution lists ISerializable itself, so the formatter uses this method and the
		/// (info, ctxt) constructor. Both delegate entirely to FirstBreeding's key-based methods.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
		}
	}

	[Serializable]
	public class ItemData
    {
		/// <summary>
		/// Either array may be null. Each element pairs an item ID with a count.
		/// </summary>
		public SettingItem[] setting;           // 設置中アイテム
        public HavingItem[] having;             // 所有アイテム
    }

	public class SettingItem
    {
		public int id;                          // 設置アイテム ID
		public int value;                       // 設置アイテム 設置数
    }
	public class HavingItem
    {
		public int id;                          // 所有アイテム ID
		public int value;                       // 所有アイテム 所有数
    }

	[Serializable]
	public class AuthenticationResult
	{
		/// <summary>
		/// Plain properties with no custom serialization, so a formatter stores their backing
		/// fields as they are.
		/// </summary>
		public int uid {get;set;}                   // UID

		public string nickName {get;set;}           // ニックネーム

		public int status {get;set;}                // アカウントステータス

		public string token {get;set;}              // 認証トークン

		public string continueId {get;set;}         // 継続ID

		public string pass {get;set;}               // パスワード

		/// <summary>
		/// Holds one AnnounceInfo per notice. kind separates a gacha notice from an ordinary one.
		/// </summary>
		public AnnounceInfo[] announceInfos {get;set;}  // お知らせ情報
	}

	public class AnnounceInfo
	{
		public int announce {get;set;}              // 判定値

        public int kind {get;set;}                  // お知らせ種別( 1:ガチャ開催告知  2:通常お知らせ )

		public string announcement {get;set;}       // お知らせ内容
	}

	/// <summary>
	/// Carries the purchase fields for both stores. Which ones are filled depends on the platform,
	/// as the property summaries describe.
	/// </summary>
	[Serializable]
	public class ReceiptInfo
	{
		/// <summary>
		/// 商品マスタID
		/// </summary>
		public int masterId { get; set; }

		/// <summary>
		/// 商品ID
		/// </summary>
		public string productId { get; set; }

		/// <summary>
		/// AppStore からの receipt（Base64形式）
		/// </summary>
		public string receipt { get; set; }

		/// <summary>
		/// Android で購入した際の署名情報
		/// </summary>
		public string signature { get; set; }

		/// <summary>
		/// iOS で購入した際のトランザクションID
		/// </summary>
		public string transactionIdentifier { get; set; }
	}

    /// <summary>
    /// Holds the list of required dragons, whose state values run from 0 to 2 as RewardNeedDragon
    /// describes.
    /// </summary>
    [Serializable]
	public class RewardViewNeedDragon
	{
		/// <summary>
		/// 必要なドラゴン一覧
		/// </summary>
		public RewardNeedDragon[] needDragon { get; set; }
	}

    [Serializable]
	public class StarterPackStatus
	{
		/// <summary>
		/// 購入済みか
		/// </summary>
		public bool hasPurchased { get; set; }

		/// <summary>
		/// チュートリアル終了時点を起算としたアクティブ時間
		/// PST
		/// </summary>
		public long activatedPstTimeFromEndTutorial { get; set; }

		/// <summary>
		/// サーバ時刻との差分から計算した残り時間
		/// </summary>
		public int remainTime { get; set; }

		/// <summary>
		/// Which of the offer's dialogs (1..5) shows the pack.
		/// </summary>
		public int uiKind { get; set; }

        /// <summary>
        /// Sets the purchase flag and the activation time explicitly. remainTime and uiKind are
        /// left at their default of 0.
        /// </summary>
        public StarterPackStatus()
        {
			this.hasPurchased = false;
			this.activatedPstTimeFromEndTutorial = 0;
        }
	}

	public class RewardNeedDragon
	{
		/// <summary>
		/// An explicit empty constructor, so the class can be created without arguments while
		/// dragonId and state stay 0.
		/// </summary>
		public RewardNeedDragon() { }

		/// <summary>
		/// ドラゴンID
		/// </summary>
		public int dragonId { get; set; }

		/// <summary>
		/// 状態（0～2）
		/// 0:条件を満たしていない、1:受取可能、2:受取済み
		/// </summary>
		public int state { get; set; }
	}

	/// <summary>
	/// 繁殖ボーナスブースト
	/// </summary>
	[Serializable]
	public class BreedHintBoost
	{
		/// <summary>
		/// ブースト値
		/// </summary>
		public int boostUp { get; set; }

		/// <summary>
		/// ブースト開始時刻
		/// </summary>
		public DateTime boostBeginDateTime { get; set; }
	}

	/// <summary>
	/// 繁殖レートアップチケット
	/// </summary>
	[Serializable]
	public class BreedRateUpTicketBoost
	{
		/// <summary>
		/// ブースト値
		/// </summary>
		public int boostRate { get; set; }

		/// <summary>
		/// ブースト開始時刻
		/// </summary>
		public DateTime boostBeginDateTime { get; set; }
        
        /// <summary>
		/// 残り秒数
		/// (受信専用)
		/// </summary>
		public int remainingTime { get; set; }
	}
    
	/// <summary>
	/// リーグ戦 戦績情報
    /// 個人
	/// </summary>
	[Serializable]
	public class LeagueRanking
	{
		/// <summary>
		/// リーグ戦天済ID
		/// </summary>
		public int leagueMatchId { get; set; }

		/// <summary>
		/// ユーザランキング一覧
		/// </summary>
		public LeagueUserRanking[] userRankings { get; set; }
	}
    
	/// <summary>
	/// リーグ戦ユーザランキング詳細
	/// </summary>
	public class LeagueUserRanking
	{
		/// <summary>
		/// UID
		/// </summary>
		public int uid { get; set; }

		/// <summary>
		/// 順位
		/// </summary>
		public int ranking { get; set; }
	}

	/// <summary>
	/// リーグ戦 戦績情報
    /// 団
	/// </summary>
	[Serializable]
	public class ClanMasterRanking
	{
		/// <summary>
		/// リーグ戦天済ID
		/// </summary>
		public int leagueMatchId { get; set; }

		/// <summary>
		/// ユーザランキング一覧
		/// </summary>
		public ClanDetailRanking[] detailRankings { get; set; }
	}
    
	/// <summary>
	/// リーグ戦ユーザランキング詳細
	/// </summary>
	public class ClanDetailRanking
	{
		/// <summary>
		/// 団ID
		/// </summary>
		public int guildId { get; set; }

		/// <summary>
		/// 順位
		/// </summary>
		public int ranking { get; set; }
	}

	/// <summary>
	/// 設置アイテム個別実体データ(ws通信用)
	/// </summary>
	[Serializable]
	public class MapItemData
	{
		/// <summary>
		/// マスタID
		/// </summary>
		public int masterId { get; set; }

		/// <summary>
		/// 視聴数
		/// </summary>
		public int viewCnt { get; set; }
	}
    
	/// <summary>
	/// 保管庫アイテム一覧データ
	/// </summary>
	[Serializable]
	public class StorageEventItemData
	{
		/// <summary>
		/// 卵一覧
		/// </summary>
		public List<StorageEventItemDetailData> eggs { get; set; }

		/// <summary>
		/// チケット一覧
		/// </summary>
		public List<StorageEventItemDetailData> tickets { get; set; }

		/// <summary>
		/// Leaves eggs and tickets null. The insert methods create each list on first use.
		/// </summary>
		public StorageEventItemData() { }
		
		/// <summary>
		/// データ挿入
		/// </summary>
		/// <param name="masterId"></param>
		/// <param name="getKind"></param>
		public void eggsInsert(int masterId, int getKind)
		{
			// The new egg is stamped with the time returned by
			// DinoDateTime.GetDinosaurPstTime(false) and a view count of 0. Its validity comes
			// from DApiReceiverData.storageEventPeriodEggData, read at the moment of the call.
			DateTime pstTime = DinoDateTime.GetDinosaurPstTime(false);
			StorageEventItemDetailData data = new StorageEventItemDetailData(masterId, getKind, 0, pstTime, DApiReceiverData.storageEventPeriodEggData);
			this.eggsInsert(data);
		}
		
		/// <summary>
		/// データ挿入
		/// </summary>
		/// <param name="giftEggData"></param>
		/// <param name="getKind"></param>
		public void eggsInsert(GiftEggData giftEggData, int getKind)
		{
			DateTime pstTime = DinoDateTime.GetDinosaurPstTime(false);
			// The four-argument constructor first sets validityDays from
			// DApiReceiverData.storageEventPeriodData. The next line replaces that with the gift
			// egg's own value, converted by the explicit int cast.
			StorageEventItemDetailData data = new StorageEventItemDetailData(giftEggData.id, getKind, 0, pstTime);
			data.validityDays = (int)giftEggData.validityDays;
			this.eggsInsert(data);
		}

		public void eggsInsert(StorageEventItemDetailData egg)
		{
			// Lazily creates the list, because eggsDelete sets it back to null when the last egg
			// is removed.
			if(this.eggs == null)
				this.eggs = new List<StorageEventItemDetailData>();

			eggs.Add(egg);
		}

		/// <summary>
		/// データ削除
		/// </summary>
		/// <param name="index"></param>
		public void eggsDelete(int index)
		{
			// Requires eggs to be non-null and index to lie in 0..Count-1, otherwise this throws.
			// Emptying the list resets eggs to null; for example, deleting index 0 from a one-item
			// list leaves eggs == null, so readers must null-check before using Count.
			this.eggs.RemoveAt(index);
			if(this.eggs.Count == 0)
				this.eggs = null;
		}
		
		/// <summary>
		/// データ挿入
		/// </summary>
		/// <param name="masterId"></param>
		/// <param name="getKind"></param>
		/// <param name="validityDays"></param>
		public void ticketsInsert(int masterId, int getKind, int validityDays)
		{
			// Unlike the egg overloads, the caller supplies validityDays directly, so no shared
			// default period is consulted.
			DateTime pstTime = DinoDateTime.GetDinosaurPstTime(false);
			StorageEventItemDetailData data = new StorageEventItemDetailData(masterId, getKind, 0, pstTime, validityDays);
			
			this.ticketsInsert(data);
		}

		public void ticketsInsert(StorageEventItemDetailData ticket)
		{
			// Created on first insert, mirroring eggs, because ticketsDelete nulls the list once
			// it is empty.
			if(this.tickets == null)
				this.tickets = new List<StorageEventItemDetailData>();

			tickets.Add(ticket);
		}

		/// <summary>
		/// データ削除
		/// </summary>
		/// <param name="index"></param>
		public void ticketsDelete(int index)
		{
			// Has the same preconditions as eggsDelete: tickets must be non-null and index within
			// range. An emptied list becomes null.
			this.tickets.RemoveAt(index);
			if(this.tickets.Count == 0)
				this.tickets = null;
		}
	}

	/// <summary>
	/// 保管庫アイテム一覧ズデータ詳細
	/// </summary>
	[Serializable]
	public class StorageEventItemDetailData
	{
		/// <summary>
		/// マスタID
		/// </summary>
		public int masterId { get; set; }

		/// <summary>
		/// 取得種別
		/// </summary>
		public int getKind { get; set; }

		/// <summary>
		/// 視聴数
		/// </summary>
		public int viewCnt { get; set; }

		/// <summary>
		/// 受取日時
		/// </summary>
		public DateTime receiveTime { get; set; }

		/// <summary>
		/// 有効期限
		/// </summary>
		public int validityDays { get; set; }

		public StorageEventItemDetailData() { }
		/// <summary>
		/// Takes the shared default period DApiReceiverData.storageEventPeriodData as validityDays.
		/// Callers needing another period use the five-argument overload or overwrite validityDays
		/// afterwards, as the gift-egg insert does.
		/// </summary>
		public StorageEventItemDetailData(int masterId, int getKind, int viewCnt, DateTime receiveTime)
		{
			this.masterId = masterId;
			this.getKind = getKind;
			this.viewCnt = viewCnt;
			this.receiveTime = receiveTime;
			this.validityDays = DApiReceiverData.storageEventPeriodData;
		}

		/// <summary>
		/// Sets every field from the arguments and reads no shared default, so ticketsInsert and
		/// the master-ID egg insert control validity themselves.
		/// </summary>
		public StorageEventItemDetailData(int masterId, int getKind, int viewCnt, DateTime receiveTime, int validityDays)
		{
			this.masterId = masterId;
			this.getKind = getKind;
			this.viewCnt = viewCnt;
			this.receiveTime = receiveTime;
			this.validityDays = validityDays;
		}
	}

	/// <summary>
	/// デイリーログインボーナスデータ
	/// </summary>
	[System.Serializable]
	public class DailyBonusData
	{
		/// <summary>
		/// ボーナスID
		/// </summary>
		public int bonusId { get; set; }

		/// <summary>
		/// カウント
		/// </summary>
		public int count { get; set; }

		/// <summary>
		/// 受取日時
		/// </summary>
		public DateTime receiveDateTime { get; set; }

		/// <summary>
		/// 最後のチェック日
		/// </summary>
		public DateTime lastLoginCheckDateTime { get; set; }
	}

    [Serializable]
    public class StoneData
    {
        /// <summary>
        /// Groups the stone details under one kind value. stoneDetail may be null.
        /// </summary>
        public int kind { get; set; }
        public StoneDetailData[] stoneDetail { get; set; }
    }

    [Serializable]
    public class StoneDetailData
    {
        /// <summary>
        /// Masked with the same constant as DinosaurData's fields. Starting at 0 XOR that constant
        /// makes count read 0 until assigned.
        /// </summary>
        int _count = 0 ^ 792469950;  // エンコードしてたまにとってくるよう

        // 必要なちぇっくは都度手動で

        public int lv { get; set; }
        public int mStoneID { get; set; }
        /// <summary>
        /// Set and get XOR with the constant so the stored field never holds the plain count.
        /// StoneDetailData has no GetObjectData, so a formatter that serializes fields stores
        /// _count in its masked form, and deserializing it back restores the same masked field.
        /// </summary>
        public int count
        {
            get
            {
                return _count ^ 792469950;
            }
            set
            {
                _count = value ^ 792469950;
            }
        }
    }



}
