using UnityEngine;

/// <summary>
/// Log prints only while debug mode, off at start, has been toggled on; LogError always prints.
/// </summary>
public static class DebugPlayMode
{
	static bool debugMode = false;

	public static void DebugModeChange()
	{
		debugMode = !debugMode;
	}

	public static void Log(object message)
	{
		if (debugMode)
		{
			Debug.Log(message);
		}
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}
