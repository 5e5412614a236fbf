using UnityEngine;
using DinosaurLib;

namespace Battle
{
	/// <summary>
	/// An enemy on the battle screen: its figures, name, attribute and hp, and the mark of the one
	/// attacked. A tap on it is the team's attack on it.
	/// </summary>
	public class Character : MonoBehaviour
	{
		public CharaStatus status;
		public UILabel charaName;
		public UILabel hp;
		public UISprite attribute;
		public GameObject targetMark;

		public void Initalize(CharaStatus status)
		{
			this.status = status;
			charaName.text = status.name;
			attribute.spriteName = Attribute.GetSpriteName((EnumDinosaurAttribute)Dinosaur.GetAttributeId(status.charaNo));
			targetMark.SetActive(false);
			SetHp();
		}

		public void SetHp()
		{
			hp.text = string.Format("{0}/{1}", status.hp, status.maxHp);
		}

		void OnClick()
		{
			Manager.instance.Attack(this);
		}
	}
}
