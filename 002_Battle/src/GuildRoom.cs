using DinosaurLib;
using Guild;
using UnityEngine;

/// <summary>
/// The guild page: the page of the asked tab for a member of a guild, else the guild search; it
/// opens the room's dialogs and hides the main screen while it is open.
/// </summary>
public class GuildRoom : MonoBehaviour
{
	static GuildRoom _guildRoom;
	[SerializeField] GuildCategoryTab categoryTab;
	GuildCategoryTab.TAB _tab;
	GameObject _rootObject;

	public static GuildRoom GetGUI()
	{
		return _guildRoom;
	}

	void Awake()
	{
		_guildRoom = this;
	}

	public void Initalize(GuildCategoryTab.TAB tab, GameObject rootObj)
	{
		_tab = tab;
		_rootObject = rootObj;
		_rootObject.SetActive(false);
		ChangePage();
		StartCoroutine(NowLoading.DisableNowLoading(0f));
	}

	public void ChangePage()
	{
		categoryTab.SetTab(GuildManager.isJoinGuild ? _tab : GuildCategoryTab.TAB.SEARCH);
	}

	public void SetGuildInfoDialog(GameObject parent, GuildInfoDialog.Parent_Kind parentKind, bool isJoinGuild, GuildBaseInfo guildInfo, GuildSettingParam.GuildTreasureState treasureState)
	{
		GameObject go = Instantiate(Resources.Load(GuildInfoDialog.PREFAB_PATH)) as GameObject;
		Dialog.SetDialogPostion(go, parent.transform);
		go.GetComponent<GuildInfoDialog>().Initalize(parentKind, isJoinGuild, guildInfo, treasureState);
	}

	/// <summary>
	/// The location picker; the chosen country's name goes to the caller's ChangeLocationLabel.
	/// </summary>
	public void SetGuildInfoCardsCountryDialog(GameObject caller, int uiKind)
	{
		GameObject go = Instantiate(Resources.Load(GuildCountryDialog.PREFAB_PATH)) as GameObject;
		Dialog.SetDialogPostion(go, GuildDialog.GetGuildDialog().transform);
		go.GetComponent<GuildCountryDialog>().Initalize(caller);
	}

	void ButtonMessageReceiver(string val)
	{
		if (Dialog.BusyDialog())
		{
			return;
		}
		if (val == "CloseBtn")
		{
			Close();
		}
	}

	void Update()
	{
		if (Util.AndroidBackButtonCheck() && !Util.IsDialog(gameObject))
		{
			Close();
		}
	}

	void Close()
	{
		_rootObject.SetActive(true);
		Destroy(gameObject);
	}
}
