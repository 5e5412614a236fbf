using UnityEngine;
using DinosaurLib;
using Battle;

/// <summary>
/// How many of an item to set in the slot: at most the item's fill-up count and what the player
/// holds; deciding moves that many from the stock into the slot.
/// </summary>
public class ItemNumber : MonoBehaviour
{
	public UILabel itemName;
	public UILabel number;
	int _id;
	int _value;
	int _max;

	public void Initalize(int itemId)
	{
		gameObject.SetActive(true);
		_id = itemId;
		SettingItem slot = DApiReceiverData.playerData.itemData.setting[ItemManage.GetPushIndex()];
		int set = slot.id == itemId ? slot.value : 0;
		MasterBattleItem master = Item.GetMasterBattleItem(itemId);
		_max = System.Math.Min(master.fillUpCnt, Item.GetHavingItem(itemId).value + set);
		_value = System.Math.Min(System.Math.Max(set, 1), _max);
		itemName.text = master.name;
		number.text = _value.ToString();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	void ButtonMessageReceiver(string buttonName)
	{
		switch (buttonName)
		{
		case "plus":
			_value = System.Math.Min(_value + 1, _max);
			break;
		case "minus":
			_value = System.Math.Max(_value - 1, 1);
			break;
		case "decide":
			Decide();
			return;
		}
		number.text = _value.ToString();
	}

	void Decide()
	{
		int index = ItemManage.GetPushIndex();
		Item.ResetSettingItem(index);
		SettingItem slot = DApiReceiverData.playerData.itemData.setting[index];
		slot.id = _id;
		slot.value = _value;
		Item.GetHavingItem(_id).value -= _value;
		if (TutorialController.GetTutorialBattleItemSetPhase() == TutorialController.TutorialBattleItemSetPhase.PHASE_4_ITEM_SELECT)
		{
			TutorialController.SetTutorialBattleItemSetPhase(TutorialController.TutorialBattleItemSetPhase.PHASE_5_ITEM_NUM_SELECT);
		}
		Close();
		ItemPage.SetManagePage();
	}
}
