using UnityEngine;

/// <summary>
/// A sprite drawn by the UI camera: its size, anchor and tint. Drawing is left to the engine.
/// </summary>
public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD
	{
		UPPER_LEFT,
		UPPER_CENTER,
		UPPER_RIGHT,
		MIDDLE_LEFT,
		MIDDLE_CENTER,
		MIDDLE_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_CENTER,
		BOTTOM_RIGHT,
		TEXTURE_OFFSET
	}

	public float width;

	public float height;

	public ANCHOR_METHOD anchor = ANCHOR_METHOD.UPPER_LEFT;

	public Color color = Color.white;

	// The engine draws a sprite through the mesh renderer on its object; the code sets its material.
	protected virtual void Awake()
	{
		if (base.GetComponent<Renderer>() == null)
		{
			base.gameObject.AddComponent<MeshRenderer>();
		}
	}

	public virtual void SetSize(float w, float h)
	{
		this.width = w;
		this.height = h;
	}

	public virtual Vector2 GetSize()
	{
		return new Vector2(this.width, this.height);
	}

	public void SetAnchor(ANCHOR_METHOD a)
	{
		this.anchor = a;
	}

	public void SetColor(Color c)
	{
		this.color = c;
	}

	public void SetAlpha(float a)
	{
		this.color.a = a;
	}
}
