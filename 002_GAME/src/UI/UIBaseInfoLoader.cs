using UnityEngine;

/// <summary>
/// Where a UI image lies: its name, material, UV rectangle and tiling.
/// </summary>
public class UIBaseInfoLoader
{
	public string StyleName = string.Empty;

	/// <summary>Path of the material (texture sheet) the image is cut from.</summary>
	public string Material = string.Empty;

	public Rect UVs;

	public SpriteTile.SPRITE_TILE_MODE Tile;

	public void Initialize()
	{
		this.StyleName = string.Empty;
		this.Material = string.Empty;
		this.UVs = new Rect(0f, 0f, 1f, 1f);
		this.Tile = SpriteTile.SPRITE_TILE_MODE._1X1;
	}
}
