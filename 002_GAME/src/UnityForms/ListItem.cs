/*
 * Holds an entry as two parallel per-column lists, texts and contents, which Grow keeps at the
 * same length. Each SetColumn method fills one column, and FillRow later puts one control per
 * column on the given row: an item picture, a texture or a label.
 */
using System.Collections.Generic;

namespace UnityForms
{
	/// <summary>
	/// An entry of a ListBox or DropDownList: its key and per column a text or a picture.
	/// </summary>
	public class ListItem
	{
		public object Key;

		protected List<string> m_Texts = new List<string>();

		protected List<object> m_Contents = new List<object>();

		protected void Grow(int column)
		{
			// Pads both lists together, so setting column 3 on an empty entry adds four columns of
			// empty text and null content, and FillRow shows the unset ones as empty labels.
			while (this.m_Texts.Count <= column)
			{
				this.m_Texts.Add(string.Empty);
				this.m_Contents.Add(null);
			}
		}

		public void SetColumnStr(int column, string text)
		{
			this.Grow(column);
			this.m_Texts[column] = (text == null) ? string.Empty : text;
		}

		public void SetColumnGUIContent(int column, string text)
		{
			this.SetColumnStr(column, text);
		}

		public void SetColumnGUIContent(int column, string text, string textureKey)
		{
			this.SetColumnStr(column, text);
			this.m_Contents[column] = textureKey;
		}

		public void SetColumnGUIContent(int column, string text, UIBaseInfoLoader loader)
		{
			this.SetColumnStr(column, text);
			this.m_Contents[column] = loader;
		}

		public void SetColumnGUIContent(int column, GAME.ITEM item)
		{
			this.Grow(column);
			this.m_Contents[column] = item;
		}

		/// <summary>
		/// The row shown for this entry: a label per text column, a picture per picture column.
		/// </summary>
		public void FillRow(UIListItemContainer row, string baseName)
		{
			for (int i = 0; i < this.m_Texts.Count; i++)
			{
				UnityEngine.GameObject go = new UnityEngine.GameObject(string.Format("{0}_{1}", baseName, i));
				AutoSpriteControlBase element;
				if (this.m_Contents[i] is GAME.ITEM)
				{
					element = go.AddComponent<ItemTexture>();
					element.Data = this.m_Contents[i];
				}
				else if (this.m_Contents[i] != null && this.m_Texts[i].Length == 0)
				{
					DrawTexture texture = go.AddComponent<DrawTexture>();
					if (this.m_Contents[i] is UIBaseInfoLoader)
					{
						texture.SetTexture((UIBaseInfoLoader)this.m_Contents[i]);
					}
					else
					{
						// Any other content here is a texture key string, the only other kind the
						// setters store.
						texture.SetTexture((string)this.m_Contents[i]);
					}
					element = texture;
				}
				else
				{
					element = go.AddComponent<Label>();
					element.Text = this.m_Texts[i];
				}
				row.SetElement(i, element);
			}
		}
	}
}
