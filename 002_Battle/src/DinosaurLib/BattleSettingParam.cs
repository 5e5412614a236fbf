namespace DinosaurLib
{
/// <summary>
/// バトル設定値定義集
/// </summary>
public class BattleSettingParam
{
	/// <summary>
	/// メンバー数
	/// </summary>
	public const int BATTLE_MEMBER_LIMIT         = 5;          //メンバーの限界数

    /// <summary>
    /// 助っ人メンバー数
    /// </summary>
    public const int BATTLE_MEMBER_LIMIT_HELPER  = 6;

    /// <summary>
    /// 助っ人インデックス
    /// </summary>
    public const int BATTLE_MEMBER_HELPER_INDEX = 5;

    /// <summary>
    /// アイテム設定数
    /// </summary>
    public const int BATTLE_ITEM_SETTING_LIMIT   = 5;

    /// <summary>
    /// A group id of 0 means a random enemy group.
    /// </summary>
    public const int ENEMY_GROUPID_RANDOM        = 0;
    public const int ENEMY_MAX = 6;

    /// <summary>
    /// リザレクション情報(ジュエルの値段）
    /// </summary>
	public const int RESURRECTION_JEWEL = 5;
    /// <summary>
    /// エナジー更新時間 単位は秒
    /// </summary>
    public const int ENERGY_UPDATE_TIME = (60 * 10);
    /// <summary>
    /// バトルの情報リクエスト
    /// </summary>
    public const int REQUEST_BB = 10;

	/// <summary>
	/// 使用中の対戦相手:メンバーとプレイヤーの友達
	/// </summary>
	public enum MemberKind
	{
		/// <summary>
		/// 0 is the player's own member; Friend follows as 1.
		/// </summary>
		Member = 0,
		Friend
	}
}//public class BattleSettingParam
}//namespace DinosaurLib
