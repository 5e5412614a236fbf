using System;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// The main map: it comes up after the player's data is in, makes the map's objects from that
/// data, and holds what is selected on it.
/// </summary>
public class StageDirectorWithServer : MonoBehaviour
{
	public static StageDirectorWithServer stageDirectorWithServer;
	public static bool expansionAnimation = false;
	public static bool makeMapObjectLoadEnd = false;

	void Awake()
	{
		stageDirectorWithServer = this;
		makeMapObjectLoadEnd = false;
	}

	void Start()
	{
		MSetMapStatus();
		makeMapObjectLoadEnd = true;
	}

	/// <summary>
	/// Remakes the map's objects from the player's data.
	/// </summary>
	public void MSetMapStatus()
	{
		foreach (Obstacle obstacle in GetComponentsInChildren<Obstacle>())
		{
			Destroy(obstacle.gameObject);
		}
		foreach (Nest nest in GetComponentsInChildren<Nest>())
		{
			Destroy(nest.transform.parent.gameObject);
		}
		Obstacle.MMakeObstacles(transform);
		GameObjectList.habitats.ForEach(go => Destroy(go));
		GameObjectList.magicTemples.ForEach(go => Destroy(go));
		Destroy(GameObjectList.lab);
		Nest.MMakeNest(transform);
		GameObjectList.lab = DApiReceiverData.labDataLists.Count == 0 ? null : MakeBuilding<Lab>("Lab", lab => { });
		GameObjectList.habitats = DApiReceiverData.habitatDataLists.ConvertAll(data => MakeBuilding<Habitat>("Habitat" + data.no, habitat => habitat.cData = data));
		GameObjectList.magicTemples = DApiReceiverData.magicTempleDataLists.ConvertAll(data => MakeBuilding<MagicTemple>("MagicTemple" + data.no, temple => temple.cData = data));
	}

	/// <summary>
	/// A building that other pages act on (through GameObjectList); its component sits on its
	/// child "Collider", where the map's taps land.
	/// </summary>
	GameObject MakeBuilding<T>(string name, Action<T> setData) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		GameObject collider = new GameObject("Collider");
		collider.transform.parent = go.transform;
		setData(collider.AddComponent<T>());
		return go;
	}

	/// <summary>
	/// Drops the selection, and the bar goes back to nothing selected.
	/// </summary>
	public static void MCancelObject()
	{
		if (ObjectCollider.goSelectedObject != null)
		{
			MainSelection.NonSelection();
		}
	}
}
