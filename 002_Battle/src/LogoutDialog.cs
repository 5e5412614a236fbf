using DinosaurLib;

/// <summary>
/// The old logout question: yes signs out and opens the dialog whose OK ends the game; no closes it.
/// </summary>
public class LogoutDialog : Dialog
{
	public void Initalize()
	{
		SetAnchorCamera(Page_Kind.MAIN);
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		switch (buttonName)
		{
		case "YesButton":
			CloseDialog();
			PlatformManager.Logout();
			MainGUI.GetMainGUI().StartCoroutine(MainGUI.GetMainGUI().SetLogoutFinishDialog(Localization.Get("LogoutFinishTitle"), Localization.Get("LogoutFinishInfo")));
			break;
		case "NoButton":
			CloseDialog();
			break;
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			ButtonMessageReceiver("NoButton");
		}
	}
}
