// Stand-in for Unity's engine core (UnityEngine): Transform, the object tree (parent, ordered children, Find, positions).
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (ReferenceEquals(p, parentT))
				return;
			var world = position;
			bool wasActive = go.activeInHierarchy, wasInScene = go.InScene;
			Detach();
			if (!ReferenceEquals(p, null))
				Attach(p);
			else if (!go.asset)
				Engine.roots.Add(go);
			if (worldPositionStays)
				position = world;
			bool nowActive = go.activeInHierarchy;
			if (wasInScene && go.InScene && wasActive != nowActive)
				Engine.ActivationChanged(go, nowActive);
		}

		internal void Attach(Transform p)
		{
			parentT = p;
			p.children.Add(this);
		}

		internal void Detach()
		{
			if (parentT != null)
				parentT.children.Remove(this);
			else
				Engine.roots.Remove(go);
			parentT = null;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform root => parentT == null ? this : parentT.root;

		public void DetachChildren()
		{
			foreach (var c in children.ToArray())
				c.parent = null;
		}

		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public Vector3 position
		{
			// World position here is the parent's position plus the local one, ignoring parent
			// rotation and scale, which Unity applies.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}
	}
}
