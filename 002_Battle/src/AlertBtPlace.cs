/*
 * Dialog for one egg in a nest. It shows the egg's name and a still sprite, and offers place, sell
 * and close buttons. Initalize finds the egg's master data through the nest and keeps the nest and
 * egg index. Every button press passes through TutorialAction first, so during the tutorial only
 * placing goes through. Selling opens a separate sell dialog that is given this object, and
 * SellDinosaur then sells the egg and closes the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;
using DinosaurLib;

public class AlertBtPlace : Dialog
{
    public const string PREFAB_PATH = "Prefab/AlertDialog/AlertBtPlace";

	enum Button_Kind
	{
		PLACE,
		SELL,
		CLOSE,
	}
	
	[SerializeField]
    private UILabel _title;
	[SerializeField]
    private UILabel _word;
		[SerializeField]
	private SsSprite _sSprite;				// 恐竜1
	
    private MasterDinosaur _eggs; // place対象の卵マスター
    public int eggsID;                    // place対象の卵ID
    private Nest _nest;                     // 卵や恐竜を管理する巣にある管理クラス

    public GameObject _arrow;

    void Awake()
    {
        _arrow.SetActive(false);
    }

	public void Initalize(int id, Nest nest)
	{
		eggsID = id;
		int dropEggId = nest.cEggs[id].cData.dinosaurMasId;
		// The master table is indexed by the master id minus one, so master id 1 reads element 0.
		_eggs = DApiReceiverData.dinosaurMasters[dropEggId - 1];
		_nest = nest;
		
		
		SetAnchorCamera(Page_Kind.MAIN);
		
		// Label
		_title.text = _eggs.name;
		
		// 卵スプライト
		ChangeRenderQueue cgQ = _sSprite.gameObject.GetComponent<ChangeRenderQueue>();

        // The sprite's render queue is set ten above the panel's starting queue. ChangeQueue
        // applies it only after waiting one frame.
        int rq = gameObject.GetComponent <UIPanel>().startingRenderQueue;
        rq += 10;
        StartCoroutine(ChangeQueue(rq));

		_sSprite.AnimFrame = 0;
		_sSprite.Animation = Util.MakeCharaSsAnimation(
			Util.SSFileKind.DragonRGBA, dropEggId, Dinosaur.Generation.GENERATION_1ST);
		// Start and end frame are both set to element 4 of startFlame, so the sprite holds a
		// single frame instead of animating.
		_sSprite._startAnimeFrame = _eggs.motion.startFlame[4];
        _sSprite._endAnimeFrame = _sSprite._startAnimeFrame;
		_sSprite.PlayCount = 0;
		_sSprite.ResetAnimationStatus();
		_sSprite.Play();

        CheckTutorial();
	}

    IEnumerator ChangeQueue(int rq)
    {
        yield return null;
        ChangeRenderQueue cgQ = _sSprite.gameObject.GetComponent<ChangeRenderQueue>();
        cgQ.ChangeQueue(rq);
    }

	private void ButtonMessageReceiver(string val){
		if ( BusyDialog() ){
			return;
		}

		switch (val) {
		case "SetButton":
		   // A false result from TutorialAction ignores the press entirely, and the dialog stays
		   // open.
		   if(TutorialAction(Button_Kind.PLACE) == false)
				return;
			PlaceButtonAction();
            this.CloseDialog(true, true);///ここで最低呼び出しクラスへ戻る
			break;
		case "SellButton":
			if(TutorialAction(Button_Kind.SELL) == false)
				return;
			// Selling does not close this dialog here. The close happens in SellDinosaur, after
			// the sale.
			SellButtonAction();
			break;
		case "Close":
			if(TutorialAction(Button_Kind.CLOSE) == false)
				return;
			this.CloseDialog(true, true);///ここで最低呼び出しクラスへ戻る
			break;
		}
	}

	void PlaceButtonAction(){
		_nest.MStartMoveDragon(eggsID);
		
	}

	void SellButtonAction(){
		// The sell price is half the purchase price, using integer division, so a 15-coin egg
		// sells for 7.
		int sellCoins = _nest.cEggs[eggsID].cMaster.coinsToBuy / 2;
		MainGUI.GetMainGUI().SetSellDialog(SellDialog.SellType.Egg, sellCoins, gameObject);
	}

	/// <summary>
	/// 卵を売却してダイアログを閉じる
	/// </summary>
	private void SellDinosaur(){
		// Removes the egg at the stored index from the nest, calls MSleepObject(true) on the nest,
		// then closes the dialog.
		_nest.MSellEgg((uint)eggsID);
		_nest.MSleepObject(true);
	   this.CloseDialog(true, true);///ここで最低呼び出しクラスへ戻る
	}


	// チュートリアルの矢印表示
	bool CheckTutorial()
	{
		// The arrow is shown only during one of the three place-egg tutorial events and only when
		// tutorialCount is 3. The method always returns true.
		if(TutorialController.InTutorialNow())
		{
			switch(TutorialController.GetCurrentTutorialEvent())
			{
			case (int)TutorialController.TutorialEvent.EVENT_PLACE_EGG:
			case (int)TutorialController.TutorialEvent.EVENT_PLACE_EGG_2:
			case (int)TutorialController.TutorialEvent.EVENT_PLACE_EGG_3:
				if(TutorialController.tutorialCount == 3)
				{
					_arrow.SetActive(true);
				}
				break;
			}
		}
		return true;
	}
	
	// チュートリアルのアクション
	bool TutorialAction(Button_Kind kind)
	{
		// Outside the tutorial every button is allowed. Inside it, sell and close are always
		// refused. Place keeps ret at true in every case, and it raises tutorialCount from 2 to 3
		// only during a place-egg event.
		bool ret = true;
		
		if(TutorialController.InTutorialNow())
		{
			int now = TutorialController.GetCurrentTutorialEvent();
			
			switch(kind)
			{
			case Button_Kind.SELL:
			case Button_Kind.CLOSE:
				return false;

			case Button_Kind.PLACE:
				switch(now)
				{
				case (int)TutorialController.TutorialEvent.EVENT_PLACE_EGG:
				case (int)TutorialController.TutorialEvent.EVENT_PLACE_EGG_2:
				case (int)TutorialController.TutorialEvent.EVENT_PLACE_EGG_3:
					if(TutorialController.tutorialCount == 2)
					{
						if(ObjectCollider.goSelectedObject == null)
						{
							// selectedObjectがnullだと巣を動かせないので,強制的に代入しておく
							Nest nest = GameObjectList.nest.GetComponentInChildren<Nest>();
							ObjectCollider.goSelectedObject = nest.gameObject;
						}
						TutorialController.tutorialCount++;
						ret = true;
					}
					break;
				}
				break;

			default:
				ret = false;
				break;
			}
		}
		return ret;
	}

	/// <summary>
	/// The back key is treated as the Close button, so during the tutorial it is ignored like
	/// Close.
	/// </summary>
	protected override void AndroidBackButton(){
		if (Util.AndroidBackButtonCheck() && Util.IsActiveDialog(this, gameObject)){
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT, false);
			ButtonMessageReceiver("Close");
		}
	}
} // class
