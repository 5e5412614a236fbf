using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

/// <summary>
/// A breeding hint of the breeding cave: which dinosaur it is for; once bought it tells the two
/// dinosaurs to breed, and until then a tap opens its buy dialog.
/// </summary>
public class BreedingHintCard : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefab/BreedingCave/BreedingHintCard";

	public class HintData
	{
		public int id;			// 恐竜ID
		public int nesJewel;	// 必要なジュエル
	}

	public HintData _hintData;

	[SerializeField]
	private UISprite _icon;
	[SerializeField]
	private UILabel _name;
	[SerializeField]
	private UILabel _hint;

	MasterBreedingHint _master;

	public void Initalize(MasterBreedingHint master)
	{
		_master = master;
		_hintData = new HintData { id = master.dragonId, nesJewel = master.jewels };
		name = "BreedingHint" + master.dragonId;
		_icon.spriteName = Dinosaur.DinosaurIconName(master.dragonId, Dinosaur.DinoStatus.Sim1St);
		_name.text = Dinosaur.GetMasterData(master.dragonId).name;
		SetHint();
	}

	bool Bought()
	{
		return System.Array.IndexOf(DApiReceiverData.playerData.breedHintPurchase, _hintData.id) >= 0;
	}

	void SetHint()
	{
		_hint.text = Bought() ? Dinosaur.GetMasterData(_master.baseDraAId).name + " + " + Dinosaur.GetMasterData(_master.baseDraBId).name : _hintData.nesJewel.ToString();
	}

	void OnClick()
	{
		if (Dialog.BusyDialog() || Bought())
		{
			return;
		}
		GameObject go = Instantiate(Resources.Load(BuyBreedingHintDialog.PREFAB_PATH)) as GameObject;
		Dialog.SetDialogPostion(go, BreedingCave.GetBreedCave().transform);
		// The cave lies on the main page; the hint dialog answers a jewel shortage there.
		go.GetComponent<BuyBreedingHintDialog>().Initalize(this, Dialog.Page_Kind.MAIN);
	}

	public void boughtHint()
	{
		List<int> purchase = new List<int>(DApiReceiverData.playerData.breedHintPurchase);
		purchase.Add(_hintData.id);
		DApiReceiverData.playerData.breedHintPurchase = purchase.ToArray();
		SetHint();
	}
}
