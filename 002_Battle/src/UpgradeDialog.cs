using UnityEngine;
using DinosaurLib;

/// <summary>
/// Offers an upgrade for jewels. A full nest is raised to its next level; without the jewels
/// the shortage dialog is shown instead.
/// </summary>
public class UpgradeDialog : Dialog
{
	public enum ValueType
	{
		Jewel,
	}

	public enum UpgradeType
	{
		FullNest,
	}

	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _word;
	[SerializeField]
	private UILabel _value;

	private GameObject _root;
	private int _needValue;

	public void Initalize(ValueType valueType, int value, GameObject root, UpgradeType upgradeType, Page_Kind pageKind)
	{
		_root = root;
		SetAnchorCamera(pageKind);
		// masterId is 1-based, so the entry at masterId is the next level's.
		_needValue = DApiReceiverData.masterNestLists[DApiReceiverData.nestDataLists[0].masterId].jewelsToBuy;
		_title.text = Localization.Get("Upgrade" + upgradeType + "Title");
		_word.text = Localization.Get("Upgrade" + upgradeType + "Text");
		_value.text = _needValue.ToString();
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (BusyDialog())
		{
			return;
		}
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		CloseDialog(true, true);
		if (buttonName != "UpgradeButton")
		{
			return;
		}
		long jewels = DApiReceiverData.playerData.statusInfo.jewels;
		if (jewels < _needValue)
		{
			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/AlertDialog/ShortageDialog"));
			SetDialogPostion(obj, transform.parent);
			obj.GetComponent<ShortageDialog>().Initalize(ShortageDialog.Value.jewel, (int)(_needValue - jewels), _root, _pageKind);
			return;
		}
		DApiReceiverData.playerData.statusInfo.jewels -= _needValue;
		_root.SendMessage("NestUpgrade");
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			ButtonMessageReceiver("Close");
		}
	}
}
