/*
 * Shows a non-egg daily bonus reward. Initialize stores the attribute, amount, day and callback,
 * fills the subject, icon and amount, plays a sound and starts EmitParticle. That coroutine
 * instantiates one level-up effect per configured position, under the particle camera when one is
 * set, then fires each effect's emitters at 0.24 s intervals. Close sets _close to stop the
 * coroutine, destroys the effects, runs the callback and closes.
 */
using UnityEngine;
using System;
using DinosaurLib;
using System.Collections;
using System.Collections.Generic;

public class DailyBonusRewardDialog : Dialog
{
	public const string PREFAB_PATH = "Prefab/Dialog/DailyBonusRewardDialog";
	private UnityEngine.Camera particleCamera;
	
	[SerializeField] private UISprite _rewardIcon;
	[SerializeField] private UILabel _rewardWord;
	[SerializeField] private UILabel _subject;
	[SerializeField] private UILabel _bonusLabel;

	[SerializeField] private GameObject bg;

	private int _attribute;
	private int _count;
	private int _day;
	private Action _callback;


	private const float FireworksDelay = 0.5f;

	/// <summary>
	/// Checked by EmitParticle at each step so it stops as soon as Close runs.
	/// </summary>
	private bool _close;

	private const string BONUS_ICON_SPRITE_NAME = "Icon_Sim_Main_IconStatus{0}";

	private List<GameObject> effectList = new List<GameObject>();

	public void Initialize(int attribute, int count, int day, Action callback)
	{
		_attribute = attribute;
		_count = count;
		_day = day;
		_callback = callback;

		SetAnchorCamera(Page_Kind.MAIN);

		this.SetDailyBonusReward();

		SoundManager.PlaySE(SoundManager.SE_TYPE.GOAL_COMPLETE);

		StartCoroutine(EmitParticle());
	}
	
	private void SetDailyBonusReward()
	{
		_subject.text = string.Format(Localization.Get("DailyBonusDialogRewardSubject"), DinosaurLib.Util.OrdinalNumber(_day));
		_bonusLabel.text = Localization.Get("DailyBonusDialogRewardBonusLabel");

		int spriteIndex;
		
		//アトリビュートがコイン、ジュエル、フードの場合とそれ以外の場合でスプライトを区別
		if( (int)Const.AttributeOfLogInBonus.Coins <= _attribute && _attribute <= (int)Const.AttributeOfLogInBonus.Foods )
			spriteIndex = _attribute;
		else
			spriteIndex = _attribute - 5; // not EggOneTime
		
		_rewardIcon.spriteName = String.Format (BONUS_ICON_SPRITE_NAME, spriteIndex);
		// MakePixelPerfect resizes the sprite to its native size; restoring the saved scale
		// afterwards keeps the prefab's scale.
		var pixcelScale = _rewardIcon.transform.localScale;
		_rewardIcon.MakePixelPerfect ();
		_rewardIcon.gameObject.transform.localScale = pixcelScale;
		// Groups thousands, e.g. 12500 becomes "12,500" under a culture that uses commas.
		_rewardWord.text = string.Format("{0:#,0}", _count);
	}

	private void	ButtonMessageReceiver(string val)
	{
		switch(val)
		{
		case "OKButton":
			this.Close();
			break;
		}
	}

	private void Close()
	{
		// Set first so the coroutine exits at its next check instead of creating or emitting more
		// effects.
		_close = true;

		if(effectList != null)
		{
			foreach(var v in effectList)
			{
				UnityEngine.GameObject.Destroy(v);
			}
		}
		
		if(_callback != null)
			_callback();
		
		this.CloseDialog(true, true);
	}
	
	/// <summary>
	/// Optional; when set, effects are reparented under this camera at the same local positions.
	/// </summary>
	public void SetParticleCamera(UnityEngine.Camera camera){
		particleCamera = camera;
	}
	
	private IEnumerator EmitParticle()
	{
		effectList = new System.Collections.Generic.List<GameObject>();
		GameObject effect = UnityEngine.Resources.Load("Prefab/Particle/LevelUpEffect") as UnityEngine.GameObject;
		
		yield return new WaitForSeconds(FireworksDelay);//最初にしばらく次処理を待ちたいので
		
		if(_close) yield break;
		
		// 1-based suffix for the effect names.
		int count = 1;
		
		foreach( Vector3 position in PARTICLE_POSITION )
		{
			if(_close) yield break;
			
			var tmpObj = GameObject.Instantiate(effect); 
			tmpObj.transform.parent = this.transform.gameObject.transform;
			tmpObj.layer = this.gameObject.layer;
			tmpObj.transform.localScale = Vector3.one;
			tmpObj.transform.localPosition = position;
			tmpObj.name = string.Format("LevelUpEffect_{0}", count); 
			
			if(particleCamera != null){
				tmpObj.transform.parent = particleCamera.transform;
				tmpObj.transform.localPosition = position;
			}
			
			effectList.Add(tmpObj);
			
			count++;
		}
		
		foreach(GameObject v in effectList)
		{
			// Destroyed objects compare equal to null, so after Close destroys the effects this
			// loop ends.
			if(v == null) break;
			
			var particleEmitterList = v.GetComponentsInChildren<ParticleEmitter>();
			
			foreach(var emitter in particleEmitterList)
			{
				if(_close) yield break;
				
				emitter.Emit();
			}
			
			yield return new WaitForSeconds(0.24f);
		}
	}

	protected override void AndroidBackButton()
	{
		if(!Util.AndroidBackButtonCheck()) return;
		if (!Util.IsActiveDialog(this, this.gameObject)) return;
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		ButtonMessageReceiver("OKButton");
	}

}
