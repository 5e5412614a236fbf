/// <summary>
/// action is true while a map action runs; input and effects that check it wait for its end.
/// </summary>
public static class ActionManager
{
	public static bool action = false;

	/// <summary>
	/// Starts from a state with no action running.
	/// </summary>
	public static void Start()
	{
		action = false;
	}
}
