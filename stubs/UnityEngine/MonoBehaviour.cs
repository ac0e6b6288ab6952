// Engine stand-in (UnityEngine.MonoBehaviour): script components; the host calls Awake/Start/Update and steps coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();

		private List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal bool m_Started;

		internal void InvokeAwake()
		{
			s_Live.Add(this);
			InvokeMessage("Awake", null);
			InvokeMessage("OnEnable", null);
		}

		private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		private static MethodInfo FindMethod(Type type, string methodName, Type[] args)
		{
			string key = type.FullName + ":" + methodName + ":" + (args.Length == 0 ? "" : args[0].FullName);
			MethodInfo mi;
			if (!s_Methods.TryGetValue(key, out mi))
			{
				mi = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
				s_Methods[key] = mi;
			}
			return mi;
		}

		// As the engine does: an exception in a script message is logged and the frame goes on.
		private object Call(MethodInfo mi, object[] args)
		{
			try
			{
				return mi.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal void InvokeMessage(string methodName, object value)
		{
			MethodInfo mi = FindMethod(GetType(), methodName, Type.EmptyTypes);
			if (mi != null)
			{
				object r = Call(mi, null);
				if (r is IEnumerator)
				{
					StartCoroutine((IEnumerator)r);
				}
				return;
			}
			if (value != null)
			{
				mi = FindMethod(GetType(), methodName, new Type[] { value.GetType() });
				if (mi != null)
				{
					Call(mi, new object[] { value });
				}
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(routine);
			m_Coroutines.Add(co);
			co.Step();
			return co;
		}

		internal void StepCoroutines()
		{
			foreach (Coroutine co in m_Coroutines.ToArray())
			{
				// A coroutine that throws is logged and ends; the others go on.
				bool bGoesOn;
				try
				{
					bGoesOn = co.Step();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_Done = true;
					bGoesOn = false;
				}
				if (!bGoesOn)
				{
					m_Coroutines.Remove(co);
				}
			}
		}

		internal override object CloneComponent()
		{
			MonoBehaviour copy = (MonoBehaviour)MemberwiseClone();
			copy.m_Coroutines = new List<Coroutine>();
			copy.m_Started = false;
			return copy;
		}

		internal override void OnDestroyObject()
		{
			base.OnDestroyObject();
			s_Live.Remove(this);
			m_Coroutines.Clear();
			InvokeMessage("OnDisable", null);
			InvokeMessage("OnDestroy", null);
		}

		/// <summary>One engine frame for every live script: Start once, then Update, then coroutine steps.</summary>
		internal static void RunFrame()
		{
			foreach (MonoBehaviour mb in s_Live.ToArray())
			{
				if (mb.m_Destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy)
				{
					continue;
				}
				if (!mb.m_Started)
				{
					mb.m_Started = true;
					mb.InvokeMessage("Start", null);
				}
				mb.InvokeMessage("Update", null);
			}
			foreach (MonoBehaviour mb in s_Live.ToArray())
			{
				// Coroutines of an inactive object are only paused in this stub and resume if it
				// becomes active again, while Unity stops them when the object is deactivated.
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.StepCoroutines();
				}
			}
			foreach (MonoBehaviour mb in s_Live.ToArray())
			{
				if (!mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy && mb.m_Started)
				{
					mb.InvokeMessage("LateUpdate", null);
				}
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>A running IEnumerator: one step per frame; a WaitForSeconds holds it until Time.time passes; a nested IEnumerator/Coroutine runs first.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		private float m_WaitUntil = -1f;
		private Coroutine m_WaitFor;
		internal bool m_Done;

		internal Coroutine(IEnumerator routine)
		{
			m_Stack.Push(routine);
		}

		internal bool Step()
		{
			if (m_Done)
			{
				return false;
			}
			if (m_WaitUntil >= 0f)
			{
				if (Time.time < m_WaitUntil)
				{
					return true;
				}
				m_WaitUntil = -1f;
			}
			if (m_WaitFor != null)
			{
				if (!m_WaitFor.m_Done)
				{
					return true;
				}
				m_WaitFor = null;
			}
			while (m_Stack.Count > 0)
			{
				IEnumerator top = m_Stack.Peek();
				if (!top.MoveNext())
				{
					m_Stack.Pop();
					continue;
				}
				object cur = top.Current;
				if (cur is WaitForSeconds)
				{
					m_WaitUntil = Time.time + ((WaitForSeconds)cur).m_Seconds;
				}
				else if (cur is Coroutine)
				{
					m_WaitFor = (Coroutine)cur;
				}
				else if (cur is IEnumerator)
				{
					m_Stack.Push((IEnumerator)cur);
					continue;
				}
				else if (cur is WWW)
				{
					// A yielded WWW has already finished in this stub, so the routine resumes in
					// the same step, while Unity holds the routine until the download completes.
					continue;
				}
				return true;
			}
			m_Done = true;
			return false;
		}
	}
}
