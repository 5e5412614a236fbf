using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The player's coins and jewels at the top of a page; the jewel button opens the shop through
/// the page's callback.
/// </summary>
public class StatusPanel : MonoBehaviour
{
	[SerializeField]
	private UILabel _coins;
	[SerializeField]
	private UILabel _jewels;

	private Action<SortUI.VALUE_ATTRIBUTE> _shopAction;

	public void Initalize(GameObject root, Action<SortUI.VALUE_ATTRIBUTE> shopAction)
	{
		_shopAction = shopAction;
		Update();
	}

	// The values change under the page (a sale, a purchase), so they are shown every frame.
	private void Update()
	{
		_coins.text = DApiReceiverData.playerData.statusInfo.coins.ToString();
		_jewels.text = DApiReceiverData.playerData.statusInfo.jewels.ToString();
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (buttonName == "JewelBtn" && !Dialog.BusyDialog() && !TutorialController.InTutorialNow())
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
			_shopAction(SortUI.VALUE_ATTRIBUTE.JEWEL);
		}
	}
}
