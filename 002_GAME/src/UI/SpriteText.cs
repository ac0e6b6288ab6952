/// <summary>
/// Text drawn by the UI: the look options its callers pass.
/// </summary>
public class SpriteText
{
	public enum Font_Effect
	{
		NONE,
		NORMAL,
		Stroke,
		Border,
		BACKGROUND_SHADOW
	}

	public enum Anchor_Pos
	{
		Upper_Left,
		Upper_Center,
		Middle_Left,
		Middle_Center
	}

	public enum Alignment_Type
	{
		LEFT,
		RIGHT
	}
}
