using UnityEngine;
using System;

using DinosaurLib;

/// <summary>
/// ギフトムービーカード 
/// </summary>
public class GiftMovieCard : MonoBehaviour
{
	/// <summary>リソースパス</summary>
	public const string PB_PATH = "Prefab/Dialog/GiftMovieCard";

	/// <summary>石のアイコン</summary>
	private const string SPRITE_NAME_STONE_ICON = "Icon_Sim_Gft_RewardStone{0}";

	/// <summary>バトルオーブのアイコン</summary>
	private const string SPRITE_NAME_BATTLE_ORB_ICON = "Icon_Sim_Gft_RewardTicket1";

	[SerializeField] private UILabel _rewardValue;

	[SerializeField] private UILabel _friendName;

	[SerializeField] private UILabel _leftTime;

	/// <summary>プレイヤー紹介状アイコン</summary>
	[SerializeField] private UISprite _rewardIcon;

	/// <summary>ギフト受け取りデータ </summary>
	private GiftReceiveData _giftReceiveData;

	/// <summary>コールバック返却用 </summary>
	private Action<GiftMovieCard> _callBack;

	/// <summary>ルートオブジェクト</summary>
	private GameObject _root;

	/// <summary>受け取りボタン押下したか</summary>
	private bool isReceiveButton = false;

	/// <summary>Routineの更新間隔</summary>
	private const int UpdateTiming = 3;
	/// <summary>Routine用のカウンタ</summary>
	private int updateCounter = 0;

	/// <summary>
	/// ギフト受け取りデータを取得
	/// </summary>
	/// <returns>The gift receive data.</returns>
	public GiftReceiveData GetGiftReceiveData()
	{
		return _giftReceiveData;
	}

	#region 初期化処理 Initalize process
	/// <summary>
	/// 初期化メソッド
	/// </summary>
	/// <param name="root">Root.</param>
	/// <param name="giftReceiveData">ギフト受け取りデータ Gift reception data.</param>
	/// <param name="callBack">コールバック返却用 Callback return for.</param>
	public void Initalize(GameObject root, GiftReceiveData giftReceiveData, Action<GiftMovieCard> callBack)
	{
		// 初期化メソッド
		// ギフト受け取りデータ 設定
		_giftReceiveData = giftReceiveData;
		// 返却用 設定
		_callBack = callBack;
		// ルートオブジェクト設定
		_root = root;

		// 報酬判別処理
		// 魔石であるか
		if (0 < giftReceiveData.acqJewel)
		{
			// 獲得数
			_rewardValue.text = string.Format("x{0}", giftReceiveData.acqJewel);

		}
		// 石であるか
		else if (giftReceiveData.acqStones != null && 0 < giftReceiveData.acqStones.Length)
		{
			// 獲得数 設定
			_rewardValue.text = string.Format("x{0}", giftReceiveData.acqStones[0].count);
			// 石アイコン設定
			_rewardIcon.spriteName = string.Format(SPRITE_NAME_STONE_ICON, giftReceiveData.acqStones[0].stoneId);
		}
		// バトルオーブか
		else if (giftReceiveData.acqTickets != null && 0 < giftReceiveData.acqTickets.Length)
		{
			// バトルオーブアイコン設定
			_rewardIcon.spriteName = SPRITE_NAME_BATTLE_ORB_ICON;
			// 獲得数 設定
			_rewardValue.text = string.Format("x{0}", giftReceiveData.acqTickets[0].count);

		}
		else {
		// no。
		}

		// 報酬送信者 設定
		_friendName.text = giftReceiveData.friendName;

		// 期限 設定
		SetLeftTime();
	}
	#endregion

	//メインRoutine
	void Update()
	{
		// Expiry is checked only every UpdateTiming frames (every third frame), while the
		// countdown label below still refreshes each frame.
		if(updateCounter >= UpdateTiming){
			// ギフト受け取り制限内であるか
			if (!GiftManager.CheckGiftReceiveLimitDays(_giftReceiveData.giftSendTime))
			{	
				// Destory Object
				UnityEngine.Object.Destroy(this.gameObject);
				// Callback
				_root.SendMessage("CallScrollReset");
			}
			// The counter resets whether or not the card expired, so checks stay three frames
			// apart.
			updateCounter = 0;
		}

		// 期限 設定
		SetLeftTime();
		// The counter grows by one each frame until it reaches UpdateTiming, and is then reset in
		// the check above.
		updateCounter++;
	}

	/// <summary>
	/// 期限 設定
	/// </summary>
	private void SetLeftTime(){
		// Only one of the branches below fills this, so the label never receives the empty value.
		string buff = string.Empty;

		// ギフト期限日時
		DateTime limitTime = _giftReceiveData.giftSendTime.AddSeconds(DApiReceiverData.giftReceiveLimitTime);
		// 期限までの残り時間
		int lestTime = (int)(limitTime - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
		// 残り時間が1秒以上残っている
		if (lestTime > 0)
		{
			// 1日以内であるか
			int day = lestTime / DinoDateTime.OneDaySec;
			// With a day or more left, the label shows days and whole hours. For example, 90000
			// seconds shows 1 day and 1 hour, and the minutes are dropped.
			if(0 < day){
				// 時刻
				int time = (lestTime - day * DinoDateTime.OneDaySec) / 3600;

				// This clamp guards the hour count against a negative value; with lestTime of at
				// least day * OneDaySec it stays at zero or above.
				if (time < 0) {
					time = 0;
				}

				// テキスト入力
				buff = string.Format (Localization.Get ("ArenaBattleSeasonInfoDay"), day, time);

			}else{
				// 時
				int hour = lestTime / 3600;
				// 分
				int minute = (lestTime - 3600 * hour) / 60;
				// 秒
				int second = lestTime - 3600 * hour - minute * 60;
				// テキスト入力
				buff = string.Format(Localization.Get("ArenaBattleSeasonInfoHour"), hour.ToString("D2"), minute.ToString("D2"), second.ToString("D2"));	
			}

		}
		else
		{
			// テキスト入力
			buff = string.Format(Localization.Get("ArenaBattleSeasonInfoHour"), "00", "00", "00");
		}
		// 現在の値と違う場合更新をかける
		if (_leftTime.text != buff)
		{
			// 表記 設定
			_leftTime.text = buff;
		}
	}

	#region ボタンメッセージ受信 Button message received.
	/// <summary>
	/// ボタンメッセージ受信処理
	/// </summary>
	private void ButtonMessageReceiver(string val)
	{
		// フラグ取得
		if (Dialog.BusyDialog())
		{
			// Taps are ignored while any dialog is busy, so a claim cannot start behind another
			// dialog.
			return;
		}

		// キー値判別処理
		switch (val)
		{
			// 受け取りボタン
			case "ReceiveButton":
				// ギフトが受け取り中であるか
				if (isReceiveButton) { return; }
				// The flag is set before the callback so a second tap cannot request the same gift
				// twice. It stays set until ResetIsReceiveButton clears it or the card is
				// destroyed.
				isReceiveButton = true; // 受け取り中に設定
				// コールバック設定
				if (_callBack != null){
					// コールバック通知（自身のオブジェクトを返却）
					_callBack(this);
				} 
				break;
		}
	}
	#endregion

	/// <summary>
	/// Called by the dialog after a video is dismissed without a reward, so the card can be claimed
	/// again.
	/// </summary>
	public void ResetIsReceiveButton()
	{
		isReceiveButton = false;
	}
}
