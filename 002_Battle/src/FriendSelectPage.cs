/*
 * Builds the scrollable list of cards from which the player picks a battle helper, and keeps the
 * chosen friend for the next menu. Each time the page is enabled, the grid is replaced and filled
 * in three passes: favorite friends, then other friends, then helpers from FriendUtil, all sharing
 * one card counter. Each card gets this object as its root, so a tap calls GoToOrganizeConfirm,
 * which stores the friend and opens OrganizeConfirm. Other code reaches the page through the
 * static GetFriendSelectPage and reads the choice with GetPlayerFriendData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DinosaurLib;
using Battle;

public class FriendSelectPage : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; if a second page is created it replaces the first
	/// here.
	/// </summary>
	private static FriendSelectPage _mySelf;
	private UIScrollView _friendListsScrollView;
	private UIGrid _friendListsScrollGrid;
	private const string FRIENDLISTSSCROLLVIEW_PATH = "FriendListsScrollView";
	private const string FRIENDLISTSSCROLLVIEW_GRID_PATH = "FriendListsScrollView/Grid";
	/// <summary>
	/// 60 × 60 × 6 = 21600 seconds; friends brought into battle more recently than this are left
	/// out of the list.
	/// </summary>
	public const int BringFriendAllowTime = 60 * 60 * 6; // 6時間
	private DinosaurLib.PlayerFriendData _playerFriendData;

	void Awake(){
		_mySelf = this;

		// Find returns null for a missing child, so a prefab without these paths fails here with a
		// null reference.
		GameObject obj = gameObject.transform.Find(FRIENDLISTSSCROLLVIEW_PATH).gameObject;
		this._friendListsScrollView = obj.GetComponent<UIScrollView>();

		obj = gameObject.transform.Find(FRIENDLISTSSCROLLVIEW_GRID_PATH).gameObject;
		this._friendListsScrollGrid = obj.GetComponent<UIGrid>();
	}

	void OnEnable(){
		// The list is rebuilt on every enable, so changes to the friend data show up each time the
		// page opens.
		SetHelpFriendItem();

		if (AdventureGUI.GetAdventureGUI() != null) {
			if (AdventureGUI.GetAdventureGUI()._tutorial != null) {
				AdventureGUI.GetAdventureGUI()._tutorial.SetInfo(Localization.Get("TutorialBattleArea_SELECT_FRIEND"));
			}
		}
	}

	void OnDestroy(){
		_mySelf = null;
	}

	public static FriendSelectPage GetFriendSelectPage(){
		return _mySelf;
	}

	public void GoToOrganizeConfirm(PlayerFriendData playerFriendData){
		// Stored before the menu opens, so the value is already set whenever code run by that menu
		// calls GetPlayerFriendData.
		this._playerFriendData = playerFriendData;
		//OrganizeConfirmロード時に引数を渡す
		AdventerMenuGUI.GetAdventerMenuGUI().OpenMenu(AdventerMenuGUI.OpenMenuItem.OrganizeConfirm);
	}

	public PlayerFriendData GetPlayerFriendData(){
		return this._playerFriendData;
	}
	
	private void SetHelpFriendItem(){
		this.ClearItemCards();
		// Starts at 1 and names the cards card1, card2 and so on. With the tutorial check
		// "cardCount > 4", the fifth card is never made, so the tutorial shows at most four cards
		// across all three passes.
		int cardCount = 1;
		
		//フレンド表示欄
		if (DinosaurLib.DApiReceiverData.playerFriendDatas != null && DinosaurLib.DApiReceiverData.playerFriendDatas.Count > 0){
			//お気に入りのみ
			foreach (var friend in DinosaurLib.DApiReceiverData.playerFriendDatas){
				HelpFriendUnit.FriendStatus status = HelpFriendUnit.FriendStatus.NoFriend;

				//ドラゴンを設定してない
				if (friend.dragonMasId == 0){
					// Entries with no dragon set are skipped in every pass.
					continue;
				}
				
				//フレンドドラゴンを設定しているかどうかでステータスを変更
				if (friend.status == DinosaurLib.PlayerFriendData.Status.FRIEND && friend.friendFavorite == 1){
					// Seconds since the friend was last brought into battle; for example, two
					// hours ago gives 7200, which is below 21600, so the friend is skipped.
					int sec = (int)(DinoDateTime.GetDinosaurPstTime(false) - friend.battleBringDateTime).TotalSeconds;
					if (BringFriendAllowTime > sec){
						continue;
					}
					status = HelpFriendUnit.FriendStatus.Friend;
				}
				else{
					// This first pass keeps only favorite friends (friendFavorite == 1); everyone
					// else is left for the later passes.
					continue;
				}
				
				//チュートリアル中はカード4枚で更新を止める
				if (TutorialController.InTutorialNow() && cardCount > 4){
					// The break only ends this pass, but the later passes make the same check and
					// stop at their first eligible entry.
					break;
				}
				
				// Loads the same prefab path as HelpFriendUnit.PREFAB_PATH on each card, then
				// resets the transform so the grid controls the layout.
				GameObject cardObj = Instantiate(Resources.Load("Prefab/Adventure/HelpFriendItem")) as GameObject;
				cardObj.name = "card" + cardCount;
				cardObj.transform.parent = this._friendListsScrollGrid.transform;
				cardObj.transform.localPosition = new Vector3(0, 0, 0);
				cardObj.transform.localRotation = Quaternion.identity;
				cardObj.transform.localScale = new Vector3(1, 1, 1);
				cardObj.gameObject.GetComponent<HelpFriendUnit>().Initalize(friend, this.gameObject, status);
				
				cardCount++;
			}
			
			//フレンド・お気に入り以外
			foreach (var friend in DinosaurLib.DApiReceiverData.playerFriendDatas){
				HelpFriendUnit.FriendStatus status = HelpFriendUnit.FriendStatus.NoFriend;

				//ドラゴンを設定してない
				if (friend.dragonMasId == 0){
					continue;
				}
				
				// Second pass: non-favorite friends, with the same six-hour rule.
				if (friend.status == PlayerFriendData.Status.FRIEND && friend.friendFavorite != 1){
					int sec = (int)(DinoDateTime.GetDinosaurPstTime(false) - friend.battleBringDateTime).TotalSeconds;
					if (BringFriendAllowTime > sec){
						continue;
					}
					status = HelpFriendUnit.FriendStatus.Friend;
				}
				else{
					continue;
				}
				
				//チュートリアル中はカード4枚で更新を止める
				if (TutorialController.InTutorialNow() && cardCount > 4){
					break;
				}

				GameObject cardObj = Instantiate(Resources.Load("Prefab/Adventure/HelpFriendItem")) as GameObject;
				cardObj.name = "card" + cardCount;
				cardObj.transform.parent = this._friendListsScrollGrid.transform;
				cardObj.transform.localPosition = new Vector3(0, 0, 0);
				cardObj.transform.localRotation = Quaternion.identity;
				cardObj.transform.localScale = new Vector3(1, 1, 1);
				cardObj.gameObject.GetComponent<HelpFriendUnit>().Initalize(friend, this.gameObject, status);
				
				cardCount++;
			}
		}

		//助っ人
		List<DinosaurLib.PlayerFriendData> playerHelperLists = FriendUtil.GetPlayerHelperLists();
		if (playerHelperLists != null && playerHelperLists.Count > 0){
			foreach (var friend in playerHelperLists){
				HelpFriendUnit.FriendStatus status = HelpFriendUnit.FriendStatus.NoFriend;
				
				//ドラゴンを設定してない
				if (friend.dragonMasId == 0){
					continue;
				}

				//NoFriendに固定
				status = HelpFriendUnit.FriendStatus.NoFriend;

				//チュートリアル中はカード4枚で更新を止める
				if (TutorialController.InTutorialNow() && cardCount > 4){
					break;
				}
				
				GameObject cardObj = Instantiate(Resources.Load("Prefab/Adventure/HelpFriendItem")) as GameObject;
				cardObj.name = "card" + cardCount;
				cardObj.transform.parent = this._friendListsScrollGrid.transform;
				cardObj.transform.localPosition = new Vector3(0, 0, 0);
				cardObj.transform.localRotation = Quaternion.identity;
				cardObj.transform.localScale = new Vector3(1, 1, 1);
				cardObj.gameObject.GetComponent<HelpFriendUnit>().Initalize(friend, this.gameObject, status);
				
				cardCount++;
			}
		}

		// Layout is deferred to the coroutine because the old grid's destruction only takes effect
		// at the end of this frame.
		StartCoroutine(this.scrollReset());
	}
	
	/// <summary>
	/// Replaces the grid object instead of removing its children, copying the position and layout
	/// settings so the new grid arranges cards the same way.
	/// </summary>
	private void ClearItemCards(){
		Vector3 gridPosition = this._friendListsScrollGrid.transform.localPosition;
		float cellWidth = this._friendListsScrollGrid.cellWidth;
		float cellHeight = this._friendListsScrollGrid.cellHeight;
		int maxPerLine = this._friendListsScrollGrid.maxPerLine;
		UIGrid.Arrangement arrangement = this._friendListsScrollGrid.arrangement;
		
		// Destroy is delayed until the end of the frame; the field points to the new grid at once,
		// so new cards never go into the old one.
		Destroy(this._friendListsScrollGrid.gameObject);
		this._friendListsScrollGrid = new GameObject("Grid").AddComponent<UIGrid>();
		this._friendListsScrollGrid.transform.parent = this._friendListsScrollView.transform;
		this._friendListsScrollGrid.transform.localScale = Vector3.one;
		this._friendListsScrollGrid.transform.localRotation = Quaternion.identity;
		this._friendListsScrollGrid.transform.localPosition = gridPosition;
		this._friendListsScrollGrid.cellWidth = cellWidth;
		this._friendListsScrollGrid.cellHeight = cellHeight;
		this._friendListsScrollGrid.maxPerLine = maxPerLine;
		this._friendListsScrollGrid.arrangement = arrangement;
	}
	
	IEnumerator scrollReset(){
		// Waits one frame so the old grid is gone and all new cards exist before the grid is
		// repositioned and the scroll view reset.
		yield return null;
		this._friendListsScrollGrid.Reposition();
		this._friendListsScrollView.GetComponent<UIScrollView>().ResetPosition();
	}
}
