/*
 * A toggle button for one saved option, chosen by its GameObject's name. On Start it maps the name
 * to an OPTION_TYPE, reads the saved value and sets its sprite. Each click flips the value, saves
 * it, updates the sprite and tells the OptionDialog on _root.
 */
using UnityEngine;

public class OptionButton : ButtonBase
{
	// ボタン状態列挙
	public enum ButtonStatus
	{
		OFF,
		ON,
	}

	private bool _active = false;

	public Option.OPTION_TYPE type;

	/// <summary>
	/// Indexed by ButtonStatus cast to int: element 0 when off, element 1 when on.
	/// </summary>
	protected readonly string[] BTN_NAME = 
		{
			"Btn_Cmm_Slice_Gray2",
			"Btn_Cmm_Slice_Orange5"
		};
	
	void Start()
	{
		Init();
	}

	void OnClick()
	{
		// Clicks are ignored while an action is running.
		if (ActionManager.action)
		{
			return;
		}
		ChangeActive();
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
	}

	private void Init()
	{
		CheakType();
		CheckONOFF();
		SetButtonImage();
	}

	private void CheakType()
	{
		switch(this.name)
		{

		case "Gift":
			
			this.type = Option.OPTION_TYPE.GIFT_NOTIFICATION_ENABLED;
			break;
			
		case "Explore":
			
			this.type = Option.OPTION_TYPE.EXPLORE_NOTIFICATION_ENABLED;
			break;
			
		case "Eggs":
			
			this.type = Option.OPTION_TYPE.EGGS_NOTIFICATION_ENABLED;
			break;
			
		case "Habitats":
			
			this.type = Option.OPTION_TYPE.HABITATS_NOTIFICATION_ENABLED;
			break;
			
		case "Breed":
			
			this.type = Option.OPTION_TYPE.BREED_NOTIFICATION_ENABLED;
			break;

		case "Music":
			
			this.type = Option.OPTION_TYPE.BGM_ENABLED;
			break;
			
		case "SE":
			
			this.type = Option.OPTION_TYPE.SE_ENABLED;
			break;
			
		default:
			
			// An unknown name leaves type at its current value, so the button reads and writes
			// that option.
			DebugPlayMode.LogError("Can't find Settings");
			break;
		}
	}



	private void CheckONOFF()
	{
		_active = Option.GetOption(this.type);
	}
	
	private void SetButtonImage()
	{
		UISprite sprite = this.GetComponent<UISprite>();

		if(_active)
		{
			sprite.spriteName = BTN_NAME[(int)ButtonStatus.ON];
		}
		else
		{
			sprite.spriteName = BTN_NAME[(int)ButtonStatus.OFF];
		}
	}

	private void ChangeActive()
	{
		// The option is saved before OptionDialog is told, because the receiver reads the saved
		// option back rather than the passed flag.
		_active = !_active;
		Option.SetOption(this.type, _active);
		SetButtonImage();
		_root.GetComponent<OptionDialog>().SetPlayerSettings(this.name,_active);
	}

	/// <summary>
	/// Each widget takes the imageColor entry at its own index, so imageColor needs at least as
	/// many entries as there are child widgets. When the option is off, pushColor is applied once
	/// more as a base.
	/// </summary>
	private void ChangeColor(bool isDown)
	{
		UIWidget[] widgets = this.GetComponentsInChildren<UIWidget>();

		if(_active)
		{
			int i = 0;
			foreach (UIWidget widget in widgets)
			{
				if (isDown)
				{
					widget.color = imageColor[i] * pushColor;
				}
				else
				{
					widget.color = imageColor[i] * normalColor;
				}
				i++;
			}
		}
		else
		{
			int i = 0;
			foreach (UIWidget widget in widgets)
			{
				if (isDown)
				{
					widget.color = imageColor[i]  * pushColor * pushColor;
				}
				else
				{
					widget.color = imageColor[i] * pushColor;
				}
				i++;
			}
		}

	}
}
