/*
 * A dialog that fills a scrolling table with the privacy policy text in Japanese or English, and
 * closes on the Close button or the Android back button.
 */
using UnityEngine;

public class PrivacyDialog : Dialog 
{
	#region 定数
	public static string PB_PATH = "Prefab/Dialog/PrivacyDialog";
	#endregion

	[SerializeField]
	private UITable _table = null;
	[SerializeField] 
	private GameObject _labelPrefab = null;
	[SerializeField]
	private UIScrollView _scrollView = null;

	void Start()
	{
		base.Start();

		// Only the exact code JA selects the Japanese text; every other code gets English.
		if (PlatformManager.GetLocalLanguageCode() == "JA")
		{
            TextUtil.LoadTextToUITable(_table, _labelPrefab, Resources.Load<TextAsset>("Files/PrivacyPolicyJP"), '&');
        }
        else
        {
            TextUtil.LoadTextToUITable(_table, _labelPrefab, Resources.Load<TextAsset>("Files/PrivacyPolicyEN"), '&');
        }
        // Reset after filling, so the view starts at the top of the new content.
        _scrollView.ResetPosition();
	}

	public void Initialize()
	{
		SetAnchorCamera(Dialog.Page_Kind.TIPS);
	}

	private void ButtonMessageReceiver(string name)
	{
		char[] trim = new char[]{ '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
		// Digits are trimmed from both ends first, so a button named Close2 also closes the
		// dialog.
		switch(name.Trim(trim))
		{
		case "Close":
			CloseDialog();
			break;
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
			SoundManager.PlaySE( SoundManager.SE_TYPE.OBJECT_SELECT );
			ButtonMessageReceiver("Close");
		}
	}
}
