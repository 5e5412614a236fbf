using System;

/// <summary>
/// The tabs of the manage screen: the team edit and the creature list.
/// </summary>
public class ManageCategoryTab : TabBase
{
	public enum TAB
	{
		EditTeam = 0,
		Summary = 1,
	}

	public static TAB selectTab;

	public void Initalize(TAB tab, Action action)
	{
		tabAction = action;
		tabToggle[(int)tab].value = true;
	}

	/// <summary>
	/// A toggle turned off also calls here; only the one turned on changes the tab.
	/// </summary>
	void ChangeTab()
	{
		int index = Array.FindIndex(tabToggle, x => x.value);
		if (index < 0)
		{
			return;
		}
		selectTab = (TAB)index;
		tabAction();
	}
}
