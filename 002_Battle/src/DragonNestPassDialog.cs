/*
 * The caller calls SetParticleCamera and then Initalize, which shows the dragon's name from its
 * master data and plays the level-up effect under that camera. The OK button or the back key hands
 * the dragon id to the callback and then closes; nothing happens while a dialog is busy.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Tells that a dragon has left the nest for the map, with fireworks.
/// </summary>
public class DragonNestPassDialog : Dialog
{
	[SerializeField] private UILabel _name;

	private Camera particleCamera;
	private int _dragonId;
	private Action<int> _callback;

	public void SetParticleCamera(Camera camera)
	{
		particleCamera = camera;
	}

	public void Initalize(int dragonId, Action<int> callback)
	{
		_dragonId = dragonId;
		_callback = callback;
		SetAnchorCamera(Page_Kind.MAIN);
		_name.text = Dinosaur.GetMasterData(dragonId).name;
		// Needs SetParticleCamera first, since the effect is parented to that camera's transform.
		Instantiate(Resources.Load("Prefab/Particle/LevelUpEffect"), particleCamera.transform);
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
			if (_callback != null)
				_callback(_dragonId);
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
