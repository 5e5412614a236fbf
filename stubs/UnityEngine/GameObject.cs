// Stand-in for Unity's engine core (UnityEngine): GameObject, its components, activation, messages and Find.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool placeholder;
		internal bool asset;
		internal bool viewed;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, null, false)
		{
		}

		internal GameObject(string name, Transform parent, bool isAsset)
		{
			this.name = name;
			asset = isAsset && parent == null;
			var t = new Transform();
			t.go = this;
			components.Add(t);
			transform = t;
			if (parent != null)
				t.Attach(parent);
			else if (!asset)
				Engine.roots.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal bool InScene => !transform.root.gameObject.asset && !destroyed;

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && InScene)
				Engine.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (placeholder)
				Blanks.Fill(c);
			if (c is MonoBehaviour mb && InScene && activeInHierarchy)
				Engine.Awaken(mb);
			return c;
		}

		static bool CanAdd(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform) && !Engine.NoAutoAdd.Contains(t);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			// On a placeholder, a missing addable component is added and returned here, whereas
			// Unity's GetComponent returns null when none is attached.
			return placeholder && CanAdd(type) ? AddComponent(type) : null;
		}

		public T[] GetComponents<T>()
		{
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray();
		}

		internal void Collect<T>(List<T> found, bool includeInactive, bool first)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (var c in components)
				if (c is T t && !c.destroyed)
				{
					found.Add(t);
					if (first)
						return;
				}
			foreach (var child in transform.children)
			{
				if (first && found.Count > 0)
					return;
				child.gameObject.Collect(found, includeInactive, first);
			}
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive, true);
			if (found.Count > 0)
				return found[0];
			// The child search does the same: a placeholder adds the component itself, where Unity
			// returns null.
			return placeholder && CanAdd(typeof(T)) ? (T)(object)AddComponent(typeof(T)) : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive, false);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy)
					foreach (var c in t.gameObject.components)
						if (c is T found && !c.destroyed)
							return found;
			return default;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public static GameObject Find(string name)
		{
			foreach (var root in Engine.roots.ToArray())
				foreach (var go in Engine.Subtree(root))
				{
					if (!go.activeInHierarchy)
						continue;
					string path = Engine.PathOf(go);
					if (name.StartsWith("/") ? path == name.Substring(1) : path == name || go.name == name || path.EndsWith("/" + name))
						return go;
				}
			return null;
		}
	}
}
