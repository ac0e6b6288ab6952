/// <summary>
/// A gauge filled from 0 to 1.
/// </summary>
public class ProgressBar : AutoSpriteControlBase
{
	public float Value;

	public override string DescribeText()
	{
		return this.Value.ToString("0.##");
	}
}
