// Engine stand-in (UnityEngine.Transform): position, rotation, scale and the parent/child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Transform m_Parent;
		private Vector3 m_LocalPosition = Vector3.zero;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get
			{
				if ((object)m_Parent == null)
				{
					return m_LocalScale;
				}
				return Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
			}
		}

		public Vector3 position
		{
			get
			{
				if ((object)m_Parent == null)
				{
					return m_LocalPosition;
				}
				return m_Parent.TransformPoint(m_LocalPosition);
			}
			set
			{
				if ((object)m_Parent == null)
				{
					m_LocalPosition = value;
				}
				else
				{
					m_LocalPosition = m_Parent.InverseTransformPoint(value);
				}
			}
		}

		public Quaternion rotation
		{
			get
			{
				if ((object)m_Parent == null)
				{
					return m_LocalRotation;
				}
				return m_Parent.rotation * m_LocalRotation;
			}
			set
			{
				if ((object)m_Parent == null)
				{
					m_LocalRotation = value;
				}
				else
				{
					m_LocalRotation = Quaternion.Inverse(m_Parent.rotation) * value;
				}
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return (object)m_Parent == null ? this : m_Parent.root; }
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			SetParentKeepLocal(newParent);
			// Only world position and rotation are kept here, and localScale stays as it was,
			// while Unity also adjusts the scale to keep the world scale.
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		internal void SetParentKeepLocal(Transform newParent)
		{
			if ((object)m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = newParent;
			if ((object)newParent != null)
			{
				newParent.m_Children.Add(this);
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = rotation * Vector3.Scale(lossyScale, p);
			return position + v;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		public Transform GetChild(int index)
		{
			// On a placeholder object, an index past the end adds blank children until that index
			// exists, so childCount grows, while Unity throws for an out-of-range index.
			while (gameObject.m_Placeholder && index >= m_Children.Count)
			{
				Placeholder.Child(this, name + "_" + m_Children.Count);
			}
			return m_Children[index];
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.m_Children)
				{
					if (child.name == part)
					{
						found = child;
						break;
					}
				}
				// On a placeholder object, a missing name creates a blank child with that name,
				// while Unity's Find returns null.
				if ((object)found == null && t.gameObject.m_Placeholder)
				{
					found = Placeholder.Child(t, part);
				}
				if ((object)found == null)
				{
					return null;
				}
				t = found;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}
}
