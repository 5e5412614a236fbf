/*
 * Offers static helpers over the friend list in DApiReceiverData and the player's
 * friendRequestViewList, which holds the ids of senders whose requests have already been shown. A
 * request counts as new while the sender's entry meets the pending test (status 3 and a positive
 * dragonMasId) and its id is not in that list. UpdateFriendRequestViewList records the current
 * ones, and ReductionFriendRequestViewList drops ids that no longer pass. Static flags track the
 * friend-request dialog and hold helper-list state between screens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// フレンド関連のユーティリティクラスです。
/// </summary>
public class FriendUtil
{

#region 定数

#endregion

#region 変数

	/// <summary>
	/// Only ever set to true in this class, so the dialog opens at most once while the process
	/// runs.
	/// </summary>
	private static bool isNewFriendRequestDialogOpen = false;		//フレンド申請確認ダイアログが一度でも開かれたか
	private static bool isNewFriendRequestDialogClose = false;		//フレンド申請確認ダイアログが閉じられたか
	private static bool enableGetHelperList = false;				//Reproductionの助っ人リストを更新するか
	private static List<PlayerFriendData> _playerHelperLists;

#endregion

#region オブジェクト

#endregion

#region 関数
	public static int GetFriendCount()
	{
		int friendCount = 0;
		// Counts only entries whose status is FRIEND; a null friend list gives 0.
		if( DApiReceiverData.playerFriendDatas != null ) {
			foreach (PlayerFriendData playerFriendData in DApiReceiverData.playerFriendDatas)
			{
				if (playerFriendData.status == PlayerFriendData.Status.FRIEND)
				{
					friendCount++;
				}
			}
		}
		return friendCount;
	}

	/// <summary>
	/// 最大フレンド数を取得します。
	/// </summary>
	/// <returns>最大フレンド数</returns>
	/// <param name="level">Level</param>
	public static int GetMaxFriendCount( int level )
	{
		// The level limit table is indexed by level - 1, so levels count from 1.
		var limit = DApiReceiverData.masterPlayerLevelLimitLists[level - 1];
		return limit.friendLimit;
	}

	/// <summary>
	/// 画面起動後の1回目のGUI表示時にフレンド申請メッセージを通知します
	/// </summary>
	/// <returns><c>true</c> if this instance notification main GUI; otherwise, <c>false</c>.</returns>
	public static bool NotificationMainGUI()
	{
		// Does nothing until the map objects have finished loading.
		if (!StageDirectorWithServer.makeMapObjectLoadEnd) {
			return false;
		}
		
		if (!isNewFriendRequestDialogOpen && FriendUtil.ExistsNewFriendRequest())
		{
			MainGUI.GetMainGUI().SetNewFriendRequestDialog();
			isNewFriendRequestDialogOpen = true;
		}
		
		// Stays true from the moment the dialog opens until SetNewFriendRequestDialogClose(true)
		// is called, letting the caller hold off other GUI work.
		if (isNewFriendRequestDialogOpen && !isNewFriendRequestDialogClose)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// フレンド申請ダイアログの開閉状態をセットします
	/// </summary>
	/// <param name="isClose">If set to <c>true</c> is close.</param>
	public static void SetNewFriendRequestDialogClose( bool isClose ) {
		isNewFriendRequestDialogClose = isClose;
	}
	
	/// <summary>
	/// プレイヤーフレンドデータに申請中データの存在チェック
	/// </summary>
	/// <returns><c>true</c>, if new friend request was existed, <c>false</c> otherwise.</returns>
	public static bool ExistsNewFriendRequest()
	{
		bool isRequest = false;
		if (DApiReceiverData.playerFriendDatas != null && 0 < DApiReceiverData.playerFriendDatas.Count)
		{
			PlayerFriendData playerFriendData;
			for(int i = 0; i < DApiReceiverData.playerFriendDatas.Count; i++) {
				playerFriendData = DApiReceiverData.playerFriendDatas[i];
				// Stops at the first pending request whose sender id has not been shown yet.
				if(playerFriendData.status == 3  && playerFriendData.dragonMasId > 0 && !FriendUtil.ExistsFriendRequestViewList( playerFriendData.id ) ) {
					isRequest = true;
					break;
				}
			}
		}
		return isRequest;
	}
	
	
	/// <summary>
	/// フレンド申請メッセージ表示済みリストの中から、判定対象インスタンスが見つかるか
	/// </summary>
	/// <returns><c>true</c>, if friend request view list was existsed, <c>false</c> otherwise.</returns>
	/// <param name="checkId">判定対象のフレンド申請メッセージを送ったユーザーのID</param>
	public static bool ExistsFriendRequestViewList( int checkId ) {
		return FriendUtil.ExistsFriendRequestViewList( checkId, DApiReceiverData.playerData.friendRequestViewList );
	}

	/// <summary>
	/// フレンド申請メッセージ表示済みリストの中から、判定対象インスタンスが見つかるか
	/// </summary>
	/// <returns><c>true</c>, if friend request view list was existsed, <c>false</c> otherwise.</returns>
	/// <param name="checkId">判定対象のフレンド申請メッセージを送ったユーザーのID</param>
	/// <param name="friendRequestViewList">フレンド申請メッセージ表示済みリスト</param>
	public static bool ExistsFriendRequestViewList( int checkId, List<int> friendRequestViewList ) {
		bool isExists = false;
		// A null list counts as containing nothing.
		if ( friendRequestViewList != null ) { //ユーザーデータにフレンド申請メッセージ表示済みリストの存在判定
			isExists = friendRequestViewList.Contains( checkId );
		}
		return isExists;
	}
	
	/// <summary>
	/// フレンド申請メッセージ表示済みリストのコピーを作成して返す
	/// </summary>
	/// <returns>フレンド申請メッセージ表示済みリストのコピー</returns>
	public static List<int> GetFriendRequestViewListCopy() {
		// Returns null when no list exists. Otherwise it returns a new list, so later changes to
		// the stored list do not reach the copy.
		List<int> list = null;
		if ( DApiReceiverData.playerData.friendRequestViewList != null ) { //ユーザーデータにフレンド申請メッセージ表示済みリストの存在判定
			list = new List<int>();
			for( int i = 0; i < DApiReceiverData.playerData.friendRequestViewList.Count; i++ ) {
				list.Add( DApiReceiverData.playerData.friendRequestViewList[i] );
			}
		}
		return list;
	}
	
	/// <summary>
	/// フレンド申請メッセージ表示済みリストを更新する
	/// </summary>
	public static void UpdateFriendRequestViewList() {
		if (DApiReceiverData.playerFriendDatas != null && 0 < DApiReceiverData.playerFriendDatas.Count)
		{
			PlayerFriendData playerFriendData;
			for(int i = 0; i < DApiReceiverData.playerFriendDatas.Count; i++) {
				playerFriendData = DApiReceiverData.playerFriendDatas[i];
				// Each id is checked against the live list just before it is added, so a sender
				// repeated in the friend data is recorded once.
				if(playerFriendData.status == 3 && playerFriendData.dragonMasId > 0 && !FriendUtil.ExistsFriendRequestViewList( playerFriendData.id ) ) {
					FriendUtil.AddFriendRequestView( playerFriendData.id );
				}
			}
		}
	}
	
	/// <summary>
	/// フレンド申請メッセージ表示済みリストにフレンド申請メッセージを送ったユーザーのIDを追加する
	/// </summary>
	/// <param name="id">フレンド申請メッセージを送ったユーザーのID</param>
	public static void AddFriendRequestView( int id ) {
		// Creates the list on first use. No duplicate check is made here; the callers in this
		// class check first.
		if ( DApiReceiverData.playerData.friendRequestViewList == null ) { //ユーザーデータにフレンド申請メッセージ表示済みリストの存在判定
				DApiReceiverData.playerData.friendRequestViewList = new List<int>();
		}
		DApiReceiverData.playerData.friendRequestViewList.Add( id );
	}

	/// <summary>
	/// フレンド申請メッセージ表示済みリストを整理する
	/// </summary>
	public static void ReductionFriendRequestViewList() {
		// Keeps, in their original order, only the ids whose sender still has a pending request.
		// An empty result sets the list to null rather than to an empty list.
		if( DApiReceiverData.playerData.friendRequestViewList != null && 0 < DApiReceiverData.playerData.friendRequestViewList.Count ) {
			List<int> wkList = new List<int>();
			bool isExists;
			PlayerFriendData playerFriendData;
			for( int i = 0; i < DApiReceiverData.playerData.friendRequestViewList.Count; i++ ) {
				isExists = false;
				if (DApiReceiverData.playerFriendDatas != null && 0 < DApiReceiverData.playerFriendDatas.Count)
				{
					for(int j = 0; j < DApiReceiverData.playerFriendDatas.Count; j++) {
						playerFriendData = DApiReceiverData.playerFriendDatas[j];
						if(playerFriendData.status == 3 && playerFriendData.dragonMasId > 0 && playerFriendData.id == DApiReceiverData.playerData.friendRequestViewList[i] ) {
							isExists = true;
							break;
						}
					}
				}
				if( isExists ) {
					wkList.Add( DApiReceiverData.playerData.friendRequestViewList[i] );
				}
			}
			if( 0 < wkList.Count ) { //整理したリストがあれば、置き換え
				DApiReceiverData.playerData.friendRequestViewList = wkList;
			} else { //無ければクリア
				DApiReceiverData.playerData.friendRequestViewList = null;
			}
		}
	}


	public static bool GetEnableGetHelperList() {
		return enableGetHelperList;
	}

	public static void SetEnableGetHelperList( bool enable ) {
		enableGetHelperList = enable;
	}

	public static List<PlayerFriendData> GetPlayerHelperLists() {
		return _playerHelperLists;
	}

	public static void SetPlayerHelperLists(List<PlayerFriendData> playerHelperLists) {
		// Stores the reference it is given; no copy is made.
		_playerHelperLists = playerHelperLists;
	}

#endregion

#region Enum
	
#endregion
	
}
