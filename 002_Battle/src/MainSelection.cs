using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the main map's bottom bars: the bar of what is selected (NoneSelection when nothing is),
/// its title and its row of buttons. One bar is shown at a time.
/// </summary>
public class MainSelection : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefab/MainPage/";
	protected const string buttonPrefabPath = "Prefab/MainPage/Button/NoneSelectionButton";
	const float BUTTON_INTERVAL = 140f;

	public enum Button_Kind
	{
		SHOP,
		OPTION,
		FRIEND,
	}

	[SerializeField]
	protected GameObject _prefab;		// ボタンを並べる親
	[SerializeField]
	private UILabel _title;
	protected int _buttonNo;

	static MainSelection _selection;

	/// <summary>
	/// Replaces the bar shown under parent with a new bar of type T (prefab PREFAB_PATH + its name).
	/// </summary>
	public static T MakeSelection<T>(Transform parent) where T : MainSelection
	{
		if (_selection != null)
		{
			Destroy(_selection.gameObject);
		}
		GameObject go = Instantiate(Resources.Load(PREFAB_PATH + typeof(T).Name)) as GameObject;
		Dialog.SetDialogPostion(go, parent);
		T selection = go.GetComponent<T>();
		_selection = selection;
		return selection;
	}

	/// <summary>
	/// Drops the selection and shows the bar of nothing selected in place of the current bar.
	/// </summary>
	public static void NonSelection()
	{
		ObjectCollider.goSelectedObject = null;
		MakeSelection<NoneSelection>(_selection.transform.parent);
	}

	void Update()
	{
		AndroidBackButton();
	}

	protected virtual void AndroidBackButton()
	{
	}

	protected void SetTitle(string title)
	{
		_title.text = title;
	}

	protected void SetButtonImage(GameObject button, GameObject parent, string spriteName, bool badge, bool upLabel)
	{
		Dialog.SetDialogPostion(button, parent.transform);
		button.GetComponent<UISprite>().spriteName = spriteName;
		MainSelectButton selectButton = button.GetComponent<MainSelectButton>();
		selectButton._badge.enabled = badge;
		selectButton._badgeLabel.enabled = badge;
		selectButton._upLabel.enabled = upLabel;
	}

	/// <summary>
	/// Puts the button at place no of the row and moves the next place on.
	/// </summary>
	protected void SetButtonPostion(GameObject button, int no)
	{
		button.transform.localPosition = new Vector3(-BUTTON_INTERVAL * no, 0f, 0f);
		_buttonNo = no + 1;
	}

	protected void SetButtonName(GameObject button, string buttonName)
	{
		button.GetComponent<MainSelectButton>()._nameLabel.text = buttonName;
	}

	/// <summary>
	/// The button's upper label counts down the time left of a job of totalSec seconds begun at
	/// beginTime, less the seconds already cut by speed-ups.
	/// </summary>
	protected void SetUpFinishButton(GameObject button, int totalSec, DateTime beginTime, int speedUpTime)
	{
		StartCoroutine(FinishButtonTime(button.GetComponent<MainSelectButton>()._upLabel, totalSec, beginTime, speedUpTime));
	}

	IEnumerator FinishButtonTime(UILabel label, int totalSec, DateTime beginTime, int speedUpTime)
	{
		label.enabled = true;
		while (true)
		{
			int timeLeft = totalSec - speedUpTime - (int)(DinoDateTime.GetDinosaurPstTime() - beginTime).TotalSeconds;
			label.text = CalcDateTime.IntToString(Math.Max(timeLeft, 0));
			yield return new WaitForSeconds(1f);
		}
	}
}
