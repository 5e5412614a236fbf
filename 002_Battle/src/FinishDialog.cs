/*
 * Initalize stores the job's length, its start time, the map object and the time already cut, then
 * runs SetTime at once; Update runs it again every frame, so the time and price follow the clock.
 * Paying takes the jewels from the player's status and makes the object's Obstacle finish its
 * elimination; too few jewels opens the shortage dialog instead, leaving this one open. The dialog
 * also closes itself as soon as no time is left.
 */
using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// Finishes a running job of a map object at once for jewels: one jewel for each started
/// SEC_PER_JEWEL seconds still left. Closes by itself when the job ends meanwhile.
/// </summary>
public class FinishDialog : Dialog
{
	public const string PREFAB_PATH = "Prefab/Dialog/FinishDialog";
	const int SEC_PER_JEWEL = 600;

	public enum ObjectType
	{
		Eliminate,
	}

	[SerializeField]
	private UILabel _time;
	[SerializeField]
	private UILabel _jewelNum;

	int _totalSec;
	DateTime _beginTime;
	GameObject _root;
	int _speedUpTime;
	int _needJewel;

	public void Initalize(ObjectType type, int totalSec, DateTime beginTime, GameObject root, int speedUpTime)
	{
		_totalSec = totalSec;
		_beginTime = beginTime;
		_root = root;
		_speedUpTime = speedUpTime;
		SetAnchorCamera(Page_Kind.MAIN);
		SetTime();
	}

	protected override void Update()
	{
		base.Update();
		SetTime();
	}

	void SetTime()
	{
		// Example: totalSec 3600, speedUpTime 600 and 1200 seconds past beginTime leave 1800
		// seconds.
		int timeLeft = _totalSec - _speedUpTime - (int)(DinoDateTime.GetDinosaurPstTime() - _beginTime).TotalSeconds;
		if (timeLeft <= 0)
		{
			CloseDialog(true, true);
			return;
		}
		// Rounds up: 1800 seconds cost 3 jewels, 1801 cost 4, and a single second still costs 1.
		_needJewel = (timeLeft + SEC_PER_JEWEL - 1) / SEC_PER_JEWEL;
		_time.text = CalcDateTime.IntToString(timeLeft);
		_jewelNum.text = _needJewel.ToString();
	}

	void ButtonMessageReceiver(string buttonName)
	{
		if (BusyDialog())
		{
			return;
		}
		switch (buttonName)
		{
		case "FinishButton":
			// Uses the price from the last SetTime, at most one frame old.
			if (_needJewel <= DApiReceiverData.playerData.statusInfo.jewels)
			{
				DApiReceiverData.playerData.statusInfo.jewels -= _needJewel;
				// The root passed to Initalize must carry an Obstacle component.
				_root.GetComponent<Obstacle>().MEliminateEnd();
				CloseDialog(true, true);
			}
			else
			{
				MainGUI.GetMainGUI().SetShortageDialog(ShortageDialog.Value.jewel, _needJewel, gameObject);
			}
			break;
		case "Close":
			CloseDialog(true, true);
			break;
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
			ButtonMessageReceiver("Close");
		}
	}
}
