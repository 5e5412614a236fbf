using UnityEngine;
using System;
using System.Collections;

/// <summary>カテゴリー別 タブクラス</summary>
public class GoalCategoryTab : TabBase
{
	/// <summary>初期カテゴリー</summary>
	public static TAB selectTab;

	/// <summary>デフォルトカテゴリー</summary>
	public static string[] TABName = {"Feature", "Event"};

	/// <summary>カテゴリー</summary>
	public enum TAB { FEATURE, EVENT }

	/// <summary>特集</summary>
	public UIWidget[] featureWidget;

	/// <summary>イベント</summary>
	public UIWidget[] eventWidget;

	/// <summary>カテゴリー切導取判別</summary>
	private bool check = false;

	/// <summary>
	/// 初期化メソッド
	/// </summary>
	/// <param name="tab">Tab.</param>
	/// <param name="action">Action.</param>
	public void Initalize (TAB tab, System.Action action)
	{
		// カテゴリータブ表示ボタン処理
		InitWidgetsGroup ();
		// タブアクション 設定
		this.tabAction = action;
		// カテゴリー別 選択初期タブ 設定
		selectTab = tab;
		// 選択タブ初期位置 設定
		tabToggle [(int)selectTab].value = true;
		// 選択したカテゴリー表示設定
		SetTab ();
	}

	/// <summary>
	/// カテゴリータブ切り替えボタン処理
	/// </summary>
	public void ChangeTab ()
	{
		// The switch is deferred by a coroutine so the toggles have finished updating their values
		// before the code reads which one is on.
		StartCoroutine (Check ());
	}

	/// <summary>
	/// 表示パネル切替処理
	/// </summary>
	/// <returns>The tab.</returns>
	protected IEnumerator Check ()
	{
		// 切替中処理中 判別
		if (this.check == true)
		{
			// The check flag prevents overlapping switches while an earlier switch is still
			// waiting for its frame.
			yield break;
		}
		// 切替 処理中
		this.check = true;
		// Waiting one frame lets the toggle group set the new active toggle before FindIndex looks
		// for it.
		yield return 0;
		// 1番目の配列の要素が初期値になるメソッドの中から「value」がtrueのものを探して返す
		int index = Array.FindIndex (tabToggle, x => x.value);
		// デフォルトカテゴリーと現在の配列番号が違う場合、タブ切替音実施
		if ((int)selectTab != index)
		{
			// The sound plays only when the selected tab actually changes.
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
		}
		// 現在選択しているカテゴリー取得処理
		selectTab = (TAB)index;

		// タブアクション 処理中
		if (this.tabAction != null)
		{
			// タブアクション発火
			this.tabAction ();
		}
		// 切替処理完了
		this.check = false;
		// 選択したカテゴリー表示設定
		SetTab();
	}

	#region コンテンツ切替
	/// <summary>
	/// コンテンツ切替処理
	/// </summary>
	private void InitWidgetsGroup ()
	{
		// コンテンツ がnullだったら
		if (widgetsGroup == null)
		{
			// The group order must match the TAB enum and the tabToggle order, because SetTab
			// indexes all of them with the same number.
			widgetsGroup = new UIWidget[][]
			{
				// 特集、イベントのゴール画面
				featureWidget,
				eventWidget
			};
		}
	}

	/// <summary>
	/// コンテンツ切替処理
	/// </summary>
	private void SetTab ()
	{
		// カテゴリータブ 配列の数リピート
		for(int i=0;i<tabToggle.Length; i++){
			// 配列番号がタブ要素番号と一致していたら
			if (i == (int)selectTab)
			{
				// 選択したタブ表示
				EnableTabWidget (widgetsGroup[i], 2);
			}
			else
			{
				// 選択しないタブ表示
				DisableTabWidget (widgetsGroup[i]);
			}
		}
	}
	#endregion

	#region カテゴリー名取得処理
	/// <summary>
	/// カテゴリー名取得処理
	/// </summary>
	/// <returns>The tab name.</returns>
	public string GetTabName ()
	{
		// デフォルトカテゴリーを多言語表示設定
		return Localization.Get (TABName [(int)selectTab]);
	}
	#endregion

	/// <summary>特集／イベント表示切り替え</summary>
	public int showItem ()
	{
		// This always returns 0, whichever tab is selected.
		return 0; 
	}
}
