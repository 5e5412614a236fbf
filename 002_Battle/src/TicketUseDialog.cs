using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Asks before a ticket is used; a yes hands the ticket to the callback, a no frees the row's use
/// button again.
/// </summary>
public class TicketUseDialog : Dialog
{
	[SerializeField]
	private UILabel _name;
	[SerializeField]
	private UISprite _icon;

	private MastermTicket _master;
	private TicketStorageItem _item;
	private Action<MastermTicket, TicketStorageItem> _callback;

	public void Initalize(Page_Kind pageKind, MastermTicket master, TicketStorageItem item, Action<MastermTicket, TicketStorageItem> callback)
	{
		_master = master;
		_item = item;
		_callback = callback;
		SetAnchorCamera(pageKind);
		_name.text = master.name;
		_icon.spriteName = string.Format("Icon_Sim_Str_Ticket{0:d2}", master.id);
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (BusyDialog())
		{
			return;
		}
		CloseDialog(true, true);
		if (buttonName == "UseButton")
		{
			_callback(_master, _item);
		}
		else
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
			_item.SetIsUseButton(false);
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			ButtonMessageReceiver("Close");
		}
	}
}
