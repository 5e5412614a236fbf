/*
 * Shows the action button for a selected obstacle and handles its press. Initalize must run first:
 * it stores the obstacle, sets the title and builds either an eliminate button with its coin cost,
 * when cData.canceling is 1, or a finish button timed from cancelingBeginDateTime. Presses pass
 * the busy-dialog check and a tutorial gate that always passes, then either start elimination or
 * open the finish dialog.
 */
using DinosaurLib;
using UnityEngine;

public class ObstacleSelection : MainSelection
{
	/// <summary>
	/// Set by Initalize; MakeButton and ButtonMessageReceiver read it without a null check.
	/// </summary>
	private Obstacle _obstacle;

	public void Initalize(Obstacle obstacle)
	{
		_obstacle = obstacle;

		SetTitle(_obstacle.cMaster.name);
		MakeButton();
	}

	void MakeButton()
	{
		GameObject goButtonPrefab = Resources.Load(buttonPrefabPath) as GameObject;
		GameObject goButton;
		if (_obstacle.cData.canceling == 1)
		{
			goButton = Instantiate(goButtonPrefab);
			SetButtonImage(
				goButton, 
				_prefab, 
				"Icon_Sim_Main_ObjectEliminate", 
				false, 
				false
			);
			goButton.name = "eliminate";
			SetButtonName(goButton, Localization.Get("MainPageEliminateButton"));
			MainSelectButton button = goButton.GetComponent<MainSelectButton>(); 
			button._upLabel.enabled = true;		
			// The label is the unit-formatted coinsToBuy with "-$" in front.
			button._upLabel.text = "-$" + Util.ChangeUnit(_obstacle.cMaster.coinsToBuy, false);
			SetButtonPostion(goButton, _buttonNo);
		}
		else
		{
			goButton = Instantiate(goButtonPrefab);
			SetButtonImage(
				goButton, 
				_prefab, 
				"Icon_Sim_Main_ObjectSpeedUP", 
				false, 
				false
			);
			goButton.name = "finish";
			SetButtonName(goButton, Localization.Get("MainPageFinishButton"));
			SetButtonPostion(goButton, _buttonNo);
			
			SetUpFinishButton(goButton, (int)_obstacle.fEliminateTime, _obstacle.cData.cancelingBeginDateTime, 0);
		}
	}

	//ボタンが押されたら呼び出される
	private void ButtonMessageReceiver(string buttonName)
	{
		if (Dialog.BusyDialog())
		{
			return;
		}

		if (!CheckTutorial())
		{
			return;
		}
		
		switch (buttonName)
		{
		case "eliminate":
			// Level and area are checked before coins: when both are met, enough coins eliminate
			// the obstacle and reselect it, and too few open the coin shortage dialog. When they
			// are not met, a locked area is reported before a low level.
			if (CalcPlayerLv.CalcLv() >= _obstacle.cMaster.level && DApiReceiverData.playerData.clearAreaId >= _obstacle.cMaster.releaseArea)
			{
				if (_obstacle.cMaster.coinsToBuy <= DApiReceiverData.playerData.statusInfo.coins)
				{
					_obstacle.MEliminateObstacle();
					MainGUI.GetMainGUI().StartCoroutine(MainGUI.GetMainGUI().SelectObstacleObject(_obstacle));	
				}
				else
				{
					MainGUI.GetMainGUI().SetShortageDialog(ShortageDialog.Value.coin, _obstacle.cMaster.coinsToBuy, null);
				}
			}
			else if (DApiReceiverData.playerData.clearAreaId < _obstacle.cMaster.releaseArea)
			{
				MainGUI.GetMainGUI().SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("Sorry"),string.Format(Localization.Get("NoAreaObstacleText"), _obstacle.cMaster.releaseArea), false, null);
			}
			else
			{
				MainGUI.GetMainGUI().SetOKDinalog(Dialog.ICON_TYPE.Cancel,Localization.Get("Sorry"), string.Format(Localization.Get("NoLevelObstacleText"), _obstacle.cMaster.level), false, null);
			}
			break;
		case "finish":
			int eliminateTime = (int)(DinoDateTime.GetDinosaurPstTime() - _obstacle.cData.cancelingBeginDateTime).TotalSeconds;
			int timeleft = (int)_obstacle.fEliminateTime - eliminateTime;
			// The dialog receives the total time and the start time instead of a remaining time.
			MainGUI.GetMainGUI().SetFinishDialog(FinishDialog.ObjectType.Eliminate,(int)_obstacle.fEliminateTime,_obstacle.cData.cancelingBeginDateTime, _obstacle.gameObject, 0);
			break;
		}
	}

	//チュートリアルチェック
	private bool CheckTutorial()
	{
		return true;
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck())
		{
			if (!Util.IsDialog(MainGUI.GetMainGUI().gameObject))
			{
				// With no dialog open, the back key clears the obstacle selection.
				NonSelection();
			}
		}
	}

}
