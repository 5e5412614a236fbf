// Stand-in for NGUI's tweens and event delegates (UITweener, TweenPosition, EventDelegate): a tween plays for its duration on the stand-in clock, then runs onFinished.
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

	public static void Execute(List<EventDelegate> list)
	{
		if (list != null)
			foreach (var d in list.ToArray())
				d.Execute();
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	int direction = 1;

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	/// <summary>
	/// Plays once from the current factor with no delay and no loop or ping-pong style, unlike
	/// NGUI's UITweener, whose style setting can repeat the tween.
	/// </summary>
	void Update()
	{
		factor += direction * Time.deltaTime / duration;
		bool finished = factor >= 1 || factor <= 0;
		factor = Mathf.Clamp01(factor);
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
