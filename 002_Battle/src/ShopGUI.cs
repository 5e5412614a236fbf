using UnityEngine;
using DinosaurLib;

/// <summary>
/// The shop page: it keeps the tab it was opened on, and its close returns to the screen below.
/// </summary>
public class ShopGUI : MonoBehaviour
{
	public CategoryTab.TAB tab;

	private GameObject _rootObject;

	public void Init(CategoryTab.TAB tab, SortUI.VALUE_ATTRIBUTE sort, GameObject rootObj, bool anime = true)
	{
		this.tab = tab;
		_rootObject = rootObj;
		_rootObject.SetActive(false);
		StartCoroutine(NowLoading.DisableNowLoading(0.0f));
	}

	private void Update()
	{
		if (Util.AndroidBackButtonCheck() && !Util.IsDialog(gameObject))
		{
			ButtonMessageReceiver("close");
		}
	}

	private void ButtonMessageReceiver(string buttonName)
	{
		if (buttonName == "close")
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
			_rootObject.SetActive(true);
			Destroy(gameObject);
		}
	}
}
