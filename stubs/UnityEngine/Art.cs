// Engine stand-in (UnityEngine.Texture, Texture2D, Shader, Material, AnimationClip, GUITexture, GUI): art is a blank placeholder; drawing draws nothing.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new shader here, where Unity's Shader.Find gives null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		private Shader m_Shader;
		private Texture m_MainTexture;
		private Color m_Color = Color.white;
		private readonly System.Collections.Generic.Dictionary<string, Color> m_Colors = new System.Collections.Generic.Dictionary<string, Color>();
		private readonly System.Collections.Generic.Dictionary<string, float> m_Floats = new System.Collections.Generic.Dictionary<string, float>();

		public Material(Shader shader)
		{
			m_Shader = shader;
		}

		/// <summary>
		/// Values set through SetColor and SetFloat are not copied, unlike Unity's copy
		/// constructor.
		/// </summary>
		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			m_MainTexture = source.m_MainTexture;
			m_Color = source.m_Color;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }

		public void SetColor(string propertyName, Color color)
		{
			m_Colors[propertyName] = color;
		}

		public void SetFloat(string propertyName, float value)
		{
			m_Floats[propertyName] = value;
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
	}

	public static class GUI
	{
		/// <summary>Nothing is drawn and nothing is clicked.</summary>
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}

	public sealed class SerializeField : Attribute
	{
	}
}
