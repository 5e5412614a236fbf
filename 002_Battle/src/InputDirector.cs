using UnityEngine;

/// <summary>
/// Input of the main map: boTwoTouchEnable allows its two-finger zoom (it is off while a dialog
/// slides in).
/// </summary>
public class InputDirector : MonoBehaviour
{
	public static bool boTwoTouchEnable = true;
}
