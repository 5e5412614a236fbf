using System;
using UnityEngine;

/// <summary>
/// Base of the tab rows: one toggle a tab, switching calls the row's ChangeTab, and each tab's
/// widgets are lit or greyed.
/// </summary>
public class TabBase : MonoBehaviour
{
	[SerializeField]
	protected UIToggle[] tabToggle;
	protected Action tabAction;
	protected UIWidget[][] widgetsGroup;

	protected readonly Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	void Awake()
	{
		foreach (UIToggle toggle in tabToggle)
		{
			toggle.group = GetInstanceID();
			EventDelegate.Add(toggle.onChange, () => SendMessage("ChangeTab", SendMessageOptions.DontRequireReceiver));
		}
	}

	/// <summary>
	/// The selected tab's widgets come to the front by depth and in full colour.
	/// </summary>
	protected void EnableTabWidget(UIWidget[] widgets, int depth)
	{
		foreach (UIWidget widget in widgets)
		{
			widget.color = Color.white;
			widget.depth = depth;
		}
	}

	protected void DisableTabWidget(UIWidget[] widgets)
	{
		foreach (UIWidget widget in widgets)
		{
			widget.color = disableColor;
			widget.depth = 0;
		}
	}
}
