// Engine stand-in (UnityEngine.Resources, TextAsset): assets read from <AppContext.BaseDirectory>/Resources/<path>.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] m_Bytes;

		public TextAsset(string name, byte[] bytes)
		{
			base.name = name;
			m_Bytes = bytes;
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		public string text
		{
			get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); }
		}
	}

	public static class Resources
	{
		private static readonly string[] s_Extensions = new string[] { "", ".txt", ".bytes", ".json" };

		private static readonly string RootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>The file that stands for the asset path, or null.</summary>
		private static string FindFile(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			foreach (string ext in s_Extensions)
			{
				string file = Path.Combine(RootPath, path + ext);
				if (File.Exists(file))
				{
					return file;
				}
			}
			return null;
		}

		/// <summary>A text/data file as a TextAsset; null when there is none.</summary>
		public static Object Load(string path)
		{
			string file = FindFile(path);
			if (file == null)
			{
				return null;
			}
			return new TextAsset(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(file));
		}

		/// <summary>TextAsset as Load(path); art types come back as a blank placeholder of the type.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == null || typeof(TextAsset).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Object))
			{
				return Load(path);
			}
			return Placeholder.Create(systemTypeInstance, path);
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>
	/// Blank art: a named object of the asked type (a GameObject is an asset, not in the scene). A
	/// blank object has a blank part with a blank part of its own (as an effect has its parts),
	/// answers a child asked by index or name with a blank one,
	/// and an art component (renderer, collider, particles, animation) with a blank one; its animations end at once.
	/// </summary>
	internal static class Placeholder
	{
		internal static Object Create(Type type, string path)
		{
			string name = string.IsNullOrEmpty(path) ? type.Name : Path.GetFileName(path);
			if (type == typeof(GameObject))
			{
				return Asset(name);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				return Asset(name).AddComponent(type);
			}
			Object obj = (Object)Activator.CreateInstance(type, true);
			obj.name = name;
			return obj;
		}

		private static GameObject Asset(string name)
		{
			GameObject go = new GameObject(name);
			go.m_Placeholder = true;
			GameObject.s_All.Remove(go);
			Transform part = Child(go.transform, name + "_0");
			GameObject.s_All.Remove(part.gameObject);
			GameObject.s_All.Remove(Child(part, name + "_0_0").gameObject);
			return go;
		}

		internal static Transform Child(Transform parent, string name)
		{
			GameObject go = new GameObject(name);
			go.m_Placeholder = true;
			go.transform.SetParentKeepLocal(parent);
			return go.transform;
		}

		internal static Component Part(GameObject go, Type type)
		{
			if (!typeof(Renderer).IsAssignableFrom(type) && !typeof(Collider).IsAssignableFrom(type) && type != typeof(ParticleSystem) && type != typeof(Animation))
			{
				return null;
			}
			Component c = go.AddComponent(type);
			Animation animation = c as Animation;
			if ((object)animation != null)
			{
				animation.m_Blank = true;
				animation.Play(go.name);
			}
			return c;
		}
	}
}

namespace UnityEngine
{
	/// <summary>Engine stand-in (UnityEngine.AssetBundle): a loaded bundle and its main asset.</summary>
	public class AssetBundle : Object
	{
		public AssetBundle(Object mainAsset)
		{
			this.mainAsset = mainAsset;
		}

		public Object mainAsset { get; private set; }
	}
}
