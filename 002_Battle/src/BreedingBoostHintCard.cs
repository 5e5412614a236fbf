using UnityEngine;
using DinosaurLib;

/// <summary>
/// A boost hint of the breeding cave: the breeding chance of one dinosaur, raised by the boost
/// steps bought while the boost runs (boostTime seconds from the first step). A tap opens the buy
/// dialog while steps are left.
/// </summary>
public class BreedingBoostHintCard : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefab/BreedingCave/BreedingBoostHintCard";

	public class HintData
	{
		public int id;					// 恐竜ID
		public int nesJewel;			// 1段目のジュエル
		public int ratio;				// 今の繁殖率
		public int boostRemainTime;
		public int maxBoostUp;			// 残りの段数
		public int boostUpRate;
		public int boostUpgradeRate;
	}

	public HintData _hintData;

	[SerializeField]
	private UISprite _icon;
	[SerializeField]
	private UILabel _name;
	[SerializeField]
	private UILabel _ratio;

	MasterBreedingBoostHint _master;

	public void Initalize(MasterBreedingBoostHint master)
	{
		_master = master;
		name = "BreedingBoostHint" + master.dragonId;
		_icon.spriteName = Dinosaur.DinosaurIconName(master.dragonId, Dinosaur.DinoStatus.Sim1St);
		_name.text = Dinosaur.GetMasterData(master.dragonId).name;
		SetHintData();
	}

	void SetHintData()
	{
		int boostUp = 0;
		int remainTime = _master.boostTime;
		// breedHintBoosts holds one boost a dinosaur, at its id - 1.
		if (Dinosaur.IsBreedHintBoost(_master.dragonId))
		{
			BreedHintBoost boost = DApiReceiverData.playerData.breedHintBoosts[_master.dragonId - 1];
			boostUp = boost.boostUp;
			remainTime = (int)(boost.boostBeginDateTime.AddSeconds(_master.boostTime) - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
		}
		_hintData = new HintData
		{
			id = _master.dragonId,
			nesJewel = _master.jewels,
			ratio = _master.ratio + (0 < boostUp ? (int)Dinosaur.GetBoostUpRate(_master.boostUpRate, _master.boostUpgradeRate, boostUp) : 0),
			boostRemainTime = remainTime,
			maxBoostUp = _master.maxBoostUp - boostUp,
			boostUpRate = _master.boostUpRate,
			boostUpgradeRate = _master.boostUpgradeRate,
		};
		_ratio.text = _hintData.ratio + "%";
	}

	void OnClick()
	{
		if (Dialog.BusyDialog() || _hintData.maxBoostUp <= 0)
		{
			return;
		}
		GameObject go = Instantiate(Resources.Load(BuyBreedingBoostHintDialog.PB_PATH)) as GameObject;
		Dialog.SetDialogPostion(go, BreedingCave.GetBreedCave().transform);
		go.GetComponent<BuyBreedingBoostHintDialog>().Initalize(this, Dialog.Page_Kind.BreedCave, BoughtBoost);
	}

	/// <summary>
	/// Adds the bought steps to the running boost, or starts a new boost.
	/// </summary>
	public void UpdateBoostUp(int boostUp)
	{
		BreedHintBoost[] boosts = DApiReceiverData.playerData.breedHintBoosts;
		if (boosts.Length < _master.dragonId)
		{
			System.Array.Resize(ref boosts, _master.dragonId);
			DApiReceiverData.playerData.breedHintBoosts = boosts;
		}
		if (!Dinosaur.IsBreedHintBoost(_master.dragonId))
		{
			boosts[_master.dragonId - 1] = new BreedHintBoost { boostBeginDateTime = DinoDateTime.GetDinosaurPstTime() };
		}
		boosts[_master.dragonId - 1].boostUp += boostUp;
		SetHintData();
	}

	void BoughtBoost(int dragonId, int boostUp, int jewels)
	{
		DApiReceiverData.playerData.statusInfo.jewels -= jewels;
	}
}
