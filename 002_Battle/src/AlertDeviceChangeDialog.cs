using UnityEngine;
using DinosaurLib;

/// <summary>
/// Warns once, at the first start, what to keep before changing devices (master data's guide).
/// </summary>
public class AlertDeviceChangeDialog : Dialog
{
	[SerializeField] private UILabel _title;
	[SerializeField] private UILabel _word;

	public void Initalize()
	{
		SetAnchorCamera(Page_Kind.MAIN);
		_title.text = DApiReceiverData.masterDeviceChangeGuide.title;
		_word.text = Util.ReplaceBRNewLine(DApiReceiverData.masterDeviceChangeGuide.message);
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
			CloseDialog();
			break;
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("OKButton");
	}
}
