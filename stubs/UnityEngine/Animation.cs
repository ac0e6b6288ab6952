// Engine stand-in (UnityEngine.Animation, AnimationState, WrapMode): animations play for their clip's length against Time; nothing moves.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationState
	{
		internal float m_StartTime = -1f;

		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float speed { get; set; } = 1f;
		/// <summary>
		/// normalizedTime only holds what was last set; unlike Unity, it does not advance while the
		/// state plays.
		/// </summary>
		public float normalizedTime { get; set; }

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> m_States = new List<AnimationState>();
		private AnimationState m_Playing;
		// Blank art's animation: a clip asked by name is a blank one, of no length.
		internal bool m_Blank;

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				if (m_Playing == null)
				{
					return false;
				}
				if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever)
				{
					return true;
				}
				float speed = m_Playing.speed <= 0f ? 1f : m_Playing.speed;
				return Time.time < m_Playing.m_StartTime + m_Playing.length / speed;
			}
		}

		public AnimationState this[string name]
		{
			get { return Find(name); }
		}

		private AnimationState Find(string name)
		{
			foreach (AnimationState s in m_States)
			{
				if (s.name == name)
				{
					return s;
				}
			}
			// An unknown name on blank art adds a zero-length clip and returns its state, where
			// Unity's indexer gives null.
			if (m_Blank && name != null)
			{
				AnimationClip blank = new AnimationClip();
				blank.name = name;
				AddClip(blank, name);
				return m_States[m_States.Count - 1];
			}
			return null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = new AnimationState();
			s.clip = clip;
			s.name = newName;
			m_States.Add(s);
			if (this.clip == null)
			{
				this.clip = clip;
			}
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			AnimationState s = Find(clip.name);
			if (s == null)
			{
				AddClip(clip, clip.name);
				s = Find(clip.name);
			}
			return Start(s);
		}

		public bool Play(string animation)
		{
			return Start(Find(animation));
		}

		private bool Start(AnimationState s)
		{
			if (s == null)
			{
				return false;
			}
			if (m_Playing != null)
			{
				m_Playing.enabled = false;
			}
			s.enabled = true;
			s.m_StartTime = Time.time;
			m_Playing = s;
			return true;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = Find(name);
			return s == null ? null : s.clip;
		}

		public void Stop()
		{
			if (m_Playing != null)
			{
				m_Playing.enabled = false;
			}
			m_Playing = null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.ToArray().GetEnumerator();
		}

		internal override object CloneComponent()
		{
			Animation copy = new Animation();
			copy.clip = clip;
			copy.wrapMode = wrapMode;
			copy.m_Blank = m_Blank;
			foreach (AnimationState s in m_States)
			{
				copy.AddClip(s.clip, s.name);
			}
			return copy;
		}
	}
}
