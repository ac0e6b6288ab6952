namespace UnityForms
{
	public class TextField : UITextField
	{
		public long MaxValue;

		public bool NumberMode;

		protected string m_strDefaultText = string.Empty;

		/// <summary>
		/// The text as typed, before the form formats it for showing.
		/// </summary>
		public string OriginalContent
		{
			get
			{
				return this.m_strText;
			}
			set
			{
				this.Text = value;
			}
		}

		/// <summary>
		/// Inserts text at the caret (insert) and moves the caret and the selection start past it.
		/// </summary>
		public void SetInputText(string text, ref int insert, ref int areaInsert)
		{
			string current = this.m_strText;
			int at = (insert < 0 || insert > current.Length) ? current.Length : insert;
			this.Text = current.Substring(0, at) + text + current.Substring(at);
			insert = at + text.Length;
			areaInsert = insert;
		}

		public string GetText()
		{
			return this.Text;
		}

		public void ClearText()
		{
			this.Text = string.Empty;
		}

		public void SetDefaultText(string text)
		{
			this.m_strDefaultText = (text == null) ? string.Empty : text;
		}

		public string GetDefaultText()
		{
			return this.m_strDefaultText;
		}

		/// <summary>
		/// Number fields keep only digits and stay within MaxValue.
		/// </summary>
		public override void InputText(string text)
		{
			if (this.NumberMode && text != null)
			{
				long value;
				long.TryParse(text, out value);
				if (this.MaxValue > 0 && value > this.MaxValue)
				{
					value = this.MaxValue;
				}
				text = value.ToString();
			}
			base.InputText(text);
		}

		public override string DescribeText()
		{
			if (this.m_strText.Length == 0)
			{
				return this.m_strDefaultText;
			}
			return this.m_strText;
		}
	}
}
