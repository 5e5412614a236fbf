/*
 * Keeps static, process-wide tutorial state: the current step id lives in
 * playerData.tutorialClearId, and SetNextTutorialEvent writes it, resets tutorialCount and marks
 * the tutorial complete only at EVENT_FIRST_TUTORIAL_FINISH. InTutorialNow combines that state
 * with the nowTutorial flag refreshed by CheckTutorialStatus, and TopRightButtonManager checks it
 * to hide its buttons. A separate pair of phase fields tracks the battle item tutorial, gated on
 * playerData.battleItemtutorialEnd. SetTutorialArrow places and orients an arrow from a position
 * given as screen fractions.
 */
using UnityEngine;

public class TutorialController
{
	/// <summary>
	/// Reset to 0 whenever the step changes.
	/// </summary>
	public static int tutorialCount = 0;

	private static bool nowTutorial;

	public const int BATTLE_ITEM_TUTORIAL_AREA_ID = 10;
	public const int BATTLE_ITEM_TUTORIAL_ITEM_ID = 1;
	public const int BATTLE_ITEM_TUTORIAL_ADD_VALUE = 10;
	public const int JURASSIC_ERA_UNLOCK_COUNT = 10;

	public enum TutorialState		//チュートリアルの状態管理
	{
		STATE_PROGRESS = 0,		//進行中
		STATE_COMPLETE,			//完了
	}
	/// <summary>
	/// Starts as COMPLETE, so InTutorialNow is false until Init or SetNextTutorialEvent runs.
	/// </summary>
	private static int _currentTutorialState = (int)TutorialState.STATE_COMPLETE;		//状態変数
	
	public enum TutorialEvent     //チュートリアルの状態遷移
	{
		EVENT_GOALS = 0,//目標表示、進行度表示後
		EVENT_BUY_HABITATS,	//住処の購入完了後
		EVENT_BUILD_HABITATS,	//住処の設立完了後
		EVENT_FINISH_HABITATS,	//住処の設立完了メッセージ表示後

		EVENT_BUY_EGG,	//エサ小屋の購入直前(卵の購入完了後)
		EVENT_PLACE_EGG, //卵の設置直前（設置確認){
		EVENT_FINISH_PLACE_EGG, 		//卵の設置中(卵ベースの設置完了メッセージ表示後
		EVENT_DINOSAUR_COLLECTION,		//図鑑の見方説明完了後
		
		EVENT_BUY_FOODHOUSE,	//エサ小屋の購入完了後
		EVENT_MAKE_FOOD,		//エサの作成開始メッセージ表示後

		EVENT_MAKEING_FOOD,		//エサの作成中クリック
		EVENT_FINISH_FOOD,		//エサの作成完了メッセージ表示後
		EVENT_FEED_DINOSAUR,	//エサを選択してから、卵の育成を開始するまで
		EVENT_FEED_DINOSAUR_FINISH,	//エサの育成完了表示後

		EVENT_CHANGE_DINOSAUR_NAME,	//名前を変えるメッセージ表示後

		EVENT_BATTLE_ATTACK_AREA_1,	//バトルの説明画面表示後
		EVENT_BATTLE_ATTACK_AREA_1_FINISH,	//バトルの説明画面表示後

		EVENT_EGG_STORAGE,					//二つ目の卵の入手説明後にチュートリアルを表示する

		EVENT_PLACE_EGG_2,				//カルノタウルスの卵のセット完了メッセージ表示後
		EVENT_FINISH_PLACE_EGG_2,				//カルノタウルスの卵のセット完了メッセージ表示後
		EVENT_FEED_DINOSAUR_2,	//エサを選択してから、卵の育成を開始するまで
		EVENT_FEED_DINOSAUR_FINISH_2,	//エサの育成完了表示後
		
		EVENT_BREED,	//繁殖開始説明
		EVENT_BREED_PLACE,	//繁殖開始説明
		EVENT_BUY_HABITATS_2,	//住処の購入完了後
		EVENT_BUILD_HABITATS_2,	//住処の設立完了後
		EVENT_PLACE_EGG_3,	//繁殖結果の卵の設置直前（設置確認){
		EVENT_FIRST_TUTORIAL_FINISH_MSG,	//チュートリアル最後のメッセージ
		EVENT_FIRST_TUTORIAL_FINISH,	//チュートリアル最後のメッセージ
	}

	public static void Init(int currentEvent)
	{
		SetNextTutorialEvent(currentEvent);
		CheckTutorialStatus();
	}

	public static void Init()
	{
		// Resumes from the step id already stored in the player data.
		Init(DinosaurLib.DApiReceiverData.playerData.tutorialClearId);
	}

    public static bool InTutorialNow()
    {
       	// True only while the state is PROGRESS and the flag from CheckTutorialStatus is set.
       	if (_currentTutorialState == (int)TutorialState.STATE_PROGRESS)
		{
			return nowTutorial;
		}
		return false;
    }

	public static void CheckTutorialStatus()						//これからチュートリアルに突入するかチェック
	{
		nowTutorial = CheckTutorialConditionalBranch();//個別の判定を行う関数
	}

	static private bool CheckTutorialConditionalBranch()//個別の判定チェック
	{
		// The switch has no cases, so the result is true for every tutorialClearId.
		bool ret = true;
		switch (DinosaurLib.DApiReceiverData.playerData.tutorialClearId)
		{
		}
		return ret;
	}

	public static int GetCurrentTutorialEvent()
	{
		return DinosaurLib.DApiReceiverData.playerData.tutorialClearId;
	}

	public static void SetNextTutorialEvent(int nextEvent)
	{
		tutorialCount = 0;
		// The id is written before CheckTutorialStatus, which reads it back from player data.
		DinosaurLib.DApiReceiverData.playerData.tutorialClearId = nextEvent;
		CheckTutorialStatus();

		// Only EVENT_FIRST_TUTORIAL_FINISH (28) completes the tutorial; every other value,
		// including larger ones, sets PROGRESS.
		if (DinosaurLib.DApiReceiverData.playerData.tutorialClearId == (int)TutorialEvent.EVENT_FIRST_TUTORIAL_FINISH)
		{
			_currentTutorialState = (int)TutorialState.STATE_COMPLETE;
		}
		else
		{
			_currentTutorialState = (int)TutorialState.STATE_PROGRESS;
		}
	}

	//=============================================================================================
	//------------------------------			一度きりのチュートリアル			-------------------------------
	public static bool FinishFirstTutorial()
	{
		int tutorialClearId = GetCurrentTutorialEvent();
		return false;
	}

	//=============================================================================================
	//------------------------------			矢印			-------------------------------
	
	public static void SetTutorialArrow(Vector3 pos, Tutorial.ArrowRotation rotation, GameObject tutorialArrow)
	{
		// The rotation enum's value is used directly as degrees around z.
		int angle = (int)rotation;
		tutorialArrow.gameObject.SetActive(true);

		Vector2 screenSize = CameraRevise.GetGameScreenSize();
		// pos holds screen fractions: (0.5, 0.25) on a 1136×640 screen gives (568, 160), truncated
		// to int.
		int posX = (int)(pos.x * screenSize.x);
		int posY = (int)(pos.y * screenSize.y);

		tutorialArrow.transform.localRotation = Quaternion.Euler(0, 0, angle);
		CanMoveAlert canMoveAlert = tutorialArrow.GetComponent<CanMoveAlert>();
		// Arrows pointing at 0 or 180 degrees bob vertically; any other angle bobs horizontally.
		if(angle==0||angle==180){
			canMoveAlert.upDown = true;
		}else{
			canMoveAlert.upDown = false;
		}
		canMoveAlert.UpdateCenterPos(new Vector3(posX, posY, 0));
	}
	
	//=============================================================================================
	//------------------------------			バトル時のアイテムのチュートリアル			-------------------------------
	static TutorialBattleItemSetPhase _tutorialBattleItemSetPhase = TutorialBattleItemSetPhase.NONE;
	/// <summary>
	/// Both phase fields start at NONE and change only through their setters.
	/// </summary>
	static TutorialBattleItemBattlePhase _tutorialBattleItemBattlePhase = TutorialBattleItemBattlePhase.NONE;
	
	public enum TutorialBattleItemEvent		
	{
		NON = 0,
		NEW_USER,
		OLD_END,
		ITEM_SET_END,
		END
	}
	
	public enum TutorialBattleItemSetPhase		//チュートリアルの工程
	{
		NONE = 0,				//行われていない
		PHASE_1_START,			//開始
		PHASE_2_ITEM_PAGE_OPEN,		//アイテムボタンを押しアイテムを選ぶモードへ
		PHASE_3_ITEM_FRAME_SELECT,	//アイテムフレームを選ぶ
		PHASE_4_ITEM_SELECT,		//アイテムを選ぶ
		PHASE_5_ITEM_NUM_SELECT,	//アイテム数を選ぶ
		PHASE_6_ITEM_PAGE_CLOSE	//アイテムモードを終える
	}
	
	public enum TutorialBattleItemBattlePhase		//チュートリアルの工程
	{
		NONE = 0,				//行われていない
		PHASE_1_SHOW_MESSAGE,	//アイテムを使用するように勧めるメッセージ
		PHASE_2_SHOW_MESSAGE,	//二体目使用後。使い方だよメッセージ
		PHASE_3_WAIT_FOR_RECOVERY, //10の位の回復まで待つ
		PHASE_4_SHOW_MESSAGE	//アイテムの説明だよメッセージ
	}
	
	public static bool BattleItemTutorialCheck(int areaId)		
	{
		// Only a new user entering area 10 starts the battle item tutorial.
		if(DinosaurLib.DApiReceiverData.playerData.battleItemtutorialEnd == (int)TutorialBattleItemEvent.NEW_USER && 
			areaId == BATTLE_ITEM_TUTORIAL_AREA_ID)		//新規ユーザーで
		{
			return true;
		}else{
			return false;
		}
	}
	
	//
	//アイテム選択時のフラグまわり
	//
	public static bool InTutorialBattleItemSetPhaseNow()
	{
		// The set phase counts only for a NEW_USER whose phase is not NONE.
		if(DinosaurLib.DApiReceiverData.playerData.battleItemtutorialEnd == (int)TutorialBattleItemEvent.NEW_USER && 
			_tutorialBattleItemSetPhase != TutorialBattleItemSetPhase.NONE){
			return true;	
		}else{
			return false;
		}
	}
	
	public static TutorialBattleItemSetPhase GetTutorialBattleItemSetPhase()
	{
		return _tutorialBattleItemSetPhase;
	}
	
	public static void SetTutorialBattleItemSetPhase(TutorialBattleItemSetPhase tutorialBattleItemSetProgress)
	{
		_tutorialBattleItemSetPhase = tutorialBattleItemSetProgress;
	}
	
	//
	//アイテム使用時のフラグまわり
	//
	public static bool InTutorialBattleItemBattlePhaseNow()
	{
    	// The battle phase counts only once item setting is done (ITEM_SET_END) and its phase is
    	// not NONE.
    	if(DinosaurLib.DApiReceiverData.playerData.battleItemtutorialEnd == (int)TutorialBattleItemEvent.ITEM_SET_END && 
			_tutorialBattleItemBattlePhase != TutorialBattleItemBattlePhase.NONE)
		{
			return true;	
		}else{
			return false;
		}
	}
	
	public static TutorialBattleItemBattlePhase GetTutorialBattleItemBattlePhase()
	{
		return _tutorialBattleItemBattlePhase;
	}
	
	public static void SetTutorialBattleItemBattlePhase(TutorialBattleItemBattlePhase tutorialBattleItemBattlePhase)
	{
		_tutorialBattleItemBattlePhase = tutorialBattleItemBattlePhase;
	}
	
	
}
