using UnityEngine;

namespace Battle
{
	/// <summary>
	/// An egg won: its icon and, when the player has never had one of its kind, the new mark.
	/// </summary>
	public class RewardEggIcon : MonoBehaviour
	{
		[SerializeField]
		private UISprite _egg;
		[SerializeField]
		private GameObject _new;

		public void Initalize(int id, bool isNew)
		{
			_egg.spriteName = Dinosaur.GetEggName(id);
			_new.SetActive(isNew);
		}

		public int GetWidth()
		{
			return _egg.width;
		}
	}
}
