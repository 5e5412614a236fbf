using System;
using System.Collections;
using UnityEngine;
using DinosaurLib;
using LitJson;

/// <summary>
/// The player's account at the game's server: loads the player's state, saves it, and sends the
/// effect-measure records. It sits on the scene's DApiAccess object and sends one request at a
/// time, in the order asked. A failed request sends the open pages back to the tips (returnTips).
/// </summary>
public class AccountManager : MonoBehaviour
{
	public enum ActionRetureKind
	{
		Error,
	}

	public enum PlayerDataSaveMode
	{
		Normal,
	}

	public static event Action<ActionRetureKind> returnTips;

	private static AccountManager _accountManager;
	private DApiAccess _api;
	private DApiAccessResult _result;
	private bool _busy;

	static AccountManager()
	{
		// LitJson writes a DateTime to the second only; DateTime ids such as DinosaurData.no need
		// every tick to come back the same.
		JsonMapper.RegisterExporter<DateTime>((value, writer) => writer.Write(value.ToString("yyyy-MM-ddTHH:mm:ss.fffffff")));
	}

	void Awake()
	{
		_accountManager = this;
		_api = gameObject.AddComponent<DApiAccess>();
		_api.SetSendMsg(gameObject, "Receiver");
	}

	/// <summary>
	/// Fills DApiReceiverData with the player's state from the server.
	/// </summary>
	public static void LoadPlayerData(Action<DApiAccessResult> callback)
	{
		Request(api => api.GetPlayerData(), callback);
	}

	public static void SendPlayerData(Action<DApiAccessResult> callback, PlayerDataSaveMode mode)
	{
		Request(api => api.SetPlayerData((int)mode), callback);
	}

	public static void SendEffectMeasureData(Action<DApiAccessResult> callback = null)
	{
		Request(api => api.SetEffectMeasureData(JsonMapper.ToJson(EffectMeasureManager.TakePendingData())), callback);
	}

	public static void ActionReturnTips(ActionRetureKind kind)
	{
		if (returnTips != null)
		{
			returnTips(kind);
		}
	}

	private static void Request(Func<DApiAccess, IEnumerator> call, Action<DApiAccessResult> callback)
	{
		_accountManager.StartCoroutine(_accountManager.Send(call, callback));
	}

	private IEnumerator Send(Func<DApiAccess, IEnumerator> call, Action<DApiAccessResult> callback)
	{
		while (_busy)
		{
			yield return null;
		}
		_busy = true;
		yield return StartCoroutine(call(_api));
		_busy = false;
		if (_result.code != DApiAccessResult.EnumResult.RECEV_OK)
		{
			ActionReturnTips(ActionRetureKind.Error);
		}
		if (callback != null)
		{
			callback(_result);
		}
	}

	private void Receiver(DApiAccessResult result)
	{
		_result = result;
	}
}
