/*
 * Confirmation dialog for buying one breeding hint. It shows the jewel cost, the dinosaur icon and
 * a caption with the dinosaur's name. Buying deducts the jewels from the player's status, records
 * the purchase for effect measurement, marks the card as bought and closes. Without enough jewels,
 * it opens a shortage dialog for the main page or the evolution temple.
 */
using UnityEngine;
using DinosaurLib;

public class BuyBreedingHintDialog : Dialog {
	
	public const string PREFAB_PATH = "Prefab/Dialog/BuyBreedingHintDialog";
	
	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _word;
	[SerializeField]
	private UILabel _jewelNum;		// 必要な総数
	[SerializeField]
	public UISprite icon;
	
	int _needJewel;
	int _dragonId;
	BreedingHintCard _hintCard;
	
	public void Initalize(BreedingHintCard card, Page_Kind pageKind)
	{
		_pageKind = pageKind;
		SetAnchorCamera(pageKind);
		_needJewel = card._hintData.nesJewel;
		_dragonId = card._hintData.id;
		_hintCard = card;
		
		SetParam();
	}

	void SetParam()
	{
		_jewelNum.text = _needJewel.ToString();
		icon.spriteName = Dinosaur.DinosaurIconName(_dragonId, Dinosaur.DinoStatus.Sim1St);
		MasterDinosaur masterDinosaur = Dinosaur.GetMasterData(_dragonId);
		_word.text = string.Format(Localization.Get("BreedHintCaption"), masterDinosaur.name);
	}

	void ButtonMessageReceiver(string buttonName){
		if ( BusyDialog() ){
			return;
		}

		if(buttonName == "BuyButton"){
			// The check is inclusive, so a player holding exactly the cost can buy and is left
			// with 0 jewels.
			if(_needJewel <= DApiReceiverData.playerData.statusInfo.jewels){
				// ジュエルを消費して効果測定に記録する
				DApiReceiverData.playerData.statusInfo.jewels -= _needJewel;
				EffectMeasureManager.AddUsedValueData(EnumEffectMeasureCategory1.EVO_HINT, EnumEffectMeasureCategory2.BUY,
				                                      EnumMasterDataParam.DINO_KIND_MEAT, _dragonId, _needJewel);
				_hintCard.boughtHint();
				CloseDialog(true, true);
			}
			else{
				// Page kinds other than MAIN and Evolution get no shortage dialog, and the press
				// does nothing.
				if(_pageKind == Page_Kind.MAIN){
					MainGUI.GetMainGUI().SetShortageDialog(ShortageDialog.Value.jewel, _needJewel,this.gameObject);
				}
				else if(_pageKind == Page_Kind.Evolution){
					EvolutionTempleGUI.GetEvolutionTempleGUI().SetShortageDialog(ShortageDialog.Value.jewel, _needJewel, this.gameObject);
				}
			}
		}
		else if(buttonName == "Close"){
			CloseDialog(true, true);
		}
	}
	
	protected override void AndroidBackButton(){
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject)){
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
			ButtonMessageReceiver("Close");
		}
	}
	
}
