/// <summary>
/// An item of the shop.
/// </summary>
public class ShopItem
{
	public enum State
	{
		NORMAL,
		NEW,
		LV_LOCK,
		AREA_LOCK,
	}
}
