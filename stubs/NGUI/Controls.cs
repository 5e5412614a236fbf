// Stand-in for NGUI's controls (UIInput, UIProgressBar, UIToggle, UISpriteAnimation): they hold their state; a tap (OnClick) switches a UIToggle.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string text = "";
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	public string value
	{
		get { return text; }
		set
		{
			if (text == value)
				return;
			text = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UIToggle : MonoBehaviour
{
	bool state;
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>
	/// A change, by a tap or by the code, turns the others of the group off and runs onChange.
	/// </summary>
	public bool value
	{
		get { return state; }
		set
		{
			if (state == value)
				return;
			if (value && group != 0 && transform.parent != null)
				foreach (var other in transform.parent.GetComponentsInChildren<UIToggle>(true))
					if (other != this && other.group == group)
						other.value = false;
			state = value;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick()
	{
		if (!state || group == 0)
			value = !state;
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
}
