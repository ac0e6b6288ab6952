/*
 * A warp mode enum whose single value, WARP_MODE_SET_MAP, is zero.
 */
namespace PROTOCOL.GAME
{
	public enum WARP_MODE
	{
		WARP_MODE_SET_MAP
	}
}
