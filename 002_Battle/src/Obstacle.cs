using UnityEngine;
using DinosaurLib;

/// <summary>
/// An obstacle of the main map, made from the player's obstacle data. A tap selects it and opens
/// its bar; eliminating it takes its coins and, once its time has run, removes it from the map.
/// canceling 1 marks an obstacle that stands untouched (ObstacleSelection then offers eliminate).
/// </summary>
public class Obstacle : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefab/MapObject/Obstacle";

	public MasterObstacle cMaster;
	public ObstacleData cData;
	public float fEliminateTime;		// 消去にかかる秒数

	/// <summary>
	/// Makes an object under parent for each obstacle of the player's map.
	/// </summary>
	public static void MMakeObstacles(Transform parent)
	{
		foreach (ObstacleData data in DApiReceiverData.obstacleDataLists)
		{
			GameObject go = Instantiate(Resources.Load(PREFAB_PATH)) as GameObject;
			go.transform.parent = parent;
			go.GetComponent<Obstacle>().Initalize(data);
		}
	}

	void Initalize(ObstacleData data)
	{
		cData = data;
		cMaster = System.Array.Find(DApiReceiverData.masterObstacleLists, m => m.id == data.masterId);
		fEliminateTime = cMaster.buildTime;
		name = "Obstacle" + data.no;
		transform.localPosition = new Vector3((float)data.posX, 0f, (float)data.posZ);
	}

	void OnClick()
	{
		if (Dialog.BusyDialog())
		{
			return;
		}
		ObjectCollider.goSelectedObject = gameObject;
		MainGUI.GetMainGUI().StartCoroutine(MainGUI.GetMainGUI().SelectObstacleObject(this));
	}

	void Update()
	{
		if (cData.canceling != 1 && fEliminateTime <= (DinoDateTime.GetDinosaurPstTime() - cData.cancelingBeginDateTime).TotalSeconds)
		{
			MEliminateEnd();
		}
	}

	public void MEliminateObstacle()
	{
		DApiReceiverData.playerData.statusInfo.coins -= cMaster.coinsToBuy;
		cData.canceling = 0;
		cData.cancelingBeginDateTime = DinoDateTime.GetDinosaurPstTime();
	}

	/// <summary>
	/// The obstacle is gone: off the player's map, and the bar goes back to nothing selected.
	/// </summary>
	public void MEliminateEnd()
	{
		DApiReceiverData.obstacleDataLists.Remove(cData);
		if (ObjectCollider.goSelectedObject == gameObject)
		{
			MainSelection.NonSelection();
		}
		Destroy(gameObject);
	}
}
