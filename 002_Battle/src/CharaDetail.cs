/*
 * Fills one creature's detail view from its data and master record, then hides the loading screen.
 * The close button reactivates the object given to Initalize and destroys this view, so that
 * object must be passed in and must still exist.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// One creature's details; closing shows the screen it was opened from again.
/// </summary>
public class CharaDetail : MonoBehaviour
{
	public UISprite icon;
	public UISprite attribute;
	public UILabel charaName;
	public UILabel level;
	public UILabel hp;
	public UILabel attack;
	public UILabel def;
	public UILabel heal;
	public UILabel leaderSkillName;
	public UILabel leaderSkillInfo;
	GameObject _returnObject;

	public void Initalize(GameObject returnObject, DinosaurData data)
	{
		_returnObject = returnObject;
		MasterDinosaur master = Dinosaur.GetMasterData(data.dinosaurMasId);
		icon.spriteName = Dinosaur.DinosaurIconName(data.dinosaurMasId, Dinosaur.DinoStatus.Battle1St);
		attribute.spriteName = Dinosaur.AttributeIconName(master.dinosaurAttributeId, Dinosaur.AttributeIconStatus.Thumbnail);
		charaName.text = data.dinosaur_name;
		// The level is derived from exp, not stored.
		level.text = string.Format("Lv{0}", Dinosaur.CalcDinosaurLv(data.exp));
		hp.text = data.dinosaurBattleData.strength.ToString();
		attack.text = data.dinosaurBattleData.attack.ToString();
		def.text = data.dinosaurBattleData.def.ToString();
		heal.text = data.dinosaurBattleData.heal.ToString();
		// A creature with no leader skill shows "-" and an empty description.
		leaderSkillName.text = master.battleLeaderSkill != null ? master.battleLeaderSkill.name : "-";
		leaderSkillInfo.text = master.battleLeaderSkill != null ? master.battleLeaderSkill.info : "";
		StartCoroutine(NowLoading.DisableNowLoading(0f));
	}

	void ButtonMessageReceiver(string buttonName)
	{
		// The button name is the lower-case "close".
		if (buttonName == "close")
		{
			_returnObject.SetActive(true);
			Destroy(gameObject);
		}
	}
}
