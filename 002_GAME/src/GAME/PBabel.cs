/*
 * Babel tower data: clear info per column and floor type, and a sub-floor's rank and treasure
 * flag.
 */
namespace GAME
{
	public struct BABEL_CLEARINFO
	{
		public short column;
		public long clearinfo;
		public short floortype;
	}

	public class BABEL_SUBFLOOR_RANKINFO
	{
		public short floortype;
		public short floor;
		public byte subfloor;
		public byte rank;
		public bool bTreasure;
	}
}
