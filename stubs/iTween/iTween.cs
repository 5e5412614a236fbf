// Stand-in for the iTween plugin (global namespace): ColorTo sets the widget colours at once instead of animating.
using UnityEngine;

public static class iTween
{
	public static void ColorTo(GameObject target, Color color, float time)
	{
		foreach (var w in target.GetComponentsInChildren<UIWidget>(true))
			w.color = color;
	}
}
