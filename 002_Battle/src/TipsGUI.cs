using UnityEngine;

/// <summary>
/// The title's tips screen, where the game goes back to after a connection failure.
/// </summary>
public class TipsGUI : MonoBehaviour
{
	public static void CreateTipsGui()
	{
		GameObject tips = Instantiate(Resources.Load("Prefab/Tips/TipsGUI")) as GameObject;
		tips.GetComponent<TipsGUI>();
	}
}
