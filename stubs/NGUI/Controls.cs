// Stand-in for NGUI's controls (UIButton, UIInput, UIProgressBar, UIToggle, UISpriteAnimation): they hold their state; UIButton runs onClick on an OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get
		{
			var colliders = GetComponents<Collider>();
			return enabled && (colliders.Length == 0 || System.Array.Exists(colliders, c => c.enabled));
		}
		set
		{
			var colliders = GetComponents<Collider>();
			if (colliders.Length == 0)
				enabled = value;
			foreach (var c in colliders)
				c.enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	void OnClick()
	{
		if (value && group != 0)
			return;
		value = group != 0 || !value;
		if (group != 0 && transform.parent != null)
			foreach (var other in transform.parent.GetComponentsInChildren<UIToggle>(true))
				if (other != this && other.group == group)
					other.value = false;
		EventDelegate.Execute(onChange);
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
}
