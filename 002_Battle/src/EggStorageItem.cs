/*
 * Shows one egg in the storage list and relays its button presses to a root object. The egg is
 * either a normal stored egg or a timed event reward. Initalize stores the egg id, root and kind,
 * then SetItem fills the element, name, egg icon, rarity and NEW marker from the dinosaur master
 * data; only the normal overload runs the tutorial check. For event rewards, Update refreshes the
 * remaining-time label and periodically asks EggStorage whether the reward is still valid, sending
 * EventItemEggsDelete to the root when it is not. Sell and Use presses reach the root by
 * SendMessage with this item as argument.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// 卵ストレージのアイテム
/// </summary>
public class EggStorageItem : MonoBehaviour
{
	public enum ItemType{
		Normal,
		EventReward,
	}
    public const string PREFAB_PATH = "Prefab/EggStorage/EggStorageItem";
    private const string DINOSAUR_ICON_NAME_FORMAT = "Card_IconElement{0}";

    public UISprite element;
    public UISprite newIcon;
    public UISprite eggIcon;
    public UILabel name;

    private GameObject _root;
    private int _egg;
    private ItemType _itemType;

    private StorageEventItemDetailData _itemDetailData;

	/// <summary>
	/// 使う誘導矢印
	/// </summary>
    public GameObject _arrow;

    /// <summary>
    /// レアリティ表示スプライト
    /// </summary>
    [SerializeField]
    private UISprite rarity;

    /// <summary>
    /// レアリティ表示用文字列
    /// </summary>
    private const string RarityStringFormat = "Icon_Sim_Dlg_NumberRarity{0}";

    public UILabel _receiveTime;
    
    //ボタン種類
    private enum Button_Kind {
        Use,
        Other
    }

    /// <summary>
    /// 毎フレーム更新処理を通すには重い処理は一定間隔で行う
    /// </summary>
    const int UpdateTiming = 3;

    /// <summary>
    /// 更新処理をスルーした回数
    /// </summary>
    int updateCounter = 0;

    /// <summary>
    /// The arrow and time label start hidden; SetItem shows the label only for event rewards, and
    /// TutorialCheck shows the arrow.
    /// </summary>
    void Awake() {
		_arrow.gameObject.SetActive(false);
		_receiveTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initalize(int egg, GameObject root)
    {
        _root = root;
        _egg = egg;
        _itemDetailData = null;
        _itemType = ItemType.Normal;
        
        SetItem();
        
        TutorialCheck();
    }
    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initalize(StorageEventItemDetailData itemData, GameObject root)
    {
        _root = root;
        // The reward's masterId serves as the egg id, used for the dinosaur master, the icon and
        // GetEggId.
        _egg = itemData.masterId;
        _itemDetailData = itemData;
        _itemType = ItemType.EventReward;
        
        SetItem();
    }

    void Update()
    {
        if (gameObject.activeInHierarchy && _itemType == ItemType.EventReward) {
            // The counter starts at 0 and increments every frame. The validity check first runs on
            // the fourth frame, when the counter reaches 3. It is then reset to 0 and incremented
            // to 1, so later checks come every third frame. The label still refreshes each frame.
            if (updateCounter >= UpdateTiming) {
                // 限定時間チェック
                if (!EggStorage.CheckEventItemReceiveLimitDays(_itemDetailData)) {
                    _root.SendMessage ("EventItemEggsDelete", this);
                }
                updateCounter = 0;
            }
            // 残り時間表示
            SetLeftTime ();
            updateCounter ++;
        }
    }
    /// <summary>
    /// アイテムのテキスト情報設定
    /// </summary>
    private void SetItem()
    {
        // The egg id is used directly as the dinosaur master id.
        MasterDinosaur dinosaur = Dinosaur.GetMasterData(_egg);

        element.spriteName = string.Format(DINOSAUR_ICON_NAME_FORMAT, dinosaur.dinosaurAttributeId);
        name.text = dinosaur.name;
        // "d3" pads to three digits, so egg 7 gives "Egg007".
        eggIcon.spriteName = string.Format("Egg{0:d3}", _egg);
        if (_itemType == ItemType.EventReward) {
            _receiveTime.gameObject.SetActive (true);
            SetLeftTime ();
        }
        UpdateNewIcon();
        rarity.spriteName = string.Format(RarityStringFormat, (int)dinosaur.rarity);
    }

    /// <summary>
    /// 卵の残り時間表示
    /// </summary>
    private void SetLeftTime ()
    {
		// A getKind of 0 shows localized indefinite text instead of a countdown.
		if (_itemDetailData.getKind == 0) {
			_receiveTime.text = Localization.Get ("StorageEventRemainingIndefinite");
			return;
		}
		System.DateTime expDate = _itemDetailData.receiveTime.AddDays (_itemDetailData.validityDays);
        // Expiry is receive time plus validityDays. For example, with 3 days of validity and 2
        // days 1 hour elapsed, leftSec is 259200 - 176400 = 82800; after expiry it goes negative
        // and is passed on unchanged.
        int leftSec = (int)(expDate - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
        _receiveTime.text = Util.StorageRemainingTimeStr (leftSec);
    }
    /// <summary>
    /// ボタン押下処理
    /// </summary>
    /// <param name="val">SendMessage引数</param>
    private void ButtonMessageReceiver(string val)
    {
        // Presses are ignored entirely while a dialog is busy.
        if (Dialog.BusyDialog()) {
            return;
        }

        switch (val)
        {
            case "SellBtn":
                // During a tutorial, TutorialAction blocks Sell and allows Use, moving the
                // tutorial on to the next event.
                if (!TutorialAction(Button_Kind.Other)) {
                    return;
                }
                _root.SendMessage("SellBtn", this);
                break;
            case "UseBtn":
                if (!TutorialAction(Button_Kind.Use)) {
                    return;
                }
                _root.SendMessage("UseBtn", this);
                break;
        }
    }

    /// <summary>
    /// 卵の種類を返す
    /// </summary>
    public int GetEggId()
    {
        return _egg;
    }

    /// <summary>
    /// item種類を返す
    /// </summary>
    public ItemType GetItemType()
    {
        return _itemType;
    }
    /// <summary>
    /// NEWアイコン更新
    /// </summary>
    public void UpdateNewIcon()
    {
        if (_itemType == ItemType.Normal) {
            // eggStorage is indexed by egg id minus one, so ids start at 1; NEW shows while the
            // egg's referCount is still 0.
            if(DApiReceiverData.playerData.playerViewManege.eggStorage[_egg - 1].referCount == 0)
            {
                newIcon.enabled = true;
            }
            else
            {
                newIcon.enabled = false;
            }
        } else if (_itemType == ItemType.EventReward ) {
            // Event rewards show NEW while their own viewCnt is 0.
            if (_itemDetailData.viewCnt == 0) {
                newIcon.enabled = true;
            } else {
                newIcon.enabled = false;
            }
        }
    }
    
    /// <summary>
    /// チュートリアルチェック
    /// </summary>
    private void TutorialCheck()
    {
        if (TutorialController.InTutorialNow())
        {
            int eventNum = TutorialController.GetCurrentTutorialEvent();
            switch (eventNum)
            {
                case (int)TutorialController.TutorialEvent.EVENT_EGG_STORAGE:
                    {
                    	// Each normal item initialized during this tutorial event bumps the shared
                    	// tutorialCount once and shows its own arrow.
                    	TutorialController.tutorialCount++;
                       	//孵化誘導
						_arrow.gameObject.SetActive (true);
                    }
                    break;
            }
        }
    }
	/// <summary>
	/// ボタン押下可能かどうかの判定
	/// </summary>
	private bool TutorialAction(Button_Kind kind)
	{
		bool ret = true;
        if (TutorialController.InTutorialNow())
		{
			switch(kind)
			{
				case Button_Kind.Use:
					TutorialController.SetNextTutorialEvent((int)TutorialController.TutorialEvent.EVENT_PLACE_EGG_2);
					ret = true;
					break;
				default:
					ret = false;
					break;
			}
		}
		return ret;
	}
}
