/*
 * Shows the player's owned dinosaurs as a scrolling grid of thumbnails, either for browsing
 * details or for picking a team member. On enable it hides the panel, grows a reusable thumbnail
 * pool to the owned count, and fills the pool in the order held by a ManageSummaryController. It
 * then hides unused slots and waits two frames before laying out the grid and showing it again.
 * Mode, the remove flag and the clicked slot index must be set before the object is enabled, since
 * OnEnable reads them. Clicks and button messages come back through charaClick and
 * ButtonMessageReceiver, which either forward to manageGui or re-sort and refill the same pool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DinosaurLib;

public class ManageSummary : MonoBehaviour
{
	public enum Mode
	{
		Summary = 0,
		CharaSelect
	}

	Mode _mode;
    public ManageGUI manageGui;
    public GameObject removeObj;
	const string GRID_PATH = "Scroll/ScrollView/Grid";
	UIGrid _listGrid;
	bool _removeFlag;
	int _clickIndex;//next slotのindex番号記録
	ManageSummaryController _sortList;
	CharaTeamEditThumbnail[] _charaTeamEditThumbnail = null;
	/// <summary>
	/// Set and cleared within one ChangeOrder call; a call that arrives while it is set returns
	/// without re-sorting.
	/// </summary>
	bool busyChangeOrder;
	GameObject _rootObject;

	void Awake()
	{
		GameObject gridObj = this.gameObject.transform.Find(GRID_PATH).gameObject;
		_listGrid = gridObj.GetComponent<UIGrid>();
		// Starts in element order; the controller sorts a snapshot of the owned list taken at
		// construction, so later changes to that list need UpdateSummary.
		_sortList = new ManageSummaryController(ManageSummaryController.SortCategory.Element);
	}

	public void SetMode( Mode mode )
	{
		_mode = mode;
	}

	public string GetSortName()
	{
		return _sortList.GetSortName();
	}

	public void SetRemoveFlag( bool removeFlag )
	{
		_removeFlag = removeFlag;
	}

	public void SetClickIndex(int index)
	{
		_clickIndex = index;
	}

	void Start()
	{
	}

	void OnEnable()
	{
		// The panel stays disabled until scrollReset has repositioned the grid, so the refill is
		// not drawn half laid out.
		ViewShow(false);
		// The remove button appears only when picking a team member and the remove flag is set.
		if( _mode == Mode.CharaSelect && _removeFlag ) removeObj.SetActive( true );
		else removeObj.SetActive( false );
        manageGui.SwitchSortAverage(false, _sortList.GetSortName());
		MakeCharaTeamEditThumbnail();
		SetSummaryChara();
		StartCoroutine( scrollReset() );
	}

	public void UpdateSummary()
	{
		// Rebuilds the sorted list under the current category so changes to the owned list are
		// picked up; the grid is refilled now only if this object is active, otherwise the next
		// enable does it.
		_sortList.SetSortList( _sortList.GetSortedCategory() );
		if( this.gameObject.activeSelf ) OnEnable();
	}

	IEnumerator scrollReset()
	{
		// Waits two frames so thumbnails enabled or disabled this frame are in place before the
		// grid repositions and the scroll view snaps back to its start.
		yield return null;
		yield return null;

		_listGrid.GetComponent<UIGrid>().Reposition();
		_listGrid.gameObject.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		ViewShow(true);
	}

	void MakeCharaTeamEditThumbnail()
	{
		// Returns early when the pool already has at least one slot per owned dinosaur; the pool
		// never shrinks, and SetSummaryChara hides any extra slots.
		if( _charaTeamEditThumbnail != null && _charaTeamEditThumbnail.Length >= DApiReceiverData.dinosaurDatas.Count ) return;

        // The pool grows with the owned list; slots made before are kept.
        int made = _charaTeamEditThumbnail == null ? 0 : _charaTeamEditThumbnail.Length;
        Array.Resize( ref _charaTeamEditThumbnail, DApiReceiverData.dinosaurDatas.Count );
        for ( int i = made; i < DApiReceiverData.dinosaurDatas.Count; i++ )
        {
            DinosaurData dinodata = DApiReceiverData.dinosaurDatas[i];
            
            GameObject prefab
                = UnityEngine.GameObject.Instantiate(Resources.Load("Prefab/Icon/CharaTeamEditThumbnail")) as GameObject;
            // Names run chara1, chara2 and so on, which matches the "chara" test in DelItemObject.
            prefab.name = string.Format( "chara{0}", i + 1 );
            prefab.transform.parent = _listGrid.transform;
            prefab.transform.localPosition = new Vector3(0, 0, 0);
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = new Vector3(1f, 1f, 1f);
            
            _charaTeamEditThumbnail[i] = prefab.gameObject.GetComponent<CharaTeamEditThumbnail>();
            // Each new slot starts with the dinosaur at the same index of the unsorted owned list;
            // SetSummaryChara then reassigns every shown slot in sorted order.
            prefab.gameObject.GetComponent<CharaTeamEditThumbnail>().Initalize(this.gameObject, dinodata, _sortList.GetSortedCategory());
		}
	}
    
    void SetSummaryChara()
    {
        List<DinosaurData> dinoDatas = _sortList.GetSortedList();
        
        int active_count = 0;
        for( int i = 0; i < dinoDatas.Count; i++ )
        {
            DinosaurData data = dinoDatas[i];
			// When picking a team member, dinosaurs already on the team are not offered, so they
			// take no slot.
			if( Dinosaur.CheckTeam( data.no ) && _mode == Mode.CharaSelect ) continue;
            CharaTeamEditThumbnail.SelectType check_selectType = CharaTeamEditThumbnail.SelectType.NONE;
			// Only one mark is kept, checked in the order SAME, EVOLUTION, BREED; for example, a
			// dinosaur that is both in the evolution pair and breeding is marked EVOLUTION.
			if( _mode == Mode.CharaSelect )
			{
                if (CheckSameDragon(_clickIndex, data))
                    check_selectType = CharaTeamEditThumbnail.SelectType.SAME;
                else if (CheckEvolutionDragon(data))
				{
                    check_selectType = CharaTeamEditThumbnail.SelectType.EVOLUTION;
				}
				else
				{
                    if( CheckBreedDragon(data) )
                        check_selectType = CharaTeamEditThumbnail.SelectType.BREED;
				}
			}
            
            // Slots fill in sorted order, skipping team members in CharaSelect mode, so
            // active_count never exceeds the pool length.
            CharaTeamEditThumbnail item = _charaTeamEditThumbnail[active_count];
            item.gameObject.SetActive( true );
            item.ChangeThumbnail(data, _sortList.GetSortedCategory(), check_selectType );
            active_count++;
        }
        
        // Slots past the filled count stay in the pool but are hidden; with 10 slots and 7 shown,
        // slots 7 to 9 are deactivated.
        for( int i = active_count; i < _charaTeamEditThumbnail.Length; i++ )
        {
            CharaTeamEditThumbnail item = _charaTeamEditThumbnail[i];
            item.gameObject.SetActive( false );
        }
        
        StartCoroutine( scrollReset() );
        
        _noDataLabel.gameObject.SetActive( false );
        // The empty label shows only when no thumbnail was filled, for example in CharaSelect when
        // every owned dinosaur is on the team.
        if( active_count == 0 ) _noDataLabel.gameObject.SetActive( true );
    }

	bool CheckSameDragon( int index, DinosaurData dinoData )
	{
		bool sameflg = false;
		// Scans every battle member slot except the one being replaced, so the same species can go
		// back into that slot while a match in another slot is flagged. Slots whose dragonId year
		// is 2000 are passed over, and the scan stops at the first master id match.
		for( int i=0; i < BattleSettingParam.BATTLE_MEMBER_LIMIT; i++ )
		{
			if( i == index ) continue;
			if( DinosaurLib.DApiReceiverData.playerData.battleMemberData[i].dragonId.Year == 2000 ) continue;
			if( DinosaurLib.DApiReceiverData.playerData.battleMemberData[i].masterId == dinoData.dinosaurMasId )
			{
				sameflg = true;
				break;
			}
		}
		return sameflg;
	}

	// 進化可能なthumbnailに枠を追加するためのチェック
	bool CheckEvolutionDragon( DinosaurData dinoData )
	{
		var evolution_family = false;
		// A null or empty list gives false. Only the first entry is used, and its two base ids are
		// compared with the candidate's no unless its evolution value is 1.
		if( DinosaurLib.DApiReceiverData.evolutionTempleDataLists != null && 0 < DinosaurLib.DApiReceiverData.evolutionTempleDataLists.Count )
		{
			var evolution_sowa = DinosaurLib.DApiReceiverData.evolutionTempleDataLists[0];
			if( evolution_sowa.evolution != 1 )
			{
				if( dinoData.no == evolution_sowa.baseADinosaurId
					|| dinoData.no == evolution_sowa.baseBDinosaurId
					)
				{
					evolution_family = true;
				}
			}
		}
		return evolution_family;
	}

    bool CheckBreedDragon( DinosaurData dinoData )
	{
		// A status value of 2 gives the BREED mark.
		return dinoData.status == 2;
	}
    
    void DelItemObject()
    {
        // Destroy takes effect after the current frame, so childCount and the child indices stay
        // fixed while this loop runs.
        for(int i = 0; i < _listGrid.transform.childCount; i++)
        {
            GameObject existingItem = _listGrid.transform.GetChild(i).gameObject;
            if(existingItem.name.Contains("chara"))
            {
                Destroy(existingItem);
            }
        }
    }

	public void charaClick( CharaTeamEditThumbnail charaTeamEditThumbnailData )
	{
		// Summary mode opens the detail screen. In CharaSelect an unmarked thumbnail is sent to
		// manageGui as the new member, while a marked one only shows a dialog naming its mark. The
		// select sound plays in every branch.
		if( _mode == Mode.Summary ) StartCoroutine( SetCharaDetail( charaTeamEditThumbnailData ) );
		else if( charaTeamEditThumbnailData._selectType == CharaTeamEditThumbnail.SelectType.NONE ) 
		{
			manageGui.CharaChange( charaTeamEditThumbnailData._dinosaurData );
		}
		else
		{
            string messageString = null;
			
			if( charaTeamEditThumbnailData._selectType == CharaTeamEditThumbnail.SelectType.SAME )
            {
                messageString = Localization.Get("ManageNotDragon");
            }
            else if( charaTeamEditThumbnailData._selectType == CharaTeamEditThumbnail.SelectType.EVOLUTION )
            {
                messageString = Localization.Get("ManageEvolutionDragon");
            }
			else
			{
				messageString = Localization.Get("ManageBreedingDragon");
			}
			manageGui.SetOKDinalog( messageString );
		}
        SoundManager.PlaySE(SoundManager.SE_TYPE.OBJECT_SELECT);
	}

    public void ButtonMessageReceiver(string buttonName)
    {
        // Unknown button names fall through with no action.
        switch (buttonName)
        {
        case "0remove":
            Remove();
            break;
        case "ChangeOrder":
            ChangeOrder();
            break;
			case "Recommend":
				ChangeOrder( true );
				break;
        }
    }
    public void Remove()
    {
        manageGui.CharaRemove();
    }

	ManageSummaryController.SortCategory previousSort;
	void ChangeOrder( bool isRecommend = false )
    {
		if (busyChangeOrder)	{ return; }
		busyChangeOrder = true;

		ManageSummaryController.SortCategory next_category;
        ManageSummaryController.SortCategory category = _sortList.GetSortedCategory();
		// Recommend works as a toggle: the first press saves the current category and switches to
		// Recommend, and a second press restores the saved one. previousSort starts at Element,
		// its default value.
		if( isRecommend )
		{
			if( category != ManageSummaryController.SortCategory.Recommend )
			{
				previousSort = category;
				next_category = ManageSummaryController.SortCategory.Recommend;
			}
			else
			{
				next_category = previousSort;
			}
		}
		else
		{
			// While Recommend is active, the cycle button steps from the saved category instead.
			// Categories run Element, Rarity, Lv, Hp, Attack, Def, Ref, GetOrder and then wrap to
			// Element, so Recommend is never reached here; for example, Def becomes Ref, GetOrder
			// becomes Element, and Recommend with Lv saved becomes Hp.
			if( category == ManageSummaryController.SortCategory.Recommend )
			{
				category = previousSort;
			}

			if( category == ManageSummaryController.SortCategory.GetOrder ) next_category = ManageSummaryController.SortCategory.Element;
			else next_category = (ManageSummaryController.SortCategory)(category+1);
		}
        _sortList.SetSortList(next_category);
        
        SetSummaryChara();
        manageGui.SwitchSortAverage( false, _sortList.GetSortName() );
        
        StartCoroutine(scrollReset());

		busyChangeOrder = false;
    }

	void ViewShow( bool b )
	{
		// Toggling the UIPanel stops or resumes drawing the scroll view's contents without
		// deactivating the thumbnails.
		UIPanel p = scrollView.GetComponent<UIPanel>();
		p.enabled = b;
	}
    
    IEnumerator SetCharaDetail( CharaTeamEditThumbnail charaTeamEditThumbnailData )
    {
		// Waits for the loading overlay to come up before the detail screen is built.
		yield return StartCoroutine( NowLoading.EnableNowLoading( true, 0f ));
        GameObject statusPanel 
            = UnityEngine.GameObject.Instantiate(Resources.Load("Prefab/Manage/CharaDetail")) as GameObject;

        // The detail screen is placed under manageGui's parent, is given manageGui's object, and
        // then manageGui is deactivated.
        statusPanel.transform.parent = manageGui.gameObject.transform.parent.gameObject.transform;
        statusPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
        statusPanel.transform.localRotation = Quaternion.identity;
        statusPanel.transform.localScale = new Vector3(1f, 1f, 1f);

        statusPanel.gameObject.GetComponent<CharaDetail>().Initalize(manageGui.gameObject, charaTeamEditThumbnailData._dinosaurData);

        manageGui.gameObject.SetActive(false);
    }

    [SerializeField] GameObject scrollView;		// UIScrollView
    
    //アイコン何も無い時の表示用
    [SerializeField] UILabel _noDataLabel;
}
