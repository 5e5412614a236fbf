/*
 * Shows a timed starter-bundle offer: Initalize fills the coin, jewel, food and dragon rows with
 * current and upper-tier prices, compares their sum with the pack's own price to show a discount
 * percentage, and sets up the featured dragon's attack animation, name and rarity icon. While the
 * dialog is enabled, a coroutine refreshes the countdown every half second against the time
 * recorded at initialisation. The purchase button sends the pack's product id to BillingManager,
 * and the result comes back through the purchaseEvent subscription made in OnEnable. A successful
 * purchase opens an egg dialog as a child, and closing that dialog closes this one.
 */
using UnityEngine;
using DinosaurLib;
using System;
using System.Collections;
using System.Collections.Generic;

public class StarterBundlePackDialog : Dialog
{
	public const string PREFAB_PATH = "Prefab/Dialog/StarterBundlePackDialog";

	#region constant field
	
	public static readonly new string[] CURRECNCY_SINGS = new string[]{ 
	"$","£","€","¥","₹","Kr","$"
};
	
		private enum ORIGINAL_DATA_KIND_INDEX{
		COIN,
		JEWEL,
		FOOD,
		DRAGON
	}

#endregion

#region private field
	
	/// <summary>
	/// Seconds left on the offer when Initalize ran; CountDown subtracts the time elapsed since
	/// openTime rather than decrementing this value.
	/// </summary>
	private int remainingTime;
	private DateTime openTime;
	
	//buttons
	public GameObject buyButton;
	
	//TextMesh fields
	[SerializeField] private UILabel title;
	public UILabel remainingTimeLabel;
	public UILabel dragonName;
	public UILabel coinLabel;
	public UILabel coinOriginalPrice;
	public UILabel coinDiscountPrice;
	public UILabel jewelLabel;
	public UILabel jewelOriginalPrice;
	public UILabel jewelDiscountPrice;
	public UILabel foodLabel;
	public UILabel foodOriginalPrice;
	public UILabel foodDiscountPrice;
	public UILabel dragonOriginalPrice;
	public UILabel dragonDiscountPrice;

	public UILabel discountPercentageLabel;

	//Total:
	public UILabel originalPriceLabel;
	//USD:
	public UILabel discountPriceLabel;

	public SsSprite ssDragon;
	public UISprite rareImage;
	private int _availableEgg;
	private System.Action<bool> _callback;
	//Rareの画像のフォーマット
	const string RareFormat = "Icon_Sim_Lmt_Element{0}Reality{1}";

	//IAP商品のバンドル相当のデータ
	MasterStarterBundleDetail _itemInfo;

	private bool paymentErrorDialog = false;

	private float DISCOUNT_PRICE = 0.99f;

	/// <summary>
	/// Overwritten in Initalize with the computed discount, so 60 only shows if Initalize is never
	/// called.
	/// </summary>
	private int DISCOUNT_PERCENTAGE = 60;


	#endregion

		#region callback	


	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps purchase results from reaching
		// this dialog while it is disabled.
		BillingManager.purchaseEvent += PaymentFinishCallBack;
		
		StartCoroutine(Loop());
	}

	private void OnDisable()
	{
		BillingManager.purchaseEvent -= PaymentFinishCallBack;
	}


	#endregion

#region public
	
	public void Initalize(MasterStarterBundleDetail itemInfo, int remainingTime, Action<bool> callback = null)
	{
		_itemInfo = itemInfo;
		this.remainingTime = remainingTime;
		// openTime must be set before CountDown runs, so the first label shows the full
		// remainingTime (delta 0).
		openTime = DinoDateTime.GetDinosaurPstTime();
		CountDown();

		title.text = Localization.Get( string.Format("StepUpPackTitle{0}", itemInfo.order) );

		//-----------------------------
		//Content
		//-----------------------------
		//iPhone(AppStore): country === where buying
		//Android(PlayStore): country === buying user store account country
		float _coinsPrice = LimitedTimeManager.GetProductPrice(itemInfo.coinsProductId);
		coinDiscountPrice.text = BillingManager.GetLocalCurrencyText(_coinsPrice);
		
		float _coinsUpperTierPrice = LimitedTimeManager.CalUpperTier(itemInfo.coinsProductId,_coinsPrice);
		coinOriginalPrice.text = BillingManager.GetLocalCurrencyText(_coinsUpperTierPrice);

		float _jewelsPrice = LimitedTimeManager.GetProductPrice(itemInfo.jewelsProductId);
		jewelDiscountPrice.text = BillingManager.GetLocalCurrencyText(_jewelsPrice);
		
		float _jewelsUpperTierPrice = LimitedTimeManager.CalUpperTier(itemInfo.jewelsProductId,_jewelsPrice);
		jewelOriginalPrice.text = BillingManager.GetLocalCurrencyText(_jewelsUpperTierPrice);

		float _foodsPrice = LimitedTimeManager.GetProductPrice(itemInfo.foodsProductId);
		foodDiscountPrice.text = BillingManager.GetLocalCurrencyText(_foodsPrice);
		float _foodUpperTierPrice = LimitedTimeManager.CalUpperTier(itemInfo.foodsProductId,_foodsPrice);
		foodOriginalPrice.text = BillingManager.GetLocalCurrencyText(_foodUpperTierPrice);

		float _dragonPrice = LimitedTimeManager.GetProductPrice(itemInfo.dragonProductId);
		dragonDiscountPrice.text = BillingManager.GetLocalCurrencyText(_dragonPrice);
		float _dragonUpperTierPrice = LimitedTimeManager.CalUpperTier(itemInfo.dragonProductId,_dragonPrice);
		dragonOriginalPrice.text = BillingManager.GetLocalCurrencyText(_dragonUpperTierPrice);

		// The bundle's "original" total adds each item's current price, not the upper-tier prices
		// shown struck through on each row.
		float _OriginalPrice = _coinsPrice + _jewelsPrice + _foodsPrice + _dragonPrice;

		coinLabel.text = string.Format("{0:#,0}", itemInfo.coins);
		jewelLabel.text = string.Format("{0:#,0}", itemInfo.jewels);
		foodLabel.text = string.Format("{0:#,0}", itemInfo.foods);

		//-----------------------------
		//limited Dragon
		_availableEgg = itemInfo.dragonId;
		SetMotionData( itemInfo.dragonId );
		//-----------------------------
		//Pack
		// Pack FullBundle Price
		SetAnchorCamera(Dialog.Page_Kind.MAIN, null,false);

		float _actualCost = LimitedTimeManager.GetProductPrice(GetProductIdByOS());

		// Example: item prices 0.99 + 2.99 + 0.99 + 4.99 = 9.96 and a pack price of 3.99 give 3.99
		// / 9.96 ≈ 0.4006, so (1 − 0.4006) × 100 ≈ 59.94, which the int cast truncates to 59.
		float _DiscountedRate = _actualCost / _OriginalPrice;
		_DiscountedRate = (1 - _DiscountedRate) * 100;
		DISCOUNT_PERCENTAGE = (int)_DiscountedRate;

		originalPriceLabel.text = BillingManager.GetLocalCurrencyText(_OriginalPrice);
		discountPriceLabel.text = BillingManager.GetLocalCurrencyText(_actualCost);
		
		discountPercentageLabel.text = string.Empty + DISCOUNT_PERCENTAGE.ToString("#,0") + "%";

		BillingManager.SetBillingBusy(false);

		_callback = callback;
	}
	
	private void SetMotionData( int dragonID )
	{
		ssDragon.Pause();
		ssDragon.Animation = Util.MakeCharaSsAnimation(Util.SSFileKind.DragonRGBA, dragonID, Dinosaur.Generation.GENERATION_2ND);
		ssDragon.AnimFrame = 0;
		// Master data is indexed by dragonID − 1, so dragon ids are 1-based: id 1 reads element 0.
		// Only the ATTACK motion's start and end frames are played.
		ssDragon._startAnimeFrame = DApiReceiverData.dinosaurMasters [dragonID - 1].motion.startFlame [(int)Dinosaur.Motion.KIND_INDEX.ATTACK];
		ssDragon._endAnimeFrame = DApiReceiverData.dinosaurMasters [dragonID - 1].motion.endFlame [(int)Dinosaur.Motion.KIND_INDEX.ATTACK];
		ssDragon.ResetAnimationStatus();
		ssDragon.Play();
		
		string name = DApiReceiverData.dinosaurMasters [dragonID - 1].name;
		// Strips the English and Japanese words for dragon and monster from the master name so
		// that only the distinguishing part is shown.
		name = name.Replace("Dragon", string.Empty);
		name = name.Replace( "Monster", string.Empty );
		name = name.Replace("ドラゴン", string.Empty);
		name = name.Replace("モンスター", string.Empty);
		// An empty char array makes TrimEnd remove trailing white space, including the space left
		// behind when a trailing word was removed.
		name = name.TrimEnd(new char[]{});
		dragonName.text = name;

		// Example: attribute id 3 and rarity 2 give the sprite name
		// "Icon_Sim_Lmt_Element3Reality2".
		rareImage.spriteName = string.Format( RareFormat, DApiReceiverData.dinosaurMasters [dragonID - 1].dinosaurAttributeId, (int)DApiReceiverData.dinosaurMasters [dragonID - 1].rarity );
		rareImage.MakePixelPerfect();
	}
	
	public void ButtonMessageReceiver( string val )
	{
		// Clicks are ignored while BusyDialog reports busy; the Android back button also goes
		// through this method, so it is guarded the same way.
		if( BusyDialog() ){
			return;
		}

		switch (val){
		case "PurchaseButton":
		{
			MasterStarterBundleDetail dt = _itemInfo;
			if (dt == null) return;
			string productID = dt.packProductIdAndroid;


			{//BILLING
				// The purchase result is not returned here; it arrives later through
				// BillingManager.purchaseEvent and is handled in PaymentFinishCallBack.
				BillingManager.BuyRequest( productID, gameObject.name );
			}
			break;
		}
		case "Close":
			CloseDialog();
			break;
		}
	}

	private string GetProductIdByOS()
	{
		string gpPID = _itemInfo.packProductIdAndroid;
		return gpPID;
	}

#endregion

#region private

	private IEnumerator Loop()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			
			CountDown();
		}
	}

	private void CountDown()
	{
		// Elapsed whole seconds since Initalize, measured on the same clock as openTime;
		// remainingTime − delta can go below zero once the offer time has passed.
		int delta = (int)(DinoDateTime.GetDinosaurPstTime()-openTime).TotalSeconds;
		remainingTimeLabel.text = Util.StrRemainingTime(remainingTime - delta);
	}


#endregion
	#region PaidCallback
	public void PaymentFinishCallBack( BillingManager.BillingReturn bill )
	{
		//ローディングを終了
		DebugPlayMode.Log("ShopGUI PaymentFinishCallBack bill:"+(int)bill);
		// Loading is finished before the error check below, so it ends for every result, including
		// ignored ones.
		PlatformManager.FinishLoading();
		// After the first error, later non-success results return here without further handling; a
		// success is still processed.
		if (paymentErrorDialog && bill != BillingManager.BillingReturn.PurchaseSucceeded) return;
		switch(bill)
		{
		case BillingManager.BillingReturn.PurchaseSucceeded:
			//mainGuiにEGGの数を通知
			MainGUI.GetMainGUI().SetEggStorageNumber();


			//アイテム課金成功
			GameObject limitedPackEggDialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Dialog/LimitedPackEggDialog"));
			limitedPackEggDialogObj.transform.parent = gameObject.transform;
			// The egg dialog starts at zero scale and 10 units further along local z than this
			// dialog.
			limitedPackEggDialogObj.transform.localScale = new Vector3(0f, 0f, 0f);
			limitedPackEggDialogObj.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			limitedPackEggDialogObj.transform.localPosition = new Vector3 (0f, 0f, 10f);
			// Closing the egg dialog invokes CallbackLimitedPackEggDialog, which closes this
			// dialog as well.
			limitedPackEggDialogObj.GetComponent<LimitedPackEggDialog>().Initialize(_availableEgg, CallbackLimitedPackEggDialog);

			// The player data records which bundle was bought by its order, the same value used to
			// choose the title key.
			DinosaurLib.DApiReceiverData.playerData.lastBoughtStarterBundle = _itemInfo.order;

			break;
		case BillingManager.BillingReturn.ReceiptCheckError:
		case BillingManager.BillingReturn.PlayerDataSendError:
		case BillingManager.BillingReturn.SDKError:
		default:
			// 上のいずれでもないエラー時
			paymentErrorDialog = true;
			break;
		}
	}

	void CallbackLimitedPackEggDialog()
	{
		CloseDialog();
	}
	#endregion
	
	protected override void AndroidBackButton(){
		// Acts only when the back-button check passes and this dialog is the active one, then
		// reuses the Close path.
		if(Util.AndroidBackButtonCheck () && Util.IsActiveDialog(this, gameObject)) {
			ButtonMessageReceiver("Close");
		}
	}

}
