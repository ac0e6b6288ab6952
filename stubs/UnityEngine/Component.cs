// Engine stand-in (UnityEngine.Component, Behaviour): parts attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		// A component's name is its object's.
		public override string name
		{
			get { return (object)m_GameObject == null ? base.name : m_GameObject.name; }
			set
			{
				if ((object)m_GameObject == null)
				{
					base.name = value;
				}
				else
				{
					m_GameObject.name = value;
				}
			}
		}

		public Transform transform
		{
			get { return (object)m_GameObject == null ? null : m_GameObject.transform; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		internal override void OnDestroyObject()
		{
			base.OnDestroyObject();
			if ((object)m_GameObject != null && !m_GameObject.m_Destroyed && !(this is Transform))
			{
				m_GameObject.m_Components.Remove(this);
			}
		}

		internal virtual object CloneComponent()
		{
			return MemberwiseClone();
		}

		internal override Object Clone()
		{
			GameObject copy = (GameObject)m_GameObject.Clone();
			return copy.GetComponent(GetType());
		}
	}

	public class Behaviour : Component
	{
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			// Setting enabled only stores the flag; Unity also runs OnEnable or OnDisable on a
			// script when it changes.
			set { m_Enabled = value; }
		}
	}
}
