/*
 * Displays one purchasable item as a card with its name, local price, icon and amount, and hands
 * the item to the callback given to Init when clicked.
 */
using UnityEngine;
using DinosaurLib;

public class BattleInValueCard : MonoBehaviour {

	public const string	PREFAB_PATH					= "Prefab/Battle/BattleInValueCard";

	[SerializeField]
	private UILabel priceLabel;
	[SerializeField]
	private UILabel transactionValueLabel;
	[SerializeField]
	private UILabel itemName;
	[SerializeField]
	private UISprite priceIcon;

	private ShopItem _shopItem;
	private System.Action<ShopItem> onBattleInValueCard;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {}

	public void Init (ShopItem shopItem ,System.Action<ShopItem> act) {
		_shopItem = shopItem;
		onBattleInValueCard = act;
		SetItem();
	}

	void SetItem(){
		itemName.text 				= _shopItem._labeltext_name;
		// The price is read from the master list at index _id - 1, so the card depends on item ids
		// matching list positions starting at 1.
		priceLabel.text 			= BillingManager.GetLocalCurrencyText(DApiReceiverData.masterPurchaseLists.items[_shopItem._id -1].price);
		priceIcon.spriteName 		= string.Format(ShopItem.SPRITE_PREFIX[1],_shopItem._id - 6);
		// Groups thousands, so an amount of 12000 shows as 12,000.
		transactionValueLabel.text 	= string.Format("{0:#,0}",_shopItem._amount);
	}

	/// <summary>
	/// Init must run before any click, since the callback is stored only there.
	/// </summary>
	void OnClick(){
		onBattleInValueCard(_shopItem);
	}
}
