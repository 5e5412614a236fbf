/*
 * Draws one square of the battle map from a MassItem and passes taps on it to a root object.
 * Initalize stores the data, then picks boss or normal setup from bossDragonId; each setup picks a
 * Status whose integer value indexes StatusData for the sprite, so the enum order and the array
 * order must match. Cleared squares and the next playable square show the no label; others show
 * challengeAreaNo. Progress comes from DApiReceiverData.playerData.clearAreaId, where the next
 * playable area is clearAreaId + 1. CheckTutorial then destroys the tutorial arrow unless the
 * current tutorial step keeps it.
 */
using UnityEngine;
using DinosaurLib;

public class MassUnit : MonoBehaviour
{
	public UILabel no;
	public UILabel challengeAreaNo;
	public UISprite image;
	private MassItem massItem;
	private GameObject _root;
	private Status _status;

    /// <summary>
    /// sprite名
    /// </summary>
    public static string[] StatusData = new string[]{
        //--普通のエリア--
        "Icon_Battle_Adv_AreaPosition1"/*挑戦したことがない　＆　ドラゴンコレクションなし*/
		,"Icon_Battle_Adv_AreaPosition3"/*エリアクリア*/
		,"Icon_Battle_Adv_AreaPosition2"/*⇒　矢印付き黒枠*/
		,"Icon_Battle_Adv_AreaPosition4"/*挑戦できない　＆　ドラゴンコレクションあり*/
		,"Icon_Battle_Adv_AreaPosition5"/*挑戦できる　＆　ドラゴンコレクションあり*/

        //------☆スペシャルエリア-----
        ,"Icon_Battle_Adv_AreaPosition6"/*挑戦したことない*/
		,"Icon_Battle_Adv_AreaPosition7"/*⇒プレイ中*/
		,"Icon_Battle_Adv_AreaPosition8"/*クリア済み*/
    };
    
    /// <summary>
    /// 状態
    /// </summary>
    [SerializeField]
    public enum Status
    {
        //--普通のエリア--
        NoClearKey,     /*挑戦したことがない　＆　ドラゴンコレクションなし*/
        AreaClear,/*エリアクリア*/
        NextArea,/*⇒　矢印付き黒枠*/
        NoClearNoKey,   /*挑戦できない　＆　ドラゴンコレクションあり*/
        NextAreaKey,/*挑戦できる　＆　ドラゴンコレクションあり*/

        //------☆スペシャルエリア-----
        bossNoClear,    /*挑戦したことない*/
        bossPlay,/*⇒プレイ中*/
        bossClear,      /*クリア済み*/
    }

	public GameObject _arrow;

	void Awake(){
	}
	
	public void Initalize(MassItem itemInfo,GameObject root){
		
		this.massItem = itemInfo;
		this._root = root;
		
		this.no.text = this.massItem.no.ToString();
		this.challengeAreaNo.text = this.massItem.no.ToString();
		// By default challengeAreaNo is shown; the setups switch to no for cleared or next
		// squares.
		this.no.enabled = false;
		this.challengeAreaNo.enabled = true;

		// ボスマスと通常マスでは表示が異なるので分けて処理
		if (itemInfo.masterBattleAreaInfo.bossDragonId > 0) {
			this.BossMassSetting ();
		}else{
			this.NoBossMassSetting ();
		}
		this.CheckTutorial();
		
	}
	
    /// <summary>
    /// ボスマス
    /// </summary>
    private void BossMassSetting()
    {
        Status status = Status.bossNoClear;
		// Clearing wins over being next: for example, with clearAreaId 9, an uncleared area 10
		// becomes bossPlay and area 12 stays bossNoClear. This path does not set _status.
		if (this.massItem.battleAreaInfoData.clearCnt > 0) {
			status = Status.bossClear;
		}else if (DApiReceiverData.playerData.clearAreaId + 1 == this.massItem.masterBattleAreaInfo.id) {
			status = Status.bossPlay;
		}
        this.image.spriteName = StatusData[(int)status];
        this.image.MakePixelPerfect();
        
        if (this.massItem.battleAreaInfoData.clearCnt > 0 || DApiReceiverData.playerData.clearAreaId + 1 == this.massItem.masterBattleAreaInfo.id) {
            this.no.enabled = true;
            this.challengeAreaNo.enabled = false;
        }
        // Both labels are placed at the same point, since only one of them is shown.
        this.no.gameObject.transform.localPosition = new Vector3(71f, -98f, 0f);
        this.challengeAreaNo.gameObject.transform.localPosition = new Vector3(71f, -98f, 0f);

		// マスクよりサイズを大きくするとクリック判定が隣のマスに乗り移ってしまうので…
		BoxCollider box = this.image.gameObject.GetComponent<BoxCollider>();
		box.center = new Vector3(70f, -49f, 0f);
		// The same collider size is applied again after each tap in ButtonMessageReceiver.
		box.size = new Vector3(145f, 105f, 0f);
    }
	
    /// <summary>
    /// ボスマス以外
    /// </summary>
    private void NoBossMassSetting()
    {
        // The starting state for an uncleared normal square that is neither next nor keyed.
        this._status = Status.NoClearNoKey;
		
		// フラグ初期化
		bool existsKey = false;

		//　ドラゴンコレクションの必須数を満たしているかどうか
		if (this.CheckNecessityDragonKindCount () && !DApiReceiverData.isBattleMapEventActive) {
			existsKey = true;
		}

		// Priority is cleared, then next area (keyed or not), then keyed; for example, with
		// clearAreaId 4, an uncleared area 5 with the key becomes NextAreaKey.
		if (this.massItem.battleAreaInfoData.clearCnt > 0) {
			this._status = Status.AreaClear;
			this.no.enabled = true;
			this.challengeAreaNo.enabled = false;
		}else if (DApiReceiverData.playerData.clearAreaId + 1 == this.massItem.masterBattleAreaInfo.id){
			if (existsKey) {
				this._status = Status.NextAreaKey;
			}else {
				this._status = Status.NextArea;
			}
			this.no.enabled = true;
			this.challengeAreaNo.enabled = false;
		}else if(existsKey){
			this._status = Status.NoClearKey;
		}
		
        this.image.spriteName = StatusData[(int)this._status];
        this.image.MakePixelPerfect();
    }
	
	// ドラゴンコレクションの必須数を満たしているかどうかを返す
	// true: 条件を満たしている、false: 条件を満たしていない
	private bool CheckNecessityDragonKindCount(){
		// ダウンロードした情報から、エリアの解放に必要な個体数を取得する
		bool clear = false;
		// A count of zero or less needs no collection, and that case returns false.
		int dragonKindCount = DApiAccess.GetAreaNecessityDragonKindCount(this.massItem.battleAreaInfoData.areaId);
		if (dragonKindCount > 0) {

			// ダウンロードした情報から、ドラゴンコレクションの個体数を計算する
			int collectionCount = this.CountDragonCollection ();

			// Returns true when the collection count has reached the required count, and false
			// when no count is required.
			if (dragonKindCount <= collectionCount) {
                clear = true;
			}
		}

		return clear;
	}

	// ドラゴンコレクションの個体数を計算する
	private int CountDragonCollection(){
		return Dinosaur.CountDragonCollection();
	}


    /// <summary>
    /// Only the square's own collider or image names are handled; any other name logs an error and
    /// sends nothing.
    /// </summary>
    public void ButtonMessageReceiver(string buttonName){
        switch(buttonName){
		case "MassCollider":
		case "massImg":
			// The arrow is removed before the root is told, and OnMassUnit receives the whole
			// MassItem.
			this.TutorialAction();
			_root.SendMessage ("OnMassUnit", massItem);
			if (this.massItem.masterBattleAreaInfo.bossDragonId > 0) {
				BoxCollider box = this.image.gameObject.GetComponent<BoxCollider>();	
				box.center = new Vector3(70f, -49f, 0f);
				box.size = new Vector3(145f, 105f, 0f);
			}
			break;
		default:
			DebugPlayMode.LogError("ERROR: MassUnit.cs ButtonMessageReceiver() 登録されていないボタンからのメッセージング");
			break;
        }
    }

	private void CheckTutorial(){

		// 戦闘マップチュートリアルのマス表示制限
		if (this.massItem.no > 5) {
			Destroy(this._arrow.gameObject);
			return;
		}

		if(TutorialController.InTutorialNow())
        {
            int currentEvent = TutorialController.GetCurrentTutorialEvent();

            switch (currentEvent)
            {
				case (int)TutorialController.TutorialEvent.EVENT_BATTLE_ATTACK_AREA_1 :
					// TutorialControllerと比較して…
					if (TutorialController.tutorialCount == 1) {
						// 1枚目のマスA以外は矢印を非表示に
						if (this.massItem.no != 1) {
							Destroy(this._arrow.gameObject);
						}
					}
					break;
				default:
					// 戦闘マップのチュートリアルで発生するレベルで矢印マークを非表示にする
					Destroy(this._arrow.gameObject);
					break;

			}

		}
		else
		{
			//チュートリアル外では全て非表示
			Destroy(this._arrow.gameObject);
		}
	}

	private void TutorialAction(){
		if (TutorialController.InTutorialNow()) {
			// Tapping a square during the tutorial removes its arrow.
			Destroy(this._arrow.gameObject);
		}
	}
}
