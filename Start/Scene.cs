using StandIn;
using UnityEngine;

/// <summary>
/// Builds the scene's objects as Unity would load them; the start and the tests share it. The
/// loading scene's objects (the server access, the SDK glue, the boot that loads the master data
/// and the player) come first, then the main scene: the map and its UI from Resources/Scene/Main.view.
/// </summary>
public static class Scene
{
	public static bool Load()
	{
		// MainGUI looks these up on itself to see whether one is open; a blank must not grow one.
		Engine.NoAutoAdd.Add(typeof(AlertBt1Dialog));
		Engine.NoAutoAdd.Add(typeof(FriendInviteAccessDialog));
		Engine.NoAutoAdd.Add(typeof(Dialog));
		new GameObject("DApiAccess").AddComponent<AccountManager>();
		new GameObject("FirebaseManager").AddComponent<FirebaseManager>();
		new GameObject("TapjoyUnity").AddComponent<TapjoyUnity.Internal.TapjoyUnityInit>();
		new GameObject("ErrorLogSend").AddComponent<ErrorLogSend>();
		new GameObject("Boot").AddComponent<Boot>();
		Engine.RunUntil(() => Boot.finished, 60f);
		if (!Boot.playerLoaded)
		{
			return false;
		}
		new GameObject("BGMObject").AddComponent<AudioSource>();
		new GameObject("StageDirectorWithServer").AddComponent<StageDirectorWithServer>();
		Object.Instantiate(Resources.Load("Scene/Main")).name = "Main";
		if (!Engine.RunUntil(() => StageDirectorWithServer.makeMapObjectLoadEnd, 60f))
		{
			return false;
		}
		// The objects the map's load made start in the next frame, before the first tap.
		Engine.Frame();
		return true;
	}
}
