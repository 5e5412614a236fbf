using UnityEngine;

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
		Nest.MMakeNest(transform);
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
