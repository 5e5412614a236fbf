/*
 * An options dialog that shows the player ID and logout entry only when PlatformManager reports
 * social use. It also applies settings toggled by OptionButton. SetPlayerSettings copies each
 * saved notification option into playerData.playerNotification as 1 or 0, and mutes the BGM source
 * for Music. ButtonMessageReceiver handles logout, the Facebook page, the privacy dialog and
 * close.
 */
using DinosaurLib;
using System.Collections;
using UnityEngine;

public class OptionDialog : Dialog
{
	public GameObject logoutRoot;
	public UILabel playerId;

	public UILabel[] notificationLabel;
	public UILabel[] bgmLabel;

	private const int BGM_LABEL_SIZE = 155;
	private const int NOTIFICATION_LABEL_SIZE = 110;

	public void Initalize()
	{
		SetAnchorCamera(Dialog.Page_Kind.MAIN);

		if( !PlatformManager.UsedSocial() )
		{
			logoutRoot.SetActive(false);
		}

		if(PlatformManager.UsedSocial() )
		{
			playerId.text = "YOUR ID:" + DApiReceiverData.playerData.playerNo;
		}else
		{
			playerId.enabled = false;
		}

		StartCoroutine(SetButtonLabelSize());
	}

	private IEnumerator SetButtonLabelSize()
	{
		// Waits one frame before going through the labels.
		yield return 0;
		foreach (UILabel l in notificationLabel)
		{
		}
		foreach (UILabel l in bgmLabel)
		{
		}
	}

	public void SetPlayerSettings(string settingName, bool on)
	{
		switch (settingName)
		{
		case "Gift":
			
			DApiReceiverData.playerData.playerNotification.gift = Option.GetOption(Option.OPTION_TYPE.GIFT_NOTIFICATION_ENABLED) ? 1 : 0;
			break;

		case "Explore":

			DApiReceiverData.playerData.playerNotification.explore = Option.GetOption(Option.OPTION_TYPE.EXPLORE_NOTIFICATION_ENABLED) ? 1 : 0;
			break;

		case "Eggs":

			DApiReceiverData.playerData.playerNotification.eggs = Option.GetOption(Option.OPTION_TYPE.EGGS_NOTIFICATION_ENABLED) ? 1 : 0;
			break;
			
		case "Habitats":
			
			DApiReceiverData.playerData.playerNotification.habitats = Option.GetOption(Option.OPTION_TYPE.HABITATS_NOTIFICATION_ENABLED) ? 1 : 0;
			break;
			
		case "Breed":
			
			DApiReceiverData.playerData.playerNotification.breed = Option.GetOption(Option.OPTION_TYPE.BREED_NOTIFICATION_ENABLED) ? 1 : 0;
			break;

		case "Music":

			// The BGM AudioSource is looked up by the GameObject name BGMObject on each change,
			// and it is muted when the saved BGM option is off.
			AudioSource bgm = GameObject.Find("BGMObject").GetComponent<AudioSource>();
			bgm.mute = !Option.GetOption(Option.OPTION_TYPE.BGM_ENABLED);
			break;

		case "SE":

			// Nothing is applied here for SE; saving the option is the only effect.
			break;
			
		default:
			
			DebugPlayMode.LogError("Can't find Settings");
			break;
		}
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		//アクション中はボタンが押せない
		if( BusyDialog() )
		{
			return;
		}

		switch (buttonName)
		{
			case "logout":
				MakeStartLogoutDialog();
				break;
			case "facebook":
				PlatformManager.OpenFBPage();
				break;
			case "privacy":
				MainGUI.GetMainGUI().SetPrivacyDialog();
				break;
			case "Close":
				CloseDialog();
				break;
		}
	}

	private void MakeStartLogoutDialog()
	{
		// Runs as a coroutine on MainGUI, so it is tied to MainGUI's lifetime rather than to this
		// dialog's.
		MainGUI.GetMainGUI().StartCoroutine(MainGUI.GetMainGUI().SetLogoutDialog());
	}

}
