using UnityEngine;

/// <summary>
/// The evolution temple page, as far as the breeding hint dialog needs it: the page that is open,
/// and its jewel or coin shortage dialog.
/// </summary>
public class EvolutionTempleGUI : MonoBehaviour
{
	static EvolutionTempleGUI _evolutionTempleGUI;

	void Awake()
	{
		_evolutionTempleGUI = this;
	}

	public static EvolutionTempleGUI GetEvolutionTempleGUI()
	{
		return _evolutionTempleGUI;
	}

	public void SetShortageDialog(ShortageDialog.Value type, int needValue, GameObject root)
	{
		GameObject go = Instantiate(Resources.Load("Prefab/AlertDialog/ShortageDialog")) as GameObject;
		Dialog.SetDialogPostion(go, transform);
		go.GetComponent<ShortageDialog>().Initalize(type, needValue, root, Dialog.Page_Kind.Evolution);
	}
}
