// Stand-in for Unity's engine core (UnityEngine): coroutines and the yield instructions, run by the stand-in frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		readonly List<Coroutine> waiters = new List<Coroutine>();
		object wait;
		float until;
		int stepFrame;
		internal bool done;
		bool running;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Resume()
		{
			if (done || running)
				return;
			if (Object.IsNull(owner) || !owner.go.activeInHierarchy)
			{
				Stop();
				return;
			}
			if (wait is Coroutine c ? !c.done : Time.frameCount <= stepFrame || Waiting())
				return;
			Step();
		}

		bool Waiting()
		{
			switch (wait)
			{
				case WaitForSeconds _:
					return Time.time < until;
				case CustomYieldInstruction y:
					return y.keepWaiting;
				case AsyncOperation a:
					return !a.isDone;
			}
			return false;
		}

		internal void Step()
		{
			running = true;
			try
			{
				while (stack.Count > 0)
				{
					var top = stack.Peek();
					bool moved;
					try
					{
						moved = top.MoveNext();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
						break;
					}
					if (!moved)
					{
						stack.Pop();
						continue;
					}
					var y = top.Current;
					if (y is IEnumerator nested)
					{
						stack.Push(nested);
						continue;
					}
					if (y is Coroutine c && c.done)
						continue;
					wait = y;
					stepFrame = Time.frameCount;
					if (y is WaitForSeconds w)
						until = Time.time + w.seconds;
					(y as Coroutine)?.waiters.Add(this);
					return;
				}
				Finish();
			}
			finally
			{
				running = false;
			}
		}

		void Finish()
		{
			Stop();
			foreach (var w in waiters.ToArray())
				w.Resume();
		}

		internal void Stop()
		{
			done = true;
			Engine.coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// WaitForEndOfFrame has no case of its own in this stub: like any other yielded value it
	/// resumes in a later frame, whereas Unity resumes it at the end of the same frame.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone => done;
	}
}
