/*
 * Shows the "building finished" notice for one of two buildings, with a level-up particle effect,
 * and runs the given callback when OK or the Android back key closes it. SetParticleCamera must be
 * called before Initalize, because the effect is parented to that camera's transform.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Tells that Alan's mansion, or the seine generating building, is built, with fireworks.
/// </summary>
public class AlanMansionBuildingFinish : Dialog
{
	public enum SelectType
	{
		AlanMansion,
		SeineGenerating,
	}

	[SerializeField] private UILabel _title;
	[SerializeField] private UILabel _info;

	private Camera particleCamera;
	private Action _callback;

	public void SetParticleCamera(Camera camera)
	{
		particleCamera = camera;
	}

	public void Initalize(SelectType selectType, Action callback)
	{
		_callback = callback;
		SetAnchorCamera(Page_Kind.MAIN);
		// Localization keys are built from the enum value's name, e.g. SeineGenerating gives
		// "SeineGeneratingBuildingFinishTitle".
		_title.text = Localization.Get(selectType + "BuildingFinishTitle");
		_info.text = Localization.Get(selectType + "BuildingFinishInfo");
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
