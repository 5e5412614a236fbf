/*
 * Shows the egg received as a daily bonus. Initialize stores the egg id and callback, lifts the
 * firework's render queue above the panel, plays a sound and fills the message with the egg name
 * and ordinal day. A coroutine waits for ActionManager.action to clear, then half a second, then
 * plays the firework and sets the animator's Idle flag. The OK button or back key runs the
 * callback, then closes.
 */
using UnityEngine;
using System;
using DinosaurLib;
using System.Collections.Generic;

public class DailyBonusEggDialog : Dialog 
{

	public const string PREFAB_PATH = "Prefab/Dialog/DailyBonusEggDialog";

	public SsSprite firework;
	public Animator animator;

	[SerializeField] private UILabel _info;
	[SerializeField] private UISprite _bonusEgg;

	private int _eggId;

	private Action _callback;
	

	public void Initialize(int eggId, Action callback, int days)
	{
		_eggId = eggId;
		_callback = callback;

		SetAnchorCamera(Page_Kind.MAIN);

		var q = firework.gameObject.GetComponent<ChangeRenderQueue>();
		// Puts the firework's queue 15 past the panel's starting queue so it draws after the
		// panel's first widgets.
		var baseQ = base.gameObject.GetComponent<UIPanel>().startingRenderQueue;
		baseQ += 15;
		q.ChangeQueue(baseQ);

		StartCoroutine(StartAnimation());
		SoundManager.PlaySE(SoundManager.SE_TYPE.GOAL_COMPLETE);

		var name = Dinosaur.GetMasterData(_eggId).name;
		_info.text = string.Format(Localization.Get("DailyBonusDialogEggInfo"), name, DinosaurLib.Util.OrdinalNumber(days));
		_bonusEgg.spriteName = Dinosaur.GetEggName(_eggId);

	}

	void Awake()
	{
		firework.gameObject.SetActive(false);
	}

	private System.Collections.IEnumerator StartAnimation()
	{
		// Polls each frame until ActionManager.action is false before the delay starts.
		while (ActionManager.action) {

			yield return 0;
		}

		yield return new WaitForSeconds(0.5f);
		
		firework.gameObject.SetActive(true);
		if (firework != null) {
			firework.Play();
		}

		animator.SetBool("Idle",true);

	}

	private void	ButtonMessageReceiver(string val)
	{
		if(BusyDialog()) return;

		switch(val)
		{
		case "OKButton":
			// The callback runs before this dialog closes.
			if(_callback != null)
				_callback();
			this.CloseDialog();
			break;
		}
	}

	private void	CloseDialog()
	{
		this.CloseDialog(true, true);
	}

	protected override void AndroidBackButton()
	{
		if(!Util.AndroidBackButtonCheck()) return;
		if (!Util.IsActiveDialog(this, this.gameObject)) return;
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		ButtonMessageReceiver("OKButton");
	}
}
