/// <summary>
/// How a sprite's image repeats over it.
/// </summary>
public class SpriteTile
{
	public enum SPRITE_TILE_MODE
	{
		_1X1
	}
}
