using UnityEngine;
using DinosaurLib;

/// <summary>
/// One treasure chest row of the storage; its open button asks the storage to open it.
/// </summary>
public class TreasureStorageItem : MonoBehaviour
{
	private const string ITEM_ICON_NAME_FORMAT = "Icon_Sim_Str_Treasure{0:d2}";

	public UISprite newIcon;
	public UISprite itemIcon;
	public UILabel name;

	private GameObject _root;
	private MapItemData _itemData;
	private bool _isOpenButton;

	public void Initalize(MapItemData itemData, GameObject root)
	{
		_root = root;
		_itemData = itemData;
		name.text = DApiReceiverData.mastermTreasureLists[itemData.masterId - 1].name;
		itemIcon.spriteName = string.Format(ITEM_ICON_NAME_FORMAT, itemData.masterId);
		UpdateNewIcon();
	}

	private void ButtonMessageReceiver(string val)
	{
		// Closed during the tutorial and while a dialog is busy; one open at a time.
		if (val != "OpenBtn" || Dialog.BusyDialog() || TutorialController.InTutorialNow() || _isOpenButton)
		{
			return;
		}
		_isOpenButton = true;
		_root.SendMessage("OpenTreasureBtn", this);
	}

	public void SetIsOpenButton(bool val)
	{
		_isOpenButton = val;
	}

	public int GetItemId()
	{
		return _itemData.masterId;
	}

	public void UpdateNewIcon()
	{
		newIcon.enabled = _itemData.viewCnt == 0;
	}
}
