using UnityEngine;

namespace Battle
{
	/// <summary>
	/// A battle item won: its icon, the count and, when the player has never had it, the new mark.
	/// </summary>
	public class RewardItmeIcon : MonoBehaviour
	{
		[SerializeField]
		private UISprite _icon;
		[SerializeField]
		private UILabel _count;
		[SerializeField]
		private GameObject _new;

		public void Initalize(int id, int count, bool isNew)
		{
			_icon.spriteName = string.Format("Icon_Battle_Battle_Item{0:d2}", id);
			_count.text = string.Format("×{0}", count);
			_new.SetActive(isNew);
		}
	}
}
