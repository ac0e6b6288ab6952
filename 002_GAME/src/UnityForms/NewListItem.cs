/*
 * Collects one row's contents column by column before a NewListBox turns it into controls. GetData
 * makes each column on first use, and each setter sets the column's kind plus the fields that kind
 * needs, leaving the rest as they were. NewListBox's MakeRow reads the row-wide fields and
 * delegates, then hands every column to MakeElement, which picks a control from the list's column
 * layout or from the kind.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// The contents of one row before it goes into a NewListBox: per column a text, a picture, an
	/// item or a value, with the column's data, delegates and visibility.
	/// </summary>
	public class NewListItem
	{
		/// <summary>
		/// The kind decides which NewListItemData fields MakeElement reads and, for a column past
		/// the list's layout, which control ContentsType makes; NONE stays on a column touched only
		/// by the visibility, enable or event setters.
		/// </summary>
		public enum eCOLUMN_KIND
		{
			NONE,
			TEXT,
			TEXTURE,
			ITEM,
			SOLDIER,
			SLIDER,
			VALUE
		}

		/// <summary>
		/// One column's settings; a fresh one has kind NONE, empty text and texture key, no data or
		/// delegates, and is visible and enabled.
		/// </summary>
		public class NewListItemData
		{
			public eCOLUMN_KIND kind;

			public string text = string.Empty;

			public string textureKey = string.Empty;

			public object data;

			public object realData;

			/// <summary>
			/// Read by kind: a gauge's width for TEXTURE (used only when above zero), a slider
			/// position for SLIDER, a check state or character kind for VALUE.
			/// </summary>
			public float value;

			public bool visible = true;

			public bool enable = true;

			public EZValueChangedDelegate clickDelegate;

			public EZValueChangedDelegate downDelegate;
		}

		public object Data;

		public bool EventMark;

		public bool m_bEnable;

		/// <summary>
		/// Stored from the constructor only; columns are not made from it, so ColumnCount counts
		/// just the indexes set so far.
		/// </summary>
		public int m_nMaxCoulmnNum;

		public string m_strBackImgKey = string.Empty;

		public string m_szColumnData = string.Empty;

		protected List<NewListItemData> m_Columns = new List<NewListItemData>();

		public EZValueChangedDelegate m_ClickDelegate;

		public EZValueChangedDelegate m_DownDelegate;

		public NewListItem(int columnNum, bool enable = true, string backImgKey = "", EZValueChangedDelegate clickDelegate = null, EZValueChangedDelegate downDelegate = null)
		{
			this.m_ClickDelegate = clickDelegate;
			this.m_DownDelegate = downDelegate;
			this.m_nMaxCoulmnNum = columnNum;
			this.m_bEnable = enable;
			this.m_strBackImgKey = (backImgKey == null) ? string.Empty : backImgKey;
		}

		public string BackImgKey
		{
			get
			{
				return this.m_strBackImgKey;
			}
			set
			{
				this.m_strBackImgKey = value;
			}
		}

		public int ColumnCount
		{
			get
			{
				return this.m_Columns.Count;
			}
		}

		/// <summary>
		/// The column's data, made empty on first use.
		/// </summary>
		public NewListItemData GetData(int index)
		{
			// GetData(2) on a new item adds three default columns, so ColumnCount becomes 3 and
			// MakeRow builds controls for at least columns 0 to 2 even if only column 2 was set.
			while (this.m_Columns.Count <= index)
			{
				this.m_Columns.Add(new NewListItemData());
			}
			return this.m_Columns[index];
		}

		public void SetListItemData(int index, bool visible)
		{
			this.GetData(index).visible = visible;
		}

		public void SetListItemEnable(int index, bool enable)
		{
			this.GetData(index).enable = enable;
		}

		public void SetListItemData(int index, string text)
		{
			this.SetListItemData(index, text, null, null, null, true, SpriteText.Font_Effect.NONE);
		}

		public void SetListItemData(int index, string text, object data, EZValueChangedDelegate clickDelegate = null, EZValueChangedDelegate downDelegate = null, bool visible = true, SpriteText.Font_Effect effect = SpriteText.Font_Effect.NONE)
		{
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.TEXT;
			column.text = (text == null) ? string.Empty : text;
			column.realData = column.text;
			column.data = data;
			column.clickDelegate = clickDelegate;
			column.downDelegate = downDelegate;
			column.visible = visible;
		}

		public void SetListItemData(int index, string text, bool visible, SpriteText.Font_Effect effect)
		{
			this.SetListItemData(index, text, null, null, null, visible, effect);
		}

		/// <summary>
		/// A picture column drawn from a costume portrait.
		/// </summary>
		public void SetListItemData(int index, CostumeDrawTextureInfo info, object data = null, EZValueChangedDelegate clickDelegate = null, EZValueChangedDelegate downDelegate = null)
		{
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.TEXTURE;
			// The key joins the info's image type, character kind and portrait path with slashes;
			// a null info leaves an empty key, which MakeElement still passes to SetTextureKey.
			column.textureKey = (info == null) ? string.Empty : string.Format("{0}/{1}/{2}", info.imageType, info.charKind, info.costumePortraitPath);
			column.realData = info;
			column.data = data;
			column.clickDelegate = clickDelegate;
			column.downDelegate = downDelegate;
		}

		/// <summary>
		/// A picture column from a loaded texture (a portrait), with its data and level.
		/// </summary>
		public void SetListItemData(int index, UnityEngine.Texture texture, object data, object level = null, EZValueChangedDelegate downDelegate = null, EZValueChangedDelegate clickDelegate = null)
		{
			// Unlike the other overloads, the down delegate is the fifth parameter and the click
			// delegate the sixth, so positional callers must keep that order; the key is the
			// texture's name and level goes to realData.
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.TEXTURE;
			column.textureKey = (texture == null) ? string.Empty : texture.name;
			column.realData = level;
			column.data = data;
			column.clickDelegate = clickDelegate;
			column.downDelegate = downDelegate;
		}

		public void SetListItemData2(int index, string text)
		{
			this.SetListItemData(index, text);
		}

		/// <summary>
		/// A gauge column: a picture shown to the given width.
		/// </summary>
		public void SetListItemData(int index, string textureKey, float width)
		{
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.TEXTURE;
			column.textureKey = (textureKey == null) ? string.Empty : textureKey;
			column.value = width;
		}

		public void SetListItemData(int index, UIBaseInfoLoader loader, object data = null, EZValueChangedDelegate clickDelegate = null, EZValueChangedDelegate downDelegate = null, bool visible = true)
		{
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.TEXTURE;
			column.textureKey = (loader == null) ? string.Empty : loader.StyleName;
			column.data = data;
			column.clickDelegate = clickDelegate;
			column.downDelegate = downDelegate;
			column.visible = visible;
		}

		public void SetListItemData(int index, GAME.ITEM item, object data = null, EZValueChangedDelegate clickDelegate = null, EZValueChangedDelegate downDelegate = null)
		{
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.ITEM;
			column.realData = item;
			column.data = (data != null) ? data : item;
			column.clickDelegate = clickDelegate;
			column.downDelegate = downDelegate;
		}

		public void SetListItemData(int index, NkListSolInfo solInfo, object data = null, object level = null, EZValueChangedDelegate clickDelegate = null, EZValueChangedDelegate downDelegate = null)
		{
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.SOLDIER;
			column.realData = solInfo;
			column.data = (data != null) ? data : solInfo;
			column.clickDelegate = clickDelegate;
			column.downDelegate = downDelegate;
		}

		/// <summary>
		/// A column given by a number: a check state (0 or 1) makes a checkbox, any other number
		/// is a character kind whose portrait the column shows.
		/// </summary>
		public void SetListItemData(int index, int value, object data = null, EZValueChangedDelegate clickDelegate = null, EZValueChangedDelegate downDelegate = null)
		{
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.VALUE;
			column.value = value;
			column.data = data;
			column.clickDelegate = clickDelegate;
			column.downDelegate = downDelegate;
		}

		public void SetListItemDataEvent(int index, object data, EZValueChangedDelegate clickDelegate)
		{
			// Kind is left as it was: on a fresh column it stays NONE, for which ContentsType
			// makes a Button when a click delegate or data is set, and no control when neither is.
			NewListItemData column = this.GetData(index);
			column.data = data;
			column.clickDelegate = clickDelegate;
		}

		/// <summary>
		/// A slider column with its value, its maximum and the delegate told when it moves.
		/// </summary>
		public void SetFloatListItemData(int index, float value, int max, EZValueChangedDelegate changeDelegate)
		{
			// The maximum is kept boxed in data and the change delegate in clickDelegate;
			// MakeElement sets the slider's value with its change delegate switched off, so
			// building a row does not fire it.
			NewListItemData column = this.GetData(index);
			column.kind = eCOLUMN_KIND.SLIDER;
			column.value = value;
			column.data = max;
			column.clickDelegate = changeDelegate;
		}

		public void TestBoxTexture(int index, bool visible)
		{
			this.GetData(index).visible = visible;
		}
	}
}
