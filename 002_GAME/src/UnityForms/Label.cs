using UnityEngine;

namespace UnityForms
{
	public class Label : UIButton
	{
		public int MaxWidth;

		public int FontSize;

		public float CharacterSize;

		public string ColorText = string.Empty;

		public string NormalColorText = string.Empty;

		public string OverColorText = string.Empty;

		public SpriteText.Anchor_Pos AnchorText;

		public void SetFontSize(int size)
		{
			this.FontSize = size;
		}

		public void SetCharacterSize(float size)
		{
			this.CharacterSize = size;
		}

		public void SetAnchorText(SpriteText.Anchor_Pos pos)
		{
			this.AnchorText = pos;
		}
	}
}
