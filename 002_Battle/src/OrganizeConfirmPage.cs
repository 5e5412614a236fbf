/*
 * Fills a confirmation screen shown before an adventure battle. Each time the object is enabled it
 * writes the stage, battle count, energy cost and average rarity labels, and shows the leader
 * skills of the player's leader and the rented friend. It then rebuilds the member icons and
 * equipped item buttons and sets the tutorial arrows. Data comes from the static player data and
 * from singleton accessors of other screens. Awake resolves the grid children by path and stores
 * the instance statically, so every refresh in OnEnable relies on those references.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using DinosaurLib;

using UnityEngine;

public class OrganizeConfirmPage : MonoBehaviour
{
	/// <summary>
	/// Holds the most recently awakened instance; cleared in OnDestroy.
	/// </summary>
	static OrganizeConfirmPage _mySelf;

	public UILabel stageInfo;

	public UILabel battleCount;

	public UILabel energyCount;

	public UILabel leaderSkillName;

	public UILabel leaderSkillInfo;

	public UILabel friendLeaderSkillName;

	public UILabel friendLeaderSkillInfo;

	public UILabel friendSkillCap;

	public UILabel NoSkillCap;

    [SerializeField]
    private UILabel aveRarity;

	
    //チュートリアル指示矢印
    [SerializeField]
    public GameObject secondTutorialArrow;
    /// <summary>
    /// Chosen by CheckForItemRefill or CheckForPotions during SetParam, and reset to NULL whenever
    /// neither applies; read by other code through TutorialItemHelperType.
    /// </summary>
    ItemHelperType tutorialItemHelper;

	/// <summary>
	/// Both paths are resolved once in Awake relative to this object; if the hierarchy changes,
	/// Find returns null and the following .gameObject access throws.
	/// </summary>
	const string DRAGON_GRID_PATH = "Manage/bg/CharaGrid";
	const string ITEM_GRID_PATH = "ManageItem/bg/ItemBg/ItemGrid";
	GameObject _dradonGrid;
	/// <summary>
	/// Replaced by a new object on every ClearItemCards call, so any reference to the old grid held
	/// elsewhere goes stale.
	/// </summary>
	UIGrid _itemGrid;

	//!チュートリアル指示矢印
	public GameObject _battleArrow;
	public GameObject _battleItemArrow;

	//! 使用可能なキャラ5体+レンタルフレンド１体分の、アイコンParent位置マス
	Vector3 [] PlayerCharaPos = {
		new Vector3(14 , -108 , 0),
		new Vector3(117, -108 , 0),
		new Vector3(219, -108 , 0),
		new Vector3(321, -108 , 0),
		new Vector3(423, -108 , 0),
		new Vector3(526, -108 , 0)
	};

	//! 選択出来るボタン
	[SerializeField]
	private GameObject [] _button;


	/// <summary>
	/// Reflects only the result of the last SetParam run, i.e. the last time the page was enabled.
	/// </summary>
	public ItemHelperType TutorialItemHelperType{
		get{
			return tutorialItemHelper;
		}
	}

	// Awake.
	private void Awake()
	{
		_mySelf = this;

		_dradonGrid = gameObject.transform.Find(DRAGON_GRID_PATH).gameObject;

		_itemGrid = gameObject.transform.Find(ITEM_GRID_PATH).gameObject.GetComponent<UIGrid>();

		//!チュートリアル指示矢印
		_battleArrow.gameObject.SetActive(false);
	}


    //OnEnable.
	void OnEnable()
	{
		// SetParam also picks tutorialItemHelper and the second arrow; CheckTutorial runs last so
		// the arrow states it sets win over earlier ones.
		SetParam();
		SetDragonIcon();
		adjustFriendSkill();
		SetItem();
		// Hidden on every enable; CheckTutorial turns it back on only in the battle item
		// tutorial's first phase.
		_battleItemArrow.gameObject.SetActive( false );
		CheckTutorial();	
    }


	void OnDestroy()
	{
		_mySelf = null;
	}

	// MyPage取得.
	public static OrganizeConfirmPage GetOrganizeConfirmPage()
	{
		// Returns null before any Awake and after the instance is destroyed.
		return _mySelf;
	}

    void SetParam() {
        MassItem battleinfo = AdventerMenuGUI.GetAdventerMenuGUI().GetMassInfo();
        // With no selected square nothing below runs, so the labels keep whatever they showed
        // before and the tutorial arrow is not updated.
        if (battleinfo == null) return;
        // A difficulty other than Normal or Hard leaves the three stage labels unchanged but still
        // updates the skills and rarity.
        switch (AdventureGUI.GetAdventureGUI().SelectedDifficulty) {
            case MassItem.Difficulty.Normal:
                this.stageInfo.text = string.Format(Localization.Get("BattleMapStartAdventureArea"), battleinfo.masterBattleAreaInfo.id);
                this.battleCount.text = battleinfo.masterBattleAreaInfo.battleCount.ToString();
                this.energyCount.text = battleinfo.masterBattleAreaInfo.consumptionEnergy.ToString();
                break;
            case MassItem.Difficulty.Hard:
                // Hard areas show their id minus PlayerDataConst.HardModeOffset, not the raw id.
                this.stageInfo.text = string.Format(Localization.Get("BattleMapStartAdventureArea"), battleinfo.masterBattleAreaInfoHard.id - PlayerDataConst.HardModeOffset);
                this.battleCount.text = battleinfo.masterBattleAreaInfoHard.battleCount.ToString();
                this.energyCount.text = battleinfo.masterBattleAreaInfoHard.consumptionEnergy.ToString();
                break;
        }
        
        SetLeaderSkill();

        //フルバトルメンバーがいる場合は★を更新
        double aveRarity = Dinosaur.CalAverageBattleMemberRarity();
        // The "0.0" format keeps one decimal, e.g. an average of 3.46 shows as "3.5".
        this.aveRarity.text = aveRarity.ToString("0.0");


        //チュートリアルインフォの取得
        if ( battleinfo.battleAreaInfoData.areaId == 13 &&
             DApiReceiverData.playerData.clearAreaId == 12){
            if( CheckForItemRefill () || CheckForPotions()){
                secondTutorialArrow.SetActive ( true );
            }
            else{
                this.tutorialItemHelper = ItemHelperType.NULL;
                secondTutorialArrow.SetActive ( false );
            }
        }
        else{
            this.tutorialItemHelper = ItemHelperType.NULL;
            secondTutorialArrow.SetActive ( false );
        }
    }

    //フレンドのリーダースキルを表示
    void SetLeaderSkill() {
        // Without a friend select page the method returns before touching either the friend's or
        // the player's own leader skill labels.
        if (FriendSelectPage.GetFriendSelectPage() == null) {
            return;
        }

        PlayerFriendData wPlayerFriendData = FriendSelectPage.GetFriendSelectPage().GetPlayerFriendData();
        // Also skips the player's own leader skill, which is only filled further down.
        if (wPlayerFriendData == null) return;//アサートの必要はない

        MasterDinosaur wFriendDinosaur = Dinosaur.GetMasterData(wPlayerFriendData.dragonMasId);
        // A skill is shown only when both the skill object exists and its id is nonzero.
        if (wFriendDinosaur.battleLeaderSkill != null && wFriendDinosaur.battleLeaderSkillId != 0) {
            //フレンドリーダースキル表示
            friendLeaderSkillName.text = wFriendDinosaur.battleLeaderSkill.name;
            friendLeaderSkillInfo.text = wFriendDinosaur.battleLeaderSkill.info;
        }
        else {
            //フレンドリーダースキル空白
            friendLeaderSkillName.text = "  -";
            friendLeaderSkillInfo.text = "";
        }

        //フレンドリーダースキル習得データによる表示非表示
        if (wPlayerFriendData.status == 20) {
            Color currentColor = friendLeaderSkillInfo.color;
            friendLeaderSkillInfo.color = new Color(currentColor.r, currentColor.g, currentColor.b, 0.19607843f);

            currentColor = friendLeaderSkillName.color;
            friendLeaderSkillName.color = new Color(currentColor.r, currentColor.g, currentColor.b, 0.19607843f);

            currentColor = friendSkillCap.color;
            friendSkillCap.color = new Color(currentColor.r, currentColor.g, currentColor.b, 0.19607843f);
            //リーダースキルなしキャップ表示
            NoSkillCap.gameObject.SetActive(true);
        }
        else {
            friendLeaderSkillInfo.alpha = 1f;
            friendLeaderSkillName.alpha = 1f;
            friendSkillCap.alpha = 1f;
            //リーダースキルなしキャップ非表示
            NoSkillCap.gameObject.SetActive(false);
        }

        /////////////////自身のリーダー取得/////////////////
        BattleMemberData leaderBattleData = null;//自分のリーダー
        // The first member flagged as leader wins; battleMemberData must hold at least
        // BATTLE_MEMBER_LIMIT entries.
        for (int i = 0; i < BattleSettingParam.BATTLE_MEMBER_LIMIT; i++) {
            BattleMemberData wBattleMemberData = DApiReceiverData.playerData.battleMemberData[i];
            if (wBattleMemberData.leader) {
                leaderBattleData = wBattleMemberData;
                break;
            }
        }

		if (leaderBattleData == null) {
			DebugPlayMode.LogError("バトルメンバーにリーダー存在しません");
		}

        //////////////表示する変数の生成//////////////////
        DinosaurData wLeaderDinosaurData = Dinosaur.GetDinosaurData(leaderBattleData.dragonId);
        // The owned dinosaur is looked up by its DateTime id, then its master record by
        // dinosaurMasId.
        MasterDinosaur wMasterDinosaur = Dinosaur.GetMasterData(wLeaderDinosaurData.dinosaurMasId);
        if (wMasterDinosaur.battleLeaderSkill != null && wMasterDinosaur.battleLeaderSkillId != 0) {
            //自分のリーダースキル表示
            leaderSkillName.text = wMasterDinosaur.battleLeaderSkill.name;
            leaderSkillInfo.text = wMasterDinosaur.battleLeaderSkill.info;
        }
        else {
            //自分のリーダースキル空白
            leaderSkillName.text = "-";
            leaderSkillInfo.text = "";
        }
    }

	//! ドラゴンのオブジェクト生成.
	void SetDragonIcon()
	{
		// Destroy is deferred to the end of the frame, so the old icons still exist while the new
		// ones are added.
		ClearDragonCards();
		// Counts placed icons and indexes PlayerCharaPos, so a found leader always takes slot 0.
		int	n = 0;
		//! 自分のリーダー設定.
		for(int i=0;i<BattleSettingParam.BATTLE_MEMBER_LIMIT;i++){
			BattleMemberData wBattleMemberData = DApiReceiverData.playerData.battleMemberData[i];
			if(wBattleMemberData.leader==false)
				continue;//リーダーじゃないので次ぎに進む

			//! 取得したアイコン表示
			GameObject	dcard = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Icon/CharaIcon"));
			dcard.name = n.ToString();
			dcard.transform.parent = _dradonGrid.transform;
            dcard.transform.localPosition = PlayerCharaPos[n];
			dcard.transform.localRotation = Quaternion.identity;
			dcard.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			DinosaurData wDinosaurData = Dinosaur.GetDinosaurData(wBattleMemberData.dragonId);
			dcard.gameObject.GetComponent<CharaIcon>().Initalize(wDinosaurData, new Vector3(0.9f,0.9f,0.9f));

			n++;
			break;
		}
		
		//! 未設定はリーダー除いて５つ
		for(int i=0;i<BattleSettingParam.BATTLE_MEMBER_LIMIT;i++){
			BattleMemberData wBattleMemberData = DApiReceiverData.playerData.battleMemberData[i];
			if(wBattleMemberData.leader)
				continue;//リーダー

			DinosaurData wDinosaurData = Dinosaur.GetDinosaurData(wBattleMemberData.dragonId);

			// A dragonId in year 2000 is treated as an empty slot and gets no icon.
			if(wBattleMemberData.dragonId.Year == 2000){
				//!	YEAR == 2000 は nullデータなので次に進む
				continue;
			}

			// An id with no owned dinosaur is rewritten in the shared player data to the empty
			// marker (year 2000, master id 0), so later passes skip it as empty.
			if(wDinosaurData == null){
				//! dragonID :不正
				wBattleMemberData.dragonId = new DateTime(2000,1,1);
				wBattleMemberData.masterId = 0;
				continue;	//次に進む
			}

			//! 取得したアイコン表示
			GameObject	dcard = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Icon/CharaIcon"));
			dcard.name = n.ToString();
			dcard.transform.parent = _dradonGrid.transform;
            dcard.transform.localPosition = PlayerCharaPos[n];
			dcard.transform.localRotation = Quaternion.identity;
			dcard.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			dcard.gameObject.GetComponent<CharaIcon>().Initalize(wDinosaurData, new Vector3(0.9f,0.9f,0.9f));
			
			n++;
		}
		
		//! フレンドのリーダー設定/フレンドもいる場合.
        if (FriendSelectPage.GetFriendSelectPage() == null) return;
		PlayerFriendData wPlayerFriendData = FriendSelectPage.GetFriendSelectPage().GetPlayerFriendData();
        if (wPlayerFriendData == null) return;
        // The friend icon uses a fresh DinosaurData carrying only the master id and exp.
        DinosaurData wFriendDinosaurData = new DinosaurData();
        wFriendDinosaurData.dinosaurMasId = wPlayerFriendData.dragonMasId;
        wFriendDinosaurData.exp = wPlayerFriendData.dragonExp;

        //! 取得したアイコン表示
        GameObject friendDcard = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Icon/CharaIcon"));
        friendDcard.name = n.ToString();
        friendDcard.transform.parent = _dradonGrid.transform;
        // The friend always sits at BATTLE_MEMBER_HELPER_INDEX, whatever n reached; n is used only
        // for its name.
        friendDcard.transform.localPosition = PlayerCharaPos[BattleSettingParam.BATTLE_MEMBER_HELPER_INDEX];
        friendDcard.transform.localRotation = Quaternion.identity;
        friendDcard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        friendDcard.gameObject.GetComponent<CharaIcon>().Initalize(wFriendDinosaurData, new Vector3(0.9f,0.9f, 0.9f));

		StartCoroutine(scrollReset());
	}

	IEnumerator scrollReset()
	{
		yield return null;
	}

	//! アイテム一切合切クリア.
	void	ClearDragonCards()
	{
		// The count is taken first; because Destroy is deferred, the children stay in place and
		// GetChild indices remain valid throughout the loop.
		int	childCnt = _dradonGrid.transform.childCount;
		for(int i = 0; i < childCnt; i++) {
			Transform wTransform = _dradonGrid.transform.GetChild(i);
			Destroy(wTransform.gameObject);
		}
	}

	//! レンタルスキルの配置調整
	void adjustFriendSkill()
	{
		//! リーダースキルの先頭が割と一定だからキャップの位置をそこに持ってくるためのもの.
		float leaderSkillx = friendLeaderSkillName.gameObject.transform.localPosition.x;
		float leaderSkillWidth = friendLeaderSkillName.width;
		Vector3 cap_pos = friendSkillCap.gameObject.transform.localPosition;
		// Puts the cap one label-width left of the name's x, e.g. name x 100 and width 80 put the
		// cap at x 20.
		friendSkillCap.gameObject.transform.localPosition = new Vector3(leaderSkillx - leaderSkillWidth,cap_pos.y,cap_pos.z);
	}

	void SetItem()
	{
		ClearItemCards();
		// Makes one button per setting slot, including empty slots with id 0.
		for (int i = 0; i < DApiReceiverData.playerData.itemData.setting.Length; i++) {
			SettingItem	item = DApiReceiverData.playerData.itemData.setting[i];
			GameObject button =  (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Item/ItemButton"));
			button.transform.parent = _itemGrid.transform;
			button.transform.localPosition = new Vector3(0,0,0);
			button.transform.localRotation = Quaternion.identity;
			button.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			BoxCollider box = button.gameObject.GetComponent<BoxCollider>();
			// With the collider off, NGUI input cannot hit these buttons.
			box.enabled = false;

			if (item.id == 0) {
				//アイテム装備なし
				button.gameObject.GetComponent<ItemButton>().Initalize(i, this.gameObject, item.id, "" , item.value, "" , true, false , true, false, false);
			} else {
				//アイテムがはめ込まれてるやつ
				MasterBattleItem battleItem = Battle.Item.GetMasterBattleItem( item.id);
				// The sprite name pads the id to two digits, e.g. id 7 gives
				// "Icon_Battle_Battle_Item07".
				button.gameObject.GetComponent<ItemButton>().Initalize(i, this.gameObject, item.id, battleItem.name , item.value, string.Format ( "Icon_Battle_Battle_Item{0:d2}" , item.id) , false, false , true, false, false);
			}
		}

		// Repositioning waits one frame in ItemGridReset, after all buttons are parented.
		StartCoroutine(ItemGridReset());

	}

	//! アイテム一切合切クリア.
	void	ClearItemCards()
	{
		// The position, parent and layout settings are read before the old grid is destroyed.
		Vector3	p = _itemGrid.transform.localPosition;
		GameObject	headObject = _itemGrid.gameObject.transform.parent.gameObject;

		//! 消す前に詰め込んどいて.
		float cellWidth = _itemGrid.cellWidth;
		float cellHeight = _itemGrid.cellHeight;
		int maxPerLine = _itemGrid.maxPerLine;
		UIGrid.Arrangement arrangement = _itemGrid.arrangement;

		// The old grid is removed only at the end of the frame, but the new grid is a separate
		// empty object, so new buttons never mix with the old ones.
		Destroy(_itemGrid.gameObject);
		_itemGrid = new GameObject("Grid").AddComponent<UIGrid>();
		_itemGrid.transform.parent = headObject.transform;
		_itemGrid.transform.localScale = Vector3.one;
		_itemGrid.transform.localRotation = Quaternion.identity;
		_itemGrid.transform.localPosition = p;

		//! 設定し直し.
		_itemGrid.cellWidth = cellWidth;
		_itemGrid.cellHeight = cellHeight;
		_itemGrid.maxPerLine = maxPerLine;
		_itemGrid.arrangement = arrangement;
	}

	//! アイテムグリッドを整列し直す.
	IEnumerator	ItemGridReset()
	{
        yield return null;
		// Lays out the children using the cell size, maxPerLine and arrangement copied from the
		// old grid.
		_itemGrid.Reposition();
	}

	bool CheckForItemRefill (){
		// Empty slots are skipped; the master item must exist for every nonzero id, since its
		// fillUpCnt is read.
		foreach (var itemSetting in DApiReceiverData.playerData.itemData.setting) {//セーブデータの編集しているアイテム一覧を取得
			if (itemSetting.id == 0) {
				continue;
			}
			MasterBattleItem itemInfo = Battle.Item.GetMasterBattleItem (itemSetting.id);//アイテムのマスターデータ取得
			HavingItem havingItem = Battle.Item.GetHavingItem (itemSetting.id);//所持アイテム情報取得

			// The sum check is true whenever the owned count is nonzero, e.g. slot value 2,
			// fillUpCnt 5, owned 3 selects RefillHelper.
			if (itemSetting.value < itemInfo.fillUpCnt && havingItem != null && (itemSetting.value + havingItem.value) != itemSetting.value) {
				this.tutorialItemHelper = ItemHelperType.RefillHelper;
				return true;
			}
		}
		return false;
	}

	bool CheckForPotions (){
		// Any equipped item with id 1 to 3 makes the method return false at once.
		foreach (var itemSetting in DApiReceiverData.playerData.itemData.setting) {//装備したアイテムの所持数チェック
			if (itemSetting.id == 0) {
				continue;
			}

			//ヒールオンリー 先
			if (itemSetting.id > 0 && itemSetting.id < 4) {
				return false;
			}

		}

		// Checks owned counts of item ids 1, 2 and 3 in order; the first nonzero one selects
		// EquipHelper.
		for (int i = 1; i < 4; i++) {
			HavingItem havingItem = Battle.Item.GetHavingItem (i);//所持アイテム情報取得

			if (havingItem != null && havingItem.value != 0) {
				this.tutorialItemHelper = ItemHelperType.EquipHelper;
				return true;
			}
		}

		return false;
	}

	// ボタンを選択出来ないようにする.
	public void ButtonDisable(){
		// Every entry with a ButtonBase gets ChangeColor(true); entries without one are skipped.
		for(int i = 0;i < _button.Length;i++){
			GameObject obj = _button[i];
			ButtonBase wButtonBase = obj.GetComponent<ButtonBase>();
			if(wButtonBase != null)
			{
                wButtonBase.ChangeColor(true);
			}
		}
	}




	//! 行くボタンの矢印
	private void CheckTutorial()
	{
		// In the tutorial, buttons are disabled and the guide text hidden first; the battle arrow
		// then shows only for EVENT_BATTLE_ATTACK_AREA_1 when tutorialCount is 1, and other events
		// leave it as it was.
		if (TutorialController.InTutorialNow ()) {
			//! チュートリアル中は指定ボタンのみ押せるようにする.
			ButtonDisable();
			
			//! 次に進む説明文は消しておく.
			if( AdventureGUI.GetAdventureGUI() ._tutorial != null ){
				AdventureGUI.GetAdventureGUI() ._tutorial.gameObject.SetActive (false);
			}
			
			//! 行くボタンの矢印.
			int tutorialEvent = TutorialController.GetCurrentTutorialEvent();
			if (tutorialEvent == (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1) {
					if(TutorialController.tutorialCount == 1){
						//! 実戦
						AdventureGUI.GetAdventureGUI().OpenTutorial(true);
						AdventureGUI.GetAdventureGUI()._tutorial.SetInfo(Localization.Get("TutorialBattleArea_GO_Battle"));
						_battleArrow.gameObject.SetActive(true);
					}
					else{
						_battleArrow.gameObject.SetActive(false);
					}

			}
		}else{
			//! チュートリアル以外で行くボタン矢印は消してやる必要がアル.
			_battleArrow.gameObject.SetActive(false);
			if( AdventureGUI.GetAdventureGUI()._tutorial != null ){
				AdventureGUI.GetAdventureGUI()._tutorial.gameObject.SetActive (false);
			}

			MassItem battleinfo = AdventerMenuGUI.GetAdventerMenuGUI().GetMassInfo();
			if( battleinfo == null )
				return;

			//! バトルアイテム説明チュートリアル
			if( TutorialController.BattleItemTutorialCheck( battleinfo.masterBattleAreaInfo.id)){
				// Phase NONE advances to PHASE_1_START and shows the item arrow,
				// PHASE_6_ITEM_PAGE_CLOSE shows the battle arrow, and any other phase changes
				// nothing.
				if( TutorialController.GetTutorialBattleItemSetPhase() == TutorialController.TutorialBattleItemSetPhase.NONE ){
					TutorialController.SetTutorialBattleItemSetPhase( TutorialController.TutorialBattleItemSetPhase.PHASE_1_START );
					AdventureGUI.GetAdventureGUI().OpenTutorial(true);
					AdventureGUI.GetAdventureGUI()._tutorial.SetInfo(Localization.Get("TutorialBattleItem1_1"));
					_battleItemArrow.gameObject.SetActive(true);
				}else if( TutorialController.GetTutorialBattleItemSetPhase() == TutorialController.TutorialBattleItemSetPhase.PHASE_6_ITEM_PAGE_CLOSE ){
					AdventureGUI.GetAdventureGUI().OpenTutorial(true);
					AdventureGUI.GetAdventureGUI()._tutorial.SetInfo(Localization.Get("TutorialBattleItem1_3"));
					_battleArrow.gameObject.SetActive( true );
				}
			}
			
		}
	}

	
	
}
