using System;
using System.Collections;
using System.IO;
using DinosaurLib;
using StandIn;
using UnityEngine;

/// <summary>
/// Each test gets a fresh engine and its own server stand-in on a free loopback port.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly GameServer.Server server = new GameServer.Server();

	protected GameTest()
	{
		Engine.DataFolder = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
		Engine.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		Engine.Reset();
		Engine.ServerBase = server.Start();
	}

	public void Dispose()
	{
		Engine.Reset();
		server.Dispose();
		if (Directory.Exists(Engine.DataFolder))
		{
			Directory.Delete(Engine.DataFolder, true);
		}
	}

	public class Receiver : MonoBehaviour
	{
		public DApiAccessResult result;

		void OnResult(DApiAccessResult p)
		{
			result = p;
		}
	}

	/// <summary>
	/// Runs one DApiAccess call as the game's callers do and returns what reaches the target.
	/// </summary>
	protected static DApiAccessResult Call(Func<DApiAccess, IEnumerator> call)
	{
		GameObject target = new GameObject("Caller");
		Receiver receiver = target.AddComponent<Receiver>();
		DApiAccess api = target.AddComponent<DApiAccess>();
		api.SetSendMsg(target, "OnResult");
		receiver.StartCoroutine(call(api));
		Engine.RunUntil(() => receiver.result != null, 60f);
		return receiver.result;
	}
}
