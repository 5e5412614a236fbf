/*
 * Shows one ticket in the storage list and relays Trash and Use presses to a root object by
 * SendMessage. The ticket is either a normal map item or a timed event reward. Both Initalize
 * overloads record the root, source data, kind and master id, then SetItem fills the name, icon
 * and NEW marker from the ticket master list. For event rewards, Update refreshes the
 * remaining-time label and periodically asks EggStorage whether the reward is still valid, sending
 * EventItemTicketsDelete to the root when it is not. A Use press is latched by isUseButton until
 * the root clears it through SetIsUseButton.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// チケットストレージのアイテム
/// </summary>
public class TicketStorageItem : MonoBehaviour
{
	/// <summary>
	///　item種別
	/// </summary>
	public enum ItemType{
		Normal,
		EventReward,
	}

    public const string PREFAB_PATH = "Prefab/EggStorage/TicketStorageItem";
    private const string ITEM_ICON_NAME_FORMAT = "Icon_Sim_Str_Ticket{0:d2}";

    public UISprite newIcon;
    public UISprite itemIcon;
    public UILabel name;
    public UILabel _receiveTime;

    private GameObject _root;
    private int _masterId;
    private ItemType _itemType;

    private MapItemData _itemData;
    private StorageEventItemDetailData _itemDetailData;

    private bool isUseButton;

    //ボタン種類
    private enum Button_Kind {
        Use,
        Other
    }

	/// <summary>
	///毎フレーム更新処理を通すには重い処理は一定間隔で行う
	/// </summary>
	const int UpdateTiming = 3;

	/// <summary>
	/// 更新処理をスルーした回数
	/// </summary>
	int updateCounter = 0;
	void Awake() {
		// The label stays hidden unless SetItem shows it for an event reward.
		_receiveTime.gameObject.SetActive (false);
	}
    /// <summary>
    /// 初期化
    /// </summary>
    public void Initalize(MapItemData itemData, GameObject root)
    {
        _root = root;
        _itemData = itemData;
        _itemDetailData = null;
        _itemType = ItemType.Normal;
        _masterId = itemData.masterId;
        
        SetItem();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initalize(StorageEventItemDetailData itemData, GameObject root)
    {
        _root = root;
        _itemData = null;
        _itemDetailData = itemData;
        _itemType = ItemType.EventReward;
        _masterId = _itemDetailData.masterId;
        
        SetItem();
    }
    
    void Update()
    {
        if (gameObject.activeInHierarchy && _itemType == ItemType.EventReward) {
			// The counter first reaches 3 on the fourth frame; it is then reset and incremented to
			// 1, so later validity checks come every third frame while the label updates each
			// frame.
			if (updateCounter >= UpdateTiming) {
                // 限定時間チェック
                if (!EggStorage.CheckEventItemReceiveLimitDays(_itemDetailData)) {
                    _root.SendMessage ("EventItemTicketsDelete", this);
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
        // Ticket master ids start at 1 and are indexed by id minus one.
        MastermTicket mastermTiket = DApiReceiverData.mastermTicketLists[_masterId - 1];
        name.text = mastermTiket.name;
        // "d2" pads the id to two digits, so id 5 gives "Icon_Sim_Str_Ticket05".
        itemIcon.spriteName = string.Format(ITEM_ICON_NAME_FORMAT, mastermTiket.id);
        if (_itemType == ItemType.EventReward) {
            _receiveTime.gameObject.SetActive (true);
            SetLeftTime ();
        }
		UpdateNewIcon();
	}

    /// <summary>
    /// チケットの残り時間表示
    /// </summary>
    private void SetLeftTime ()
    {
		// A getKind of 0 shows localized indefinite text instead of a countdown.
		if (_itemDetailData.getKind == 0) {
			_receiveTime.text = Localization.Get ("StorageEventRemainingIndefinite");
			return;
		}
		System.DateTime expDate = new System.DateTime ();
		expDate = _itemDetailData.receiveTime.AddDays (_itemDetailData.validityDays);

        // Whole seconds until receive time plus validityDays; after expiry the value is negative
        // and is passed on as is.
        int leftSec = (int)(expDate - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
        _receiveTime.text = Util.StorageRemainingTimeStr (leftSec);
    }

    /// <summary>
    /// ボタン押下処理
    /// </summary>
    /// <param name="val">SendMessage引数</param>
    private void ButtonMessageReceiver(string val)
    {
        // Presses are ignored while a dialog is busy.
        if (Dialog.BusyDialog()) {
            return;
        }

        switch (val)
        {
            case "TrashBtn":
                if (!TutorialAction(Button_Kind.Other)) {
                    return;
                }
                _root.SendMessage("TrashTicketBtn", this);
                break;
            case "UseBtn":
                if (!TutorialAction(Button_Kind.Use)) {
                    return;
                }
                // Further Use presses are dropped until the root calls SetIsUseButton(false).
                if(isUseButton)
                {
                    return;
                }
                isUseButton = true;
                _root.SendMessage("UseTicketBtn", this);
                break;
        }
    }

    /// <summary>
    /// 開封ボタンの多重押下防止向け
    /// </summary>
    /// <param name="val">If set to <c>true</c> value.</param>
    public void SetIsUseButton(bool val)
    {
        isUseButton = val;
    }

    /// <summary>
    /// チケットの種類を返す
    /// </summary>
    public int GetItemId()
    {
        return _masterId;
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
            // Normal tickets read viewCnt from their map item data, and event rewards from their
            // detail data; NEW shows while it is 0.
            if (_itemData.viewCnt == 0) {
                newIcon.enabled = true;
            } else {
                newIcon.enabled = false;
            }
        } else if (_itemType == ItemType.EventReward ) {
            if (_itemDetailData.viewCnt == 0) {
                newIcon.enabled = true;
            } else {
                newIcon.enabled = false;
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
            // Any button on a ticket is refused while a tutorial is running.
            ret = false;
        }
        return ret;
    }
}
