/*
 * A button-derived text control that keeps its width, font size and three color texts as plain
 * fields; SetFontSize only stores the size.
 */
using UnityEngine;

namespace UnityForms
{
	public class Label : UIButton
	{
		public int MaxWidth;

		public int FontSize;

		public string ColorText = string.Empty;

		public string NormalColorText = string.Empty;

		public string OverColorText = string.Empty;

		public void SetFontSize(int size)
		{
			this.FontSize = size;
		}

		public void SetCharacterSize(float size)
		{
		}

		public void SetAnchorText(SpriteText.Anchor_Pos pos)
		{
		}
	}
}
