using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music plays on the AudioSource of the scene's BGMObject (the one the option dialog mutes), each
/// sound effect on its own AudioSource of an SEObject. Both follow the player's options.
/// </summary>
public static class SoundManager
{
	public enum SE_TYPE
	{
		OBJECT_SELECT,
		GOAL_BUTTON,
		GOAL_COMPLETE,
		COIN_COLLECT,
		BATTLE_BEGIN,
		BATTLE_EGG_GET,
	}

	public enum MUSIC_TYPE
	{
		SIM_MAP,
		ADVENTURE,
	}

	private static GameObject _seObject;
	private static readonly Dictionary<SE_TYPE, AudioSource> _seSources = new Dictionary<SE_TYPE, AudioSource>();

	private static AudioSource GetBGMSource()
	{
		GameObject go = GameObject.Find("BGMObject");
		if (go == null)
		{
			go = new GameObject("BGMObject");
			Object.DontDestroyOnLoad(go);
		}
		AudioSource source = go.GetComponent<AudioSource>();
		return source != null ? source : go.AddComponent<AudioSource>();
	}

	public static void PlayBGM(MUSIC_TYPE type)
	{
		AudioSource bgm = GetBGMSource();
		bgm.clip = Resources.Load<AudioClip>("Sound/BGM/" + type);
		bgm.loop = true;
		bgm.mute = !Option.GetOption(Option.OPTION_TYPE.BGM_ENABLED);
		bgm.Play();
	}

	public static void StopBGM()
	{
		GetBGMSource().Stop();
	}

	/// <summary>
	/// With stop set, the effect of that type is stopped instead (a looping one keeps playing until
	/// then).
	/// </summary>
	public static void PlaySE(SE_TYPE type, bool loop = false, float volume = 1f, bool stop = false)
	{
		if (_seObject == null)
		{
			_seObject = new GameObject("SEObject");
			Object.DontDestroyOnLoad(_seObject);
			_seSources.Clear();
		}
		AudioSource se;
		if (!_seSources.TryGetValue(type, out se))
		{
			se = _seObject.AddComponent<AudioSource>();
			se.clip = Resources.Load<AudioClip>("Sound/SE/" + type);
			_seSources[type] = se;
		}
		se.Stop();
		if (stop || !Option.GetOption(Option.OPTION_TYPE.SE_ENABLED))
		{
			return;
		}
		se.loop = loop;
		se.volume = volume;
		se.Play();
	}
}
