using UnityEngine;

/// <summary>
/// The old one-button dialog: after a logout its OK ends the game.
/// </summary>
public class OKDialog : Dialog
{
	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _word;

	public void ApplicationQuitinit(string title, string word)
	{
		SetAnchorCamera(Page_Kind.MAIN);
		_title.text = title;
		_word.text = word;
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (buttonName == "OKButton")
		{
			Application.Quit();
		}
	}
}
