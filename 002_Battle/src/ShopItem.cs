/// <summary>
/// An item of the shop.
/// </summary>
public class ShopItem
{
	/// <summary>
	/// Sprite name formats: [0] the shop's jewel packs, [1] the jewel offers in battle.
	/// </summary>
	public static readonly string[] SPRITE_PREFIX = { "Icon_Sim_Shp_Jewel{0}", "Icon_Battle_Battle_Jewel{0}" };

	public enum State
	{
		NORMAL,
		NEW,
		LV_LOCK,
		AREA_LOCK,
	}

	public string _labeltext_name;
	public int _id;
	public int _amount;
	public string _productID;

	// The one caller gives no map object and sets the fields itself.
	public ShopItem(DinosaurLib.MasterMapObject master)
	{
	}
}
