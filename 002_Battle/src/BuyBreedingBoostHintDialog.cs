/*
 * Lets the player choose how many boost steps to buy for a breeding hint, and previews the
 * resulting probability band, the jewel cost and a row of "+" marks. Initalize stores the card and
 * callback, and InitParam fills the labels from the hint data. Each plus or minus press runs
 * CalcBoostUpDown and then SetBoostUpDown, which refreshes the bar, the buttons, the band and the
 * cost. Buying checks the player's jewels, updates the card and passes the dragon id, step count
 * and cost to the callback. If the player has too few jewels, it opens a shortage dialog for the
 * main page or the breeding cave.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DinosaurLib;

public class BuyBreedingBoostHintDialog : Dialog {

	public const string PB_PATH = "Prefab/Dialog/BuyBreedingBoostHintDialog";
	
	[SerializeField]
	private UILabel _title;
	[SerializeField]
	private UILabel _word;
	[SerializeField]
	private UILabel _jewelNum;		// 必要な総数
	[SerializeField]
	private UILabel _compoundLeftLabel;
	[SerializeField]
	private UILabel _compoundRightLabel;
	[SerializeField]
	private UISprite _compoundLeft;
	[SerializeField]
	private UISprite _compoundRight;
	[SerializeField]
	private GameObject _minusBtn;
	[SerializeField]
	private GameObject _plusBtn;
	[SerializeField]
	private GameObject _boostBuyBtn;
	[SerializeField]
	private UIProgressBar boostUpBar;
	[SerializeField]
	private UILabel raiseFor;
	[SerializeField]
	private UILabel boostPlus;

	int _dragonId;
	int _boostUp;
	int _needJewel;		// 必要数計算用

	BreedingBoostHintCard _hintCard;
	BreedingBoostHintCard.HintData _hintData;
	Action<int, int, int> _callback;	// dragonId, boostUp上昇値, 使用したジュエル

	int _oldCompoundIndex;	// 現在のコンパウンドIndex
	List<int> _boostPlusList;

	/// <summary>
	/// These labels are chosen by the band index from GetCompoundIndex, and the image id is that
	/// index plus one.
	/// </summary>
	string[] COMPOUNDING = {"VERY HIGH","HIGH","MEDIUM","LOW","VERY LOW"} ;

	/// <summary>
	/// Makes the first FixedUpdate run SetBoostUpDown exactly once. That first run sets the button
	/// states and replaces the cost shown by InitParam with 0, since no steps are chosen yet.
	/// </summary>
	bool isInit = false;

	public void Initalize(BreedingBoostHintCard hintCard, Page_Kind pageKind, Action<int, int, int> callback = null){
		_pageKind = pageKind;
		SetAnchorCamera(pageKind);
		
		_hintCard = hintCard;
		_hintData = hintCard._hintData;
		_callback = callback;

		InitParam();
	}

	void InitParam()
	{
		_dragonId = _hintData.id;
		_boostUp = 0;
		_needJewel = _hintData.nesJewel;					// 1段上る時に必要なジュエル
		_oldCompoundIndex = GetCompoundIndex(_hintData.ratio);
		_boostPlusList = new List<int>();

		_title.text = Localization.Get("BreedHintBuyTitle");
		_word.text = string.Format(Localization.Get("BreedHintBuyWord"), FormatBoostRemainTime(_hintData.boostRemainTime));
		_jewelNum.text = _needJewel.ToString();
		_compoundLeft.spriteName = "Icon_Sim_BrdH_Probability" + GetGetCompoundImageId(_hintData.ratio);
		_compoundLeftLabel.text = GetCompound(_hintData.ratio);
		_compoundRight.spriteName = "Icon_Sim_BrdH_Probability" + GetGetCompoundImageId(_hintData.ratio);
		_compoundRightLabel.text = GetCompound(_hintData.ratio);

		raiseFor.text = string.Format(Localization.Get("BreedHintBuyJewel"), 0);
		ChangeRight();
	}

	/// <summary>
	/// When under a day remains, only hours are shown: 7200 s gives 2 hours, and anything under an
	/// hour gives 0. From a day upward, it shows the days plus the leftover hours, and the hours
	/// part is dropped when it is zero.
	/// </summary>
	string FormatBoostRemainTime(int boostRemainTime)
	{
		string str = string.Empty;
		int day = boostRemainTime / DinoDateTime.OneDaySec;
		if(0 < day){
			str = string.Format(Localization.Get("BreedBoostDay"), day);
			int hour = (boostRemainTime - (day * DinoDateTime.OneDaySec)) / (60 * 60);
			if(0 < hour){
				str += string.Format(Localization.Get("BreedBoostHour"), hour);
			}
		}
		else{
			int hour = boostRemainTime / (60 * 60);
			str = string.Format(Localization.Get("BreedBoostHour"), hour);
		}
		return str;
	}

	void FixedUpdate()
	{
		if(!isInit){
			SetBoostUpDown();
			isInit = true;
		}
	}

	/// <summary>
	/// Raising stops at maxBoostUp and lowering stops at 0, so extra presses do nothing. Only a
	/// raise spawns the "UP" popup.
	/// </summary>
	void CalcBoostUpDown(bool upFlg)
	{
		if(upFlg && _boostUp < _hintData.maxBoostUp){
			_boostUp += 1;
			SetNumberCounter(0);
			SetBoostPlus(true);
		}
		else if(!upFlg && 0<_boostUp){
			_boostUp -= 1;
			SetBoostPlus(false);
		}
	}

	void SetNumberCounter(int number)
	{
		GameObject counterNumber = Instantiate(Resources.Load(NumberCounter.PF)) as GameObject;
		counterNumber.transform.parent = this.gameObject.transform;
		// The popup is parented to this dialog at a fixed local offset, and its text is always
		// "UP" at size 40.
		counterNumber.transform.localPosition = new Vector3(115f, 65f, 0);
		counterNumber.transform.localScale = Vector3.one;
		counterNumber.gameObject.GetComponent<NumberCounter>().Initalize("UP", 40);
	}

	/// <summary>
	/// _boostPlusList holds one "+" count per chosen step. Within the same band the count grows by
	/// one, and when the band changes it restarts at 0. Example: steps 1 and 2 stay in the starting
	/// band (1, 2), step 3 enters a new band (0), and step 4 gives 1. Lowering pops the last entry
	/// and shows the one before it. _oldCompoundIndex is updated either way, so the next raise
	/// compares against the current band.
	/// </summary>
	void SetBoostPlus(bool upFlg)
	{
		int plus = 0;
		int afterCompoundIndex = GetCompoundIndex(_hintData.ratio + GetBoostUpRate());
		if(upFlg){
			if(_oldCompoundIndex == afterCompoundIndex){
				// いままでどおりランクアップ
				plus = (0 < _boostPlusList.Count) ? _boostPlusList[_boostPlusList.Count - 1] + 1 : 1;
				_boostPlusList.Add(plus);
			}
			else{
				// リセット
				plus = 0;
				_boostPlusList.Add(plus);
			}
		}
		else{
			if(0 < _boostPlusList.Count){
				_boostPlusList.RemoveAt(_boostPlusList.Count - 1);
				plus = (0 < _boostPlusList.Count) ? _boostPlusList[_boostPlusList.Count - 1] : 0;
			}
			else{
				plus = 0;
			}
		}
		_oldCompoundIndex = afterCompoundIndex;

		string plusStr = string.Empty;
		for(int i=0; i<plus; i++){
			plusStr += "+";
		}
		boostPlus.text = plusStr;
	}

	void SetBoostUpDown()
	{
		// プログレスバー
		boostUpBar.value = (float)_boostUp / (float)_hintData.maxBoostUp;

		// ボタン
		if(_boostUp <= 0){
			_minusBtn.GetComponent<Collider>().enabled = false;
			_minusBtn.SendMessage("ChangeColor", true);
		}
		else{
			_minusBtn.GetComponent<Collider>().enabled = true;
			_minusBtn.SendMessage("ChangeColor", false);
		}

		if(_hintData.maxBoostUp <= _boostUp){
			_plusBtn.GetComponent<Collider>().enabled = false;
			_plusBtn.SendMessage("ChangeColor", true);
		}
		else{
			_plusBtn.GetComponent<Collider>().enabled = true;
			_plusBtn.SendMessage("ChangeColor", false);
		}

		// ブースト率計算
		_compoundRight.spriteName = "Icon_Sim_BrdH_Probability" + GetGetCompoundImageId(_hintData.ratio + GetBoostUpRate());
		_compoundRightLabel.text = GetCompound(_hintData.ratio + GetBoostUpRate());

		// ジュエル必要数計算
		if(1 < _boostUp){
			int num = (int)Math.Pow(2, _boostUp - 1);
			_needJewel = _hintData.nesJewel * num;
		}
		else if(_boostUp == 1){
			_needJewel = _hintData.nesJewel;
		}
		else{
			_needJewel = 0;
		}
		_jewelNum.text = _needJewel.ToString();

		// 購入ボタン
		if(_boostUp <= 0){
			_boostBuyBtn.GetComponent<Collider>().enabled = false;
			_boostBuyBtn.SendMessage("ChangeColor", true);
		}
		else{
			_boostBuyBtn.GetComponent<Collider>().enabled = true;
			_boostBuyBtn.SendMessage("ChangeColor", false);
		}

		// 上昇値
		raiseFor.text = string.Format(Localization.Get("BreedHintBuyJewel"), _needJewel);

		ChangeRight();
	}

	int GetBoostUpRate()
	{
		int boostUp = 0;
		if(0 < _boostUp)
			boostUp = (int)Dinosaur.GetBoostUpRate(_hintData.boostUpRate, _hintData.boostUpgradeRate, _boostUp);
		
		return boostUp;
	}

	int GetCompoundIndex(int ratio)
	{
		int compoundIndex = 0;
		// Returns the first band whose inclusive start..end range holds the ratio. If no band
		// matches, it falls back to index 0.
		for(int i=0; i<DApiReceiverData.masterBreedBoostCompounds.Length; i++){
			MasterBreedBoostCompound compound = DApiReceiverData.masterBreedBoostCompounds[i];
			if(compound.startRatio <= ratio && ratio <= compound.endRatio){
				compoundIndex = i;
				break;
			}
		}
		return compoundIndex;
	}

	string GetCompound(int ratio)
	{
		return COMPOUNDING[GetCompoundIndex(ratio)];
	}

	string GetGetCompoundImageId(int ratio)
	{
		return (GetCompoundIndex(ratio) + 1).ToString();
	}

	void ChangeRight()
	{
		// Centres the band label and the "+" row together on x = 124. Widths 80 and 20 give a half
		// width of 50, so the label starts at 74 and the "+" row at 154.
		float harfWidth = _compoundRightLabel.width + boostPlus.width;
		harfWidth /= 2f;

		float halfRight = 124f;		// ブースト率and上昇値の右側半分の横座標位置

		Vector3 v = _compoundRightLabel.gameObject.transform.localPosition;
		_compoundRightLabel.gameObject.transform.localPosition = new Vector3(halfRight - harfWidth, v.y, v.z);

		v = boostPlus.gameObject.transform.localPosition;
		boostPlus.gameObject.transform.localPosition = new Vector3(_compoundRightLabel.gameObject.transform.localPosition.x + _compoundRightLabel.width, v.y, v.z);
	}
	
	private void ButtonMessageReceiver(string val){
		if ( BusyDialog() ){
			return;
		}
		
		switch (val) {
		case "Close":
			CloseDialog(true, true);
			break;
		case "BoostBuyBtn":
			// Having exactly the needed jewels is enough. This method does not change the jewel
			// count; the amount is passed to the callback.
			if(_needJewel <= DApiReceiverData.playerData.statusInfo.jewels){
				SoundManager.PlaySE(SoundManager.SE_TYPE.BATTLE_EGG_GET);
				_hintCard.UpdateBoostUp(_boostUp);
				if(_callback != null){
					_callback(_dragonId, _boostUp, _needJewel);
				}
				CloseDialog(true, true);
			}
			else{
				SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
				// Only the main page and the breeding cave get a shortage dialog. For any other
				// page kind, only the sound plays.
				if(_pageKind == Page_Kind.MAIN){
					MainGUI.GetMainGUI().SetShortageDialog(ShortageDialog.Value.jewel, _needJewel,this.gameObject);
				}
				else if(_pageKind == Page_Kind.BreedCave){
					BreedingCave.GetBreedCave().SetShortageDialog(ShortageDialog.Value.jewel, _needJewel,this.gameObject);
				}
			}
			break;
		case "MinusBtn":
			CalcBoostUpDown(false);
			SetBoostUpDown();
			break;
		case "PlusBtn":
			CalcBoostUpDown(true);
			SetBoostUpDown();
			break;
		}
	}
	
	protected override void AndroidBackButton(){
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject)){
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
			ButtonMessageReceiver("Close");
		}
	}

}
