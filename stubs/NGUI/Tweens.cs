// Stand-in for NGUI's tweens and event delegates (UITweener, TweenPosition, EventDelegate): a tween plays for its duration on the stand-in clock, then runs onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;
	internal readonly MonoBehaviour target;
	internal readonly string methodName;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (callback != null)
			callback();
		else if (target != null)
			target.SendMessage(methodName, null, SendMessageOptions.DontRequireReceiver);
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		var d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var d = list.Find(e => e.callback == callback);
		if (d == null)
			list.Add(d = new EventDelegate(callback));
		return d;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		return list.RemoveAll(e => e.callback == callback) > 0;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list != null)
			foreach (var d in list.ToArray())
				d.Execute();
	}
}

public class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public Style style;
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, waited;
	int direction = 1;

	public float tweenFactor
	{
		get { return factor; }
		set
		{
			factor = Mathf.Clamp01(value);
			OnUpdate(factor);
		}
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		waited = 0;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		waited = 0;
		tweenFactor = direction > 0 ? 0 : 1;
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	void Update()
	{
		if (waited < delay)
		{
			waited += Time.deltaTime;
			return;
		}
		factor += direction * (duration > 0 ? Time.deltaTime / duration : 1f);
		bool finished = false;
		if (style == Style.Loop)
			factor -= (float)Math.Floor(factor);
		else if (style == Style.PingPong && (factor > 1 || factor < 0))
		{
			factor = factor > 1 ? 2 - factor : -factor;
			direction = -direction;
		}
		else if (style == Style.Once && (factor >= 1 || factor <= 0))
		{
			factor = Mathf.Clamp01(factor);
			finished = true;
		}
		OnUpdate(factor);
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected virtual void OnUpdate(float factor)
	{
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}
