/// <summary>
/// A label whose text carries inline markup (colours, icons); the markup is kept with the text.
/// </summary>
public class FlashLabel : UnityForms.Label
{
	public float Height
	{
		get
		{
			return this.height;
		}
	}

	public void SetFlashLabel(string text)
	{
		this.Text = text;
	}
}
