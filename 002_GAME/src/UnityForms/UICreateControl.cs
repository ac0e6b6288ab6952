/*
 * Builds controls from code: each static method makes a new GameObject with the given name and no
 * parent, adds a UIButton or Label and sets its texture key or text and its size, and for a label
 * its anchor, color and auto-resize.
 */
using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// Controls made in code rather than by a layout (tutorial pointers, extra labels).
	/// </summary>
	public class UICreateControl
	{
		public static UIButton Button(string name, string textureKey, float width, float height)
		{
			GameObject go = new GameObject(name);
			UIButton button = go.AddComponent<UIButton>();
			button.SetTextureKey(textureKey);
			button.SetSize(width, height);
			return button;
		}

		public static Label Label(string name, string text, bool multiLine, float width, float height, SpriteText.Font_Effect effect, SpriteText.Anchor_Pos anchor, SpriteText.Alignment_Type alignment, Color color, bool autoResize, bool shadow)
		{
			GameObject go = new GameObject(name);
			Label label = go.AddComponent<Label>();
			label.Text = text;
			label.SetSize(width, height);
			label.SetAnchorText(anchor);
			label.SetColor(color);
			label.autoResize = autoResize;
			return label;
		}
	}
}
