/*
 * Initalize sets the title from the key Sell plus the type, for example SellEggTitle, and the coin
 * amount. Every button closes the dialog.
 */
using UnityEngine;

/// <summary>
/// Asks before something is sold for coins; a yes sends SellDinosaur to the object that sells.
/// </summary>
public class SellDialog : Dialog
{
	public enum SellType
	{
		Egg,
	}

	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _coins;

	private GameObject _sellObject;

	public void Initalize(SellType type, int sellValue, GameObject sellObject)
	{
		_sellObject = sellObject;
		SetAnchorCamera(Page_Kind.MAIN);
		_title.text = Localization.Get("Sell" + type + "Title");
		_coins.text = sellValue.ToString();
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (BusyDialog())
		{
			return;
		}
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		CloseDialog(true, true);
		// Only SellButton sells; the back key arrives as Close and sells nothing. The sell object
		// needs a SellDinosaur receiver, since SendMessage requires one by default.
		if (buttonName == "SellButton")
		{
			_sellObject.SendMessage("SellDinosaur");
		}
	}

	protected override void AndroidBackButton()
	{
		if (DinosaurLib.Util.AndroidBackButtonCheck() && DinosaurLib.Util.IsActiveDialog(this, gameObject))
		{
			ButtonMessageReceiver("Close");
		}
	}
}
