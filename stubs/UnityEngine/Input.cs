// Stand-in for Unity's engine core (UnityEngine): Input (keys and touches fed by the stand-in harness) and Touch.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Backspace = 8,
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static Touch[] current = new Touch[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static Touch[] touches => (Touch[])current.Clone();

		public static int touchCount => current.Length;
	}
}
