/*
 * Initalize destroys the previous buttons, which Unity removes at the end of the frame, and builds
 * one ItemButton per entry of the player's item settings. A tap reaches SelectItem, which stores
 * the slot index in the static pushIndex read through GetPushIndex, moves the tutorial from phase
 * 2 to phase 3, hides this list and opens the item page for that slot's item.
 */
using UnityEngine;
using DinosaurLib;
using Battle;

/// <summary>
/// The battle-item slots set for battle; a tap on a slot opens the item list for it.
/// </summary>
public class ItemManage : MonoBehaviour
{
	public UIGrid grid;
	static int pushIndex;
	ItemHelperType itemHelperType;

	public static int GetPushIndex()
	{
		return pushIndex;
	}

	/// <summary>
	/// The tutorial helper points at the slot to refill or the first empty slot.
	/// </summary>
	public void Initalize(ItemHelperType helper)
	{
		itemHelperType = helper;
		gameObject.SetActive(true);
		foreach (Transform child in grid.transform)
		{
			Destroy(child.gameObject);
		}
		// Turns true at the first arrow, so at most one slot is pointed at.
		bool pointed = false;
		SettingItem[] settings = DApiReceiverData.playerData.itemData.setting;
		for (int i = 0; i < settings.Length; i++)
		{
			SettingItem setting = settings[i];
			bool empty = setting.id == 0;
			bool arrow = false;
			if (!pointed && helper == ItemHelperType.RefillHelper && !empty)
			{
				// Refill arrow: the slot holds fewer than fillUpCnt and the player still has some
				// of the item, for example 1 of 3 with 2 in stock.
				arrow = setting.value < Item.GetMasterBattleItem(setting.id).fillUpCnt && Item.GetHavingItem(setting.id).value != 0;
			}
			else if (!pointed && (helper == ItemHelperType.EquipHelper || TutorialController.GetTutorialBattleItemSetPhase() == TutorialController.TutorialBattleItemSetPhase.PHASE_2_ITEM_PAGE_OPEN))
			{
				arrow = empty;
			}
			pointed |= arrow;

			GameObject button = Instantiate(Resources.Load("Prefab/Item/ItemButton")) as GameObject;
			button.name = "slot" + i;
			button.transform.parent = grid.transform;
			button.transform.localPosition = Vector3.zero;
			button.transform.localRotation = Quaternion.identity;
			button.transform.localScale = Vector3.one;
			string name = empty ? "" : Item.GetMasterBattleItem(setting.id).name;
			// Example: id 4 gives Icon_Battle_Battle_Item04; empty slots get no name or icon.
			string icon = empty ? "" : string.Format("Icon_Battle_Battle_Item{0:d2}", setting.id);
			button.GetComponent<ItemButton>().Initalize(i, gameObject, setting.id, name, setting.value, icon, empty, false, true, arrow);
		}
		grid.repositionNow = true;
	}

	void SelectItem(ItemButton.ItemButtonInfo info)
	{
		pushIndex = info.index;
		if (TutorialController.GetTutorialBattleItemSetPhase() == TutorialController.TutorialBattleItemSetPhase.PHASE_2_ITEM_PAGE_OPEN)
		{
			TutorialController.SetTutorialBattleItemSetPhase(TutorialController.TutorialBattleItemSetPhase.PHASE_3_ITEM_FRAME_SELECT);
		}
		gameObject.SetActive(false);
		ItemPage.SetSelectPage(info.id, itemHelperType);
	}
}
