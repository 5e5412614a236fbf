/*
 * Looks up and changes stone counts in the player's stone data, and looks up stone names in the
 * master stone table.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// ストーン関連のユーティリティクラスです。
/// </summary>
public class StoneUtil
{

	#region 定数
	
	#endregion
	
	#region 変数
	
	
	#endregion
	
	#region オブジェクト
	
	#endregion
	
	#region 関数
	
	/// <summary>
	/// プレイヤーのストーンデータ中から指定のストーンを取得
	/// </summary>
	/// <returns>指定のストーンデータ</returns>
	/// <param name="stoneId">ストーンID</param>
	public static StoneDetailData GetStoneData( int stoneId ) {
		StoneDetailData stoneDetailData = null;
		if( DApiReceiverData.playerData.stoneData != null && 0 < DApiReceiverData.playerData.stoneData.Length ) {
			bool isExists = false;
			StoneDetailData[] stoneDetailDatas = null;
			// Stone details are grouped, so both levels are scanned and the first detail with a
			// matching id is returned. The result is null when nothing matches or when no stone
			// data exists.
			for( int i = 0; i < DApiReceiverData.playerData.stoneData.Length; i++ ) {
				stoneDetailDatas = DApiReceiverData.playerData.stoneData[i].stoneDetail;
				if( stoneDetailDatas != null && 0 < stoneDetailDatas.Length ) {
					for( int j = 0; j < stoneDetailDatas.Length; j++ ) {
						if(stoneId == stoneDetailDatas[j].mStoneID ) {
							isExists = true;
							stoneDetailData = stoneDetailDatas[j];
							break;
						}
					}
				}
				if( isExists ) {
					break;
				}
			}
		}
		return stoneDetailData;
	}
	
	/// <summary>
	/// プレイヤーのストーンデータ中から指定のストーンを更新
	/// </summary>
	/// <param name="stoneId">ストーンID</param>
	/// <param name="count">加算する個数</param>
	public static void AddStone( int stoneId, int count ) {
		if( DApiReceiverData.playerData.stoneData != null && 0 < DApiReceiverData.playerData.stoneData.Length ) {
			bool isExists = false;
			StoneDetailData[] stoneDetailDatas = null;
			for( int i = 0; i < DApiReceiverData.playerData.stoneData.Length; i++ ) {
				stoneDetailDatas = DApiReceiverData.playerData.stoneData[i].stoneDetail;
				if( stoneDetailDatas != null && 0 < stoneDetailDatas.Length ) {
					for( int j = 0; j < stoneDetailDatas.Length; j++ ) {
						if(stoneId == stoneDetailDatas[j].mStoneID ) {
							// A negative count subtracts. The result is floored at 0, so with 3
							// held, adding -5 leaves 0. An id that is not found changes nothing.
							stoneDetailDatas[j].count += count;
							if(stoneDetailDatas[j].count < 0) {
								stoneDetailDatas[j].count = 0;
							}
							isExists = true;
							break;
						}
					}
				}
				if( isExists ) {
					break;
				}
			}
		}
	}

	public static string GetStoneName( int stoneId ) {
		// Returns an empty string when the id is not in the master items or the table is null.
		string stoneName = string.Empty;
		if( DApiReceiverData.masterStones != null ) {
			bool isExists = false;
			foreach (var stone in DApiReceiverData.masterStones)
			{
				foreach (var item in stone.items)
				{
					if (item.id == stoneId)
					{
						stoneName = item.name;
						isExists = true;
						break;
					}
				}
				
				if( isExists )
				{
					break;
				}
			}
		}
		return stoneName;
	}
#endregion
	
	
	
}
