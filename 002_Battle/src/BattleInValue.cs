/*
 * Shows a list of purchasable items during battle and handles buying them. Init stores a close
 * callback, builds one card per qualifying master purchase item and clears the billing busy flag;
 * a card click sends a buy request, and the purchase event result either closes the panel, is
 * ignored for SDK errors, or shows an error dialog. Event handlers are attached only while the
 * object is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DinosaurLib;

public class BattleInValue : MonoBehaviour {

	public const string	PREFAB_PATH			= "Prefab/Battle/BattleInValue";

	/// <summary>
	/// Optional; Close calls it before destroying the panel.
	/// </summary>
	System.Action		CloseCallback;
	[SerializeField] private UIGrid _grid;
	/// <summary>
	/// Once an error dialog has been shown this stays true, so every later purchase result is
	/// ignored for the life of this panel.
	/// </summary>
	private bool paymentErrorDialog;


	void OnEnable()
	{       //課金完了したときにイベント発行
		// Each subscription is removed in OnDisable, so a disabled or destroyed panel stops
		// receiving billing and account events.
		BillingManager.purchaseEvent += PaymentFinishCallBack;
		AccountManager.returnTips += ReturnTips;
   }

   void OnDisable()
   {
		BillingManager.purchaseEvent -= PaymentFinishCallBack;
		AccountManager.returnTips -= ReturnTips;
   }
	
	// Use this for initialization
	public void Init ( System.Action CloseCallback) {
		this.CloseCallback = CloseCallback;
		SetItem();
		BillingManager.SetBillingBusy(false);
	}

	void ReturnTips(AccountManager.ActionRetureKind kind){
		// Destroys the whole root hierarchy, not only this panel.
		Destroy(this.gameObject.transform.root.gameObject);
	}

	void SetItem(){
		int index = 0;
		// Only items whose buyKind is 2, appkind is 1 and sellFlag is nonzero get a card; index
		// numbers the cards in the order they are added.
		foreach(MasterPurchaseItem pm in DApiReceiverData.masterPurchaseLists.items){
			if(pm.buyKind != 2)
				continue;
			if(pm.appkind != 1)
				continue;
			if(pm.sellFlag == 0)
				continue;
			ShopItem item = new ShopItem(null);
			item._labeltext_name = pm.name;
			item._id = pm.id;
			item._amount = pm.amount;
			item._productID = pm.productID;
			GameObject card = Instantiate(Resources.Load("Prefab/Battle/BattleInValueCard")) as GameObject;
			card.name = "card" + index;
			card.transform.parent = _grid.gameObject.transform;
			card.transform.localPosition = new Vector3(0f, 0f, 0f);
			card.transform.localRotation = Quaternion.identity;
			card.transform.localScale = new Vector3(1f, 1f, 1f);
			card.GetComponent<BattleInValueCard> ().Init(item, OnBattleInValueCard);
			index++;
			// Started once per card; each run waits one frame so the new cards exist before the
			// grid lays them out and the UIScrollView on the grid's parent resets.
			StartCoroutine(scrollReset());
		}

	}
	private IEnumerator scrollReset() {
		yield return null;
		_grid.Reposition();
		_grid.gameObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
	}

	public void ButtonMessageReceiver(string buttonName){
		switch(buttonName){
		case "close":
			Close ();
			break;
		}
	}

	void OnBattleInValueCard(ShopItem shopitem){
		BillingManager.BuyRequest(shopitem._productID, this.gameObject.name, 0);
	}

	public void PaymentFinishCallBack(BillingManager.BillingReturn bill)
	{
		DebugPlayMode.Log("BattleInValue PaymentFinishCallBack:" + bill);

		//ショップ操作中を外す
		PlatformManager.FinishLoading();
		if (paymentErrorDialog)
		{
			return;
		}
		// FinishLoading above runs for every result, including those the flag check then ignores.
		switch (bill)
		{
			case BillingManager.BillingReturn.PurchaseSucceeded:
				Close();
				break;

			case BillingManager.BillingReturn.SDKError:
				//EventHandlerの上で何かErrorが起こったとき購入が進まないことがあるのが理由
				break;
			default:
				paymentErrorDialog = true;
				SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("NetworkTitle"), Localization.Get("NetworkWord"));
				break;
		}
	}

	private void SetOKDinalog(Dialog.ICON_TYPE type, string title, string ward)
	{
		GameObject obj = Instantiate(Resources.Load("Prefab/AlertDialog/AlertBt1Dialog")) as GameObject;
		Dialog.SetDialogPostion(obj, this.gameObject.transform);
		obj.GetComponent<AlertBt1Dialog>().Initalize(type, title, ward, Dialog.Page_Kind.BATTLE, CallbackPaymentErrorDialog, true, "OK");
	}

	/// <summary>
	/// Runs when the error dialog's OK button is pressed.
	/// </summary>
	void CallbackPaymentErrorDialog(){
		//エラーの時は通信を切る
		AccountManager.ActionReturnTips(AccountManager.ActionRetureKind.Error);
	}

	void Close(){
		if(CloseCallback != null)
			CloseCallback();
		Destroy(this.gameObject);
	}
}
