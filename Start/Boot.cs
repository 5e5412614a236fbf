using DinosaurLib;
using UnityEngine;

/// <summary>
/// The loading scene's part: the game's own DApiAccess downloads the master data, then
/// AccountManager the player's state, and the tutorial picks up where the player is.
/// </summary>
public class Boot : MonoBehaviour
{
	public static bool playerLoaded;
	public static bool finished;

	void Awake()
	{
		playerLoaded = false;
		finished = false;
	}

	void Start()
	{
		FirebaseManager.CheckAndFixDependenciesAsync(null);
		DApiAccess api = gameObject.AddComponent<DApiAccess>();
		api.SetSendMsg(gameObject, "MasterDataReceiver");
		StartCoroutine(api.GetAllMasterData());
	}

	void MasterDataReceiver(DApiAccessResult result)
	{
		bool masterLoaded = result.code == DApiAccessResult.EnumResult.RECEV_OK;
		Debug.Log(masterLoaded ? "master data: " + DApiReceiverData.dinosaurMasters.Length + " dinosaurs" : "master data failed: " + result.msg);
		if (masterLoaded)
		{
			AccountManager.LoadPlayerData(PlayerDataReceiver);
		}
		else
		{
			finished = true;
		}
	}

	void PlayerDataReceiver(DApiAccessResult result)
	{
		playerLoaded = result.code == DApiAccessResult.EnumResult.RECEV_OK;
		Debug.Log(playerLoaded ? "player: " + DApiReceiverData.playerData.playerName : "player data failed: " + result.msg);
		if (playerLoaded)
		{
			TutorialController.Init();
		}
		finished = true;
	}
}
