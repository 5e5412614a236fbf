/*
 * Shows a movie-view reward with text and icon chosen by its kind, and plays fireworks particles
 * over it. Initalize stores the callback, count and kind, fills the labels and starts
 * EmitParticle. The OK button or Android back button then runs Close, which destroys the effects,
 * passes count and kind to the callback and closes the dialog. The _close flag is shared with the
 * coroutine and stops it from spawning or emitting once closing begins.
 */
using UnityEngine;

public class MovieRewardDialog : Dialog
{
	#region 定数
	public const string PFB_PATH = "Prefab/Dialog/MovieRewardDialog";
    
	// 石の画像名
	private const string SPRITE_NAME_STONE_ICON = "Icon_Sim_VdR_ImageStone{0}";

	// バトルオーブの画像名
	private const string SPRITE_NAME_BATTLE_ORB_ICON = "Icon_Sim_VdR_ImageTicket1";
	#endregion

	/// <summary>
	/// 報酬の種類.
	/// </summary>
	public enum RewardKind
	{
		Jewel = 1,							// 魔法石
		Stone = 2,							// 石
		BattleOrbTicket = 3					// バトルオーブチケット
	}

	// 報酬の件数
	[SerializeField]
	private UILabel _rewardInfo;
	// 獲得封印石の種類
	[SerializeField]
	private UILabel _ticketInfo;
	// 報酬の画像
	[SerializeField]
	private UISprite _rewardIcon;

	// コールバック
	private System.Action<int, RewardKind> _callback;
	// 獲得数
	private int	_acqCount;
	// 報酬の種類
	private RewardKind _rewardKind;

	private UnityEngine.Camera particleCamera;
	/// <summary>
	/// Set by Close and checked by EmitParticle after each wait, so nothing is spawned or emitted
	/// after closing.
	/// </summary>
	private bool _close = false;
	// ワンコママーク報酬のエフェクトが出るまでの時間
	private const float FireworksDelay = 0.7f;
	// 花火エフェクト
	private System.Collections.Generic.List<GameObject> effectList = new System.Collections.Generic.List<GameObject>();

	void Awake()
	{
		// Cleared here because only the BattleOrbTicket branch of Initalize writes this label, so
		// for other kinds it stays empty.
		_ticketInfo.text = string.Empty;
	}

	/// <summary>
	/// ワンコママークで獲得した報酬数/獲得の種類を取得し、メッセージに表示する
	/// </summary>
	/// <param name="acqCount">Acq count.</param>
	public void Initalize(int acqCount, Page_Kind kind, System.Action<int, RewardKind> callback, RewardKind rewardKind = RewardKind.Jewel, int masterId = 0)
	{
		_callback = callback;
		_acqCount = acqCount;
		_rewardKind = rewardKind;
		SetAnchorCamera(kind, null, false);

		if (_rewardKind == RewardKind.Jewel) {
			_rewardInfo.text = string.Format(Localization.Get("MovieRewardDialogJewelInfo"), acqCount);
		} else if (_rewardKind == RewardKind.BattleOrbTicket) {
			// The ticket list is read at masterId - 1, so this kind needs a masterId of 1 or more;
			// masterId 3 reads element 2.
			DinosaurLib.MastermTicket ticket = DinosaurLib.DApiReceiverData.mastermTicketLists[masterId - 1];
			_rewardInfo.text = string.Format(ticket.name);
			// The shown count is 24 per reward: acqCount 2 gives 48.
			int count = acqCount * 24;
			_ticketInfo.text = string.Format(Localization.Get("MovieRewardDialogGetBattleOrbInfo"), count);
			_rewardIcon.spriteName = SPRITE_NAME_BATTLE_ORB_ICON;
		} else {
			// Any kind other than Jewel or BattleOrbTicket lands here, and masterId picks both the
			// stone name and the icon; masterId 5 gives Icon_Sim_VdR_ImageStone5.
			_rewardInfo.text = string.Format(Localization.Get("MovieRewardDialogStoneInfo"), acqCount, StoneUtil.GetStoneName(masterId));
			_rewardIcon.spriteName = string.Format(SPRITE_NAME_STONE_ICON, masterId);
		}

		StartCoroutine(EmitParticle(kind));
	}

	// ボタンが押された際に呼ばれるメッセージの受け取り口
	private void ButtonMessageReceiver(string val)
	{
		//アクション中はボタンが押せない
		if (Dialog.BusyDialog())
		{
			return;
		}

		switch (val) {
			case "OKButton":			// OKボタン
				//報酬獲得SE
				SoundManager.PlaySE( SoundManager.SE_TYPE.BATTLE_EGG_GET );
				Close();
				break;
		}
	}

	private void Close()
	{
		// Set before the effects are destroyed, so the running coroutine stops at its next check
		// instead of touching destroyed objects.
		_close = true;
		if(effectList != null)
		{
			foreach(GameObject obj in effectList)
			{
				Destroy( obj );
			}
		}
		if (_callback != null) {
			// The callback gets the count and kind given to Initalize, not the multiplied ticket
			// count.
			_callback(_acqCount, _rewardKind);
		}
		CloseDialog();
	}

	public void SetParticleCamera(Camera camera)
	{
		particleCamera = camera;
	}

	/// <summary>
	/// パーティクルを出す処理
	/// </summary>
	/// <returns></returns>
	private System.Collections.IEnumerator EmitParticle(Page_Kind kind)
	{
		effectList = new System.Collections.Generic.List<GameObject>();
		GameObject effect;
		if(kind == Dialog.Page_Kind.MAIN)
		{
			effect = Resources.Load("Prefab/Particle/LevelUpEffect") as GameObject;
		}else
		{
			effect = Resources.Load("Prefab/Particle/LevelUpEffectAdventure") as GameObject;
		}
		// ワンコママーク報酬のエフェクトが出るまで待つ
		yield return new WaitForSeconds(FireworksDelay);
		if(_close)
		{
			yield break;
		}
		int count = 1;
		foreach (var pos in PARTICLE_POSITION)
		{
			if(_close)
			{
				yield break;
			}
			
			GameObject effectObj = GameObject.Instantiate(effect);
			effectObj.transform.parent = this.transform.gameObject.transform;
			effectObj.layer = this.gameObject.layer;
			effectObj.transform.localScale = Vector3.one;
			effectObj.transform.localPosition = pos;
			effectObj.name = string.Format ("LevelUpEffect_{0}", count);
			// With a particle camera set, the effect is moved under that camera and its position
			// is applied again relative to it; otherwise it stays under this dialog.
			if (particleCamera != null)
			{
				effectObj.transform.parent = particleCamera.transform; 
				effectObj.transform.localPosition = pos;
			}

			effectList.Add(effectObj);
			count++;
		}
		
		foreach (var obj in effectList)
		{
			// An effect destroyed during the waits compares equal to null, and emitting then stops
			// for the rest.
			if( obj == null )
			{
				break;
			}
			var particleList = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter particle in particleList)
			{
				if(_close)
				{
					yield break;
				}
				particle.Emit();
			}
			yield return new WaitForSeconds(0.24f);
		}
	}
	
	/// <summary>
	/// アンドロイドの戻るボタンが設定されていて＆Dialogが出た状態でかつそれが最前面に表示されている場合にメッセージを呼び出す
	/// </summary>
	protected override void AndroidBackButton()
	{
		if (DinosaurLib.Util.AndroidBackButtonCheck() &&
		    DinosaurLib.Util.IsActiveDialog(this, this.gameObject))
		{
			// The back button takes the same path as OK, so the sound, callback and close all
			// happen.
			ButtonMessageReceiver("OKButton");
		}
	}
}
