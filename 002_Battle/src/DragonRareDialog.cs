/*
 * The caller calls SetParticleCamera and then Initalize, which shows the name and the rarity
 * sprite and plays the level-up effect under that camera. The OK button or the back key hands the
 * dragon id and root to the callback and then closes.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Celebrates a rare dragon hatched on the map: its name and rarity, with fireworks.
/// </summary>
public class DragonRareDialog : Dialog
{
	[SerializeField] private UILabel _name;
	[SerializeField] private UISprite _rarity;

	private const string RARITY_SPRITE_NAME = "Icon_Sim_Dlg_NumberRarity{0}";

	private Camera particleCamera;
	private int _dragonId;
	private GameObject _root;
	private Action<int, GameObject> _callback;

	public void SetParticleCamera(Camera camera)
	{
		particleCamera = camera;
	}

	public void Initalize(int dragonId, Action<int, GameObject> callback, GameObject root, int rare)
	{
		_dragonId = dragonId;
		_callback = callback;
		_root = root;
		SetAnchorCamera(Page_Kind.MAIN);
		_name.text = Dinosaur.GetMasterData(dragonId).name;
		// Example: rare 3 picks the sprite Icon_Sim_Dlg_NumberRarity3.
		_rarity.spriteName = string.Format(RARITY_SPRITE_NAME, rare);
		Instantiate(Resources.Load("Prefab/Particle/LevelUpEffect"), particleCamera.transform);
	}

	private void ButtonMessageReceiver(string val)
	{
		if (BusyDialog()) return;

		switch (val)
		{
		case "OKButton":
			if (_callback != null)
				_callback(_dragonId, _root);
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
