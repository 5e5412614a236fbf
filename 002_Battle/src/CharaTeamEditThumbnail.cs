/*
 * One thumbnail in the creature list. Initalize stores the root and draws the creature with no
 * selection, and ChangeThumbnail redraws it for another creature, sort category or selection. Taps
 * are forwarded to the root by message, so Initalize must run first and the root must handle
 * charaClick.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// A creature in the creature list: its icon, the value it is sorted by, whether it is in the team,
/// and why it cannot join the team; a tap goes to the root's charaClick.
/// </summary>
public class CharaTeamEditThumbnail : MonoBehaviour
{
	public enum SelectType
	{
		NONE,
		SAME,
		EVOLUTION,
		BREED,
	}

	public SelectType _selectType;
	public DinosaurData _dinosaurData;
	public UISprite icon;
	public UISprite attribute;
	public UILabel sortValue;
	public GameObject teamMark;
	public GameObject sameMark;
	public GameObject evolutionMark;
	public GameObject breedMark;
	GameObject _root;

	public void Initalize(GameObject root, DinosaurData data, ManageSummaryController.SortCategory category)
	{
		_root = root;
		ChangeThumbnail(data, category, SelectType.NONE);
	}

	public void ChangeThumbnail(DinosaurData data, ManageSummaryController.SortCategory category, SelectType selectType)
	{
		_dinosaurData = data;
		_selectType = selectType;
		icon.spriteName = Dinosaur.DinosaurIconName(data.dinosaurMasId, Dinosaur.DinoStatus.Battle1St);
		attribute.spriteName = Dinosaur.AttributeIconName(Dinosaur.GetAttributeId(data.dinosaurMasId), Dinosaur.AttributeIconStatus.Thumbnail);
		DinosaurBattleData battle = data.dinosaurBattleData;
		// The label shows the value for the sort category: Recommend shows attack plus strength
		// (e.g. 300 + 500 = 800), and any unlisted category shows the level.
		switch (category)
		{
		case ManageSummaryController.SortCategory.Rarity:
			sortValue.text = Dinosaur.GetMasterData(data.dinosaurMasId).rarity.ToString();
			break;
		case ManageSummaryController.SortCategory.Hp:
			sortValue.text = battle.strength.ToString();
			break;
		case ManageSummaryController.SortCategory.Attack:
			sortValue.text = battle.attack.ToString();
			break;
		case ManageSummaryController.SortCategory.Def:
			sortValue.text = battle.def.ToString();
			break;
		case ManageSummaryController.SortCategory.Ref:
			sortValue.text = battle.heal.ToString();
			break;
		case ManageSummaryController.SortCategory.Recommend:
			sortValue.text = (battle.attack + battle.strength).ToString();
			break;
		default:
			sortValue.text = string.Format("Lv{0}", Dinosaur.CalcDinosaurLv(data.exp));
			break;
		}
		// The team mark follows the creature's own no, not its master id.
		teamMark.SetActive(Dinosaur.CheckTeam(data.no));
		// Only one of the same, evolution and breed marks can show, because a single SelectType is
		// held.
		sameMark.SetActive(selectType == SelectType.SAME);
		evolutionMark.SetActive(selectType == SelectType.EVOLUTION);
		breedMark.SetActive(selectType == SelectType.BREED);
	}

	void OnClick()
	{
		_root.SendMessage("charaClick", this);
	}
}
