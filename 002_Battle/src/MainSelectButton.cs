using UnityEngine;

/// <summary>
/// A button of a main-map bar (Prefab/MainPage/Button/NoneSelectionButton): its icon is its own
/// sprite; the bar places it after it is made, so its taps go to the bar it was put in.
/// </summary>
public class MainSelectButton : ButtonBase
{
	public UILabel _nameLabel;
	public UISprite _badge;
	public UILabel _badgeLabel;
	public UILabel _upLabel;

	new void Start()
	{
		base.Start();
		_root = GetComponentInParent<MainSelection>().gameObject;
	}
}
