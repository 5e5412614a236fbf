using DinosaurLib;
using UnityEngine;

/// <summary>
/// The loading scene's part: the game's own DApiAccess downloads the master data.
/// </summary>
public class Boot : MonoBehaviour
{
	public static bool masterLoaded;
	public static bool finished;

	void Start()
	{
		masterLoaded = false;
		finished = false;
		DApiAccess api = gameObject.AddComponent<DApiAccess>();
		api.SetSendMsg(gameObject, "MasterDataReceiver");
		StartCoroutine(api.GetAllMasterData());
	}

	void MasterDataReceiver(DApiAccessResult result)
	{
		masterLoaded = result.code == DApiAccessResult.EnumResult.RECEV_OK;
		finished = true;
		Debug.Log(masterLoaded ? "master data: " + DApiReceiverData.dinosaurMasters.Length + " dinosaurs" : "master data failed: " + result.msg);
	}
}
