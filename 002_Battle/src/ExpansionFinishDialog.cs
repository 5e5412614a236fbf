/*
 * SetParticleCamera must come before Initalize, which fills name and info from the ExpandCondition
 * and plays the level-up effect under that camera. The OK button or the back key runs the callback
 * and then closes; nothing happens while a dialog is busy.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Tells that an expansion of the map is finished: its name and what it opens, with fireworks.
/// </summary>
public class ExpansionFinishDialog : Dialog
{
	[SerializeField] private UILabel _name;
	[SerializeField] private UILabel _info;

	private Camera particleCamera;
	private Action _callback;

	public void SetParticleCamera(Camera camera)
	{
		particleCamera = camera;
	}

	public void Initalize(ExpandCondition expandCondition, Action callback)
	{
		_callback = callback;
		SetAnchorCamera(Page_Kind.MAIN);
		_name.text = expandCondition.name;
		_info.text = expandCondition.info;
		// The effect is parented to particleCamera, so an unset camera fails here.
		Instantiate(Resources.Load("Prefab/Particle/LevelUpEffect"), particleCamera.transform);
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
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
