// Engine stand-in (UnityEngine.Renderer, MeshRenderer, LineRenderer, ParticleSystem, Light, Camera, AudioListener, Collider, BoxCollider, Terrain): components that draw nothing.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_Materials = new Material[0];

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
				{
					m_Materials = new Material[] { new Material((Shader)null) };
				}
				return m_Materials[0];
			}
			set { m_Materials = new Material[] { value }; }
		}

		/// <summary>
		/// sharedMaterial is the same object as material here; in Unity, reading material gives the
		/// renderer its own copy and leaves the shared one untouched.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[2];

		public bool useWorldSpace { get; set; }

		public void SetWidth(float start, float end)
		{
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= m_Positions.Length)
			{
				Array.Resize(ref m_Positions, index + 1);
			}
			m_Positions[index] = position;
		}
	}

	public class ParticleSystem : Component
	{
		public float gravityModifier { get; set; }
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 1f;
		public bool enableEmission { get; set; } = true;

		/// <summary>
		/// Play and Stop have empty bodies here, where Unity's start and stop the system's
		/// emission.
		/// </summary>
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public enum LightType
	{
		Directional = 1,
		Point = 2
	}

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public float intensity { get; set; } = 1f;
	}

	public struct Ray
	{
		public Vector3 origin;

		/// <summary>
		/// The direction is dropped, where Unity's Ray keeps it, normalised.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return (object)go == null ? null : go.GetComponent<Camera>();
			}
		}

		// A flat view: the screen's centre is the camera's place, one pixel one unit, looking along z.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(position.x - p.x + Screen.width * 0.5f, position.y - p.y + Screen.height * 0.5f, position.z - p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Ray(new Vector3(position.x - Screen.width * 0.5f + p.x, position.y - Screen.height * 0.5f + p.y, p.z), Vector3.forward);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Collider : Component
	{
		private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; } = Vector3.zero;
	}

	public class Terrain : Component
	{
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }

		public Transform transform
		{
			get { return (object)collider == null ? null : collider.transform; }
		}
	}

	/// <summary>Stand-in physics: there is no scene geometry, so a ray hits nothing.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public struct LayerMask
	{
		// The project's layers: the engine's first five, then the game's (GUI 8, PC 9, TERRAIN 10).
		private static readonly string[] s_Names = new string[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GUI", "PC", "TERRAIN" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(s_Names, layerName);
		}
	}
}
