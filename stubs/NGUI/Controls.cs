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
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
}
