using UnityEngine;
using DinosaurLib;

/// <summary>
/// A magic temple on the main map.
/// </summary>
public class MagicTemple : MonoBehaviour
{
	public MagicTempleData cData;
}
