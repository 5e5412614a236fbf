using UnityEngine;

namespace Battle
{
	/// <summary>
	/// A treasure won, shown by its icon.
	/// </summary>
	public class RewardTreasureIcon : MonoBehaviour
	{
		[SerializeField]
		private UISprite _icon;

		public void Initalize(int id)
		{
			_icon.spriteName = string.Format("Icon_Sim_Str_Treasure{0:d2}", id);
		}
	}
}
