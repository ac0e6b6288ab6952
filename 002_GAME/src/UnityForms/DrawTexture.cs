/*
 * Keeps what the picture shows as a texture key on the base button, built from image type,
 * character kind, grade and an optional costume path, or taken as a bundle path; a texture set
 * directly is also kept for the texture property.
 */
using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// A picture on a form. What it shows is kept as a texture key; the image is a blank placeholder.
	/// </summary>
	public class DrawTexture : UIButton
	{
		public bool RenderEnabled = true;

		protected Texture m_Texture;

		protected float m_fRotation;

		public Texture texture
		{
			get
			{
				return this.m_Texture;
			}
		}

		public override void SetTexture(Texture tex)
		{
			this.m_Texture = tex;
			base.SetTexture(tex);
		}

		public void SetTexture(eCharImageType type, int charKind, int grade = -1, string costumePath = "")
		{
			// Kind 12 with grade 3 and no costume gives "{type}/12/3", and costume path "c" adds
			// "/c"; the default grade -1 stays in the key as "-1".
			base.SetTextureKey(string.Format("{0}/{1}/{2}{3}", type, charKind, grade, string.IsNullOrEmpty(costumePath) ? string.Empty : ("/" + costumePath)));
		}

		public void SetTexture2D(Texture2D tex)
		{
			// Goes through the override, so the texture is also kept in m_Texture.
			this.SetTexture(tex);
		}

		public void SetTextureFromBundle(string path)
		{
			base.SetTextureKey(path);
		}

		public void SetFadeTextureFromBundle(string path)
		{
			base.SetTextureKey(path);
		}

		public void SetTextureFromUISoldierBundle(eCharImageType type, string imageKey)
		{
			base.SetTextureKey(string.Format("{0}/{1}", type, imageKey));
		}

		public void SetTextureUVs(Vector2 lowerLeft, Vector2 size)
		{
		}

		public void SetUVMask(Rect rc)
		{
		}

		public void Rotate(float angle)
		{
			// Angles add up: calling Rotate(30) twice leaves 60.
			this.m_fRotation += angle;
		}

		public void SetUseBoxCollider(bool use)
		{
		}

		public void UsedCollider(bool use)
		{
		}

		public void AddBoxCollider()
		{
		}

		public void DeleteSpriteText()
		{
			this.m_strText = string.Empty;
		}

		public void DeleteMat()
		{
			this.m_Texture = null;
			base.SetTextureKey(string.Empty);
		}

		/// <summary>
		/// Removes the effect objects attached under the picture.
		/// </summary>
		public void DeleteChildEffect()
		{
			// Destroys every child of the transform, last first.
			for (int i = base.transform.childCount - 1; i >= 0; i--)
			{
				Object.Destroy(base.transform.GetChild(i).gameObject);
			}
		}
	}
}
