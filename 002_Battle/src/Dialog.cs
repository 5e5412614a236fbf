using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the dialogs and pages: the page it belongs to, the count of open dialogs, the busy
/// flag that keeps a second tap from opening a second dialog, and the device's back key.
/// </summary>
public class Dialog : MonoBehaviour
{
	public enum Page_Kind
	{
		MAIN,
		TIPS,
		SHOP,
		BATTLE,
		EGG_STORAGE,
		TICKET_STORAGE,
		ADVENTER_EGG_STORAGE,
		ADVENTER_TREASURE_STORAGE,
		ADVENTER_TO_SHOP,
		BreedCave,
		Evolution,
	}

	public enum ICON_TYPE
	{
		Exclamation,
		Cancel,
		TicketGarbage,
	}

	public static int dialogCount = 0;
	static bool busy = false;
	static readonly List<Dialog> openDialogs = new List<Dialog>();

	/// <summary>
	/// Where the celebration effects of a reward dialog go off, one after another.
	/// </summary>
	protected static readonly Vector3[] PARTICLE_POSITION =
	{
		new Vector3(-180f, 220f, 0f),
		new Vector3(180f, 160f, 0f),
		new Vector3(0f, 280f, 0f),
	};

	protected Page_Kind _pageKind = Page_Kind.MAIN;
	bool opened = false;

	public static bool BusyDialog()
	{
		return busy;
	}

	public static void SetBusy(bool value)
	{
		busy = value;
	}

	public static void SetDialogPostion(GameObject dialog, Transform parent)
	{
		dialog.transform.parent = parent;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localRotation = Quaternion.identity;
		dialog.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// True while the dialog is the newest one open, the only one that answers the back key.
	/// </summary>
	public static bool IsTopDialog(Dialog dialog)
	{
		return openDialogs.Count > 0 && openDialogs[openDialogs.Count - 1] == dialog;
	}

	/// <summary>
	/// Ties the dialog's anchors to the camera of its page and counts it as open.
	/// </summary>
	public void SetAnchorCamera(Page_Kind kind, Camera uiCamera = null, bool anchor = true)
	{
		_pageKind = kind;
		foreach (UIAnchor uiAnchor in GetComponentsInChildren<UIAnchor>(true))
		{
			uiAnchor.enabled = anchor;
		}
		Open();
	}

	void Open()
	{
		if (!opened)
		{
			opened = true;
			dialogCount++;
			openDialogs.Add(this);
		}
	}

	protected virtual void Start()
	{
		Open();
	}

	protected virtual void Update()
	{
		AndroidBackButton();
	}

	protected virtual void AndroidBackButton()
	{
	}

	public void CloseDialog()
	{
		CloseDialog(true, true);
	}

	/// <summary>
	/// resetBusy frees the busy flag; destroy removes the dialog, else it is only hidden. Either way
	/// it no longer counts as open.
	/// </summary>
	public void CloseDialog(bool resetBusy, bool destroy)
	{
		if (resetBusy)
		{
			SetBusy(false);
		}
		if (destroy)
		{
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(false);
			Closed();
		}
	}

	protected virtual void OnDestroy()
	{
		Closed();
	}

	void Closed()
	{
		if (opened)
		{
			opened = false;
			dialogCount--;
			openDialogs.Remove(this);
		}
	}
}
