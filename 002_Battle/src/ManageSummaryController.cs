/*
 * Builds a sorted copy of the globally held owned dinosaur list for one of nine categories and
 * gives the localized name of the active category. The constructor and SetSortList both rebuild
 * the list from the current global data, so the order reflects only what was present at that call.
 * Every category puts team members first and then applies its own key. GetSortedList hands out the
 * internal list itself, which a later rebuild replaces rather than changes.
 */
using System.Collections.Generic;
using System.Linq;

//List内を属性、レアリティ、LV、取得日時、おすすめ順にソートする
public class ManageSummaryController
{

	/// <summary>
	/// Holds the sort keys for one dinosaur, gathered once before ordering.
	/// </summary>
	class SortWork
	{
		public DinosaurLib.DinosaurData dinodata;
		public int element;
		public double rarity;
		public int battleMember;			// パーティー参加のPRIORITY用。0/1
	}

	/// <summary>
	/// GetSortName indexes this with (int)_category, so entries must stay in the same order as
	/// SortCategory; both have nine.
	/// </summary>
	readonly string[] SortCategoryData = new []{
		"ManageViewElement",		//属性
		"ManageViewRarity",			//"レアリティ",
		"ManageViewLv",				//"LV",
		"ManageViewHp",				//"体力",
		"ManageViewAttack",			//"攻撃",
		"ManageViewDef",			//"守備",
		"ManageViewRef",			//"回復",
		"ManageViewGetOrder",		//取得順
		"ManageViewRecommend",		//おすすめ順
	};
    
	/// <summary>
	/// ソートカテゴリ
	/// </summary>
	public enum SortCategory
	{
		Element,	//属性順
		Rarity,		//レアリティ順
		Lv,			//Lv順
		Hp,			// 体力
		Attack,		// 攻撃
		Def,		// 守備
		Ref,		// 回復
		GetOrder,	//取得順
		Recommend,	//お勧め順
	}
    
	List<DinosaurLib.DinosaurData> _dinoList;
    SortCategory _category;
    
	public ManageSummaryController(SortCategory category)
	{
		_category = category;
		_dinoList = new List<DinosaurLib.DinosaurData>();
		InitList();
	}
    
    public void SetSortList( SortCategory category )
	{
        _category = category;
        _dinoList = new List<DinosaurLib.DinosaurData>();
        InitList();
    }
    
	void InitList()
	{
		var workBox =new List<SortWork>();
		for (int i=0; i<DinosaurLib.DApiReceiverData.dinosaurDatas.Count; ++i)
		{
			DinosaurLib.DinosaurData data = DinosaurLib.DApiReceiverData.dinosaurDatas[i];
			var work = new SortWork();
			work.dinodata = data;
			// Master entries are looked up at dinosaurMasId - 1, so master id 1 is at index 0.
			work.element = DinosaurLib.DApiReceiverData.dinosaurMasters[data.dinosaurMasId - 1].dinosaurAttributeId;
			work.rarity = DinosaurLib.DApiReceiverData.dinosaurMasters[data.dinosaurMasId - 1].rarity;
			// Team members get 1 and all others 0; as strings, "1" sorts above "0" under the
			// descending first key.
			work.battleMember = System.Convert.ToInt32(false);
			
			if (Dinosaur.CheckTeam(data.no))
			{
				work.battleMember = System.Convert.ToInt32(true);
			}
			
			workBox.Add(work);
		}
		
		switch (_category)
		{
		case SortCategory.Lv:
			// Keys are compared as strings, so zero padding keeps string order the same as numeric
			// order: levels 7 and 12 become "007" and "012", whereas unpadded "7" would sort above
			// "12". Three digits hold this up to 999.
			var sortedList_Lv = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenByDescending(p => string.Format("{0:d3}", Dinosaur.CalcDinosaurLv(p.dinodata.exp)));
			foreach( var d in sortedList_Lv )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
            
		case SortCategory.Hp:
			// Four-digit padding keeps string order numeric up to 9999; the Attack, Def and Ref
			// cases work the same way.
			var sortedList_Hp = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenByDescending(p => string.Format("{0:d4}", p.dinodata.dinosaurBattleData.strength));
			foreach( var d in sortedList_Hp )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
            
		case SortCategory.Attack:
			var sortedList_Attack = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenByDescending(p => string.Format("{0:d4}", p.dinodata.dinosaurBattleData.attack));
			foreach( var d in sortedList_Attack )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
            
		case SortCategory.Def:
			var sortedList_Def = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenByDescending(p => string.Format("{0:d4}", p.dinodata.dinosaurBattleData.def));
			foreach( var d in sortedList_Def )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
            
		case SortCategory.Ref:
			var sortedList_Ref = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenByDescending(p => string.Format("{0:d4}", p.dinodata.dinosaurBattleData.heal));
			foreach( var d in sortedList_Ref )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
            
        case SortCategory.Rarity:
			var sortedList_Rarity = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenByDescending(p => p.rarity.ToString());
			foreach( var d in sortedList_Rarity )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
            
        case SortCategory.GetOrder:
			var sortedList_Getorder = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenByDescending(p => string.Format("{0:yyyyMMddHHmmssfff}", p.dinodata.no));
			foreach( var d in sortedList_Getorder )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
        
		case SortCategory.Recommend:
			// Recommend ranks by attack plus strength.
			var sortedList_Recommend = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenByDescending(p => p.dinodata.dinosaurBattleData.attack + p.dinodata.dinosaurBattleData.strength);
			foreach( var d in sortedList_Recommend )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
            
        default:
			// Element order is ascending, unlike the other categories. LINQ ordering is stable, so
			// ties keep the owned list's order.
			var sortedList = workBox.OrderByDescending(p => p.battleMember.ToString()).ThenBy(p => p.element.ToString());
			foreach( var d in sortedList )
			{
				_dinoList.Add( d.dinodata );
			}
			break;
		}
	}
    
	//ソートカテゴリ取得
	public SortCategory GetSortedCategory()
	{
		return _category;
	}
    
	//ソートリスト取得
	public List<DinosaurLib.DinosaurData> GetSortedList()
	{
		return _dinoList;
	}

	//ソート表示名取得
	public string GetSortName()
	{
		return Localization.Get( SortCategoryData[(int)_category] );
	}

	~ManageSummaryController()
	{
        // The finalizer drops the list reference and writes a debug log line when the object is
        // collected.
        _dinoList = null;

		DebugPlayMode.Log("ManageSummaryControllerのデストラクターが呼ばれました\n");
	}
}
