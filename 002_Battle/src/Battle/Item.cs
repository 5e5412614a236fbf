using DinosaurLib;

namespace Battle
{
	/// <summary>
	/// The battle items: their master rows, the stock the player holds and the slots set for battle.
	/// </summary>
	public static class Item
	{
		public static MasterBattleItem GetMasterBattleItem(int id)
		{
			return System.Array.Find(DApiReceiverData.masterBattleItems, m => m.id == id);
		}

		public static HavingItem GetHavingItem(int id)
		{
			return System.Array.Find(DApiReceiverData.playerData.itemData.having, h => h.id == id);
		}

		/// <summary>
		/// Empties a slot; what was set there goes back to the stock.
		/// </summary>
		public static void ResetSettingItem(int index)
		{
			SettingItem setting = DApiReceiverData.playerData.itemData.setting[index];
			HavingItem having = GetHavingItem(setting.id);
			if (having != null)
			{
				having.value += setting.value;
			}
			setting.id = 0;
			setting.value = 0;
		}
	}
}
