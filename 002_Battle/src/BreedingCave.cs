/*
 * Builds the breeding cave page: one card per master breeding hint and one per boost hint, each in
 * its own grid, and both grids are laid out once all cards exist. Initalize also stores the page
 * in a static field so that other code can reach it through GetBreedCave. SetShortageDialog opens
 * the shortage alert on top of the page.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The breeding cave page: the master data's breeding hints and boost hints, one card each; a
/// card's tap opens its buy dialog.
/// </summary>
public class BreedingCave : Dialog
{
	public const string PREFAB_PATH = "Prefab/BreedingCave/BreedingCave";

	[SerializeField]
	private UIGrid _hintGrid;
	[SerializeField]
	private UIGrid _boostGrid;

	/// <summary>
	/// Set by Initalize; null until the first page is built.
	/// </summary>
	static BreedingCave _breedCave;

	public static BreedingCave GetBreedCave()
	{
		return _breedCave;
	}

	public void Initalize()
	{
		_breedCave = this;
		SetAnchorCamera(Page_Kind.BreedCave);
		foreach (MasterBreedingHint hint in DApiReceiverData.masterBreedingHints)
		{
			MakeCard(BreedingHintCard.PREFAB_PATH, _hintGrid).GetComponent<BreedingHintCard>().Initalize(hint);
		}
		foreach (MasterBreedingBoostHint boostHint in DApiReceiverData.masterBreedingBoostHints)
		{
			MakeCard(BreedingBoostHintCard.PREFAB_PATH, _boostGrid).GetComponent<BreedingBoostHintCard>().Initalize(boostHint);
		}
		// Reposition runs after every card is added, so the grids lay out the full sets.
		_hintGrid.Reposition();
		_boostGrid.Reposition();
	}

	GameObject MakeCard(string path, UIGrid grid)
	{
		GameObject go = Instantiate(Resources.Load(path)) as GameObject;
		SetDialogPostion(go, grid.transform);
		return go;
	}

	public void SetShortageDialog(ShortageDialog.Value type, int needValue, GameObject root)
	{
		GameObject go = Instantiate(Resources.Load("Prefab/AlertDialog/ShortageDialog")) as GameObject;
		SetDialogPostion(go, transform);
		go.GetComponent<ShortageDialog>().Initalize(type, needValue, root, Page_Kind.BreedCave);
	}

	void ButtonMessageReceiver(string buttonName)
	{
		if (BusyDialog())
		{
			return;
		}
		if (buttonName == "Close")
		{
			CloseDialog(true, true);
		}
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			// The back key plays the select sound, which a tapped Close button does not.
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
			ButtonMessageReceiver("Close");
		}
	}
}
