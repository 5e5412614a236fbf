/*
 * Drives a storage screen with four category tabs (eggs, treasures, tickets and event rewards, the
 * last split into egg and ticket sub-tabs). Each tab's item list is built once from the lists in
 * DinosaurLib.DApiReceiverData.playerData and reused on later visits. The view lists kept here are
 * built in the same order as those player data lists, so selling, hatching, opening a treasure, or
 * using and trashing a ticket looks up an item's index in the view list and removes the same index
 * from the player data. View counts on the player data drive the "new" badges: items with viewCnt
 * 0 are counted, and a tab's items are counted as viewed the first time that tab is built. Init
 * must run before any tab is used, and the paths that leave the screen turn empty storage lists
 * into null and destroy this object. Static helpers check event item expiry, schedule a local
 * notification and return a warning for items due to expire within an hour.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Needs its prefab to carry a TicketManager, a UIRoot and a child at STATUS_PANEL_PATH, because
/// Awake, Start and AddStatusPanel look them up on this same object. Each item grid's parent must
/// carry a UIScrollView.
/// </summary>
public class EggStorage : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefab/EggStorage/EggStorage";

	/// <summary>
	/// Public and static, so it is reached through the class rather than an instance. Init closes
	/// any earlier semaphore before replacing it, so at most one open semaphore is held here at a
	/// time.
	/// </summary>
	public static Semaphore _pool;
	/// <summary>
	/// The root object passed to Init. It is hidden while storage is open, and MakeShopPage hands
	/// it to the shop screen.
	/// </summary>
	private GameObject _rootObject;
	private const string STATUS_PANEL_PATH = "Camera/StatusBg";
	private StatusPanel _statusPanel;

	public EggStorageCategoryTab tab;
	public EggStorageEventRewardTab eventRewardTab;
	public GameObject eggsRoot;
	public GameObject treasureRoot;
	public GameObject ticketRoot;
	public GameObject eventRewardRoot;
	public GameObject eventRewardEggsRoot;
	public GameObject eventRewardTicketRoot;

	public UIGrid eggsGrid;
	public UIGrid treasureGrid;
	public UIGrid ticketGrid;
	public UIGrid eventRewardEggsGrid;
	public UIGrid eventRewardTicketGrid;

	public UILabel storageType;
	public GameObject storageFrame;
	public UILabel storageCounter;
	public UISprite storageEventRewardInfoBtn;
	public UILabel underAnnounce;
	public UILabel treasureValue;
	public UILabel ticketValue;
	public UILabel eventRewardValue;
	public UILabel eventRewardTicketValue;

	public TreasureOpen treasureOpen;

	/// <summary>
	/// Taken from this same GameObject in Awake. Every ticket's can-use check and its effect go
	/// through it.
	/// </summary>
	private TicketManager _ticketManager;
	/// <summary>
	/// The scroll views are the parents of the grids and are cached once. The grids themselves are
	/// replaced each time a list is built, but their parent views stay.
	/// </summary>
	private UIScrollView _eggsView;
	private UIScrollView _treasureView;
	private UIScrollView _ticketView;
	private UIScrollView _eventRewardEggsView;
	private UIScrollView _eventRewardTicketView;

	/// <summary>
	/// One hour in seconds (60 × 60 = 3600). SetNotification fires this long before an event item
	/// expires, and CheckDisappearAlertDialog warns when less than this remains.
	/// </summary>
	private const int NotificationTimerSetSec = 60 * 60;
	/// <summary>
	/// Key shared by the cancel and set calls in SetNotification, so each new schedule replaces the
	/// previous one.
	/// </summary>
	private const string NotificationKey = "EggStorageNotificationKey";

	/// <summary>
	/// One view list per tab, filled in the same order as the matching player data list. Removal
	/// code relies on index i meaning the same item in both lists, so the order must never diverge.
	/// </summary>
	private List<EggStorageItem> _eggStorageItem;
	private List<TreasureStorageItem> _treasureStorageItem;
	private List<TicketStorageItem> _ticketStorageItem;
	private List<EggStorageItem> _eventRewardEggStorageItem;
	private List<TicketStorageItem> _eventRewardTicketStorageItem;

	private Tutorial _tutorial;

	/// <summary>
	/// Each flag is set the first time its tab or sub-tab is shown. Later visits only refresh icons
	/// and layout instead of rebuilding. OpenTreasureFinish clears the ticket flag so newly drawn
	/// tickets get built.
	/// </summary>
	private bool _initEggsList = false;
	private bool _initTreasureList = false;
	private bool _initTicketList = false;
	private bool _initEventReward = false;
	private bool _initEventRewardEggsList = false;
	private bool _initEventRewardTicketList = false;

	/// <summary>
	/// Holds the egg chosen for sale until SellDinosaur runs after the sell dialog.
	/// </summary>
	private EggStorageItem _sellItem;
	/// <summary>
	/// Egg chosen in UseBtn. It is kept so NestUpgradeClose can still place it once the nest has
	/// been upgraded.
	/// </summary>
	private EggStorageItem _item;
	/// <summary>
	/// The treasure being opened. It is set in OpenTreasureBtn and removed in OpenTreasureFinish.
	/// </summary>
	private TreasureStorageItem _openTreasureItem;
	private TicketStorageItem _useTicketItem;
	private TicketStorageItem _trashTicketItem;

	private EggStorageItem _eventRewardUseEggItem;
	private EggStorageItem _eventRewardSellEggItem;
	private TicketStorageItem _eventRewardUseTicketItem;
	private TicketStorageItem _eventRewardTrashTicketItem;

	/// <summary>
	/// Carry the ticket and its list item across the orb recovery server call, because
	/// CallBackSetOrbRecovery receives only the API result.
	/// </summary>
	private DinosaurLib.MastermTicket _masterOrb;
	private TicketStorageItem _itemOrb;

	/// <summary>
	/// Counter text; for example, 3 eggs held with a limit of 20 gives "3/20".
	/// </summary>
	private const string COUNTER_FORMAT = "{0}/{1}";

	private const int NEW_LIMIT = 1;

	/// <summary>
	/// Ticket ids drawn when a treasure is opened. OpenTresure fills it, and OpenTreasureFinish
	/// turns each id into a stored ticket.
	/// </summary>
	private List<int> _selectTicketIdList;

	/// <summary>
	/// A single label shared by every tab. SetNoData and SetEventRewardTabNoData hide it first and
	/// then show it only for an empty list.
	/// </summary>
	[SerializeField]
	private UILabel _noDataLabel;

	/// <summary>
	/// Caches components before Init or any tab switch needs them. The scroll views are read from
	/// the grids as placed in the prefab.
	/// </summary>
	private void Awake()
	{
		_ticketManager = gameObject.GetComponent<TicketManager>();
		_eggsView = eggsGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		_treasureView = treasureGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		_ticketView = ticketGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		_eventRewardEggsView = eventRewardEggsGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		_eventRewardTicketView = eventRewardTicketGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
	}

	/// <summary>
	/// Subscribes to AccountManager.returnTips; OnDisable removes the handler again. When a
	/// tutorial is running, the tutorial pointer opens straight away.
	/// </summary>
	private void Start()
	{
		CameraRevise.Revise(GetComponent<UIRoot>());
		AccountManager.returnTips += ReturnTips;
		if (TutorialController.InTutorialNow())
		{
			OpenTutorial();
		}
	}

	/// <summary>
	/// Polls the Android back button every frame.
	/// </summary>
	private void Update()
	{
		AndroidBackButton();
	}

	private void OnEnable()
	{
		// 背景の読込待ち用
		StartCoroutine(DisableNowLoading());
	}

	private void OnDisable()
	{
		AccountManager.returnTips -= ReturnTips;
	}

	/// <summary>
	/// Ignores the kind and shows a network notice whose OK action is ReturnTipsGo.
	/// </summary>
	private void ReturnTips(AccountManager.ActionRetureKind kind)
	{
		SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("ReturnTipsNetworkTitle"), Localization.Get("ReturnTipsNetworkWord"), false, ReturnTipsGo);
	}

	/// <summary>
	/// Opens the tips screen and destroys this one; disabling it then unsubscribes ReturnTips.
	/// </summary>
	private void ReturnTipsGo()
	{
		TipsGUI.CreateTipsGui();
		Destroy(gameObject);
	}

	//背景の読込待ち用
	private IEnumerator DisableNowLoading()
	{
		yield return StartCoroutine(NowLoading.DisableNowLoading(0.0f));
	}

	/// <summary>
	/// Entry point after instantiation, where catetab picks the first tab shown. The order matters:
	/// expired event items are pruned before the tab control is set up, so the first list build and
	/// the badge counts do not include them.
	/// </summary>
	public void Init(EggStorageCategoryTab.TAB catetab, GameObject rootObj)
	{
		// One-count semaphore, recreated every time the screen is initialised; the old one is closed.
		if (_pool != null) _pool.Close();
		_pool = new Semaphore(1, 1);

		// The caller's root stays hidden until another screen takes over. PreClose and the similar
		// close paths re-enable the map UI through MainGUI instead.
		_rootObject = rootObj;
		_rootObject.SetActive(false);

		AddStatusPanel();

		// All badge holders start hidden; SetBadgeNum shows those with a positive count each time
		// the tab changes.
		treasureValue.transform.parent.gameObject.SetActive(false);
		ticketValue.transform.parent.gameObject.SetActive(false);
		eventRewardValue.transform.parent.gameObject.SetActive(false);
		eventRewardTicketValue.transform.parent.gameObject.SetActive(false);
		EventItemReceiveLimitRemove();
		// ChangeTab is handed to the tab control as its callback and is what actually lays out the
		// chosen tab.
		tab.Initalize(catetab, ChangeTab);
	}

	/// <summary>
	/// Instantiates the shared status panel under the child at STATUS_PANEL_PATH with an identity
	/// local transform. CallBackShop is passed in, so the panel can open the shop, which replaces
	/// this screen.
	/// </summary>
	private void AddStatusPanel()
	{
		GameObject parent = gameObject.transform.Find(STATUS_PANEL_PATH).gameObject;
		GameObject statusPanel = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Common/StatusPanel"));
		statusPanel.transform.parent = parent.transform;
		statusPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
		statusPanel.transform.localRotation = Quaternion.identity;
		statusPanel.transform.localScale = new Vector3(1f, 1f, 1f);
		_statusPanel = statusPanel.GetComponent<StatusPanel>();
		_statusPanel.Initalize(gameObject, CallBackShop);
	}

	/// <summary>
	/// Buttons reach this method by their name string, so renaming a button object means renaming
	/// its case here. During a tutorial the close and info taps return early, and unknown names
	/// only log an error.
	/// </summary>
	public void ButtonMessageReceiver(string buttonName)
	{
		switch (buttonName)
		{
			case "close": // ×ボタン
				if (TutorialController.InTutorialNow())
				{
					return;
				}
				StartCoroutine(PreClose());
				break;
			case "InfoBtn": // （イベント報酬の）説明ボタン
				if (TutorialController.InTutorialNow())
				{
					return;
				}
				TapjoyPlacementManager.RequestContent(TapjoyPlacementManager.PlacementTag.StorageInfoButton);
				break;
			default:
				DebugPlayMode.LogError(
					"ERROR: EggStorage.cs ButtonMessageReceiver() 登録されていないボタンからのメッセージング");
				break;
		}
	}

	/// <summary>
	/// Reads the static EggStorageCategoryTab.selectTab rather than taking a parameter, so the tab
	/// control must have set it before calling. Each branch shows one root and hides the other
	/// three. It then builds the list on the first visit, which also marks those items as viewed,
	/// or on later visits refreshes the new icons and resets the scroll.
	/// </summary>
	private void ChangeTab()
	{
		// Runs before this visit's view counts change. The entered tab's own badge is hidden at
		// the end of SetBadgeNum either way.
		SetBadgeNum();
		if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EGGS)
		{
			eggsRoot.SetActive(true);
			treasureRoot.SetActive(false);
			ticketRoot.SetActive(false);
			eventRewardRoot.SetActive(false);
			// StartCoroutine runs SetEggsList synchronously up to its first yield, so every item
			// is created and initialised before UpdateEggsViewCount raises the counts. The items
			// therefore see the counts from before this visit.
			if (!_initEggsList)
			{
				_initEggsList = true;
				StartCoroutine(SetEggsList());
				UpdateEggsViewCount();
			}
			else
			{
				// On a later visit the counts were already raised by the first visit, so
				// refreshing the icons lets the items reflect that they have been seen.
				UpdateEggsNewIcon();
				StartCoroutine(RepositionEggsList(true));
			}
			SetEggsTabInfo();
		}
		else if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TREASURE)
		{
			eggsRoot.SetActive(false);
			treasureRoot.SetActive(true);
			ticketRoot.SetActive(false);
			eventRewardRoot.SetActive(false);
			// Same first-visit and later-visit split as the eggs branch, using the treasure list
			// and the MapItemData view counts.
			if (!_initTreasureList)
			{
				_initTreasureList = true;
				StartCoroutine(SetTreasureList());
				UpdateTreasureViewCount();
			}
			else
			{
				UpdateTreasureNewIcon();
				StartCoroutine(RepositionTreasureList(true));
			}
			SetTreasureTabInfo();
		}
		else if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TICKET)
		{
			eggsRoot.SetActive(false);
			treasureRoot.SetActive(false);
			ticketRoot.SetActive(true);
			eventRewardRoot.SetActive(false);
			// Same split for tickets. OpenTreasureFinish can reset _initTicketList, so this branch
			// rebuilds the list after a treasure adds tickets.
			if (!_initTicketList)
			{
				_initTicketList = true;
				StartCoroutine(SetTicketList());
				UpdateTicketViewCount();
			}
			else
			{
				UpdateTicketNewIcon();
				StartCoroutine(RepositionTicketList(true));
			}
			SetTicketTabInfo();
		}
		else if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EVENT_REWARD)
		{
			eggsRoot.SetActive(false);
			treasureRoot.SetActive(false);
			ticketRoot.SetActive(false);
			eventRewardRoot.SetActive(true);
			// The sub-tab control is set up once, starting on the eggs sub-tab, with
			// ChangeEventRewardTab as its callback. Returning to this tab later reapplies
			// whichever sub-tab is currently selected.
			if (!_initEventReward)
			{
				_initEventReward = true;
				eventRewardTab.Initalize(EggStorageEventRewardTab.TAB.EGGS, ChangeEventRewardTab);
			}
			else
			{
				ChangeEventRewardTab();
			}
			SetEventRewardTabInfo();
			// The info placement request is skipped while a tutorial runs.
			if (!TutorialController.InTutorialNow())
			{
				TapjoyPlacementManager.RequestContent(TapjoyPlacementManager.PlacementTag.StorageInfo);
			}
		}
		// The type label shows the tab's own name, even on the event reward tab where
		// SetEventRewardTabInfo hides the label.
		storageType.text = tab.GetTabName();
		// Runs last, after the list and the counts for this visit are in place.
		SetNoData();
	}

	/// <summary>
	/// Same pattern as ChangeTab, keyed on the static EggStorageEventRewardTab.selectTab. The
	/// under-text announcement and the no-data label follow the sub-tab rather than the outer tab.
	/// </summary>
	private void ChangeEventRewardTab()
	{
		SetEventRewardBadgeNum();
		if (EggStorageEventRewardTab.selectTab == EggStorageEventRewardTab.TAB.EGGS)
		{
			eventRewardEggsRoot.SetActive(true);
			eventRewardTicketRoot.SetActive(false);
			if (!_initEventRewardEggsList)
			{
				_initEventRewardEggsList = true;
				StartCoroutine(SetEventRewardEggsList());
				UpdateEventRewardEggsViewCount();
			}
			else
			{
				UpdateEventRewardEggsNewIcon();
				StartCoroutine(RepositionEventRewardEggsList(true));
			}
		}
		else if (EggStorageEventRewardTab.selectTab == EggStorageEventRewardTab.TAB.TICKET)
		{
			eventRewardEggsRoot.SetActive(false);
			eventRewardTicketRoot.SetActive(true);
			if (!_initEventRewardTicketList)
			{
				_initEventRewardTicketList = true;
				StartCoroutine(SetEventRewardTicketList());
				UpdateEventRewardTicketViewCount();
			}
			else
			{
				UpdateEventRewardTicketNewIcon();
				StartCoroutine(RepositionEventRewardTicketList(true));
			}
		}
		SetEventRewardTabAnnounce();
		SetEventRewardTabNoData();
	}

	/// <summary>
	/// Replaces the grid with a fresh, empty one that copies the old grid's local position,
	/// arrangement, cell size and maxPerLine. It then adds one item per id in havingStorageEggs, in
	/// list order. The previous grid and its item children are removed by Destroy at the end of the
	/// frame.
	/// </summary>
	private IEnumerator SetEggsList()
	{
		_eggStorageItem = new List<EggStorageItem>();

		Vector3 localpos = eggsGrid.transform.localPosition;
		float width = eggsGrid.cellWidth;
		float cellHeight = eggsGrid.cellHeight;
		int line = eggsGrid.maxPerLine;
		UIGrid.Arrangement arrangment = eggsGrid.arrangement;
		// The field is reassigned straight after, so no later call reaches the destroyed grid.
		Destroy(eggsGrid.gameObject);
		eggsGrid = new GameObject("Grid").AddComponent<UIGrid>();
		eggsGrid.transform.parent = _eggsView.transform;
		eggsGrid.transform.localScale = Vector3.one;
		eggsGrid.transform.localRotation = Quaternion.identity;
		eggsGrid.transform.localPosition = localpos;
		eggsGrid.arrangement = arrangment;
		eggsGrid.cellWidth = width;
		eggsGrid.cellHeight = cellHeight;
		eggsGrid.maxPerLine = line;

		// A null list means no eggs are held. The new grid stays empty, and SetNoData shows the
		// empty message.
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEggs != null)
		{
			// 所持データを取得し、アイテムオブジェクトを作成して格納する
			foreach (int id in DinosaurLib.DApiReceiverData.playerData.havingStorageEggs)
			{
				GameObject eggStorageItemObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/EggStorage/EggStorageItem"));
				eggStorageItemObject.transform.parent = eggsGrid.transform;
				eggStorageItemObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				eggStorageItemObject.transform.localRotation = Quaternion.identity;
				eggStorageItemObject.transform.localScale = new Vector3(1f, 1f, 1f);
				EggStorageItem eggStorageItem = eggStorageItemObject.GetComponent<EggStorageItem>();
				eggStorageItem.Initalize(id, gameObject);
				// Appended in the same order as havingStorageEggs, which keeps index i in both
				// lists on the same egg for the removal code.
				_eggStorageItem.Add(eggStorageItem);
			}
		}

		// A viewUpdate of true also resets the scroll view to its start, which suits a newly built
		// list.
		StartCoroutine(RepositionEggsList(true));

		yield return null;
	}

	/// <summary>
	/// Same grid rebuild as SetEggsList, for havingStorageTreasures, with each item initialised
	/// from its MapItemData.
	/// </summary>
	private IEnumerator SetTreasureList()
	{
		_treasureStorageItem = new List<TreasureStorageItem>();

		Vector3 localpos = treasureGrid.transform.localPosition;
		float width = treasureGrid.cellWidth;
		float cellHeight = treasureGrid.cellHeight;
		int line = treasureGrid.maxPerLine;
		UIGrid.Arrangement arrangment = treasureGrid.arrangement;
		Destroy(treasureGrid.gameObject);
		treasureGrid = new GameObject("Grid").AddComponent<UIGrid>();
		treasureGrid.transform.parent = _treasureView.transform;
		treasureGrid.transform.localScale = Vector3.one;
		treasureGrid.transform.localRotation = Quaternion.identity;
		treasureGrid.transform.localPosition = localpos;
		treasureGrid.arrangement = arrangment;
		treasureGrid.cellWidth = width;
		treasureGrid.cellHeight = cellHeight;
		treasureGrid.maxPerLine = line;
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures != null)
		{
			// 所持データを取得し、アイテムオブジェクトを作成して格納する
			foreach (DinosaurLib.MapItemData mapItemData in DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures)
			{
				GameObject treasureStorageItemObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/EggStorage/TreasureStorageItem"));
				treasureStorageItemObject.transform.parent = treasureGrid.transform;
				treasureStorageItemObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				treasureStorageItemObject.transform.localRotation = Quaternion.identity;
				treasureStorageItemObject.transform.localScale = new Vector3(1f, 1f, 1f);
				TreasureStorageItem treasureStorageItem = treasureStorageItemObject.GetComponent<TreasureStorageItem>();
				treasureStorageItem.Initalize(mapItemData, gameObject);
				_treasureStorageItem.Add(treasureStorageItem);
			}
		}

		StartCoroutine(RepositionTreasureList(true));

		yield return null;
	}

	/// <summary>
	/// Same grid rebuild for havingStorageTickets. It runs again after OpenTreasureFinish clears
	/// _initTicketList, which is how drawn tickets appear in this tab.
	/// </summary>
	private IEnumerator SetTicketList()
	{
		_ticketStorageItem = new List<TicketStorageItem>();

		Vector3 localpos = ticketGrid.transform.localPosition;
		float width = ticketGrid.cellWidth;
		float cellHeight = ticketGrid.cellHeight;
		int line = ticketGrid.maxPerLine;
		UIGrid.Arrangement arrangment = ticketGrid.arrangement;
		Destroy(ticketGrid.gameObject);
		ticketGrid = new GameObject("Grid").AddComponent<UIGrid>();
		ticketGrid.transform.parent = _ticketView.transform;
		ticketGrid.transform.localScale = Vector3.one;
		ticketGrid.transform.localRotation = Quaternion.identity;
		ticketGrid.transform.localPosition = localpos;
		ticketGrid.arrangement = arrangment;
		ticketGrid.cellWidth = width;
		ticketGrid.cellHeight = cellHeight;
		ticketGrid.maxPerLine = line;

		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets != null)
		{
			// 所持データを取得し、アイテムオブジェクトを作成して格納する
			foreach (DinosaurLib.MapItemData mapItemData in DinosaurLib.DApiReceiverData.playerData.havingStorageTickets)
			{
				GameObject ticketStorageItemObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/EggStorage/TicketStorageItem"));
				ticketStorageItemObject.transform.parent = ticketGrid.transform;
				ticketStorageItemObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				ticketStorageItemObject.transform.localRotation = Quaternion.identity;
				ticketStorageItemObject.transform.localScale = new Vector3(1f, 1f, 1f);
				TicketStorageItem ticketStorageItem = ticketStorageItemObject.GetComponent<TicketStorageItem>();
				ticketStorageItem.Initalize(mapItemData, gameObject);
				_ticketStorageItem.Add(ticketStorageItem);
			}
		}

		StartCoroutine(RepositionTicketList(true));

		yield return null;
	}

	/// <summary>
	/// Same rebuild for event reward eggs. Either havingStorageEventItem or its eggs list may be
	/// null, and both cases leave the grid empty.
	/// </summary>
	private IEnumerator SetEventRewardEggsList()
	{
		_eventRewardEggStorageItem = new List<EggStorageItem>();

		Vector3 localpos = eventRewardEggsGrid.transform.localPosition;
		float width = eventRewardEggsGrid.cellWidth;
		float cellHeight = eventRewardEggsGrid.cellHeight;
		int line = eventRewardEggsGrid.maxPerLine;
		UIGrid.Arrangement arrangment = eventRewardEggsGrid.arrangement;
		Destroy(eventRewardEggsGrid.gameObject);
		eventRewardEggsGrid = new GameObject("Grid").AddComponent<UIGrid>();
		eventRewardEggsGrid.transform.parent = _eventRewardEggsView.transform;
		eventRewardEggsGrid.transform.localScale = Vector3.one;
		eventRewardEggsGrid.transform.localRotation = Quaternion.identity;
		eventRewardEggsGrid.transform.localPosition = localpos;
		eventRewardEggsGrid.arrangement = arrangment;
		eventRewardEggsGrid.cellWidth = width;
		eventRewardEggsGrid.cellHeight = cellHeight;
		eventRewardEggsGrid.maxPerLine = line;

		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null)
			{
				// 所持データを取得し、アイテムオブジェクトを作成して格納する
				foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs)
				{
					GameObject eggStorageItemObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/EggStorage/EggStorageItem"));
					eggStorageItemObject.transform.parent = eventRewardEggsGrid.transform;
					eggStorageItemObject.transform.localPosition = new Vector3(0f, 0f, 0f);
					eggStorageItemObject.transform.localRotation = Quaternion.identity;
					eggStorageItemObject.transform.localScale = new Vector3(1f, 1f, 1f);
					EggStorageItem eggStorageItem = eggStorageItemObject.GetComponent<EggStorageItem>();
					// These items are initialised from StorageEventItemDetailData rather than an
					// id, and the removal paths tell them apart through GetItemType.
					eggStorageItem.Initalize(storageEventItemDetailData, gameObject);
					_eventRewardEggStorageItem.Add(eggStorageItem);
				}
			}
		}

		StartCoroutine(RepositionEventRewardEggsList(true));

		yield return null;
	}

	/// <summary>
	/// Same rebuild for event reward tickets, which are also TicketStorageItem objects but
	/// initialised from StorageEventItemDetailData.
	/// </summary>
	private IEnumerator SetEventRewardTicketList()
	{
		_eventRewardTicketStorageItem = new List<TicketStorageItem>();

		Vector3 localpos = eventRewardTicketGrid.transform.localPosition;
		float width = eventRewardTicketGrid.cellWidth;
		float cellHeight = eventRewardTicketGrid.cellHeight;
		int line = eventRewardTicketGrid.maxPerLine;
		UIGrid.Arrangement arrangment = eventRewardTicketGrid.arrangement;
		Destroy(eventRewardTicketGrid.gameObject);
		eventRewardTicketGrid = new GameObject("Grid").AddComponent<UIGrid>();
		eventRewardTicketGrid.transform.parent = _eventRewardTicketView.transform;
		eventRewardTicketGrid.transform.localScale = Vector3.one;
		eventRewardTicketGrid.transform.localRotation = Quaternion.identity;
		eventRewardTicketGrid.transform.localPosition = localpos;
		eventRewardTicketGrid.arrangement = arrangment;
		eventRewardTicketGrid.cellWidth = width;
		eventRewardTicketGrid.cellHeight = cellHeight;
		eventRewardTicketGrid.maxPerLine = line;

		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null)
			{
				// 所持データを取得し、アイテムオブジェクトを作成して格納する
				foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets)
				{
					GameObject ticketStorageItemObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/EggStorage/TicketStorageItem"));
					ticketStorageItemObject.transform.parent = eventRewardTicketGrid.transform;
					ticketStorageItemObject.transform.localPosition = new Vector3(0f, 0f, 0f);
					ticketStorageItemObject.transform.localRotation = Quaternion.identity;
					ticketStorageItemObject.transform.localScale = new Vector3(1f, 1f, 1f);
					TicketStorageItem ticketStorageItem = ticketStorageItemObject.GetComponent<TicketStorageItem>();
					ticketStorageItem.Initalize(storageEventItemDetailData, gameObject);
					_eventRewardTicketStorageItem.Add(ticketStorageItem);
				}
			}
		}

		StartCoroutine(RepositionEventRewardTicketList(true));

		yield return null;
	}

	/// <summary>
	/// Lays out the grid's current children again. Removals call this without viewUpdate, so the
	/// scroll position survives a deletion; first builds and tab visits pass true to reset it.
	/// </summary>
	private IEnumerator RepositionEggsList(bool viewUpdate = false)
	{
		eggsGrid.Reposition();
		if (viewUpdate)
		{
			_eggsView.ResetPosition();
		}
		yield return null;
	}

	private IEnumerator RepositionTreasureList(bool viewUpdate = false)
	{
		treasureGrid.Reposition();
		if (viewUpdate)
		{
			_treasureView.ResetPosition();
		}
		yield return null;
	}

	private IEnumerator RepositionTicketList(bool viewUpdate = false)
	{
		ticketGrid.Reposition();
		if (viewUpdate)
		{
			_ticketView.ResetPosition();
		}
		yield return null;
	}

	private IEnumerator RepositionEventRewardEggsList(bool viewUpdate = false)
	{
		eventRewardEggsGrid.Reposition();
		if (viewUpdate)
		{
			_eventRewardEggsView.ResetPosition();
		}
		yield return null;
	}

	private IEnumerator RepositionEventRewardTicketList(bool viewUpdate = false)
	{
		eventRewardTicketGrid.Reposition();
		if (viewUpdate)
		{
			_eventRewardTicketView.ResetPosition();
		}
		yield return null;
	}

	/// <summary>
	/// Shows the egg count against the egg limit for the player's level.
	/// masterPlayerLevelLimitLists is indexed by level minus one, so a level 1 player reads entry
	/// 0. The announcement uses the empty key when the count is 0, including when the list is null.
	/// </summary>
	private void SetEggsTabInfo()
	{
		storageType.gameObject.SetActive(true);
		storageFrame.SetActive(true);
		storageEventRewardInfoBtn.gameObject.SetActive(false);
		int cnt = 0;
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEggs != null)
		{
			cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.Count;
		}
		DinosaurLib.MasterPlayerLevelLimit masterPlayerLevelLimit = DinosaurLib.DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1];
		storageCounter.text = string.Format(COUNTER_FORMAT, cnt, masterPlayerLevelLimit.eggStorageLimit);

		if (cnt == 0)
		{
			underAnnounce.text = Localization.Get("StorageNoEggUnderDescription");
		}
		else
		{
			underAnnounce.text = Localization.Get("StorageInEggUnderDescription");
		}
	}

	/// <summary>
	/// Same as SetEggsTabInfo, but uses the treasure count, treasureStorageLimit and the treasure
	/// announcement keys.
	/// </summary>
	private void SetTreasureTabInfo()
	{
		storageType.gameObject.SetActive(true);
		storageFrame.SetActive(true);
		storageEventRewardInfoBtn.gameObject.SetActive(false);
		int cnt = 0;
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures != null)
		{
			cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures.Count;
		}
		DinosaurLib.MasterPlayerLevelLimit masterPlayerLevelLimit = DinosaurLib.DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1];
		storageCounter.text = string.Format(COUNTER_FORMAT, cnt, masterPlayerLevelLimit.treasureStorageLimit);

		if (cnt == 0)
		{
			underAnnounce.text = Localization.Get("StorageNoTreasureUnderDescription");
		}
		else
		{
			underAnnounce.text = Localization.Get("StorageInTreasureUnderDescription");
		}
	}

	/// <summary>
	/// Same as SetEggsTabInfo, but uses the ticket count, ticketStorageLimit and the ticket
	/// announcement keys. OpenTreasureBtn checks against the same limit.
	/// </summary>
	private void SetTicketTabInfo()
	{
		storageType.gameObject.SetActive(true);
		storageFrame.SetActive(true);
		storageEventRewardInfoBtn.gameObject.SetActive(false);
		int cnt = 0;
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets != null)
		{
			cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.Count;
		}
		DinosaurLib.MasterPlayerLevelLimit masterPlayerLevelLimit = DinosaurLib.DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1];
		storageCounter.text = string.Format(COUNTER_FORMAT, cnt, masterPlayerLevelLimit.ticketStorageLimit);

		if (cnt == 0)
		{
			underAnnounce.text = Localization.Get("StorageNoTicketUnderDescription");
		}
		else
		{
			underAnnounce.text = Localization.Get("StorageInTicketUnderDescription");
		}
	}

	/// <summary>
	/// The event reward tab has no counter: the type label and the frame are hidden and the info
	/// button is shown. Its announcement comes from SetEventRewardTabAnnounce.
	/// </summary>
	private void SetEventRewardTabInfo()
	{
		storageType.gameObject.SetActive(false);
		storageFrame.SetActive(false);
		storageEventRewardInfoBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// The label is hidden first, so a previous tab's message never lingers. The treasure tab has
	/// no empty message, so the label stays hidden there.
	/// </summary>
	private void SetNoData()
	{
		_noDataLabel.gameObject.SetActive(false);
		if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EGGS)
		{
			int cnt = 0;
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEggs != null)
			{
				cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.Count;
			}
			if (cnt == 0)
			{
				_noDataLabel.text = Localization.Get("StorageEggNoData");
				_noDataLabel.gameObject.SetActive(true);
			}
		}
		else if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TICKET)
		{
			int cnt = 0;
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets != null)
			{
				cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.Count;
			}
			if (cnt == 0)
			{
				_noDataLabel.text = Localization.Get("StorageTicketNoData");
				_noDataLabel.gameObject.SetActive(true);
			}
		}
		else if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EVENT_REWARD)
		{
			SetEventRewardTabNoData();
		}
	}

	/// <summary>
	/// Both sub-tabs share one non-empty key but have separate empty keys. A null event item
	/// container counts as 0.
	/// </summary>
	private void SetEventRewardTabAnnounce()
	{
		int cnt = 0;
		if (EggStorageEventRewardTab.selectTab == EggStorageEventRewardTab.TAB.EGGS)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
			{
				if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null)
				{
					cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs.Count;
				}
			}
			if (cnt == 0)
			{
				underAnnounce.text = Localization.Get("StorageNoEventRewardEggUnderDescription");
			}
			else
			{
				underAnnounce.text = Localization.Get("StorageInEventRewardUnderDescription");
			}
		}
		else if (EggStorageEventRewardTab.selectTab == EggStorageEventRewardTab.TAB.TICKET)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
			{
				if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null)
				{
					cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets.Count;
				}
			}
			if (cnt == 0)
			{
				underAnnounce.text = Localization.Get("StorageNoEventRewardTicketUnderDescription");
			}
			else
			{
				underAnnounce.text = Localization.Get("StorageInEventRewardUnderDescription");
			}
		}
	}

	/// <summary>
	/// Event reward version of SetNoData, also called after an event item is removed so the message
	/// appears once the last one goes.
	/// </summary>
	private void SetEventRewardTabNoData()
	{
		_noDataLabel.gameObject.SetActive(false);
		if (EggStorageEventRewardTab.selectTab == EggStorageEventRewardTab.TAB.EGGS)
		{
			int cnt = 0;
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
			{
				if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null)
				{
					cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs.Count;
				}
			}
			if (cnt == 0)
			{
				_noDataLabel.text = Localization.Get("StorageEventRewardEggNoData");
				_noDataLabel.gameObject.SetActive(true);
			}
		}
		else if (EggStorageEventRewardTab.selectTab == EggStorageEventRewardTab.TAB.TICKET)
		{
			int cnt = 0;
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
			{
				if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null)
				{
					cnt = DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets.Count;
				}
			}
			if (cnt == 0)
			{
				_noDataLabel.text = Localization.Get("StorageEventRewardTicketNoData");
				_noDataLabel.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Egg ids index playerViewManege.eggStorage directly as id minus one, so egg id 1 updates
	/// entry 0. Stored ids must therefore run from 1 to that array's length, and a duplicate id
	/// raises the same entry twice.
	/// </summary>
	private void UpdateEggsViewCount()
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEggs != null)
		{
			foreach (int id in DinosaurLib.DApiReceiverData.playerData.havingStorageEggs)
			{
				DinosaurLib.DApiReceiverData.playerData.playerViewManege.eggStorage[id - 1].referCount++;
			}
		}
	}

	/// <summary>
	/// Raises each treasure's viewCnt. Any count above 0 removes that treasure from GetBadgeNum's
	/// tally.
	/// </summary>
	private void UpdateTreasureViewCount()
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures != null)
		{
			foreach (DinosaurLib.MapItemData mapItemData in DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures)
			{
				mapItemData.viewCnt++;
			}
		}
	}

	/// <summary>
	/// Same for tickets. Tickets added later by OpenTreasureFinish start at 0 and stay counted as
	/// new until the list is rebuilt.
	/// </summary>
	private void UpdateTicketViewCount()
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets != null)
		{
			foreach (DinosaurLib.MapItemData mapItemData in DinosaurLib.DApiReceiverData.playerData.havingStorageTickets)
			{
				mapItemData.viewCnt++;
			}
		}
	}

	/// <summary>
	/// Same for event reward eggs; a null container or a null list changes nothing.
	/// </summary>
	private void UpdateEventRewardEggsViewCount()
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null)
			{
				foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs)
				{
					storageEventItemDetailData.viewCnt++;
				}
			}
		}
	}

	private void UpdateEventRewardTicketViewCount()
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null)
			{
				foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets)
				{
					storageEventItemDetailData.viewCnt++;
				}
			}
		}
	}

	/// <summary>
	/// Public, so it can be called from outside this class. It does nothing before the list is
	/// built or while the list is empty.
	/// </summary>
	public void UpdateEggsNewIcon()
	{
		if (_eggStorageItem != null && 0 < _eggStorageItem.Count)
		{
			foreach (EggStorageItem eggStorageItem in _eggStorageItem)
			{
				eggStorageItem.UpdateNewIcon();
			}
		}
	}

	public void UpdateTreasureNewIcon()
	{
		if (_treasureStorageItem != null && 0 < _treasureStorageItem.Count)
		{
			foreach (TreasureStorageItem treasureStorageItem in _treasureStorageItem)
			{
				treasureStorageItem.UpdateNewIcon();
			}
		}
	}

	public void UpdateTicketNewIcon()
	{
		if (_ticketStorageItem != null && 0 < _ticketStorageItem.Count)
		{
			foreach (TicketStorageItem ticketStorageItem in _ticketStorageItem)
			{
				ticketStorageItem.UpdateNewIcon();
			}
		}
	}

	public void UpdateEventRewardEggsNewIcon()
	{
		if (_eventRewardEggStorageItem != null && 0 < _eventRewardEggStorageItem.Count)
		{
			foreach (EggStorageItem eggStorageItem in _eventRewardEggStorageItem)
			{
				eggStorageItem.UpdateNewIcon();
			}
		}
	}

	public void UpdateEventRewardTicketNewIcon()
	{
		if (_eventRewardTicketStorageItem != null && 0 < _eventRewardTicketStorageItem.Count)
		{
			foreach (TicketStorageItem ticketStorageItem in _eventRewardTicketStorageItem)
			{
				ticketStorageItem.UpdateNewIcon();
			}
		}
	}


	/// <summary>
	/// Shows each other tab's count of never-viewed items. For example, on the eggs tab with two
	/// treasures at viewCnt 0 and nothing else unviewed, the treasure badge reads 2 and the ticket
	/// and event badges are hidden. The eggs tab itself has no badge here.
	/// </summary>
	private void SetBadgeNum()
	{
		int cnt = 0;
		if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EGGS
			|| EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TICKET
			|| EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EVENT_REWARD)
		{
			cnt = GetBadgeNum(DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures);
			if (0 < cnt)
			{
				treasureValue.transform.parent.gameObject.SetActive(true);
				treasureValue.text = cnt.ToString();
			}
			else
			{
				treasureValue.transform.parent.gameObject.SetActive(false);
			}
		}

		if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EGGS
			|| EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TREASURE
			|| EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EVENT_REWARD)
		{
			cnt = GetBadgeNum(DinosaurLib.DApiReceiverData.playerData.havingStorageTickets);
			if (0 < cnt)
			{
				ticketValue.transform.parent.gameObject.SetActive(true);
				ticketValue.text = cnt.ToString();
			}
			else
			{
				ticketValue.transform.parent.gameObject.SetActive(false);
			}
		}

		if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EGGS
			|| EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TREASURE
			|| EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TICKET)
		{
			// The event reward badge adds unviewed eggs and unviewed tickets together; for
			// example, 1 egg and 2 tickets show 3.
			cnt = 0;
			if(DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
			{
				cnt += GetBadgeNum(DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs);
				cnt += GetBadgeNum(DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets);
			}
			if (0 < cnt)
			{
				eventRewardValue.transform.parent.gameObject.SetActive(true);
				eventRewardValue.text = cnt.ToString();
			}
			else
			{
				eventRewardValue.transform.parent.gameObject.SetActive(false);
			}
		}

		if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TREASURE) // 表示中のタブのバッヂは表示しない
		{
			treasureValue.transform.parent.gameObject.SetActive(false);
		}
		else if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.TICKET) // 表示中のタブのバッヂは表示しない
		{
			ticketValue.transform.parent.gameObject.SetActive(false);
		}
		else if (EggStorageCategoryTab.selectTab == EggStorageCategoryTab.TAB.EVENT_REWARD) // 表示中のタブのバッヂは表示しない
		{
			eventRewardValue.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only the tickets sub-tab has a badge. It is shown from the eggs sub-tab with the unviewed
	/// ticket count and hidden while the tickets sub-tab is selected.
	/// </summary>
	private void SetEventRewardBadgeNum()
	{
		int cnt = 0;
		if (EggStorageEventRewardTab.selectTab == EggStorageEventRewardTab.TAB.EGGS)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
			{
				cnt = GetBadgeNum(DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets);
			}
			if (0 < cnt)
			{
				eventRewardTicketValue.transform.parent.gameObject.SetActive(true);
				eventRewardTicketValue.text = cnt.ToString();
			}
			else
			{
				eventRewardTicketValue.transform.parent.gameObject.SetActive(false);
			}
		}

		if (EggStorageEventRewardTab.selectTab == EggStorageEventRewardTab.TAB.TICKET) // 表示中のタブのバッヂは表示しない
		{
			eventRewardTicketValue.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Counts entries whose viewCnt is still 0; a null list counts as 0.
	/// </summary>
	private int GetBadgeNum(List<DinosaurLib.MapItemData> havingStorages)
	{
		int num = 0;
		if (havingStorages != null)
		{
			foreach (DinosaurLib.MapItemData data in havingStorages)
			{
				if (data.viewCnt == 0)
				{
					num++;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Same count for event item entries; SetBadgeNum calls it separately on the eggs and the
	/// tickets lists.
	/// </summary>
	private int GetBadgeNum(List<DinosaurLib.StorageEventItemDetailData> havingStorages)
	{
		int num = 0;
		if (havingStorages != null)
		{
			foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in havingStorages)
			{
				if (storageEventItemDetailData.viewCnt == 0)
				{
					num++;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Waits for the loading overlay, shows the map scene's UI again, then starts Close as a
	/// separate coroutine.
	/// </summary>
	private IEnumerator PreClose()
	{
		yield return StartCoroutine(NowLoading.EnableNowLoading(false, 0));
		MainGUI mainGUI = MainGUI.GetMainGUI();
		mainGUI.gameObject.transform.parent.parent.gameObject.SetActive(true); // マップシーンのUIカメラを表示
		StartCoroutine(Close());
	}

	/// <summary>
	/// Waits one frame, then turns any empty storage list into null, matching the
	/// null-means-nothing-held checks this class makes before reading Count. It then destroys the
	/// screen and, after the frame ends, unloads assets no longer referenced.
	/// </summary>
	private IEnumerator Close()
	{
		yield return null;
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEggs != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageEggs = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures != null && DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets != null && DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageTickets = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs.Count == 0)
			{
				DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs = null;
			}
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets.Count == 0)
			{
				DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets = null;
			}
		}
		Destroy(gameObject);

		yield return new WaitForEndOfFrame();
		yield return Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// The price is half of coinsToBuy with integer division, so a dinosaur costing 301 sells for
	/// 150. SellDinosaur recomputes the same value from _sellItem, so both places must stay in
	/// step.
	/// </summary>
	public void SellBtn(EggStorageItem item)
	{
		_sellItem = item;
		DinosaurLib.MasterDinosaur dino = Dinosaur.GetMasterData(item.GetEggId());
		SetSellDialog(SellDialog.SellType.Egg, dino.coinsToBuy / 2, gameObject);
	}

	/// <summary>
	/// Parents the dialog to this screen and gives it an explicit render queue starting at 4500,
	/// the same value every dialog helper here uses. This screen's object is passed as the sell
	/// target.
	/// </summary>
	private void SetSellDialog(SellDialog.SellType type, int sellValue, GameObject sellObject)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/AlertDialog/SellDialog"));
		SetDialogPostion(obj);
		UIPanel panel = obj.GetComponent<UIPanel>();
		panel.renderQueue = UIPanel.RenderQueue.Explicit;
		panel.startingRenderQueue = 4500;
		obj.GetComponent<SellDialog>().Initalize(type, sellValue, sellObject);
	}

	/// <summary>
	/// Credits the coins to the local statusInfo, shows a coin splash, then removes the egg from
	/// both the view list and the player data. _sellItem must still be in its list: IndexOf would
	/// return -1, and RemoveAt throws on that.
	/// </summary>
	public void SellDinosaur()
	{
		DinosaurLib.MasterDinosaur dino = Dinosaur.GetMasterData(_sellItem.GetEggId());
		DinosaurLib.DApiReceiverData.playerData.statusInfo.coins += dino.coinsToBuy / 2;
		MakeSplash(ObjectCollider.RewardType.TYPE_COIN, dino.coinsToBuy / 2);
		if (_sellItem.GetItemType() == EggStorageItem.ItemType.Normal)
		{
			int index = _eggStorageItem.IndexOf(_sellItem);
			_eggStorageItem.RemoveAt(index);
			// Same index as the view list, because both lists were filled in the same order.
			DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.RemoveAt(index);
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.Count == 0)
			{
				DinosaurLib.DApiReceiverData.playerData.havingStorageEggs = null;
			}
			// Detached before Destroy because Destroy only takes effect at the end of the frame.
			// The Reposition that follows would otherwise still lay out this child.
			_sellItem.gameObject.transform.parent = null;
			Destroy(_sellItem.gameObject);
			StartCoroutine(RepositionEggsList());
			SetEggsTabInfo();
			SetNoData();
		}
		else if (_sellItem.GetItemType() == EggStorageItem.ItemType.EventReward)
		{
			int index = _eventRewardEggStorageItem.IndexOf(_sellItem);
			_eventRewardEggStorageItem.RemoveAt(index);
			// Event reward eggs are removed through eggsDelete rather than by a direct RemoveAt on
			// the list.
			DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggsDelete(index);
			_sellItem.gameObject.transform.parent = null;
			Destroy(_sellItem.gameObject);
			StartCoroutine(RepositionEventRewardEggsList());
			SetEventRewardTabAnnounce();
			SetEventRewardTabNoData();
		}
	}

	/// <summary>
	/// Shows the reward splash in front of this screen at half scale, z -10, and plays the coin
	/// sound. SellDinosaur is the only caller here, passing the coin amount.
	/// </summary>
	private void MakeSplash(ObjectCollider.RewardType type, int value = 0)
	{
		string path = "Prefab/EggStorage/StorageSplash";
		GameObject splash = (GameObject)Instantiate(Resources.Load(path));
		splash.transform.parent = gameObject.transform;
		splash.transform.localPosition = new Vector3(0f, 0f, -10f);
		splash.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		splash.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		SplashAnimation animation = splash.GetComponent<SplashAnimation>();
		animation.Initalize(type, value);
		SoundManager.PlaySE(SoundManager.SE_TYPE.COIN_COLLECT);
	}

	/// <summary>
	/// If nest 0 is full, this offers an upgrade dialog when further upgrades exist, or a sorry
	/// dialog once the nest is at its top level. Otherwise it hatches straight away. _item is kept
	/// either way, so the upgrade path can still place this egg.
	/// </summary>
	public void UseBtn(EggStorageItem item)
	{
		_item = item;
		if (IsNestFull())
		{
			if (!IsNestMaxUpgrade())
			{
				CreateUpgradeDialog();
			}
			else
			{
				SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("Sorry"), Localization.Get("OKDialogFullNestText"));
			}
		}
		else
		{
			StartCoroutine(EggHatch(item));
		}
	}

	/// <summary>
	/// Places the egg into nest 0, then removes it from the player data by its view list index. The
	/// view list entry and its object are left in place because Close destroys the whole screen.
	/// </summary>
	private IEnumerator EggHatch(EggStorageItem item)
	{
		yield return StartCoroutine(NowLoading.EnableNowLoading(false, 0));
		MainGUI mainGUI = MainGUI.GetMainGUI();
		mainGUI.gameObject.transform.parent.parent.gameObject.SetActive(true); // マップシーンのUIカメラを表示
		Nest nest = GameObjectList.nest.transform.Find("Collider").GetComponent<Nest>();
		nest.MSetEgg((uint)item.GetEggId(), DinosaurLib.EnumDataStatus.PLAYER_VIEW_FACTORY_EVOLUTION_TEMPLE_INDEX, false);

		if (item.GetItemType() == EggStorageItem.ItemType.Normal)
		{
			int index = _eggStorageItem.IndexOf(item);
			DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.RemoveAt(index);
		}
		else if (item.GetItemType() == EggStorageItem.ItemType.EventReward)
		{
			int index = _eventRewardEggStorageItem.IndexOf(item);
			DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggsDelete(index);
		}

		StartCoroutine(Close());
	}

	/// <summary>
	/// Uses nest 0's master entry, at masterId minus one, and treats the nest as full once its
	/// dinosaur count reaches that entry's upgrade value. For example, an upgrade of 4 with 4
	/// dinosaurs is full.
	/// </summary>
	private bool IsNestFull()
	{
		if (DinosaurLib.DApiReceiverData.masterNestLists[DinosaurLib.DApiReceiverData.nestDataLists[0].masterId - 1].upgrade
			<= DinosaurLib.DApiReceiverData.nestDataLists[0].dinosaurDatas.Count)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// At the top level when masterId equals the number of master entries, which is the last entry
	/// of the 1-based master list.
	/// </summary>
	public bool IsNestMaxUpgrade()
	{
		if (DinosaurLib.DApiReceiverData.nestDataLists[0].masterId == DinosaurLib.DApiReceiverData.masterNestLists.Length)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Single-button OK dialog parented to this screen. action is passed through to the dialog and
	/// may be null.
	/// </summary>
	private void SetOKDinalog(Dialog.ICON_TYPE type, string title, string ward, bool fireworks = false, System.Action action = null)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/AlertDialog/AlertBt1Dialog"));
		SetDialogPostion(obj);
		UIPanel panel = obj.GetComponent<UIPanel>();
		panel.renderQueue = UIPanel.RenderQueue.Explicit;
		panel.startingRenderQueue = 4500;
		obj.GetComponent<AlertBt1Dialog>().Initalize(type, title, ward, Dialog.Page_Kind.MAIN, action, true, "OK");
	}

	/// <summary>
	/// The upgrade dialog is told it was opened from the egg storage page for a full nest, with
	/// this screen's object as its target.
	/// </summary>
	private void CreateUpgradeDialog()
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/AlertDialog/UpgradeDialog"));
		SetDialogPostion(obj);
		UIPanel panel = obj.GetComponent<UIPanel>();
		panel.renderQueue = UIPanel.RenderQueue.Explicit;
		panel.startingRenderQueue = 4500;
		obj.GetComponent<UpgradeDialog>().Initalize(UpgradeDialog.ValueType.Jewel, 0, gameObject, UpgradeDialog.UpgradeType.FullNest, Dialog.Page_Kind.EGG_STORAGE);
	}

	/// <summary>
	/// Opens the shop on its jewel sort, which also replaces this screen.
	/// </summary>
	private void NestUpgradeJewelShortage()
	{
		StartCoroutine(MakeShopPage(SortUI.VALUE_ATTRIBUTE.JEWEL));
	}

	public void NestUpgrade()
	{
		StartCoroutine(NestUpgradeClose());
	}

	/// <summary>
	/// Runs the upgrade path: loading overlay and map UI, one frame's wait, then the nest upgrade
	/// and placement of the pending egg. It then removes that egg from the player data, nulls empty
	/// storage lists and destroys the screen, as Close does.
	/// </summary>
	public IEnumerator NestUpgradeClose()
	{
		yield return StartCoroutine(NowLoading.EnableNowLoading(false, 0));
		MainGUI mainGUI = MainGUI.GetMainGUI();
		mainGUI.gameObject.transform.parent.parent.gameObject.SetActive(true); // マップシーンのUIカメラを表示
		Nest nest = GameObjectList.nest.transform.Find("Collider").GetComponent<Nest>();
		int needValue = DinosaurLib.DApiReceiverData.masterNestLists[nest.cData.masterId].jewelsToBuy;
		yield return null;
		// The upgrade comes before MSetEgg because this path is only reached when IsNestFull found
		// no room.
		nest.Upgrade();
		nest.MSetEgg((uint)_item.GetEggId(), DinosaurLib.EnumDataStatus.PLAYER_VIEW_FACTORY_EVOLUTION_TEMPLE_INDEX, false);

		if (_item.GetItemType() == EggStorageItem.ItemType.Normal)
		{
			int index = _eggStorageItem.IndexOf(_item);
			DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.RemoveAt(index);
		}
		else if (_item.GetItemType() == EggStorageItem.ItemType.EventReward)
		{
			int index = _eventRewardEggStorageItem.IndexOf(_item);
			DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggsDelete(index);
		}

		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEggs != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageEggs = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures != null && DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets != null && DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageTickets = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs.Count == 0)
			{
				DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs = null;
			}
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets.Count == 0)
			{
				DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets = null;
			}
		}
		Destroy(gameObject);

		yield return new WaitForEndOfFrame();
		yield return Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Refuses when the held tickets are at or above the level's ticket limit, for example 10 held
	/// with a limit of 10. In that case it shows the shortage dialog and resets the item's open
	/// button. A null ticket list means none are held and skips the check.
	/// </summary>
	public void OpenTreasureBtn(TreasureStorageItem item)
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets != null)
		{
			DinosaurLib.MasterPlayerLevelLimit masterPlayerLevelLimit = DinosaurLib.DApiReceiverData.masterPlayerLevelLimitLists[CalcPlayerLv.CalcLv() - 1];
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.Count >= masterPlayerLevelLimit.ticketStorageLimit)
			{
				CreateShortageDialog(ShortageDialog.Value.ticketStorage, Dialog.Page_Kind.TICKET_STORAGE);
				item.SetIsOpenButton(false);
				return;
			}
		}

		_openTreasureItem = item;
		StartCoroutine(OpenTresure());
	}

	/// <summary>
	/// Draws the tickets before the animation starts, so the animation receives the final ids.
	/// </summary>
	private IEnumerator OpenTresure()
	{
		treasureOpen.SetActive(true);
		_selectTicketIdList = JudgmentTicket(_openTreasureItem.GetItemId());
		yield return StartCoroutine(treasureOpen.StartOpenAnimation(_selectTicketIdList, _openTreasureItem.GetItemId()));
		yield return null;
	}

	/// <summary>
	/// First draws how many tickets to give: the candidates run from 1 to ticketMaxCount, each with
	/// weight 1, so a maximum of 3 gives candidates 1, 2 and 3. It then draws that many ids from
	/// the treasure's ticketIds, weighted by ticketRates. Both master lists are indexed by id minus
	/// one.
	/// </summary>
	private List<int> JudgmentTicket(int id)
	{
		List<int> result = new List<int>();
		DinosaurLib.MastermTreasure mastermTreasure = DinosaurLib.DApiReceiverData.mastermTreasureLists[id - 1];

		List<int> judgementValueList = new List<int>();
		List<int> judgementRateList = new List<int>();
		for (int i = 1; i <= mastermTreasure.ticketMaxCount; i++)
		{
			judgementValueList.Add(i);
			judgementRateList.Add(1);
		}
		int ticketCount = DinosaurLib.Util.MultipleJudgmentProbability(judgementValueList.ToArray(), judgementRateList.ToArray());

		DebugPlayMode.Log("[JudgmentTicket]宝箱マスタID:" + mastermTreasure.id);
		DebugPlayMode.Log("[JudgmentTicket]獲得候補の枚数リスト:" + DinosaurLib.Util.ConvertIntArrayToStr(judgementValueList.ToArray()));
		DebugPlayMode.Log("[JudgmentTicket]各枚数の確率:" + DinosaurLib.Util.ConvertIntArrayToStr(judgementRateList.ToArray()));
		DebugPlayMode.Log("[JudgmentTicket]獲得チケット枚数:" + ticketCount);
		DebugPlayMode.Log("[JudgmentTicket]獲得候補のチケットIDリスト:" + DinosaurLib.Util.ConvertIntArrayToStr(mastermTreasure.ticketIds));
		DebugPlayMode.Log("[JudgmentTicket]各チケットの確率:" + DinosaurLib.Util.ConvertIntArrayToStr(mastermTreasure.ticketRates));

		int[] judgmentTargetIds = mastermTreasure.ticketIds;
		int[] judgmentTargetRates = mastermTreasure.ticketRates;
		// ユーザのレベルに応じて獲得可能チケット絞込み
		if (8 > CalcPlayerLv.CalcLv())
		{
			DinosaurLib.MastermTicket master;
			List<int> idList = new List<int>();
			List<int> rateList = new List<int>();
			for (int i = 0; i < judgmentTargetIds.Length; i++)
			{
				master = DinosaurLib.DApiReceiverData.mastermTicketLists[judgmentTargetIds[i] - 1];
				if (master.kind != 5)
				{
					idList.Add(judgmentTargetIds[i]);
					if (i < judgmentTargetRates.Length)
					{
						rateList.Add(judgmentTargetRates[i]);
					}
				}
			}
			judgmentTargetIds = idList.ToArray();
			judgmentTargetRates = rateList.ToArray();

			DebugPlayMode.Log("[JudgmentTicket]レベル8未満のためオーブ回復チケットを除外");
			DebugPlayMode.Log("[JudgmentTicket]オーブ回復除外後の獲得候補のチケットIDリスト:" + DinosaurLib.Util.ConvertIntArrayToStr(judgmentTargetIds));
			DebugPlayMode.Log("[JudgmentTicket]オーブ回復除外後の各チケットの確率:" + DinosaurLib.Util.ConvertIntArrayToStr(judgmentTargetRates));
		}

		// 獲得チケット分、抽選
		int judgmentId = 0;
		for (int i = 0; i < ticketCount; i++)
		{
			judgmentId = DinosaurLib.Util.MultipleJudgmentProbability(judgmentTargetIds, judgmentTargetRates);
			// A drawn id of 0 is skipped, so the result can hold fewer ids than ticketCount.
			if (judgmentId != 0)
			{
				result.Add(judgmentId);
			}
		}
		DebugPlayMode.Log("[JudgmentTicket]獲得チケットID:" + DinosaurLib.Util.ConvertIntArrayToStr(result.ToArray()));

		return result;
	}

	/// <summary>
	/// Public entry that finishes opening a treasure; the work runs in OpenTreasureFinish.
	/// </summary>
	public void OnOpenTresureFinish()
	{
		StartCoroutine(OpenTreasureFinish());
	}

	/// <summary>
	/// Stores each drawn id as a new ticket with viewCnt 0, so it counts as new in the badges. An
	/// id drawn twice becomes two separate tickets. A null ticket list is created first.
	/// </summary>
	private IEnumerator OpenTreasureFinish()
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets == null)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageTickets = new List<DinosaurLib.MapItemData>();
		}
		foreach (int ticketId in _selectTicketIdList)
		{
			DinosaurLib.MapItemData itemData = new DinosaurLib.MapItemData();
			itemData.masterId = ticketId;
			itemData.viewCnt = 0;
			DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.Add(itemData);
		}
		// Forces the ticket tab to rebuild on its next visit, since its view list no longer
		// matches the player data.
		_initTicketList = false;

		// Removes the opened treasure from both lists at the same index, then nulls the treasure
		// list once it is empty.
		int index = _treasureStorageItem.IndexOf(_openTreasureItem);
		_treasureStorageItem.RemoveAt(index);
		DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures.RemoveAt(index);
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures = null;
		}
		_openTreasureItem.gameObject.transform.parent = null;
		Destroy(_openTreasureItem.gameObject);
		StartCoroutine(RepositionTreasureList());
		SetTreasureTabInfo();
		// Recomputed so the ticket badge includes the tickets just added.
		SetBadgeNum();
		treasureOpen.SetActive(false);
		yield return null;
	}

	/// <summary>
	/// Re-initialises the tab control on the ticket tab, which lands on ChangeTab again.
	/// </summary>
	public void ToTicketStoragePage()
	{
		tab.Initalize(EggStorageCategoryTab.TAB.TICKET, ChangeTab);
	}

	/// <summary>
	/// Dispatches on the ticket's master kind. Kinds 1, 2, 3 and 6 act immediately and return
	/// whether the ticket was used, and only a true result records the effect measurement here.
	/// Kinds 4 and 5 go through a confirmation dialog and record it later in UseEnergyUp or
	/// OrbUpCoroutine. Any other kind does nothing.
	/// </summary>
	public void UseTicketBtn(TicketStorageItem item)
	{
		DebugPlayMode.Log("[Ticket]チケットの使うボタン押下");

		DinosaurLib.MastermTicket master = DinosaurLib.DApiReceiverData.mastermTicketLists[item.GetItemId() - 1];
		GameObjectList.ticketUseObjects.Clear();

		bool isUseFlg = false;

		switch (master.kind)
		{
			case 1:
				isUseFlg = HatchSpeedUp(master, item);
				break;
			case 2:
				isUseFlg = BreedSpeedUp(master, item);
				break;
			case 3:
				isUseFlg = BuildSpeedUp(master, item);
				break;
			case 4:
				EnergyUp(master, item);
				break;
			case 5:
				OrbUp(master, item);
				break;
			case 6:
				isUseFlg = BreedRateUp(master, item);
				break;
			default:
				break;
		}
		if (isUseFlg)
		{
			EffectMeasureManager.AddTicketData(master.id, master.kind);
		}
	}

	/// <summary>
	/// On success, ToMainPage consumes the ticket and leaves for the main page. On failure, a
	/// dialog explains why and the item's use button is reset.
	/// </summary>
	public bool HatchSpeedUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		bool isUseFlg = false;
		if (_ticketManager.CanUseHatchSpeedUp())
		{
			_ticketManager.HatchSpeedUp(master);
			StartCoroutine(ToMainPage(master, item));
			isUseFlg = true;
		}
		else
		{
			SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("HatchNoDataTitle"), Localization.Get("HatchNoData"));
			item.SetIsUseButton(false);
		}
		return isUseFlg;
	}

	/// <summary>
	/// Same success and failure handling as HatchSpeedUp, using the breeding checks and messages.
	/// </summary>
	public bool BreedSpeedUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		bool isUseFlg = false;
		if (_ticketManager.CanUseBreedSpeedUp())
		{
			_ticketManager.BreedSpeedUp(master);
			StartCoroutine(ToMainPage(master, item));
			isUseFlg = true;
		}
		else
		{
			SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("BreedNoDataTitle"), Localization.Get("BreedNoData"));
			item.SetIsUseButton(false);
		}
		return isUseFlg;
	}

	/// <summary>
	/// Both the habitat and the magic temple speed-ups are applied in one use when both are
	/// possible, and the ticket is consumed once. The failure dialog appears only when neither
	/// applied.
	/// </summary>
	public bool BuildSpeedUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		bool isUseFlg = false;
		if (_ticketManager.CanUseBuildHabitatSpeedUp())
		{
			_ticketManager.BuildHabitatSpeedUp(master);
			isUseFlg = true;
		}
		if (_ticketManager.CanUseBuildMagicTempleSpeedUp())
		{
			_ticketManager.BuildMagicTempleSpeedUp(master);
			isUseFlg = true;
		}
		if (isUseFlg)
		{
			StartCoroutine(ToMainPage(master, item));
		}
		else
		{
			SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("BuildNoDataTitle"), Localization.Get("BuildNoData"));
			item.SetIsUseButton(false);
		}
		return isUseFlg;
	}

	/// <summary>
	/// Energy tickets ask for confirmation first. CallBackEnergyUp runs only through that dialog's
	/// callback.
	/// </summary>
	public void EnergyUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		if (_ticketManager.CanUseEnergyUp())
		{
			CreateTicketUseDialog(master, item, CallBackEnergyUp);
		}
		else
		{
			SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("Sorry"), Localization.Get("EnergyFull"));
			item.SetIsUseButton(false);
		}
	}

	private void CallBackEnergyUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		StartCoroutine(UseEnergyUp(master, item));
	}

	/// <summary>
	/// Waits 0.15 seconds before applying the energy, then records the measurement and removes the
	/// ticket with DeleteTicket. The screen stays open, unlike the speed-up kinds.
	/// </summary>
	private IEnumerator UseEnergyUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		yield return new WaitForSeconds(0.15f);
		_ticketManager.EnergyUp(master);
		SoundManager.PlaySE(SoundManager.SE_TYPE.BATTLE_EGG_GET);
		EffectMeasureManager.AddTicketData(master.id, master.kind);
		DeleteTicket(item);
	}

	/// <summary>
	/// If the orb check passes, the server request is sent before the confirmation dialog is shown.
	/// </summary>
	public void OrbUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		if (_ticketManager.CanUseOrbUp())
		{
			StartCoroutine(SetOrbRecovery(master, item));
		}
		else
		{
			SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("Sorry"), Localization.Get("OrbFull"));
			item.SetIsUseButton(false);
		}
	}

	/// <summary>
	/// Shows the loading dragon and keeps the ticket in fields for the reply. It asks DApiAccess to
	/// report to CallBackSetOrbRecovery by name, so renaming that method breaks the reply. The
	/// request carries the player number, 1 and master.aValue.
	/// </summary>
	private IEnumerator SetOrbRecovery(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		NowLoading.SetLoadingDragon(true, true);
		_masterOrb = master;
		_itemOrb = item;

		// APIの完了時点でNowLoadingを終了、各処理を完了させる
		DinosaurLib.DApiAccess api = gameObject.GetComponent<DinosaurLib.DApiAccess>();
		if (api == null)
		{
			api = gameObject.AddComponent<DinosaurLib.DApiAccess>();
		}
		api.SetSendMsg(gameObject, "CallBackSetOrbRecovery");
		StartCoroutine(api.SetOrbRecovery(DinosaurLib.DApiReceiverData.playerData.playerNo, 1, master.aValue));
		yield return null;
	}

	/// <summary>
	/// On RECEV_OK it hides the loading and asks for confirmation. On any other code it only hides
	/// the loading, so the ticket stays in storage.
	/// </summary>
	private void CallBackSetOrbRecovery(DinosaurLib.DApiAccessResult result)
	{
		DebugPlayMode.Log("[Debug]CallBackSetOrbRecovery:" + result.code);
		if (result.code == DinosaurLib.DApiAccessResult.EnumResult.RECEV_OK)
		{
			NowLoading.SetLoadingDragon(false, true);

			CreateTicketUseDialog(_masterOrb, _itemOrb, CallBackOrbUp);
		}
		else
		{
			NowLoading.SetLoadingDragon(false, true);
		}
	}

	private void CallBackOrbUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		StartCoroutine(OrbUpCoroutine(master, item));
	}

	/// <summary>
	/// Same 0.15 second wait and removal as UseEnergyUp, but it also sends the effect measurement
	/// data straight away.
	/// </summary>
	private IEnumerator OrbUpCoroutine(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		yield return new WaitForSeconds(0.15f);
		_ticketManager.OrbUp(master);
		SoundManager.PlaySE(SoundManager.SE_TYPE.BATTLE_EGG_GET);
		EffectMeasureManager.AddTicketData(master.id, master.kind);
		DeleteTicket(item);
		AccountManager.SendEffectMeasureData(null);
	}

	/// <summary>
	/// Unlike the other speed-ups, the can-use check takes the master, and a failure reports that a
	/// boost is already running.
	/// </summary>
	public bool BreedRateUp(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		bool isOk = false;
		if (_ticketManager.CanUseBreedRateUp(master))
		{
			_ticketManager.BreedRateUp(master);
			StartCoroutine(ToMainPage(master, item));
			isOk = true;
		}
		else
		{
			SetOKDinalog(Dialog.ICON_TYPE.Cancel, Localization.Get("BreedRateAlreadyBoostingTitle"), Localization.Get("BreedRateAlreadyBoosting"));
			item.SetIsUseButton(false);
		}
		return isOk;
	}

	/// <summary>
	/// Asks for confirmation with the item's displayed name formatted into the text. The item is
	/// kept for CallBackTrashTicket.
	/// </summary>
	public void TrashTicketBtn(TicketStorageItem item)
	{
		_trashTicketItem = item;
		CreateAlert2Dialog(Dialog.ICON_TYPE.TicketGarbage, Localization.Get("StorageTrashTicketTitle"), string.Format(Localization.Get("StorageTrashTicketText"), item.name.text), CallBackTrashTicket);
	}

	/// <summary>
	/// Deletes only on a true result; declining leaves the ticket untouched.
	/// </summary>
	private void CallBackTrashTicket(bool result)
	{
		if (result)
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
			DeleteTicket(_trashTicketItem);
		}
	}

	/// <summary>
	/// Consumes a used ticket and hands over to the main page. It removes the ticket from its view
	/// list and the player data, and nulls empty storage lists. MainGUI.UseTicketFromEggStorage
	/// then receives this screen's object and the ticket kind.
	/// </summary>
	private IEnumerator ToMainPage(DinosaurLib.MastermTicket master, TicketStorageItem item)
	{
		yield return StartCoroutine(NowLoading.EnableNowLoading(false, 0));
		MainGUI mainGUI = MainGUI.GetMainGUI();
		// Sets MainGUI.loading to true before its UI camera is re-enabled.
		mainGUI.loading = true;
		mainGUI.gameObject.transform.parent.parent.gameObject.SetActive(true);

		if (item.GetItemType() == TicketStorageItem.ItemType.Normal)
		{
			int index = _ticketStorageItem.IndexOf(item);
			_ticketStorageItem.RemoveAt(index);
			DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.RemoveAt(index);
		}
		else if (item.GetItemType() == TicketStorageItem.ItemType.EventReward)
		{
			int index = _eventRewardTicketStorageItem.IndexOf(item);
			_eventRewardTicketStorageItem.RemoveAt(index);
			DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.ticketsDelete(index);
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEggs != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEggs.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageEggs = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures != null && DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageTreasures = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets != null && DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.Count == 0)
		{
			DinosaurLib.DApiReceiverData.playerData.havingStorageTickets = null;
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs.Count == 0)
			{
				DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs = null;
			}
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null && DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets.Count == 0)
			{
				DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets = null;
			}
		}

		StartCoroutine(MainGUI.GetMainGUI().MainPageEnabled(false));
		StartCoroutine(MainGUI.GetMainGUI().UseTicketFromEggStorage(gameObject, master.kind));
	}

	/// <summary>
	/// Removes a ticket from its view list, the player data and the grid, then refreshes the
	/// matching tab. Normal tickets null their list once it is empty; event reward tickets go
	/// through ticketsDelete.
	/// </summary>
	private void DeleteTicket(TicketStorageItem item)
	{
		if (item.GetItemType() == TicketStorageItem.ItemType.Normal)
		{
			int index = _ticketStorageItem.IndexOf(item);
			_ticketStorageItem.RemoveAt(index);
			DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.RemoveAt(index);
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageTickets.Count == 0)
			{
				DinosaurLib.DApiReceiverData.playerData.havingStorageTickets = null;
			}
			item.gameObject.transform.parent = null;
			Destroy(item.gameObject);
			StartCoroutine(RepositionTicketList());
			SetTicketTabInfo();
			SetNoData();
		}
		else if (item.GetItemType() == TicketStorageItem.ItemType.EventReward)
		{
			int index = _eventRewardTicketStorageItem.IndexOf(item);
			_eventRewardTicketStorageItem.RemoveAt(index);
			DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.ticketsDelete(index);
			item.gameObject.transform.parent = null;
			Destroy(item.gameObject);
			StartCoroutine(RepositionEventRewardTicketList());
			SetEventRewardTabAnnounce();
			SetEventRewardTabNoData();
		}
	}

	/// <summary>
	/// The shortage dialog gets this screen's object, the page it was raised from and no callback.
	/// </summary>
	private void CreateShortageDialog(ShortageDialog.Value type, Dialog.Page_Kind kind)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/AlertDialog/ShortageDialog"));
		SetDialogPostion(obj);
		UIPanel panel = obj.GetComponent<UIPanel>();
		panel.renderQueue = UIPanel.RenderQueue.Explicit;
		panel.startingRenderQueue = 4500;
		obj.GetComponent<ShortageDialog>().Initalize(type, 0, gameObject, kind, null);
	}

	/// <summary>
	/// Two-button dialog; callback receives the button choice as a bool, which CallBackTrashTicket
	/// reads.
	/// </summary>
	private void CreateAlert2Dialog(Dialog.ICON_TYPE type, string title, string ward, System.Action<bool> callback)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/AlertDialog/AlertBt2Dialog"));
		SetDialogPostion(obj);
		UIPanel panel = obj.GetComponent<UIPanel>();
		panel.renderQueue = UIPanel.RenderQueue.Explicit;
		panel.startingRenderQueue = 4500;
		obj.GetComponent<AlertBt2Dialog>().Initalize(type, title, ward, Dialog.Page_Kind.EGG_STORAGE, null, callback);
	}

	/// <summary>
	/// Unlike the other dialog helpers, this one leaves the dialog panel's render queue unchanged.
	/// </summary>
	private void CreateTicketUseDialog(DinosaurLib.MastermTicket master, TicketStorageItem item, System.Action<DinosaurLib.MastermTicket, TicketStorageItem> callback)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/Dialog/TicketUseDialog"));
		SetDialogPostion(obj);
		obj.GetComponent<TicketUseDialog>().Initalize(Dialog.Page_Kind.EGG_STORAGE, master, item, callback);
	}

	/// <summary>
	/// Parents a dialog to this screen at the origin with unit scale, so it sits over the storage
	/// UI.
	/// </summary>
	private void SetDialogPostion(GameObject setObject)
	{
		setObject.transform.parent = gameObject.transform;
		setObject.transform.localScale = new Vector3(1f, 1f, 1f);
		setObject.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		setObject.transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Opens the shop on the values category with the given sort, passes it _rootObject, and
	/// destroys this screen before unloading unused assets.
	/// </summary>
	private IEnumerator MakeShopPage(SortUI.VALUE_ATTRIBUTE sort)
	{
		// 「ローディング…」をONにする。
		yield return StartCoroutine(NowLoading.EnableNowLoading(false, 0));

		GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/Shop/Shop"));
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.GetComponent<ShopGUI>().Init(CategoryTab.TAB.VALUES, sort, _rootObject.gameObject, false);

		Destroy(gameObject);
		yield return new WaitForEndOfFrame();
		yield return Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Called by the status panel set up in AddStatusPanel.
	/// </summary>
	private void CallBackShop(SortUI.VALUE_ATTRIBUTE sort)
	{
		StartCoroutine(MakeShopPage(sort));
	}

	/// <summary>
	/// Drops expired event eggs and tickets. It walks each list from the end, so a deletion never
	/// shifts an index still to be checked: with three items, deleting index 2 and then index 0
	/// leaves index 1 where it was.
	/// </summary>
	private void EventItemReceiveLimitRemove()
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem != null)
		{
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null)
			{
				for (int i = DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs.Count - 1; i >= 0; i--)
				{
					if (!CheckEventItemReceiveLimitDays(DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs[i]))
					{
						DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggsDelete(i);
					}
				}
			}
			if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null)
			{
				for (int i = DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets.Count - 1; i >= 0; i--)
				{
					if (!CheckEventItemReceiveLimitDays(DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets[i]))
					{
						DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.ticketsDelete(i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Items with getKind 0 never expire. For other items, the expiry is receiveTime plus
	/// validityDays, compared with DinoDateTime's PST time. For example, an item received two days
	/// ago with a validityDays of 2 has no time left and returns false.
	/// </summary>
	public static bool CheckEventItemReceiveLimitDays(DinosaurLib.StorageEventItemDetailData storageEventItemDetailData)
	{
		if (storageEventItemDetailData.getKind == 0)
		{
			return true;
		}

		DateTime receiveTimeOfAdded = storageEventItemDetailData.receiveTime;
		DateTime deleteTimeOfAdded = receiveTimeOfAdded.AddDays(storageEventItemDetailData.validityDays);
		float remainSec = (float)(deleteTimeOfAdded - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
		if (remainSec <= 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Schedules one local notification for the soonest event item that is one hour from expiry.
	/// For example, validityDays 3 gives 3 × 86400 − 3600 = 255600 seconds after receiveTime. Only
	/// positive gaps count, and since the check is strict, a tie keeps the ticket found first. The
	/// previous notification is cancelled even when nothing new is set. havingStorageEventItem must
	/// be non-null.
	/// </summary>
	public static void SetNotification()
	{
		int setSec = int.MaxValue;
		bool isEggs = true;
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null)
		{
			foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets)
			{
				if (storageEventItemDetailData.getKind == 0)
				{
					continue;
				}

				int validityTime = storageEventItemDetailData.validityDays * 24 * 60 * 60 - NotificationTimerSetSec; // 指定された時間分先に差し替える
				DateTime deleteTime = storageEventItemDetailData.receiveTime.AddSeconds(validityTime);
				int gap = (int)(deleteTime - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
				if (0 < gap && setSec > gap)
				{
					setSec = gap;
					isEggs = false;
				}
			}
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null)
		{
			foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs)
			{
				if (storageEventItemDetailData.getKind == 0)
				{
					continue;
				}

				int validityTime = storageEventItemDetailData.validityDays * 24 * 60 * 60 - NotificationTimerSetSec; // 指定された時間分先に差し替える
				DateTime deleteTime = storageEventItemDetailData.receiveTime.AddSeconds(validityTime);
				int gap = (int)(deleteTime - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
				if (0 < gap && setSec > gap)
				{
					setSec = gap;
					isEggs = true;
				}
			}
		}
		PlatformManager.CancelLocalNotification(NotificationKey);
		if (setSec < int.MaxValue)
		{
			string message = string.Empty;
			// This fixed 1 is what gets formatted into the message; it is not derived from
			// NotificationTimerSetSec, so changing that constant leaves the text as it is.
			int time = 1;
			if (isEggs)
			{
				message = string.Format(Localization.Get("EggStorageEggNotification"), time);
			}
			else
			{
				message = string.Format(Localization.Get("EggStorageTicketNotification"), time);
			}
			PlatformManager.SetLocalNotification(message, setSec, NotificationKey);
		}
	}

	/// <summary>
	/// Returns the ticket warning when any ticket with a non-zero getKind has between 0 and 3600
	/// seconds left. Otherwise it returns the egg warning under the same test, or an empty string.
	/// Tickets are checked first.
	/// </summary>
	public static string CheckDisappearAlertDialog()
	{
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets != null)
		{
			foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.tickets)
			{
				if (storageEventItemDetailData.getKind == 0)
				{
					continue;
				}

				int validityTime = storageEventItemDetailData.validityDays * 24 * 60 * 60;
				DateTime deleteTime = storageEventItemDetailData.receiveTime.AddSeconds(validityTime);
				int gap = (int)(deleteTime - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
				if (0 < gap && gap < NotificationTimerSetSec)
				{
					return Localization.Get("EggStorageTicketDisappearAlertInfo");
				}
			}
		}
		if (DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs != null)
		{
			foreach (DinosaurLib.StorageEventItemDetailData storageEventItemDetailData in DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggs)
			{
				if (storageEventItemDetailData.getKind == 0)
				{
					continue;
				}

				int validityTime = storageEventItemDetailData.validityDays * 24 * 60 * 60;
				DateTime deleteTime = storageEventItemDetailData.receiveTime.AddSeconds(validityTime);
				int gap = (int)(deleteTime - DinoDateTime.GetDinosaurPstTime()).TotalSeconds;
				if (0 < gap && gap < NotificationTimerSetSec)
				{
					return Localization.Get("EggStorageEggDisappearAlertInfo");
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Public removal of one event reward egg from its view list, the player data and the grid,
	/// followed by a refresh of the sub-tab's announcement and no-data label.
	/// </summary>
	public void EventItemEggsDelete(EggStorageItem item)
	{
		int index = _eventRewardEggStorageItem.IndexOf(item);
		_eventRewardEggStorageItem.RemoveAt(index);
		DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.eggsDelete(index);
		item.gameObject.transform.parent = null;
		Destroy(item.gameObject);
		StartCoroutine(RepositionEventRewardEggsList());
		SetEventRewardTabAnnounce();
		SetEventRewardTabNoData();
	}

	/// <summary>
	/// Ticket counterpart of EventItemEggsDelete; it has the same index coupling between the view
	/// list and the player data.
	/// </summary>
	private void EventItemTicketsDelete(TicketStorageItem item)
	{
		int index = _eventRewardTicketStorageItem.IndexOf(item);
		_eventRewardTicketStorageItem.RemoveAt(index);
		DinosaurLib.DApiReceiverData.playerData.havingStorageEventItem.ticketsDelete(index);
		item.gameObject.transform.parent = null;
		Destroy(item.gameObject);
		StartCoroutine(RepositionEventRewardTicketList());
		SetEventRewardTabAnnounce();
		SetEventRewardTabNoData();
	}

	/// <summary>
	/// Opens the tutorial pointer at a fixed local position on this screen with the egg choice
	/// message.
	/// </summary>
	private void OpenTutorial()
	{
		Vector3 pos = new Vector3(-320f, -200f, 0.0f);
		_tutorial = Tutorial.OpenTutorial(pos, gameObject);
		_tutorial.SetInfo(Localization.Get("TutorialEggStoregeChoose"));
	}

	/// <summary>
	/// Closes the screen like the close button, but only when no dialog is open on this object;
	/// otherwise the press is ignored.
	/// </summary>
	protected void AndroidBackButton()
	{
		if (!DinosaurLib.Util.AndroidBackButtonCheck())
		{
			return;
		}
		if (!DinosaurLib.Util.IsDialog(gameObject))
		{
			SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
			StartCoroutine(PreClose());
		}
	}
}
