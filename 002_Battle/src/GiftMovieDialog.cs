using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DinosaurLib;

/// <summary>
/// ギフトムービー
/// </summary>
public class GiftMovieDialog : Dialog
{
	/// <summary>リソースパス</summary>
	public const string PB_PATH = "Prefab/Dialog/GiftMovieDialog";

	/// <summary>更新間隔</summary>
	private const int UpdateTiming = 3;
	/// <summary>カウンタ</summary>
	private int updateCounter = 0;

	/// <summary> ノーデータ表示までの時間 </summary>
	private const float WAIT_TIME_CONTENT_AVAILABLE = 3f;

	[SerializeField] private UIGrid _grid;

	[SerializeField] private GameObject _gridParent;

	[SerializeField] private GameObject _list;

	[SerializeField] private GameObject _noList;

	[SerializeField] private UISprite _screen;

	[SerializeField] private UISprite _screenAnim;

	/// <summary>券の切り替え時間 </summary>
	public float screenAnimSpeed = 0.2f;

	/// <summary>券の切替時に使用するレイヤー</summary>
	private int[] screenAnimIndex = {2,3,4};

	/// <summary>ギフト受け取りカード</summary>
	private GiftMovieCard _giftMovieCard;
		
	/// <summary>ページ種別管理 </summary>
	private Dialog.Page_Kind _page = Page_Kind.MAIN;

	/// <summary>ムービー中</summary>
	private bool movieBusy = false;

	/// <summary>券の背景 </summary>
	private const string SCREEN_ANIM_NAME = "Icon_Sim_Gft_Image{0}";

	private bool movieEndEventBusy = false;

	#region 初期化処理 Initalize process
	/// <summary>
	/// 初期化されるAwake活性非活性
	/// </summary>
	void Awake ()
	{
		// The empty-list view stays hidden until SetListData or Update decides there are no cards.
		_noList.SetActive (false);
	}
	/// <summary>
	/// 初期化メソッド
	/// </summary>
	void Start ()
	{
		// This subscribes in Start but unsubscribes in OnDisable. Enabling the dialog again would
		// not re-subscribe, because Start runs only once.
		TapjoyPlacementManager._movieEndEvent += MovieEndEvent;

		StartCoroutine (ScreenAnimation ());
	}

	/// <summary>
	/// ギフトムービーダイアログリソース解放
	/// </summary>
	void OnDisable ()
	{
		TapjoyPlacementManager._movieEndEvent -= MovieEndEvent;
	}


	/// <summary>
	/// 初期化メソッド
	/// </summary>
	/// <param name="pageKind">Page kind.</param>
	public void Initalize (Page_Kind pageKind = Page_Kind.MAIN)
	{
		// ページ種別管理 設定
		_page = pageKind;
		// UIカメラの設定
		SetAnchorCamera (Dialog.Page_Kind.MAIN, null, false);
		// 券の背景設定
		_screen.spriteName = Util.SetImageLanguage("Icon_Sim_Gft_Image1");
		// 動画受信
		TapjoyPlacementManager.RequestContent (TapjoyPlacementManager.PlacementTag.GiftMovie);

		// SetListData is a coroutine only so it can be started here; it builds every card before
		// its single yield.
		StartCoroutine(SetListData());
	}
	#endregion

	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();

		// A card removes itself when it expires, so the grid is checked every third frame and the
		// empty view is shown once no cards remain.
		if(updateCounter >= UpdateTiming){
			// グリット管理の子要素数チェック
			if (_grid.GetChildList ().Count <= 0)
			{
				// 表示画面（リスト）活性非活性
				_list.SetActive (false);
				// 表示画面（リストなし）活性化
				_noList.SetActive (true);
			}
			updateCounter = 0;
		}
		updateCounter++;
	}

	/// <summary>
	/// リスト表示
	/// </summary>
	IEnumerator SetListData ()
	{
		// リスト生成用 キューテーブル
		List<GiftReceiveData> viewDatas = new List<GiftReceiveData>();

		// 存在 チェック
		if (GiftManager.ExistsGiftList ())
		{
			// ギフトリスト をリストに代入
			List<GiftReceiveData> giftReceiveDatas = GiftManager.GetGiftList();
			//リストの数のリピート
			for (int i = 0; i < giftReceiveDatas.Count; i++)
			{
				// ギフト受け取り可能期限であるか
				if (GiftManager.CheckGiftReceiveLimitDays(giftReceiveDatas[i].giftSendTime))
				{
					// Gifts already past the claim limit are never shown, so a card always starts
					// with time left.
					viewDatas.Add(giftReceiveDatas[i]);
				}

			}
		}

		// リスト作成判別処理
		if (viewDatas != null && 0 < viewDatas.Count)
		{
			// リスト活性化
			_list.SetActive(true);
			// リストなし活性非活性
			_noList.SetActive(false);

			// リストビュークイテーブル数のリピート
			int index = 0;
			foreach (var viewData in viewDatas)
			{
				// The index gives each card a name like "List000" or "List001", which keeps the
				// grid's name-based order the same as the list order.
				addCard(viewData, index);
				index++;
			}
			// スクロールリセット
			StartCoroutine(ScrollReset());
		}
		else
		{
			// リスト非活性
			_list.SetActive(false);
			// リストなし活性
			_noList.SetActive(true);
		}
		yield return null;
	}

	/// <summary>
	/// リスト追加
	/// </summary>
	GiftMovieCard addCard(GiftReceiveData giftReceiveData, int index)
	{
		// ギフトカードリソース読み込み
		GameObject obj = UnityEngine.Object.Instantiate (Resources.Load (GiftMovieCard.PB_PATH)) as GameObject;
		//親オブジェクト設定
		obj.transform.parent = _grid.gameObject.transform;
		//名前設定
		obj.name = string.Format("List{0:d3}", index);
		//座標初期化
		obj.transform.localPosition = Vector3.zero;
		//拡大初期化
		obj.transform.localScale = Vector3.one;
		//回転初期化
		obj.transform.localRotation = Quaternion.identity;
		// ギフトムービーカード取得
		GiftMovieCard giftMovieCard = obj.GetComponent<GiftMovieCard>();
		// ギフトムービーカード 初期化
		giftMovieCard.Initalize(this.gameObject, giftReceiveData, CallbackMovie);

		//返却
		return giftMovieCard;
	}

	/// <summary>
	/// CallScrollReset呼ばれた時に実行
	/// </summary>
	public void CallScrollReset()
	{
		// コルーチン呼び出し
        StartCoroutine(ScrollReset());
	}

	/// <summary>
	/// スクロールリセット（グリットの再計算）
	/// </summary>
	IEnumerator ScrollReset()
	{
		//1フレーム待機
		yield return null;
		//グリットの再計算
		_grid.Reposition ();
		//スクロールビューリセット
		_gridParent.GetComponent < UIScrollView > ().ResetPosition ();
	}

	#region ボタンメッセージ受信 Button message received.
	/// <summary>
	/// ボタンメッセージ受信処理
	/// </summary>
	void ButtonMessageReceiver (string val)
	{
		// フラグ取得
		if (Dialog.BusyDialog ())
		{
			// Close is also ignored while a video runs (movieBusy), so the dialog cannot be
			// destroyed with a video claim in progress.
			return;
		}

		// キー値判別処理
		switch (val)
		{
			// 閉じるボタンを押した場合
			case "Close":
				// ギフト動画再生中ではない場合
				if (!movieBusy) {
					// 現在のダイアログを削除
					CloseDialog ();
				}
				break;
		}
	}
	#endregion

	/// <summary>
	/// ギフト受け取りコールバック
	/// </summary>
	void CallbackMovie(GiftMovieCard card)
	{
		// ムービー中フラグ
		if (movieBusy)
		{
			// Only one claim runs at a time. A second card's tap is dropped here, and that card's
			// isReceiveButton stays set.
			return;
		}
		// ギフト受け取りカード 設定
		_giftMovieCard = card;
		// 決定音
		SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		// ギフト動画中フラグ
		this.movieBusy = true;
		// ムービー再生
		StartCoroutine (MoviePlay ());
	}

	/// <summary>
	/// ムービー再生
	/// </summary>
	private IEnumerator MoviePlay ()
	{
		// This short delay lets the tap sound and button state settle before the loading overlay
		// appears.
		yield return new WaitForSeconds (0.1f);

		// 動画再生状態
		bool movieOk = false;

		// ロード開始表示
		NowLoading.SetLoadingDragon(true);

		yield return null;

		var duration = 0f;
		var waitTime = 0.5f;

		// Availability is polled every 0.5 s. Because the check comes before the increment, this
		// allows about 3.5 s (7 waits) before giving up.
		while (true) {
			// 動画の存在可否を取得する
			movieOk = TapjoyPlacementManager.IsContentAvailable (TapjoyPlacementManager.PlacementTag.GiftMovie);
			// OKの場合
			if (movieOk) {
				break;
			}
			// 時間オーバーの場合
			if (duration > WAIT_TIME_CONTENT_AVAILABLE) {
				break;
			}
			duration += waitTime;

			yield return new WaitForSeconds(waitTime);
		}

		// When no video is available, the gift is still sent to the server and granted below
		// without playing anything.
		yield return null;


		// 動画の存在可否を取得する
		if (movieOk) {
			// BGM停止
			SoundManager.StopBGM ();
			// イベントリスナー追加
			TapjoyPlacementManager._contentDismissEvent += MovieDismissEndEvent;
			// 動画の終了判別
			movieEndEventBusy = false;

			// 動画がある場合
			TapjoyPlacementManager.ShowContent (TapjoyPlacementManager.PlacementTag.GiftMovie);
		} else {
			// NowLoading
			NowLoading.SetLoadingDragon(false);

			// 動画がない場合 (ムービー中フラグは受け取り結果で解除)
			MovieFinish();
			// BGM再生
			SoundManager.PlayBGM(SoundManager.MUSIC_TYPE.SIM_MAP);
		}

	}

	/// <summary>
	/// イベントリスナー削除
	/// </summary>
	private void MovieDismissEndEvent ()
	{
		// イベントリスナー削除
		TapjoyPlacementManager._contentDismissEvent -= MovieDismissEndEvent;

		// ローディング非表示
		NowLoading.SetLoadingDragon(false);

		// ムービー中フラグ
		movieBusy = false;
		// ギフト再生が終了している間は実施しない
		if (!movieEndEventBusy)
		{
			// ギフト受け取りボタン解除
			if (_giftMovieCard != null)
			{
				// This runs only when the end event did not fire, meaning the video was closed
				// without finishing, so the card is unlocked for another try.
				_giftMovieCard.ResetIsReceiveButton();
			}
			// ギフト受け取り品
			_giftMovieCard = null;
		}
		// 動画受信
		TapjoyPlacementManager.RequestContent (TapjoyPlacementManager.PlacementTag.GiftMovie);
	}

	#region ギフト動画終了
	/// <summary>
	/// ギフト動画終了
	/// </summary>
	void MovieEndEvent (bool yes)
	{
		// ギフト動画終了可否フラグ
		if (!movieEndEventBusy)
		{
			// 報酬動画を見終わったタイミングで実行 
			SoundManager.PlaySE (SoundManager.SE_TYPE.GOAL_COMPLETE);
			// ギフト動画完了設定
			MovieFinish();

			// 動画再生中フラグ
			movieEndEventBusy = true;

			// BGM再生
			SoundManager.PlayBGM(SoundManager.MUSIC_TYPE.SIM_MAP);
		}
	}
	#endregion

	/// <summary>ギフト動画完了設定</summary>
	public void MovieFinish ()
	{
		///////////「受け取り状態の更新処理を開始」///////////////////
		///////////「受け取り状態の更新処理を開始」///////////////////
		GiftManager.GetGiftManager ().SetSendGiftListCallBack (SetMovieRewardDialog);
		// This reads _giftMovieCard, so it must run before _giftMovieCard is cleared to null.
		GiftManager.GetGiftManager ().SendGiftListNow (_giftMovieCard.GetGiftReceiveData ().giftId);
	}

	/// <summary>ギフト動画終了時の画面処理</summary>
	public void SetMovieRewardDialog (bool result)
	{
		// The loading overlay is removed on both success and failure.
		NowLoading.SetLoadingDragon(false);

		// リザルトが成功であったら。
		if (result == true)
		{
			// ギフト受け取りカードnullで返却
			if (_giftMovieCard == null) {
				// When the card is already gone, nothing is granted, but the server callback is
				// still removed and movieBusy is still cleared.
				GiftManager.GetGiftManager ().DeleteSendGiftListCallBack();
				this.movieBusy = false;
				return;
			}
			// ギフト受け取りデータ取得
			GiftReceiveData giftReceiveData = _giftMovieCard.GetGiftReceiveData ();
		
			// ゴール設定
			GoalsDirector.CheckGoal (GoalsDirector.GOAL_TYPE.RECEIVE_A_GIFT_FROM_FRIEND, 0, 1, false, true);

			// ギフト報酬内容
			int rewardValue = 0;
			// rewardType stays 0 for gems. For stones it holds stoneId, and for tickets it holds
			// ticketId.
			int rewardType = 0;
			// ムービー報酬（初期化）
			MovieRewardDialog.RewardKind kind = MovieRewardDialog.RewardKind.Jewel;

			// 魔石であるか
			if (0 < giftReceiveData.acqJewel)
			{
				// ギフト報酬内容
				rewardValue = giftReceiveData.acqJewel;
				// ムービー報酬 魔石
				kind = MovieRewardDialog.RewardKind.Jewel;
				// 魔石加算
				DinosaurLib.DApiReceiverData.playerData.statusInfo.jewels += rewardValue;
				// 魔石パラメータ計測魔石種別加算
				EffectMeasureManager.AddJewelAddData(0, EffectMeasureManager.JewelAddKind.GiftMovieReward, rewardValue);
			}
			// 石であるか
			else if (giftReceiveData.acqStones != null && 0 < giftReceiveData.acqStones.Length)
			{
				// ギフト報酬内容
				rewardValue = giftReceiveData.acqStones[0].count;
				// ムービー報酬 石
				kind = MovieRewardDialog.RewardKind.Stone;
				// 報酬内容
				rewardType = giftReceiveData.acqStones[0].stoneId;
				// ギフト報酬石加算
				GiftManager.AddStoneGift(rewardType, rewardValue);
			}
			// バトルオーブ（プレイヤー紹介状）であるか
			else if (giftReceiveData.acqTickets != null && 0 < giftReceiveData.acqTickets.Length)
			{
				// ムービー報酬 バトルオーブ
				kind = MovieRewardDialog.RewardKind.BattleOrbTicket;
				// ギフト報酬内容
				rewardValue = giftReceiveData.acqTickets[0].validityDays.Value;
				// 報酬内容
				rewardType = giftReceiveData.acqTickets[0].ticketId;
				// 報酬加算
				DApiReceiverData.playerData.havingStorageEventItem.ticketsInsert(giftReceiveData.acqTickets[0].ticketId, 1, giftReceiveData.acqTickets[0].validityDays.Value);

			}
			else {
				// no。 
			}

			// ページ種別管理
			if (_page == Dialog.Page_Kind.MAIN)
			{
				// ムービー報酬ダイアログ
				MainGUI.GetMainGUI ().SetMovieRewardDialogForGift (rewardValue, kind, rewardType);
			}
			else
			{
				// ソーシャルメインGUI
				SocialMainGUI.GetSocialMainGUI ().SetMovieRewardDialogForGift (rewardValue, kind, rewardType);
			}

			// ムービー報酬を受けて消失させるためリストから除外 
			Destroy (_giftMovieCard.gameObject);

			// ギフト受け取りカード
			_giftMovieCard = null;

			// スクロールリセット
			StartCoroutine (ScrollReset ());
		}
		else if (_giftMovieCard != null)
		{
			// 受け取り失敗時はもう一度受け取れるようにする
			_giftMovieCard.ResetIsReceiveButton();
		}

		///////////「受け取り状態の更新処理を終了」///////////////////
		///////////「受け取り状態の更新処理を終了」///////////////////
		GiftManager.GetGiftManager ().DeleteSendGiftListCallBack();

		// ムービー中フラグ解除
		this.movieBusy = false;
	}

	/// <summary>
	/// 画像切り替え
	/// </summary>
	IEnumerator ScreenAnimation()
	{
		// Cycles through screenAnimIndex (2, 3, 4, then back to 2), switching the sprite every
		// screenAnimSpeed seconds for the dialog's whole life.
		int index = 0;

		while (true)
		{
			// 券の背景 設定
			_screenAnim.spriteName = string.Format(SCREEN_ANIM_NAME, screenAnimIndex[index]);

			++index;
			if (screenAnimIndex.Length <= index)
			{
				index = 0;
			}

			yield return new WaitForSeconds(screenAnimSpeed);
		}
	}

	/// <summary>
	/// アンドロイドの戻るボタンが押された時の処理
	/// </summary>
	protected override void AndroidBackButton() {

		// The back key is treated like the Close button, so it also does nothing while a video is
		// playing.
		if ( Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, this.gameObject)) {
			SoundManager.PlaySE (SoundManager.SE_TYPE.OBJECT_SELECT);
			// ボタンが押された場合と同様の処理
			ButtonMessageReceiver("Close");
		}
	}
}
