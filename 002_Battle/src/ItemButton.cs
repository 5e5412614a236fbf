using UnityEngine;

/// <summary>
/// One battle item as a button: icon, name and count, with its marks; a tap hands its info to the
/// root's SelectItem.
/// </summary>
public class ItemButton : MonoBehaviour
{
	public class ItemButtonInfo
	{
		public int index;
		public int id;
	}

	public UISprite icon;
	public UILabel itemName;
	public UILabel count;
	public GameObject emptyMark;
	public GameObject equipMark;
	public GameObject arrow;

	readonly Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	GameObject _root;
	ItemButtonInfo _info;
	bool _enable;

	/// <summary>
	/// empty: no item in the slot; equip: the item is set in a slot; enable: it can be chosen;
	/// helper: the tutorial arrow points at it. option is set by no caller.
	/// </summary>
	public void Initalize(int index, GameObject root, int id, string name, int value, string iconName, bool empty, bool equip, bool enable, bool helper = false, bool option = false)
	{
		_root = root;
		_info = new ItemButtonInfo();
		_info.index = index;
		_info.id = id;
		_enable = enable;

		itemName.text = name;
		count.text = value.ToString();
		count.gameObject.SetActive(!empty);
		icon.spriteName = iconName;
		icon.gameObject.SetActive(!empty);
		emptyMark.SetActive(empty);
		equipMark.SetActive(equip);
		arrow.SetActive(helper);
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
		{
			widget.color = enable ? Color.white : disableColor;
		}
	}

	void OnClick()
	{
		if (_enable)
		{
			_root.SendMessage("SelectItem", _info, SendMessageOptions.DontRequireReceiver);
		}
	}
}
