using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The league's prize egg, with fireworks; OK hands the egg to the caller to store.
/// </summary>
public class LeaguePrizeDragonDialog : Dialog
{
	[SerializeField] private UILabel _name;
	[SerializeField] private UISprite _egg;

	private Camera particleCamera;
	private GiftEggData _giftEggData;
	private int _getKind;
	private Action<GiftEggData, int> _callback;

	public void SetParticleCamera(Camera camera)
	{
		particleCamera = camera;
	}

	/// <summary>
	/// getKind is how the egg came, kept with it in the egg storage.
	/// </summary>
	public void Initalize(GiftEggData giftEggData, int getKind, Action<GiftEggData, int> callback)
	{
		_giftEggData = giftEggData;
		_getKind = getKind;
		_callback = callback;
		SetAnchorCamera(Page_Kind.MAIN);
		_name.text = Dinosaur.GetMasterData(giftEggData.id).name;
		_egg.spriteName = Dinosaur.GetEggName(giftEggData.id);
		Instantiate(Resources.Load("Prefab/Particle/LevelUpEffect"), particleCamera.transform);
	}

	protected void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
			if (_callback != null)
				_callback(_giftEggData, _getKind);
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
