/*
 * Shows a one-shot word graphic for one of four acquisition grades: Initalize picks the Japanese
 * or English sprite, resizes it, plays the attached tween and destroys the object when the tween
 * ends.
 */
using UnityEngine;

public class Acquier : MonoBehaviour {
	public enum Type{
		ACOQUIRED,
		RARE_ACOQUIRED,
		SUPER_RARE,
		MEGA_RARE
	}

	public const string PREFAB_PATH					= "Prefab/Battle/Acquier";

	/// <summary>
	/// Indexed by (int)Type, so entries must follow the enum order, ACOQUIRED at 0 to MEGA_RARE at
	/// 3; JP_NAME uses the same order.
	/// </summary>
	readonly static string[] EN_NAME = {
		"Icon_Battle_Battle_WordEggAcquiered1_EN",
		"Icon_Battle_Battle_WordEggAcquiered2_EN",
		"Icon_Battle_Battle_WordEggAcquiered3_EN",
		"Icon_Battle_Battle_WordEggAcquiered4_EN"
	};
	readonly static string[] JP_NAME = {
		"Icon_Battle_Battle_WordEggAcquiered1_JP",
		"Icon_Battle_Battle_WordEggAcquiered2_JP",
		"Icon_Battle_Battle_WordEggAcquiered3_JP",
		"Icon_Battle_Battle_WordEggAcquiered4_JP"
	};
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs a UISprite and a UITweener on the same GameObject; any language other than Japanese
	/// gets the English names.
	/// </summary>
	public void Initalize(Type type){
		UISprite sprite = gameObject.GetComponent<UISprite>();
		DinosaurLib.Util.Language lang = DinosaurLib.Util.GetLanguage();
		if(lang == DinosaurLib.Util.Language.Japanese)
			sprite.spriteName = JP_NAME[(int)type];
		else
			sprite.spriteName = EN_NAME[(int)type];
		sprite.MakePixelPerfect();
		UITweener tween = GetComponent<UITweener>();
		tween.enabled = true;
		tween.PlayForward();
		// EventDelegate.Set replaces earlier onFinished handlers, so only the self-destroy runs.
		EventDelegate.Set(tween.onFinished, new EventDelegate.Callback(onFinishTween));
	}

	void onFinishTween(){
		Destroy(gameObject);
	}
}
