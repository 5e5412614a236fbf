/*
 * Holds battle save records (area clear counts, party members and a dragon's battle stats) that
 * round-trip through SerializationInfo name/value pairs. Each class reads its values back in its
 * (info, ctxt) constructor using the same keys its GetObjectData writes, so renaming a key on one
 * side stops that value from loading. DinosaurBattleData keeps its four stats XORed with
 * DinoConst.XOR_INT_KEY in memory but serializes the plain values.
 */
using System;
using System.Runtime.Serialization;

namespace DinosaurLib
{
/// <summary>
/// クリア場所と何度もやっている
/// </summary>
[Serializable]
public class BattleAreaInfoData
{

	public BattleAreaInfoData(){}

	/// <summary>
	/// データを読みだす
	/// </summary>
	/// <param name="info"></param>
	/// <param name="ctxt"></param>
	public BattleAreaInfoData(SerializationInfo info, StreamingContext ctxt)
	{
		// Keys must match the ones GetObjectData adds. GetValue throws if a key is absent, so data
		// saved without clearCnt cannot be read here.
		this.areaId = (int)info.GetValue("areaId", typeof(int));
		this.clearCnt = (int)info.GetValue("clearCnt", typeof(int));
	}

	public int areaId {get; set;}

	public int clearCnt {get; set;}

	/// <summary>
	/// clearMap情報の保存
	/// </summary>
	/// <param name="info"></param>
	/// <param name="ctxt"></param>
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
		// Any exception is only logged and not rethrown, so values added before the failure stay
		// in info and later ones are missing.
		try
		{
			info.AddValue("areaId", this.areaId );
			info.AddValue("clearCnt", this.clearCnt );
		}
		catch(Exception e)
		{
			DebugPlayMode.Log("BattleAreaInfoData  error e:" + e.ToString());
		}
	}
}

/// <summary>
/// バトルメンバーの保存データ
/// </summary>
[Serializable]
public class BattleMemberData : System.Runtime.Serialization.ISerializable
{
	public BattleMemberData(){}

	/// <summary>
	/// データを読みだす
	/// </summary>
	/// <param name="info"></param>
	/// <param name="ctxt"></param>
	public BattleMemberData(SerializationInfo info, StreamingContext ctxt)
	{
		// dragonId is saved and read as a DateTime, so changing its type on either side makes this
		// cast fail.
		this.dragonId = (DateTime)info.GetValue("dragonId", typeof(DateTime));
		this.leader   = (bool)info.GetValue("leader", typeof(bool));
		this.masterId = (int)info.GetValue("masterId", typeof(int));
	}

	/// <summary>
	/// データ入る
	/// </summary>
	public DateTime dragonId {get; set;}

	/// <summary>
	/// リーダーか
	/// </summary>
	public bool leader {get; set;}

	/// <summary>
	/// マスターID
	/// </summary>
	public int masterId {get; set;}

	/// <summary>
	/// BattmeberData保存イベント通知
	/// </summary>
	/// <param name="info"></param>
	/// <param name="ctxt"></param>
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
		try
		{
			info.AddValue("dragonId", this.dragonId );
			info.AddValue("leader", this.leader );
			info.AddValue("masterId", this.masterId );
		}
		catch(Exception e)
		{
			DebugPlayMode.Log("BattleMemberData  error e:" + e.ToString());
		}
	}
}

/// <summary>
/// ドラゴンのバトル計算用のデータ
/// </summary>
[Serializable]
public class DinosaurBattleData : System.Runtime.Serialization.ISerializable
{

	/// <summary>
	/// Each backing field holds the value XOR DinoConst.XOR_INT_KEY. Initializing it with 0 ^ key
	/// makes the stat read as 0 before any assignment.
	/// </summary>
	int _strength = 0 ^ DinoConst.XOR_INT_KEY;	//体力
	int _attack = 0 ^ DinoConst.XOR_INT_KEY;	//攻撃力
	int _def = 0 ^ DinoConst.XOR_INT_KEY;		//防御力
	int _heal = 0 ^ DinoConst.XOR_INT_KEY;		//回復力

	public DinosaurBattleData(){}

	public DinosaurBattleData(SerializationInfo info, StreamingContext ctxt)
	{
		// Assigning through the properties applies the XOR, so the plain values read from info end
		// up masked in the fields.
		this.strength   = (int)info.GetValue("strength", typeof(int) );
		this.attack     = (int)info.GetValue("attack", typeof(int) );
		this.def        = (int)info.GetValue("def", typeof(int) );
		this.heal       = (int)info.GetValue("heal", typeof(int) );
	}

	/// <summary>
	/// 体力
	/// </summary>
	public int strength
	{
		// XOR undoes itself: setting 100 stores 100 ^ key, and the getter returns (100 ^ key) ^
		// key = 100.
		get { return this._strength ^ DinoConst.XOR_INT_KEY; }
		set { this._strength = value ^ DinoConst.XOR_INT_KEY; }
	}

	/// <summary>
	/// 攻撃
	/// </summary>
	public int attack
	{
		get{ return this._attack ^ DinoConst.XOR_INT_KEY; }
		set{ this._attack = value ^ DinoConst.XOR_INT_KEY; }
	}

	/// <summary>
	/// 守備
	/// </summary>
	public int def
	{
		get{ return this._def ^ DinoConst.XOR_INT_KEY; }
		set{ this._def = value ^ DinoConst.XOR_INT_KEY; }
	}

	/// <summary>
	/// 回復
	/// </summary>
	public int heal
	{
		get{ return this._heal ^ DinoConst.XOR_INT_KEY; }
		set{ this._heal = value ^ DinoConst.XOR_INT_KEY; }
	}

	/// <summary>
	/// データをセーブする時用
	/// </summary>
	/// <param name="info"></param>
	/// <param name="ctxt"></param>
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
		try
		{
			// Reads go through the properties, so the saved data holds the unmasked stat values,
			// not the raw fields.
			info.AddValue("strength", this.strength);
			info.AddValue("attack",   this.attack);
			info.AddValue("def",      this.def);
			info.AddValue("heal",     this.heal);
		}catch(Exception e)
		{
			DebugPlayMode.Log("DinosaurBattleData GetObjectData error e:" + e.ToString());
		}
	}
}
}//namespace DinosaurLib
