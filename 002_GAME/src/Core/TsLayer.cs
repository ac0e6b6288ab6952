/// <summary>The scene layers (the engine stand-in's LayerMask names the same numbers).</summary>
public enum TsLayer
{
	DEFAULT = 0,
	GUI = 8,
	PC = 9,
	TERRAIN = 10
}
