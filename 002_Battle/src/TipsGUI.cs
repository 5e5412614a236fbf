using UnityEngine;

/// <summary>
/// The title's tips screen, where the game goes back to after a connection failure.
/// </summary>
public class TipsGUI : MonoBehaviour
{
	public static void CreateTipsGui()
	{
		Instantiate(Resources.Load("Prefab/Tips/TipsGUI"));
	}
}
