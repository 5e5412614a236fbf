using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The manage screen: the team edit and the creature list under their tabs. The caller is hidden
/// while it is open; closing shows the caller again and calls back.
/// </summary>
public class Manage : MonoBehaviour
{
	public ManageCategoryTab categoryTab;
	public ManageGUI manageGui;
	GameObject _caller;
	Action<object> _closeCallback;

	public void Init(GameObject caller, Action<object> closeCallback, ManageCategoryTab.TAB tab, bool hideCaller)
	{
		_caller = caller;
		_closeCallback = closeCallback;
		caller.SetActive(false);
		categoryTab.Initalize(tab, ChangeTab);
		StartCoroutine(NowLoading.DisableNowLoading(0f));
	}

	void ChangeTab()
	{
		manageGui.SetTeamEdit(ManageCategoryTab.selectTab == ManageCategoryTab.TAB.EditTeam);
	}

	void Update()
	{
		if (Util.AndroidBackButtonCheck() && !Util.IsDialog(gameObject))
		{
			ButtonMessageReceiver("close");
		}
	}

	void ButtonMessageReceiver(string buttonName)
	{
		if (buttonName == "close")
		{
			_caller.SetActive(true);
			if (_closeCallback != null)
			{
				_closeCallback(null);
			}
			Destroy(gameObject);
		}
	}
}
