using UnityEngine;

using DinosaurLib;

/// <summary>
/// ギフト受け取りダイアログ
/// プロフィール内の、ギフトのリスト表示されているものをタップしたときに出現します。
/// 選択項目で「OK」を選択するとギフトを受け取ります。
/// </summary>
public class GiftReceiveDialog : Dialog
{
	/// <summary>リソースパス</summary>
	public const string PB_PATH = "Prefab/AlertDialog/GiftReceiveDialog";

	/// <summary>
	/// The icon, title and word fields are only assigned in the Inspector; this class never writes
	/// to them.
	/// </summary>
	[SerializeField]
	private UISprite _icon;

	[SerializeField]
	private UILabel _title;

	[SerializeField]
	private UILabel _word;

	/// <summary>コールバック返却用 </summary>
	private System.Action<bool> _callback;

	/// <summary>判定 確認できたか 初期値「false」</summary>
	private bool _result = false;


	/// <summary>
	/// 初期化メソッド
	/// </summary>
	/// <param name="callback">リザルトコールバック</param>
	public void Initalize (System.Action<bool> callback = null)
	{
		// 表示画面切替
		SetAnchorCamera (Dialog.Page_Kind.MAIN, null, false);
		// コールバック 設定
		_callback = callback;

		// 判定初期化
		_result = false;
	}

	#region ボタンメッセージ受信 Button message received.
	/// <summary>
	/// ボタンメッセージ受信処理
	/// </summary>
	/// <param name="val">キーワード</param>
	void ButtonMessageReceiver (string val)
	{
		// ダイアログが活性化中であったら
		if (Dialog.BusyDialog ())
		{
			// Button presses are ignored while any dialog is busy.
			return;
		}

		// ボタンによって判別
		switch (val)
		{
			// OKボタン
			case "OKButton":
				// 判定リザルトを受け渡すもの
				_result = true;

				// 現在のダイアログを削除
				CloseDialog ();
				// _result is reported in OnDestroy, so the callback fires only when the dialog is
				// destroyed, not when the button is pressed.
				break;

			// Noボタン
			case "NoButton":
				// 判定リザルトを受け渡すもの
				_result = false;

				// 現在のダイアログを削除
				CloseDialog ();
				// Declining reports false through the same OnDestroy path as OK.
				break;
		}
	}
	#endregion

	/// <summary>
	/// このダイアログが削除された時
	/// </summary>
	private void OnDestroy()
	{
		// OnDestroyの読み込み
		base.OnDestroy();
		// ギフト受け取りダイアログを閉じる
		TopRightButtonManager.GiftButtonClose();

		// コールバックが設定されていた場合。
		if (_callback != null)
		{
			// コールバック
			_callback(_result);
		}
	}

	/// <summary>
	/// アンドロイドの戻るボタンが押された時の処理
	/// </summary>
	protected override void AndroidBackButton() {
		// The Android back key counts as declining the gift.
		if ( Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, this.gameObject)) {
			SoundManager.PlaySE (SoundManager.SE_TYPE.OBJECT_SELECT);
			// ボタンが押された場合と同様の処理
			ButtonMessageReceiver("NoButton");
		}
	}
}
