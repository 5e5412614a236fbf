using UnityEngine;

/// <summary>
/// A clock icon whose hand moves one of its twelve steps each tick.
/// </summary>
public class ClockTick : MonoBehaviour
{
	const int TICKS = 12;

	[SerializeField]
	private Transform _hand;
	private int _tick;

	public void AdvanceOneTick()
	{
		_tick = (_tick + 1) % TICKS;
		_hand.localRotation = Quaternion.Euler(0f, 0f, -360f * _tick / TICKS);
	}
}
