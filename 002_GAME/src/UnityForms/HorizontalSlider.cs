namespace UnityForms
{
	/// <summary>
	/// A slider with a value from 0 to 1; setting the value runs the delegate when CallChangeDelegate is on.
	/// </summary>
	public class HorizontalSlider : AutoSpriteControlBase
	{
		public float defaultValue;

		public bool CallChangeDelegate = true;

		protected float m_fValue;

		public float Value
		{
			get
			{
				return this.m_fValue;
			}
			set
			{
				this.m_fValue = value;
				if (this.CallChangeDelegate && this.changeDelegate != null)
				{
					this.changeDelegate(this);
				}
			}
		}

		public override string DescribeText()
		{
			return this.m_fValue.ToString("0.##");
		}
	}
}
