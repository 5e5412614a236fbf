using UnityEngine;

/// <summary>
/// Builds the scene's objects as Unity would load them; the start and the tests share it.
/// </summary>
public static class Scene
{
	public static bool Load(float maxSeconds = 60f)
	{
		new GameObject("Boot").AddComponent<Boot>();
		StandIn.Engine.RunUntil(() => Boot.finished, maxSeconds);
		return Boot.masterLoaded;
	}
}
