using UnityEngine;

/// <summary>
/// The touch collider of a map object; goSelectedObject is the map object selected now (null when
/// none is), and eState tells what the object is doing.
/// </summary>
public class ObjectCollider : MonoBehaviour
{
	public enum State
	{
		STATE_NONE,
		STATE_SHOP,
	}

	public enum RewardType
	{
		TYPE_COIN,
	}

	public static GameObject goSelectedObject = null;

	public State eState = State.STATE_NONE;
}
