using UnityEngine;

public class StageDirectorAdventure : MonoBehaviour
{
	public static bool HasHardMode = false;
}
