/*
 * Handles item drops in battle. DropItem asks ItemSelect for an item id, trying the defeated
 * character's own drop first and then the area's drop table, both capped by the area's item limit;
 * a dropped item is shown as a sprite in the drop area, recorded with DropItem.SetBattleItem and
 * kept in a static list. MoveAllItem later fades out and destroys every listed item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DinosaurLib;

namespace Battle{

	public class BattleItem : DropItem{
		static BattleItem prefab;
		const string PREFAB_PATH = "Prefab/Battle/Item";
		static int limitItem;
		static int nowStageItem;
		const float FeedTime = 0.3f;
		/// <summary>
		/// Shared by all instances; it has to be emptied between battles through MoveAllItem or
		/// ClearBattleItem, or it keeps references to destroyed objects.
		/// </summary>
		static List<BattleItem> ItemList = new List<BattleItem>();
		int value;

		public static void DropItem(Character chara){
			int item = ItemSelect(chara);
			// 0 means no drop, so nothing is spawned or recorded.
			if(item == 0)
				return;

			if(prefab == null)
			{
				prefab = Resources.Load<BattleItem>(PREFAB_PATH);
			}
			BattleItem obj = GameObject.Instantiate(prefab);
			obj.transform.parent = Manager.instance.GetDropItemArea().transform;
			obj.transform.localPosition = new Vector3(chara.transform.localPosition.x + Battle.DropItem.AdventCorrectionItemPos.x, 
			                                          chara.transform.localPosition.y + Battle.DropItem.AdventCorrectionItemPos.y, chara.transform.localPosition.z);
			obj.transform.localScale = Vector3.one;
			UISprite sprite = obj.gameObject.GetComponent<UISprite>();
			// The id is formatted as two digits, so id 7 gives "Icon_Battle_Battle_DropItem07".
			sprite.spriteName = string.Format("Icon_Battle_Battle_DropItem{0:d2}",item);
			sprite.MakePixelPerfect();
			obj.StartCoroutine(obj.DropAnimation(false));

			Battle.DropItem.SetBattleItem(item);
			ItemList.Add(obj);
		}
			
		/// <summary>
		/// 発生するかどうか出す。
		/// </summary>
		public static int ItemSelect(Character chara){
			BattleInfo info = Manager.instance.GetBattleInfo();
			// Returns 0 once the number of items recorded for this battle reaches the area's
			// itemMaxCount.
			if(info.masterBattleAreaInfo.itemMaxCount <= Battle.DropItem.GetBattleItemCount())
				return 0;
			
			int item = enemyJudgment(chara);

			if( item > 0)
				return item;

			return areaJudgment();
		}

		static int enemyJudgment(Character chara){
			if(DinosaurLib.Util.JudgmentProbability(chara.status.enemyCharaStatus.itemDropRate))
			{
				return chara.status.enemyCharaStatus.itemDropID;
			}
			return 0;
		}

		static int areaJudgment(){
			BattleInfo info = Manager.instance.GetBattleInfo();
			if(!DinosaurLib.Util.JudgmentProbability(info.masterBattleAreaInfo.itemDropRate))
				return 0;

			// Reached only after the overall itemDropRate roll succeeds; passes itemDropIDs with
			// their matching itemDropRates to choose the id.
			return DinosaurLib.Util.MultipleJudgmentProbability(info.masterBattleAreaInfo.itemDropIDs, info.masterBattleAreaInfo.itemDropRates);
		}

		public new IEnumerator ReMoveItem(){
			Color color = this.gameObject.GetComponent<UISprite>().color;
			color = new Color(color.r, color.g, color.b, 0f);
			iTween.ColorTo(this.gameObject, color,  FeedTime);
			yield return new WaitForSeconds(FeedTime);
			GameObject.Destroy(this.gameObject);
		}

		public static void MoveAllItem(){
			foreach(BattleItem it in ItemList){
				it.StartCoroutine(it.ReMoveItem());
			}

			// The list is emptied at once; each started coroutine still holds its own item and
			// destroys it after FeedTime.
			ItemList.Clear();

		}

		/// <summary>
		/// Only forgets the items; unlike MoveAllItem it neither fades nor destroys them.
		/// </summary>
		public static void ClearBattleItem(){
			ItemList.Clear();
		}
	}

}
