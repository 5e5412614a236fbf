using UnityEngine;

/// <summary>
/// Tells the player what is lacking (coins, jewels, energy or room in a storage) and offers the
/// page that helps: the shop, or the storage to make room in.
/// </summary>
public class ShortageDialog : Dialog
{
	public enum Value
	{
		coin,
		jewel,
		energy,
		eggStorage,
		treasureStorage,
		ticketStorage,
	}

	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _word;

	private GameObject _root;

	public void Initalize(Value value, int needValue, GameObject root, Page_Kind pageKind, System.Action closeAction = null)
	{
		_root = root;
		SetAnchorCamera(pageKind);
		_title.text = Localization.Get("Shortage_" + value + "_Title");
		_word.text = string.Format(Localization.Get("Shortage_" + value + "_Text"), needValue);
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (BusyDialog())
		{
			return;
		}
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		CloseDialog(true, true);
		if (buttonName == "GoButton")
		{
			GoPage();
		}
	}

	/// <summary>
	/// The page that opened the dialog decides where the player is taken.
	/// </summary>
	private void GoPage()
	{
		switch (_pageKind)
		{
			case Page_Kind.TICKET_STORAGE:
				_root.SendMessage("ToTicketStoragePage");
				break;
			case Page_Kind.ADVENTER_EGG_STORAGE:
				_root.SendMessage("ToEggStoragePage");
				break;
			case Page_Kind.ADVENTER_TREASURE_STORAGE:
				_root.SendMessage("ToTreasureStoragePage");
				break;
			case Page_Kind.ADVENTER_TO_SHOP:
				_root.SendMessage("AdventerToShopPage", SortUI.VALUE_ATTRIBUTE.JEWEL);
				break;
			case Page_Kind.EGG_STORAGE:
				_root.SendMessage("NestUpgradeJewelShortage");
				break;
			default:
				MainGUI.GetMainGUI().GoShopPage(CategoryTab.TAB.VALUES, SortUI.DINOSAUR_ATTRIBUTE.NO);
				break;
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
