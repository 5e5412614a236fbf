/*
 * Builds the scrolling list of owned battle items for one slot. Initalize clears earlier buttons
 * and creates one button for each owned item with a count above zero. Each button is set up
 * according to whether the item is equipped in another slot, is this slot's current item, or is
 * the tutorial item. Choosing an item closes this page and opens the count page. Remove clears the
 * pushed slot and returns to the manage page.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using DinosaurLib;
using Battle;

public class ItemSelect : MonoBehaviour {

	private UIScrollView _view;			// scroll
	private UIGrid _itemGrid;
	private const string GRID_PATH = "ScrollView/Grid";

	[SerializeField]
	private UILabel _noDataLabel;

	/// <summary>
	/// 初期設定
	/// 現在所持しているアイテムを表示する
	/// </summary>
	/// <param name="itemId">選択前item id</param>
	public void Initalize(int itemId, ItemHelperType helper = ItemHelperType.NULL) {
		itemHelperType = helper;

		Debug.Log("SelectPage init:" + itemId);
		// The grid is found by path on every Initalize, so SetItemButton and DelItemObject depend
		// on this call having run.
		GameObject gridObj = gameObject.transform.Find(GRID_PATH).gameObject;
		_itemGrid = gridObj.GetComponent<UIGrid>();
		this.gameObject.SetActive(true);
		_noDataLabel.gameObject.SetActive(false);
		SetItemButton(itemId);
	}

	/// <summary>
	/// ページを閉じて編成管理ページへ遷移する
	/// </summary>
	public void Close(){
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// ボタンを表示する
	/// </summary>
	/// <param name="itemId">現在のアイテムid</param>
	void SetItemButton(int itemId) {
		DelItemObject();
		// 現在編成されているアイテムのIDを自分自身以外を取得し編成中フラグを立てる
		int[] disablieId = GetDisablieIdList(itemId);
		// 表示するアイテムの数を取得する
		int sysCnt = 0;
		for(int cnt = 0; cnt < DApiReceiverData.playerData.itemData.having.Length; cnt++) {
			int id = DApiReceiverData.playerData.itemData.having[cnt].id;
			string itemName = Item.GetMasterBattleItem(id).name;
			if (DApiReceiverData.playerData.itemData.having[cnt].value == 0) {
				//	表示するアイテムが0の場合は処理を通さない
				continue;
			}

			GameObject button = Instantiate(Resources.Load("Prefab/Item/ItemButton")) as GameObject;
			// The name contains "item", which is how DelItemObject finds the button again on the
			// next rebuild.
			button.name = string.Format("item{0}", id);
			button.transform.parent = _itemGrid.transform;
			button.transform.localPosition = new Vector3(0f, 0f, 0f);
			button.transform.localRotation = Quaternion.identity;
			button.transform.localScale = new Vector3(1f, 1f, 1f);
			sysCnt++;

			// 装備有無確認
			string iconName = string.Format("Icon_Battle_Battle_Item{0:d2}", id);
			// A non-negative result means another slot already equips this id.
			int dble = Array.BinarySearch(disablieId, id);

			//チュートリアルかどうか
			if(!TutorialController.InTutorialBattleItemSetPhaseNow()) {
				if (dble >= 0) {
					button.gameObject.GetComponent<ItemButton>().Initalize(cnt, this.gameObject, id, itemName, DApiReceiverData.playerData.itemData.having[cnt].value, iconName, false, true, false);
				} else if(id == itemId) {					
					button.gameObject.GetComponent<ItemButton>().Initalize(cnt, this.gameObject, id, itemName, DApiReceiverData.playerData.itemData.having[cnt].value, iconName, false, true, true, false, false);
				} else {
					if(itemHelperType == ItemHelperType.EquipHelper && cnt == 0){
						button.gameObject.GetComponent<ItemButton>().Initalize(cnt, this.gameObject, id, itemName, DApiReceiverData.playerData.itemData.having[cnt].value, iconName, false, false, true, true, false);
					}
					else{
						button.gameObject.GetComponent<ItemButton>().Initalize(cnt, this.gameObject, id, itemName, DApiReceiverData.playerData.itemData.having[cnt].value, iconName, false, false, true, false, false);
					}
				}

			} else {
				//チュートリアルの場合今１つもアイテムを装備していなのでIf文を入れる
				if (dble >= 0) {
					button.gameObject.GetComponent<ItemButton>().Initalize(cnt, this.gameObject, id, itemName, DApiReceiverData.playerData.itemData.having[cnt].value, iconName, false, true, false);
				} else {
					// In the tutorial, only the tutorial item id gets nextClear set.
					bool nextClear = (id == TutorialController.BATTLE_ITEM_TUTORIAL_ITEM_ID) ? true : false;
					if (id == itemId) {
						button.gameObject.GetComponent<ItemButton>().Initalize(cnt, this.gameObject, id, itemName, DApiReceiverData.playerData.itemData.having[cnt].value, iconName, false, true, nextClear, nextClear, false);
					} else {
						button.gameObject.GetComponent<ItemButton>().Initalize(cnt, this.gameObject, id, itemName, DApiReceiverData.playerData.itemData.having[cnt].value, iconName, false, false, nextClear, nextClear, false);
					}
				}
			}		
		}

		// scrollReset waits one frame and then repositions the grid and resets the scroll view.
		StartCoroutine(scrollReset());
		_noDataLabel.gameObject.SetActive(false);
		// The no-data label appears only when no owned item had a count above zero.
		if (sysCnt == 0) {
			_noDataLabel.gameObject.SetActive(true);
		}
	}

	IEnumerator scrollReset() {
		yield return null;

		_itemGrid.Reposition();

		UIScrollView scrollView = _itemGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
	}

	/// <summary>
	/// ボタンを表示する為に通っているItemの削除
	/// </summary>
	void DelItemObject() {
		// Destroy in Unity takes effect at the end of the frame, so child indices stay valid
		// during this loop. The old buttons are gone by the time scrollReset repositions the grid
		// one frame later.
		for (int loop = 0; loop < _itemGrid.transform.childCount; loop++) {
			GameObject obj = _itemGrid.transform.GetChild(loop).gameObject;
			if (obj.name.Contains("item")) {
				Destroy(obj);
			}
		}
	}

	/// <summary>
	/// 装備中のアイテムIDを取得
	/// 自分自身以外
	/// </summary>
	/// <param name="itemId">自分自身</param>
	/// <returns>装備中のアイテムIDリスト</returns>
	int[] GetDisablieIdList(int itemId) {
		List<int> setList = new List<int>();
		// Id 0 marks an empty slot. The slot's own item is left out, so it is not marked as
		// equipped elsewhere.
		foreach(SettingItem setting in DApiReceiverData.playerData.itemData.setting) {
			if (setting.id != 0
				&& setting.id != itemId) {
				setList.Add(setting.id);
			}
		}

		setList.Sort();
		return setList.ToArray();
	}

	public void ButtonMessageReceiver(string buttonName){
		switch(buttonName){
		// Removing is ignored during the item-setup tutorial.
		case "0remove":
			if(TutorialController.InTutorialBattleItemSetPhaseNow())
				return;
			Remove();
			break;
		}
	}

	ItemHelperType itemHelperType;
	public void SelectItem(ItemButton.ItemButtonInfo itemButtonInfo){
		// Choosing an item during tutorial phase 3 moves the tutorial on to phase 4.
		if(TutorialController.InTutorialBattleItemSetPhaseNow() 
			&& TutorialController.GetTutorialBattleItemSetPhase() == TutorialController.TutorialBattleItemSetPhase.PHASE_3_ITEM_FRAME_SELECT){
			
			TutorialController.SetTutorialBattleItemSetPhase(TutorialController.TutorialBattleItemSetPhase.PHASE_4_ITEM_SELECT);
		}
		Close();
		ItemPage.SetNumberPage(itemButtonInfo.id);
	}

	public void Remove(){
		Close();
		// The slot to clear comes from ItemManage.GetPushIndex.
		Item.ResetSettingItem(ItemManage.GetPushIndex());
		ItemPage.SetManagePage();
	}
}
