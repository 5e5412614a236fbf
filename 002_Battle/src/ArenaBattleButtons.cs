/*
 * Shows either the normal or the fever button group, depending on whether a league fever event is
 * active when the component is enabled. In fever mode it shows the event's win-rate multiplier and
 * starts a coroutine that rebuilds the remaining-time text every half second, advancing a clock
 * only when that text changes.
 */
using UnityEngine;
using System.Collections;

public class ArenaBattleButtons : MonoBehaviour 
{
	[SerializeField]
	private GameObject _normalModeGameObject;

	[SerializeField]
	private GameObject _feverModeGameObject;

	[SerializeField]
	private UILabel _feverTimeLimit;

	[SerializeField]
	private UILabel _feverMultiplier;

	[SerializeField]
	private ClockTick _feverButtonClock;


	private void OnEnable ()
	{
		InitButtons(ArenaBattle.ArenaManager.CheckLeagueFeverEvent());
	}

	public void InitButtons (bool isFeverMode)
	{
		_normalModeGameObject.SetActive(!isFeverMode);
		_feverModeGameObject.SetActive(isFeverMode);

		if(isFeverMode == true)
		{
			InitFever();
		}
	}

	private void InitFever ()
	{
		_feverMultiplier.text = string.Format(Localization.Get("ArenaFeverMultiplier"), (int)DinosaurLib.DApiReceiverData.leagueFeverEvent.winRate);
		StartCoroutine(SetTimeLimitString());
	}

	private IEnumerator SetTimeLimitString ()
	{
		while (true)
		{
			string feverTimeLimitStr = string.Empty;
			// Whole seconds until the fever event ends, measured against the game's PST clock;
			// zero or less leaves the label text empty.
			int remainingTime = (int)(DinosaurLib.DApiReceiverData.leagueFeverEvent.end - DinoDateTime.GetDinosaurPstTime(false)).TotalSeconds;

			// if the end time if future, caculate remaining time
			if(remainingTime > 0)
			{
				int remainingDay = remainingTime / DinoDateTime.OneDaySec;
				if(remainingDay > 0)
				{
					int remainingHour = (remainingTime - remainingDay * DinoDateTime.OneDaySec) / 3600;

					if(remainingHour < 0)
					{
						remainingHour = 0;
					}

					feverTimeLimitStr = string.Format(Localization.Get("ArenaBattleSeasonInfoDay"), remainingDay, remainingHour);
				}
				else
				{
					int remainingHour = remainingTime / 3600;
					// Example: 3725 seconds splits into 1 hour, 2 minutes and 5 seconds, formatted
					// as 01, 02, 05.
					int remainingMin = (remainingTime - 3600 * remainingHour) / 60;
					int remainingSec = remainingTime - 3600 * remainingHour - remainingMin * 60;
					feverTimeLimitStr = string.Format(Localization.Get("ArenaBattleSeasonInfoHour"), remainingHour.ToString("D2"), remainingMin.ToString("D2"), remainingSec.ToString("D2"));
				}
			}
			
			// update the UI
			if(_feverTimeLimit.text != feverTimeLimitStr)
			{
				_feverTimeLimit.text = feverTimeLimitStr;
				_feverButtonClock.AdvanceOneTick();
			}

			yield return new WaitForSeconds(0.5f);
		}
	}
}
