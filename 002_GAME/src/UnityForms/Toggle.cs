namespace UnityForms
{
	/// <summary>
	/// An on/off button; a click turns it on (toggles of a group are switched off by their form).
	/// </summary>
	public class Toggle : UIButton
	{
		protected bool m_bValue;

		public EZValueChangedDelegate CheckedChanged
		{
			get
			{
				return this.changeDelegate;
			}
			set
			{
				this.changeDelegate = value;
			}
		}

		public bool Value
		{
			get
			{
				return this.m_bValue;
			}
			set
			{
				this.m_bValue = value;
			}
		}

		public void SetToggleState(bool value)
		{
			this.m_bValue = value;
		}

		public bool GetToggleState()
		{
			return this.m_bValue;
		}

		public override bool OnClick()
		{
			if (!this.m_bVisible || !this.controlIsEnabled)
			{
				return false;
			}
			this.m_bValue = true;
			return base.OnClick();
		}

		public override string DescribeText()
		{
			return (this.m_bValue ? "(o) " : "( ) ") + base.DescribeText();
		}
	}
}
