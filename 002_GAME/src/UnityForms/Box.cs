namespace UnityForms
{
	/// <summary>
	/// A framed text box (notices, page numbers).
	/// </summary>
	public class Box : UIButton
	{
	}
}
