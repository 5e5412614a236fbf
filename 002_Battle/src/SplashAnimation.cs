using UnityEngine;

/// <summary>
/// The "+N" splash of a reward that goes off over the page and then disappears.
/// </summary>
public class SplashAnimation : MonoBehaviour
{
	private const float SHOW_TIME = 1.0f;

	[SerializeField]
	private UISprite _icon;
	[SerializeField]
	private UILabel _value;

	public void Initalize(ObjectCollider.RewardType type, int value)
	{
		_icon.spriteName = "Icon_Splash_" + type;
		_value.text = "+" + value;
		Destroy(gameObject, SHOW_TIME);
	}
}
