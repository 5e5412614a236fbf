/*
 * Shows a summary of collected coin, food, egg count and item icons. Initalize works through the
 * instance stored by Awake: it activates the object and refills the summary. Instead of destroying
 * the grid's children, SetGetInfo copies the grid's layout settings, destroys the whole grid
 * object and builds a fresh UIGrid under the same parent. New icons therefore never share a grid
 * with old ones that are still waiting for their deferred destruction.
 */
using UnityEngine;
using DinosaurLib;
using System.Collections.Generic;
using System;

namespace Battle
{
	/// <summary>
	/// 取得した用ｍのボタン集めた表示
	/// </summary>
	public class GetInfo : MonoBehaviour
	{
		public static GetInfo instance;
		public UILabel coinLabel;
		public UILabel foodLabel;
		public UILabel eggLabel;
		
		const string VL_FORMAT = "×{0:#,0}";
		
		// アイテムを配置する親のパス
		private const string GRID_PATH = "base/Grid";
		private UIGrid _listGrid;
		/// <summary>
		/// The grid's parent is kept from Awake so each replacement grid can be attached in the
		/// same place.
		/// </summary>
		private GameObject _listGridParent;

		void Awake()
		{
			instance = this;

			GameObject gridObject = gameObject.transform.Find(GRID_PATH).gameObject;
			_listGrid = gridObject.GetComponent<UIGrid>();

			_listGridParent = _listGrid.transform.parent.gameObject;
		}

		void Start()
		{
		}

		public static void Initalize()
		{
			instance.gameObject.SetActive(true);
			SetGetInfo();
		}
		
		private static void SetGetInfo()
		{

			instance.coinLabel.text = string.Format(VL_FORMAT, DropItem.coin);
			instance.foodLabel.text = string.Format(VL_FORMAT, DropItem.food);
			instance.eggLabel.text = string.Format(VL_FORMAT, DropItem.eggs.Count);

			//	- グリッドを作り直す
			Vector3 gridPosition = instance._listGrid.transform.localPosition;
			float cellWidth = instance._listGrid.cellWidth;
			float cellHeight = instance._listGrid.cellHeight;
			int maxPerLine = instance._listGrid.maxPerLine;
			UIGrid.Arrangement arrangement = instance._listGrid.arrangement;
			UIWidget.Pivot pivot = instance._listGrid.pivot;

			// The old grid remains until the frame ends but is no longer referenced; the icons
			// below go into the new one.
			Destroy(instance._listGrid.gameObject);

			instance._listGrid = new GameObject("Grid").AddComponent<UIGrid>();
			instance._listGrid.transform.parent = instance._listGridParent.transform;
			instance._listGrid.transform.localScale = Vector3.one;
			instance._listGrid.transform.localRotation = Quaternion.identity;
			instance._listGrid.transform.localPosition = gridPosition;
			instance._listGrid.arrangement = arrangement;
			instance._listGrid.cellWidth = cellWidth;
			instance._listGrid.cellHeight = cellHeight;
			instance._listGrid.maxPerLine = maxPerLine;
			instance._listGrid.pivot = pivot;
			
			int count = 0;
			
			foreach(KeyValuePair<int, int> item in DropItem.items)
			{
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load("Prefab/Battle/RewardItmeIcon"));
				
				prefab.name = string.Format("button{0}", count);
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = Vector3.one;
				
				RewardItmeIcon scpt = prefab.GetComponent<RewardItmeIcon>();
				
				// Items are never marked as new in this summary.
				scpt.Initalize(item.Key, item.Value, false);
				
				count++;
			}
			
			foreach(int treasure in DropItem.treasures)
			{
				//	- prefab
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load("Prefab/Battle/BattleTreasureButton"));
				
				prefab.name = string.Format("button{0}", count);
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = Vector3.one;
				
				BattleTreasureButton scpt = prefab.GetComponent<BattleTreasureButton>();
				
				scpt.Initalize(treasure);
				
				count++;
			}
			
			foreach(KeyValuePair<int, int> stone in DropItem.stones)
			{
				//	- prefab
				GameObject prefab = (GameObject) GameObject.Instantiate(Resources.Load("Prefab/Battle/RewardStoneIcon"));
				
				prefab.name = string.Format("button{0}", count);
				prefab.transform.parent = instance._listGrid.gameObject.transform;
				prefab.transform.localPosition = new Vector3(0f, 0f, 0f);
				prefab.transform.localRotation = Quaternion.identity;
				prefab.transform.localScale = Vector3.one;
				
				RewardStoneIcon scpt = prefab.GetComponent<RewardStoneIcon>();
				
				scpt.Initalize(stone.Key, stone.Value);
				
				count++;
			}

			// Lays out the freshly filled grid using the copied cell size and arrangement.
			instance._listGrid.Reposition();
		}
		
		/// <summary>
		/// Destroys the children of whichever grid is current; SetGetInfo replaces the grid instead
		/// of calling this.
		/// </summary>
		private void DelItemObject()
		{
			for(int i = 0; i < _listGrid.transform.childCount; i++)
			{
				GameObject obj = _listGrid.transform.GetChild(i).gameObject;
				Destroy(obj);
			}
		}
	}
}
