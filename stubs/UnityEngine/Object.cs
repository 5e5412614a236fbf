// Stand-in for Unity's engine core (UnityEngine): Object, the base of every engine object (destroyed objects equal null).
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		static int lastId;
		readonly int instanceId = System.Threading.Interlocked.Increment(ref lastId);

		public int GetInstanceID()
		{
			return instanceId;
		}

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object ob ? this == ob : o == null && destroyed;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (!IsNull(obj))
				Engine.QueueDestroy(obj, t);
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity moves the object into a scene that survives
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Blanks.Instantiate(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Blanks.Instantiate(original, parent);
		}
	}
}
