/*
 * Switches between three sub-pages for battle item setup (slot management, item selection and
 * count entry) and records the current one in nowPage. Sub-pages change pages through the static
 * Set methods, which reach this page through the static instance. Back moves one step back: from
 * count to selection with the saved slot, from selection to management, and from management it
 * closes the whole page and notifies root. Init has to run before Start, because Start reads the
 * helper type that Init stores.
 */
using UnityEngine;

using Battle;
using DinosaurLib;

public class ItemPage : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so the static Set methods can only be used after this page has started.
	/// </summary>
	public static ItemPage instance;

	public ItemManage managePage;
	public ItemSelect selectPage;
	public ItemNumber numberPage;
	private GameObject root;
	private enum PAGE_STATE { MANAGE, SELECT, NUMBER }
	public GameObject _battleItemArrow;

	private ItemHelperType itemHelperType;

	private PAGE_STATE nowPage;
	/// <summary>
	/// Saved by SetSelectPage so that Back from the count page reopens selection for the same slot.
	/// </summary>
	private int openId;		// 現在開いている編成欄へのポインタ

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(GameObject rootObj, ItemHelperType helper = ItemHelperType.NULL){
		root = rootObj;
		itemHelperType = helper;
	}

	private void Awake()
	{
		_battleItemArrow.gameObject.SetActive(false);
	}

	void Start () {
		instance = this;
		// The helper type is applied only to the first manage page. Later returns through Back use
		// the NULL default.
		SetManagePage(itemHelperType);
	}
	
	void Update () {

		AndroidBackButton();
	}

	/// <summary>
	/// ボタンによる反応を取得
	/// </summary>
	public void ButtonMessageReceiver(string buttonName){
		switch(buttonName){
		case "back":
			Back();
			break;
		}
	}

	/// <summary>
	/// 一つ前の状態に戻る
	/// </summary>
	void Back(){
		switch(nowPage){
		case PAGE_STATE.MANAGE:
			// During the item-setup tutorial, phase 2 blocks closing, and phase 5 moves the
			// tutorial to phase 6 before closing.
			if(TutorialController.InTutorialBattleItemSetPhaseNow()){
				TutorialController.TutorialBattleItemSetPhase setPhase = TutorialController.GetTutorialBattleItemSetPhase();
				if(setPhase == TutorialController.TutorialBattleItemSetPhase.PHASE_2_ITEM_PAGE_OPEN){
					// 戻るボタンは無効
					return;
				}
				else if(setPhase == TutorialController.TutorialBattleItemSetPhase.PHASE_5_ITEM_NUM_SELECT){
					TutorialController.SetTutorialBattleItemSetPhase(TutorialController.TutorialBattleItemSetPhase.PHASE_6_ITEM_PAGE_CLOSE);
				}
			}
				
			this.gameObject.SetActive(false);
			Close();
			break;
		case PAGE_STATE.SELECT:
			if(TutorialController.InTutorialBattleItemSetPhaseNow()){
				// 戻るボタンは無効
				return;
			}
			instance.selectPage.Close();
			SetManagePage();
			break;
		case PAGE_STATE.NUMBER:
			if(TutorialController.InTutorialBattleItemSetPhaseNow()){
				// 戻るボタンは無効
				return;
			}
			instance.numberPage.Close();
			SetSelectPage(openId);
			break;
		}
	}

	/// <summary>
	/// Sends ItemPageMessageReceiver to root when one was given, then destroys this page.
	/// </summary>
	void Close(){
		if(root != null){
			root.SendMessage("ItemPageMessageReceiver");
		}
		Destroy(this.gameObject);
	}

	/// <summary>
	/// 装備管理ページへ遷移
	/// </summary>
	public static void SetManagePage(ItemHelperType helper = ItemHelperType.NULL){
		instance.managePage.Initalize(helper);
		instance.nowPage = PAGE_STATE.MANAGE;
	}

	/// <summary>
	/// 装備変更ページへ遷移
	/// し終わり編成欄のポインタを保存する
	/// </summary>
	public static void SetSelectPage(int id, ItemHelperType helper = ItemHelperType.NULL){
		instance.openId = id;
		instance.selectPage.Initalize(id, helper);
		instance.nowPage = PAGE_STATE.SELECT;
	}

	/// <summary>
	/// 個数変更ページへ遷移
	/// </summary>
	public static void SetNumberPage(int id){
		instance.numberPage.Initalize(id);
		instance.nowPage = PAGE_STATE.NUMBER;
	}

	/// <summary>
	/// android戻るボタン
	/// </summary>
	void AndroidBackButton(){
		// Escape triggers Back on Android, and Backspace does the same in the Windows and macOS
		// editors.
		if((Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		   || (Input.GetKeyDown(KeyCode.Backspace) && Application.platform == RuntimePlatform.WindowsEditor)
		   || (Input.GetKeyDown(KeyCode.Backspace) && Application.platform == RuntimePlatform.OSXEditor))
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
			Back();
		}
	}
}
