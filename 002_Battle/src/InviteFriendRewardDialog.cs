using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The jewels a friend invitation brought: from the friend the player invited (side 1) or who
/// invited the player (side 2).
/// </summary>
public class InviteFriendRewardDialog : Dialog
{
	[SerializeField] private UILabel _info;
	[SerializeField] private UILabel _friendName;
	[SerializeField] private UILabel _jewel;

	private Camera particleCamera;
	private GameObject _effect;
	private Action _callback;

	public void SetParticleCamera(Camera camera)
	{
		particleCamera = camera;
	}

	public void Initalize(GiftReceiveData giftReceiveData, Action callback, int side)
	{
		_callback = callback;
		SetAnchorCamera(Page_Kind.MAIN);
		_info.text = Localization.Get("InviteFriendRewardInfo" + side);
		_friendName.text = giftReceiveData.friendName;
		_jewel.text = string.Format("x{0}", giftReceiveData.acqJewel);
		_effect = Instantiate(Resources.Load("Prefab/Particle/LevelUpEffect"), particleCamera.transform) as GameObject;
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
			// The caller's callback leaves the fireworks, so they go with the dialog.
			Destroy(_effect);
			if (_callback != null)
				_callback();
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
