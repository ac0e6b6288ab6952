// Engine stand-in (UnityEngine.GameObject): objects live in memory with hierarchy, active flags and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();

		internal readonly List<Component> m_Components = new List<Component>();
		// Blank art: lookups of its children and art components answer with blank ones.
		internal bool m_Placeholder;
		private bool m_ActiveSelf = true;
		private int m_Layer;
		private string m_Tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			base.name = name;
			AttachComponent(new Transform());
			s_All.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		public Transform transform
		{
			get { return (Transform)m_Components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public int layer
		{
			get { return m_Layer; }
			set { m_Layer = value; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return m_ActiveSelf && ((object)parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes; Unity also runs OnEnable or OnDisable on the scripts of the
			// object and its children.
			m_ActiveSelf = value;
		}

		internal Component AttachComponent(Component c)
		{
			c.m_GameObject = this;
			c.name = name;
			m_Components.Add(c);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				mb.InvokeAwake();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return m_Placeholder ? Placeholder.Part(this, type) : null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		/// <summary>
		/// Inactive objects are searched too, where Unity's form without includeInactive skips
		/// them.
		/// </summary>
		public Component GetComponentInChildren(Type type)
		{
			Component c = GetComponent(type);
			if ((object)c != null)
			{
				return c;
			}
			foreach (Transform child in transform.m_Children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if ((object)c != null)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; (object)t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if ((object)c != null)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		private void CollectInChildren<T>(List<T> list, bool includeInactive, Type type = null) where T : Component
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_Components)
			{
				if (c is T && (type == null || type.IsInstanceOfType(c)) && !c.m_Destroyed)
				{
					list.Add((T)c);
				}
			}
			foreach (Transform child in transform.m_Children)
			{
				child.gameObject.CollectInChildren(list, includeInactive, type);
			}
		}

		/// <summary>Runs the method of that name on each script of the object (as a touch's OnMouseUpAsButton).</summary>
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>The same with an argument (as the device's UnitySendMessage hands a script its message).</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_Destroyed)
				{
					mb.InvokeMessage(methodName, value);
				}
			}
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in s_All)
			{
				if (go.m_Destroyed || !go.activeInHierarchy || go.name != path[0])
				{
					continue;
				}
				Transform t = go.transform;
				for (int i = 1; i < path.Length && (object)t != null; i++)
				{
					t = t.Find(path[i]);
				}
				if ((object)t != null)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in s_All)
			{
				// Inactive objects are returned too, where Unity's FindWithTag gives only active
				// ones.
				if (!go.m_Destroyed && go.m_Tag == tag)
				{
					return go;
				}
			}
			return null;
		}

		internal override void OnDestroyObject()
		{
			base.OnDestroyObject();
			s_All.Remove(this);
			foreach (Component c in m_Components.ToArray())
			{
				c.OnDestroyObject();
			}
			foreach (Transform child in transform.m_Children.ToArray())
			{
				child.gameObject.OnDestroyObject();
			}
			Transform parent = transform.parent;
			if ((object)parent != null)
			{
				parent.m_Children.Remove(transform);
			}
		}

		internal override Object Clone()
		{
			GameObject copy = new GameObject(name);
			copy.m_ActiveSelf = m_ActiveSelf;
			copy.m_Layer = m_Layer;
			copy.m_Tag = m_Tag;
			copy.m_Placeholder = m_Placeholder;
			Transform src = transform;
			Transform dst = copy.transform;
			dst.localPosition = src.localPosition;
			dst.localRotation = src.localRotation;
			dst.localScale = src.localScale;
			for (int i = 1; i < m_Components.Count; i++)
			{
				// Each component is a memberwise copy, so its fields still refer to the source's
				// objects, where Unity's Instantiate points references within the copied hierarchy
				// at the copies.
				Component c = (Component)m_Components[i].CloneComponent();
				c.m_Destroyed = false;
				copy.AttachComponent(c);
				c.name = m_Components[i].name;
				if (c is MonoBehaviour)
				{
					((MonoBehaviour)c).InvokeAwake();
				}
			}
			foreach (Transform child in src.m_Children)
			{
				GameObject childCopy = (GameObject)child.gameObject.Clone();
				childCopy.transform.SetParentKeepLocal(dst);
			}
			return copy;
		}
	}
}
