// Engine stand-in (UnityEngine.Object): base of every engine object; destroy/instantiate work on the in-memory objects.
using System;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name = string.Empty;
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public override string ToString()
		{
			return m_Name + " (" + GetType().Name + ")";
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Destroyed;
			bool bNull = (object)b == null || b.m_Destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return this == (o as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal virtual void OnDestroyObject()
		{
			m_Destroyed = true;
		}

		// As in the engine, Destroy takes effect at the end of the frame; DestroyImmediate at once.
		private static readonly System.Collections.Generic.List<Object> s_PendingDestroy = new System.Collections.Generic.List<Object>();

		public static void Destroy(Object obj)
		{
			if ((object)obj != null && !s_PendingDestroy.Contains(obj))
			{
				s_PendingDestroy.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj != null && !obj.m_Destroyed)
			{
				obj.OnDestroyObject();
			}
		}

		internal static void FlushDestroyed()
		{
			Object[] pending = s_PendingDestroy.ToArray();
			s_PendingDestroy.Clear();
			foreach (Object obj in pending)
			{
				DestroyImmediate(obj);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DestroyObject(Object obj, float t)
		{
			// The delay t is ignored here, so the object goes at the end of this frame, while
			// Unity destroys it after t seconds.
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object Instantiate(Object original)
		{
			if ((object)original == null)
			{
				return null;
			}
			return original.Clone();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object obj = Instantiate(original);
			GameObject go = obj as GameObject;
			if ((object)go == null && obj is Component)
			{
				go = ((Component)obj).gameObject;
			}
			if ((object)go != null)
			{
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			return obj;
		}

		internal virtual Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}
}
