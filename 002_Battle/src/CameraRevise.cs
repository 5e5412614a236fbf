using UnityEngine;

/// <summary>
/// The UI is laid out for a screen GAME_WIDTH wide; a taller screen gets a taller UI.
/// </summary>
public static class CameraRevise
{
	const int GAME_WIDTH = 640;
	const int GAME_HEIGHT = 1136;

	public static Vector2 GetGameScreenSize()
	{
		return new Vector2(GAME_WIDTH, System.Math.Max(GAME_HEIGHT, GAME_WIDTH * Screen.height / Screen.width));
	}

	public static void Revise(UIRoot root)
	{
		root.manualHeight = (int)GetGameScreenSize().y;
	}
}
