using UnityEngine;

namespace Battle
{
	/// <summary>
	/// Stones won: their icon and count.
	/// </summary>
	public class RewardStoneIcon : MonoBehaviour
	{
		[SerializeField]
		private UISprite _icon;
		[SerializeField]
		private UILabel _count;

		public void Initalize(int id, int count)
		{
			_icon.spriteName = string.Format("Icon_Sim_Gft_RewardStone{0}", id);
			_count.text = string.Format("×{0}", count);
		}
	}
}
