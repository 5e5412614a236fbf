/*
 * Initialize lists every pack as name, jewels x days, one per line. A button named JewelPack plus
 * a number opens that pack's dialog with this one as its selection.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The jewel packs on offer; choosing one (JewelPack1, JewelPack2, ...) opens its dialog.
/// </summary>
public class JewelPackSelectionDialog : Dialog
{
	[SerializeField] private UILabel _list;

	public void Initialize()
	{
		SetAnchorCamera(Page_Kind.MAIN);
		_list.text = string.Empty;
		foreach (MasterJewelPack pack in DApiReceiverData.masterJewelPacks)
		{
			_list.text += string.Format("{0} {1} x {2}\n", pack.name, pack.jewels, pack.days);
		}
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		if (val.StartsWith("JewelPack"))
		{
			// The number is one-based: JewelPack2 picks index 1.
			MainGUI.GetMainGUI().SetJewelPackDialog(DApiReceiverData.masterJewelPacks[int.Parse(val.Substring("JewelPack".Length)) - 1], this);
		}
		else if (val == "Close")
		{
			CloseDialog();
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("Close");
	}
}
