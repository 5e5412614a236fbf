using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main map's buildings, and the objects a used ticket acted on.
/// </summary>
public static class GameObjectList
{
	public static GameObject nest;
	public static GameObject lab;
	public static List<GameObject> habitats = new List<GameObject>();
	public static List<GameObject> magicTemples = new List<GameObject>();
	public static List<MonoBehaviour> ticketUseObjects = new List<MonoBehaviour>();
}
