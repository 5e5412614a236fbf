// Stand-in for Unity's prefab serialization (UnityEngine): blank placeholder objects that fill their components' serialized fields, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	static class Blanks
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly stubs = typeof(Blanks).Assembly;
		[ThreadStatic] static List<Type> chain;

		static IEnumerable<FieldInfo> Serialized(Type type)
		{
			for (var t = type; t != null && t.Assembly != stubs; t = t.BaseType)
				foreach (var f in t.GetFields(Declared))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
						yield return f;
		}

		/// <summary>
		/// Unlike Unity, which leaves an unassigned object reference null, a null GameObject or
		/// Component field here gets the view's object of that name or a new placeholder child
		/// named after the field; components are added at most four deep and never for abstract,
		/// recursive or NoAutoAdd types.
		/// </summary>
		internal static void Fill(Component c)
		{
			chain ??= new List<Type>();
			chain.Add(c.GetType());
			try
			{
				foreach (var f in Serialized(c.GetType()))
				{
					var ft = f.FieldType;
					if (f.GetValue(c) != null)
						continue;
					var named = c.transform.Find(f.Name)?.gameObject ?? Engine.Subtree(c.gameObject).FirstOrDefault(g => g.viewed && g.name == f.Name);
					if (ft == typeof(string))
						f.SetValue(c, "");
					else if (ft == typeof(GameObject))
						f.SetValue(c, named ?? new GameObject(f.Name, c.transform, false) { placeholder = true });
					else if (typeof(Component).IsAssignableFrom(ft))
					{
						if (named != null)
						{
							f.SetValue(c, named.GetComponent(ft));
							continue;
						}
						if (ft.IsAbstract || chain.Count >= 4 || chain.Contains(ft) || Engine.NoAutoAdd.Contains(ft))
							continue;
						var child = new GameObject(f.Name, c.transform, false) { placeholder = true };
						f.SetValue(c, ft == typeof(Transform) ? child.transform : child.AddComponent(ft));
					}
					else if (ft.IsArray && named != null)
					{
						var et = ft.GetElementType();
						var items = named.transform.children.Select(t => et == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(et)).ToArray();
						var arr = Array.CreateInstance(et, items.Length);
						Array.Copy(items, arr, items.Length);
						f.SetValue(c, arr);
					}
					else if (ft.IsArray)
						f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(c, Activator.CreateInstance(ft));
					else if (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
			finally
			{
				chain.RemoveAt(chain.Count - 1);
			}
		}

		/// <summary>
		/// A view file (Resources/PATH.view) describes a prefab's objects: its first line the root,
		/// then one line a child, indented by tabs under its parent: "name" or "name: Type, Type"
		/// ("-name": the object starts inactive).
		/// A serialized field takes the child of its own name, or else the first object of the view
		/// below it of that name; a field holding an array takes that object's children.
		/// </summary>
		internal static void BuildView(GameObject root, string file)
		{
			var parents = new List<GameObject>();
			var parts = new List<KeyValuePair<GameObject, string>>();
			foreach (var line in File.ReadAllLines(file))
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
					continue;
				int depth = line.Length - line.TrimStart('\t').Length;
				var words = line.Trim().Split(':', 2);
				var name = words[0].Trim();
				var go = parents.Count == 0 ? root : new GameObject(name.TrimStart('-'), parents[depth - 1].transform, false) { placeholder = true, viewed = true, active = !name.StartsWith("-") };
				parents.RemoveRange(depth, parents.Count - depth);
				parents.Add(go);
				if (words.Length > 1)
					parts.Add(KeyValuePair.Create(go, words[1]));
			}
			for (int i = parts.Count - 1; i >= 0; i--)
				foreach (var name in parts[i].Value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
					if (!name.Contains('>'))
						parts[i].Key.AddComponent(TypeNamed(name));
			// "onSubmit>Method": the event list of that name on the object's components calls
			// Method on the nearest object upwards that has it, as a prefab's wiring does.
			foreach (var part in parts)
				foreach (var wire in part.Value.Split(',', StringSplitOptions.TrimEntries).Where(w => w.Contains('>')).Select(w => w.Split('>')))
				{
					var list = part.Key.components.Select(c => c.GetType().GetField(wire[0])?.GetValue(c)).OfType<List<EventDelegate>>().First();
					var target = Engine.Upwards(part.Key).SelectMany(g => g.components).OfType<MonoBehaviour>().First(b => Engine.Method(b.GetType(), wire[1]) != null);
					list.Add(new EventDelegate(target, wire[1]));
				}
		}

		static EventDelegate Remap(EventDelegate d, Dictionary<Object, Object> map)
		{
			return d.target != null && map.TryGetValue(d.target, out var copy) ? new EventDelegate((MonoBehaviour)copy, d.methodName) : d;
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		static Type TypeNamed(string name)
		{
			if (!types.TryGetValue(name, out var type))
				types[name] = type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
					?? throw new ArgumentException("no component type " + name);
			return type;
		}

		internal static Object Instantiate(Object original, Transform parent)
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
				throw new ArgumentException("The Object you want to instantiate is null or not a GameObject or Component.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(src, parent, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			if (copy.InScene && copy.activeInHierarchy)
				Engine.ActivationChanged(copy, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, parent, false) { active = src.active, placeholder = src.placeholder, viewed = src.viewed, layer = src.layer, tag = src.tag };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var cc = (Component)Activator.CreateInstance(c.GetType());
					cc.go = go;
					go.components.Add(cc);
					map[c] = cc;
				}
			foreach (var child in src.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).enabledFlag = b.enabledFlag;
			// Copies every instance field, private and non-serialized ones included, down to
			// MonoBehaviour; Unity's Instantiate copies only serialized fields and leaves the rest
			// of the clone at its defaults.
			for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Declared))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o:
					return map.TryGetValue(o, out var copy) ? copy : o;
				case Array a when a.Rank == 1 && !a.GetType().GetElementType().IsValueType:
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++)
						arr.SetValue(Remap(arr.GetValue(i), map), i);
					return arr;
				case Array a:
					return a.Clone();
				case IList l when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var list = (IList)Activator.CreateInstance(value.GetType());
					foreach (var e in l)
						list.Add(e is EventDelegate d ? Remap(d, map) : Remap(e, map));
					return list;
			}
			// Any other reference, such as a Serializable class instance, is shared with the
			// original, whereas Unity gives the clone its own copy.
			return value;
		}
	}
}
