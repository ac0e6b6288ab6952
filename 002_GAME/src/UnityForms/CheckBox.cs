namespace UnityForms
{
	/// <summary>
	/// A check box: state 1 is checked, 0 unchecked; a click flips it before the delegate runs.
	/// </summary>
	public class CheckBox : UIStateToggleBtn
	{
		protected int m_nState;

		public int StateNum
		{
			get
			{
				return this.m_nState;
			}
		}

		public bool IsChecked()
		{
			return this.m_nState == 1;
		}

		public void SetCheckState(int state)
		{
			this.m_nState = state;
		}

		public void SetCheckState(UIStateToggleBtn.eBtnState state)
		{
			this.m_nState = (int)state;
		}

		public void SetToggleState(int state)
		{
			this.m_nState = state;
		}

		public override bool OnClick()
		{
			if (!this.m_bVisible || !this.controlIsEnabled)
			{
				return false;
			}
			this.m_nState = (this.m_nState == 1) ? 0 : 1;
			return base.OnClick();
		}

		public override string DescribeText()
		{
			return (this.IsChecked() ? "[x] " : "[ ] ") + base.DescribeText();
		}
	}
}
