using DinosaurLib;
using UnityEngine;

/// <summary>
/// The location picker: one button a country, named by its code; the chosen country's name goes to
/// the caller's ChangeLocationLabel.
/// </summary>
public class GuildCountryDialog : Dialog
{
	public const string PREFAB_PATH = "Prefab/Guild/GuildCountryDialog";
	[SerializeField] UIGrid _grid;
	private GameObject _caller;

	public void Initalize(GameObject caller)
	{
		SetAnchorCamera(Page_Kind.MAIN);
		_caller = caller;
		foreach (string code in GuildManager.COUNTRY_CODES)
		{
			GameObject go = new GameObject(code);
			go.transform.parent = _grid.transform;
			go.AddComponent<UILabel>().text = GuildManager.GetCountryName(code);
			go.AddComponent<BoxCollider>();
			go.AddComponent<ButtonBase>();
		}
		_grid.Reposition();
	}

	void ButtonMessageReceiver(string val)
	{
		if (BusyDialog())
		{
			return;
		}
		if (val != "CloseBtn")
		{
			_caller.SendMessage("ChangeLocationLabel", GuildManager.GetCountryName(val));
		}
		CloseDialog();
	}

	protected override void AndroidBackButton()
	{
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject))
		{
			CloseDialog();
		}
	}
}
