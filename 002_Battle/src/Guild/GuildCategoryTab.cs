using UnityEngine;

namespace Guild
{
	/// <summary>
	/// The pages of the guild room, one a tab, in the order of TAB.
	/// </summary>
	public class GuildCategoryTab : MonoBehaviour
	{
		public enum TAB
		{
			CHAT,
			SEARCH,
		}

		[SerializeField]
		GameObject[] pages;

		public void SetTab(TAB tab)
		{
			for (int i = 0; i < pages.Length; i++)
			{
				pages[i].SetActive(i == (int)tab);
			}
		}
	}
}
