using System.Collections.Generic;

namespace UnityForms
{
	/// <summary>
	/// A scrolling list of chat lines.
	/// </summary>
	public class ChatLabel : AutoSpriteControlBase
	{
		public bool clipWhenMoving;

		protected List<string> m_Lines = new List<string>();

		public void PushText(string text)
		{
			this.m_Lines.Add(text);
		}

		/// <summary>
		/// A chat line: the speaker's name and message in the colour of the font colour key given; a linked
		/// item rides along.
		/// </summary>
		public void PushText(string name, string message, string color, GAME.ITEM linkItem, bool isMyChat)
		{
			string textColor = GameMessage.MsgHandler.HandleReturn<string>("GetTextColor", color);
			this.m_Lines.Add(string.IsNullOrEmpty(name) ? (textColor + message) : string.Format("{0}[{1}] {2}", textColor, name, message));
		}

		public void PushText(string text, GAME.ITEM linkItem, bool isMyChat)
		{
			this.m_Lines.Add(text);
		}

		public void Clear()
		{
			this.m_Lines.Clear();
		}

		public void ScrollListTo(float pos)
		{
		}

		public override string DescribeText()
		{
			return string.Join(" / ", this.m_Lines.ToArray());
		}
	}
}
