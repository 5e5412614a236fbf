using System;
using DinosaurLib;

/// <summary>
/// Asks once whether to invite friends; yes leads the caller to the friend invitation.
/// </summary>
public class FriendInviteAccessDialog : Dialog
{
	private Action<bool> _callback;

	public void Initialize(Action<bool> callback)
	{
		_callback = callback;
		SetAnchorCamera(Page_Kind.MAIN);
		// Asked once: the main screen opens this while the player has not been asked.
		DApiReceiverData.playerData.friendInviteAccess = true;
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "YesButton":
		case "NoButton":
			CloseDialog();
			if (_callback != null)
				_callback(val == "YesButton");
			break;
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
			ButtonMessageReceiver("NoButton");
	}
}
