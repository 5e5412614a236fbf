/*
 * Shows an alert with a message and plays the goal-button sound after a short delay, which is 0.5
 * s for area 2 and almost none otherwise. When a button is pressed, the dialog closes itself and
 * tells the callback given to Initalize which of the two actions was chosen.
 */
using UnityEngine;
using System.Collections;

public class AdventureNecessityDialog : Dialog
{
    public const string PREFAB_PATH = "Prefab/AlertDialog/AdventureNecessityDialog";

	public enum ActionKind{
		OK,
		BreedingCave,
	}

	[SerializeField]
	private UILabel _word;
	[SerializeField]
	private UILabel _button;

	private System.Action<ActionKind> _Callback;

	void Start(){
	}

	void Update()
	{
	}

	public void Initalize(int areaId, string info, string button, System.Action<ActionKind> act){
		SetAnchorCamera(Page_Kind.SHOP);

		_word.text = info;
		_Callback = act;
        StartCoroutine(SoundPlay(areaId));
	}

    IEnumerator SoundPlay(int areaId)
    {
        float waitTime = 0.001f;
        if (areaId == 2)
        {
            waitTime = 0.5f;
        }
        yield return new WaitForSeconds(waitTime);
        SoundManager.PlaySE(SoundManager.SE_TYPE.GOAL_BUTTON);
    }
	
	private void ButtonMessageReceiver(string val){
		if ( BusyDialog() ){
			return;
		}

		// The dialog closes before the callback runs. A button name that matches neither case
		// still closes the dialog, but no callback is made.
		CloseDialog(true, true);
		switch (val) {
		case "OKButton":
			_Callback(ActionKind.OK);
			break;
		case "BreedButton":
			_Callback(ActionKind.BreedingCave);
			break;
		};
	}
   
}
