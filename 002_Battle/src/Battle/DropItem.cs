using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DinosaurLib;

namespace Battle
{
	/// <summary>
	/// What the battle has won so far (reset for each battle), what a defeated enemy leaves, and the
	/// base of the drop icons on the battle screen.
	/// </summary>
	public class DropItem : MonoBehaviour
	{
		/// <summary>
		/// Where a drop lands, from its enemy's position.
		/// </summary>
		public static Vector2 AdventCorrectionItemPos = new Vector2(0f, -80f);
		public static int coin;
		public static int food;
		public static List<int> eggs = new List<int>();
		public static List<int> treasures = new List<int>();
		// id → count
		public static Dictionary<int, int> stones = new Dictionary<int, int>();
		public static Dictionary<int, int> items = new Dictionary<int, int>();
		const float DROP_TIME = 0.3f;

		public static void ClearDropItem()
		{
			coin = 0;
			food = 0;
			eggs.Clear();
			treasures.Clear();
			stones.Clear();
			items.Clear();
		}

		public static void SetBattleItem(int id)
		{
			AddCount(items, id);
		}

		public static int GetBattleItemCount()
		{
			int count = 0;
			foreach (int value in items.Values)
			{
				count += value;
			}
			return count;
		}

		/// <summary>
		/// The enemy's coins, raised by coinUpRate percent, and its food; its egg (raised by bcUpRate
		/// percent), treasure and stone each by its rate. True when the egg dropped.
		/// </summary>
		public static bool Drop(EnemyCharaStatus enemy, int coinUpRate, float bcUpRate)
		{
			coin += enemy.coin * (100 + coinUpRate) / 100;
			food += enemy.food;
			if (enemy.treasureDropID > 0 && Util.JudgmentProbability(enemy.treasureDropRate))
			{
				treasures.Add(enemy.treasureDropID);
			}
			if (enemy.stoneDropID > 0 && Util.JudgmentProbability(enemy.stoneDropRate))
			{
				AddCount(stones, enemy.stoneDropID);
			}
			if (Util.JudgmentProbability(enemy.eggDropRate * (100 + bcUpRate) / 100))
			{
				eggs.Add(enemy.masterId);
				return true;
			}
			return false;
		}

		static void AddCount(Dictionary<int, int> counts, int id)
		{
			int count;
			counts.TryGetValue(id, out count);
			counts[id] = count + 1;
		}

		/// <summary>
		/// The icon falls from its enemy to where it lands.
		/// </summary>
		public IEnumerator DropAnimation(bool immediately)
		{
			Vector3 to = transform.localPosition;
			transform.localPosition = new Vector3(to.x - AdventCorrectionItemPos.x, to.y - AdventCorrectionItemPos.y, to.z);
			yield return new WaitForSeconds(DROP_TIME);
			transform.localPosition = to;
		}
	}
}
