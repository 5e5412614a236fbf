// Stand-in harness (StandIn.Engine): the clock and frame loop that stand in for Unity's player, the scene, and the screen dump, tap, back key and touches that the start and the tests drive.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static string DataFolder { get; set; } = Environment.GetEnvironmentVariable("STANDIN_DATA") ?? "./data";
		public static string ResourcesFolder { get; set; }
		public static string ServerBase { get; set; }
		public static bool QuitRequested { get; set; }
		public static readonly HashSet<Type> NoAutoAdd = new HashSet<Type>();

		internal static float time;
		internal static int frame;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<WebCall> web = new List<WebCall>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly MainThread main = new MainThread();
		static bool escapeNext;
		static Touch[] touchesNext;
		[ThreadStatic] static bool inLogCallback;

		internal sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		sealed class MainThread : TaskScheduler
		{
			readonly ConcurrentQueue<Task> queue = new ConcurrentQueue<Task>();
			internal int thread;

			protected override void QueueTask(Task task) => queue.Enqueue(task);

			protected override bool TryExecuteTaskInline(Task task, bool previouslyQueued) => Environment.CurrentManagedThreadId == thread && TryExecuteTask(task);

			protected override IEnumerable<Task> GetScheduledTasks() => queue.ToArray();

			internal void Pump(bool run = true)
			{
				while (queue.TryDequeue(out var t))
					if (run)
						TryExecuteTask(t);
			}
		}

		internal static void OnMain(Action a)
		{
			if (TaskScheduler.Current == main)
			{
				a();
				return;
			}
			var t = new Task(a);
			main.thread = Environment.CurrentManagedThreadId;
			t.RunSynchronously(main);
			if (t.IsFaulted)
				ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw();
		}

		public static IEnumerable<GameObject> SceneObjects => roots.ToArray().SelectMany(Subtree);

		public static void Reset()
		{
			OnMain(() =>
			{
				foreach (var r in roots.ToArray())
					DestroyNow(r);
				foreach (var a in assets.Values.ToArray())
					if (a is GameObject g && !g.destroyed)
						DestroyNow(g);
			});
			roots.Clear();
			live.Clear();
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			assets.Clear();
			lock (web)
				web.Clear();
			main.Pump(false);
			time = 0;
			frame = 0;
			QuitRequested = false;
			escapeNext = false;
			touchesNext = null;
			Input.keysDown.Clear();
			Input.current = new Touch[0];
			PlayerPrefs.Forget();
			Localization.Forget();
			SignInStandIn.SignIn.Reset();
			Application.logCallback = null;
		}

		public static void Frame()
		{
			OnMain(FrameBody);
		}

		static bool Ready(MonoBehaviour b) => !b.destroyed && b.enabledFlag && b.go.activeInHierarchy && b.go.InScene;

		static void FrameBody()
		{
			Sweep();
			WaitWeb();
			main.Pump();
			// Time advances by exactly FrameTime each frame however long the frame really took,
			// unlike Unity's clock, which follows real time.
			time += FrameTime;
			frame++;
			if (escapeNext)
				Input.keysDown.Add(KeyCode.Escape);
			escapeNext = false;
			Input.current = touchesNext ?? new Touch[0];
			touchesNext = null;
			var list = live.ToArray();
			foreach (var b in list)
				if (!b.started && Ready(b))
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator e)
						b.StartCoroutine(e);
				}
			// FixedUpdate runs exactly once per frame, just before Update, whereas Unity runs it
			// on its own fixed timestep, zero or several times a frame.
			foreach (var name in new[] { "FixedUpdate", "Update" })
				foreach (var b in list)
					if (b.started && Ready(b))
						Call(b, name);
			foreach (var c in coroutines.ToArray())
				c.Resume();
			foreach (var i in invokes.ToArray())
				if (i.time <= time)
				{
					invokes.Remove(i);
					if (!Object.IsNull(i.owner))
						Call(i.owner, i.method);
				}
			foreach (var b in list)
				if (b.started && Ready(b))
					Call(b, "LateUpdate");
			Sweep();
			Input.keysDown.Clear();
			Input.current = new Touch[0];
		}

		// What was destroyed in a frame or between frames (a tap) is gone before the next frame's scripts run.
		static void Sweep()
		{
			foreach (var d in doomed.ToArray())
				if (d.Value <= time)
				{
					doomed.Remove(d);
					if (!Object.IsNull(d.Key))
						DestroyNow(d.Key);
				}
		}

		static void WaitWeb()
		{
			WebCall[] pending;
			lock (web)
				pending = web.ToArray();
			if (pending.Length == 0)
				return;
			// Blocks for up to 30 seconds until every pending web call finishes, so no game time
			// passes while one is in flight; Unity keeps running frames, and its clock, during
			// that time.
			Task.WaitAll(pending.Select(p => p.task).ToArray(), TimeSpan.FromSeconds(30));
			foreach (var c in pending)
				if (c.task.IsCompleted)
				{
					lock (web)
						web.Remove(c);
					c.Complete();
				}
		}

		public static void Run(float seconds)
		{
			float end = time + seconds - FrameTime / 2;
			while (time < end)
				Frame();
		}

		public static bool RunUntil(Func<bool> cond, float maxSeconds)
		{
			float end = time + maxSeconds - FrameTime / 2;
			while (!cond())
			{
				if (time >= end)
					return false;
				Frame();
			}
			return true;
		}

		public static void Back()
		{
			escapeNext = true;
			Frame();
		}

		public static void SetTouches(params Touch[] touches)
		{
			touchesNext = touches;
		}

		static IEnumerable<GameObject> Visible(GameObject go)
		{
			if (!go.activeInHierarchy)
				yield break;
			yield return go;
			foreach (var c in go.transform.children.ToArray())
				foreach (var x in Visible(c.gameObject))
					yield return x;
		}

		public static string Dump()
		{
			var sb = new StringBuilder();
			foreach (var go in roots.ToArray().SelectMany(Visible))
			{
				int depth = 0;
				for (var t = go.transform.parent; t != null; t = t.parent)
					depth++;
				sb.Append(' ', depth * 2).Append(go.name);
				foreach (var c in go.components)
					switch (c)
					{
						case UILabel l when l.enabled:
							sb.Append(" \"").Append(l.text?.Replace("\n", "\\n")).Append('"');
							break;
						case UISprite s when s.enabled:
							sb.Append(" [sprite ").Append(s.spriteName).Append(']');
							break;
						case UIInput i:
							sb.Append(" [input \"").Append(i.value).Append("\"]");
							break;
						case UIProgressBar p:
							sb.Append(" [progress ").Append(p.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
							break;
					}
				bool button = Hit(go) && (go.GetComponents<Collider>().Length > 0 || go.components.Any(c => Method(c.GetType(), "OnClick") != null));
				sb.Append(button ? " [button]\n" : "\n");
			}
			return sb.ToString();
		}

		// A tap hits the object's colliders; one without any is hit through its parent's (a view's
		// button under the object whose collider the code switches).
		static bool Hit(GameObject go)
		{
			var colliders = go.GetComponents<Collider>();
			if (colliders.Length == 0 && go.transform.parent != null)
				colliders = go.transform.parent.gameObject.GetComponents<Collider>();
			// An object with no collider on itself or its parent still counts as hit, whereas
			// NGUI's event system reaches an object only through a collider.
			return colliders.Length == 0 || colliders.Any(c => c.enabled);
		}

		// The last visible object of that name or path (end) that matches.
		static GameObject Named(string name, Func<GameObject, bool> match)
		{
			GameObject found = null;
			foreach (var go in roots.ToArray().SelectMany(Visible))
			{
				string path = PathOf(go);
				if ((go.name == name || path == name || path.EndsWith("/" + name)) && match(go))
					found = go;
			}
			return found;
		}

		public static bool Tap(string name)
		{
			var target = Named(name, Hit);
			if (target == null)
				return false;
			OnMain(() => target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver));
			Frame();
			return true;
		}

		/// <summary>
		/// Typing on the device's keyboard: the named input takes the text, then it is submitted.
		/// </summary>
		public static bool TypeText(string name, string text)
		{
			var input = Named(name, go => go.GetComponent<UIInput>() != null)?.GetComponent<UIInput>();
			if (input == null)
				return false;
			OnMain(() =>
			{
				input.value = text;
				EventDelegate.Execute(input.onSubmit);
			});
			Frame();
			return true;
		}

		internal static IEnumerable<GameObject> Upwards(GameObject go)
		{
			for (var t = go.transform; t != null; t = t.parent)
				yield return t.gameObject;
		}

		internal static string PathOf(GameObject go)
		{
			var t = go.transform.parent;
			return t == null ? go.name : PathOf(t.gameObject) + "/" + go.name;
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (var c in go.transform.children.ToArray())
				foreach (var x in Subtree(c.gameObject))
					yield return x;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			lock (methods)
			{
				if (methods.TryGetValue((type, name), out var m))
					return m;
				for (var t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				return methods[(type, name)] = m;
			}
		}

		internal static object Call(MonoBehaviour b, string name)
		{
			var m = Method(b.GetType(), name);
			return m == null ? null : Invoke(m, b, null);
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			object result = null;
			OnMain(() =>
			{
				try
				{
					result = m.Invoke(target, args);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
			});
			return result;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy)
				return false;
			bool any = false;
			foreach (var c in go.components.ToArray())
			{
				MethodInfo zero = null, one = null;
				for (var t = c.GetType(); t != null; t = t.BaseType)
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name)
							continue;
						var ps = m.GetParameters();
						if (ps.Length == 0)
							zero ??= m;
						else if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
							one ??= m;
					}
				var pick = value != null ? one ?? zero : zero ?? one;
				if (pick == null || c.destroyed)
					continue;
				any = true;
				var p = pick.GetParameters();
				if (Invoke(pick, c, p.Length == 0 ? null : new[] { value ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) }) is IEnumerator e && c is MonoBehaviour mb)
					mb.StartCoroutine(e);
			}
			return any;
		}

		internal static void Awaken(MonoBehaviour b)
		{
			b.awoken = true;
			live.Add(b);
			Call(b, "Awake");
			if (b.enabledFlag && !b.destroyed && b.go.activeInHierarchy)
				Call(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed || go.activeInHierarchy != nowActive)
					continue;
				if (nowActive && !b.awoken)
					Awaken(b);
				else if (b.awoken && b.enabledFlag)
					Call(b, nowActive ? "OnEnable" : "OnDisable");
				if (!nowActive)
					StopAll(b);
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.active)
					ActivationChanged(child.gameObject, nowActive);
		}

		static void StopAll(MonoBehaviour b)
		{
			foreach (var co in coroutines.ToArray())
				if (ReferenceEquals(co.owner, b))
					co.Stop();
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject g)
			{
				var all = Subtree(g).ToList();
				if (g.InScene && g.activeInHierarchy)
					foreach (var x in all)
						if (x.activeInHierarchy)
							foreach (var b in x.components.OfType<MonoBehaviour>().ToArray())
								if (b.awoken && b.enabledFlag && !b.destroyed)
									Call(b, "OnDisable");
				foreach (var x in all)
					foreach (var b in x.components.OfType<MonoBehaviour>().ToArray())
						if (b.awoken && !b.destroyed)
							Call(b, "OnDestroy");
				g.transform.Detach();
				foreach (var x in all)
				{
					x.destroyed = true;
					foreach (var c in x.components)
						Forget(c);
				}
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.awoken)
				{
					if (b.enabledFlag && c.go.activeInHierarchy && c.go.InScene)
						Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				c.go.components.Remove(c);
				Forget(c);
			}
			else
				obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				live.Remove(b);
				StopAll(b);
				invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
			}
		}

		internal static void Write(LogType type, string message, string stack)
		{
			string line = type + ": " + message;
			Console.Error.WriteLine(type == LogType.Exception ? line + "\n" + stack : line);
			var cb = Application.logCallback;
			if (cb == null || inLogCallback)
				return;
			inLogCallback = true;
			try
			{
				cb(message, stack, type);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Log callback failed: " + e);
			}
			finally
			{
				inLogCallback = false;
			}
		}
	}
}
