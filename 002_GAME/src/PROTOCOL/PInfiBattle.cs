/*
 * Records for INFIBATTLE rank rows and a battle record id.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL
{
	public class INFIBATTLE_RANK_INFO
	{
		public long i64PersonID;
		public int i32Rank;
		public int i32BattleTotalCount;
		/// <summary>
		/// The name is marshalled as a 21-character fixed string. The guild name is a char array of
		/// the same 21 length, which the constructor allocates.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string strName;
		public short i16Level;
		public int i32BattleWinCount;
		public int i32RepCharKind;
		public int i32RepCostumeUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strGuildName;

		public INFIBATTLE_RANK_INFO()
		{
			strGuildName = new char[21];
		}
	}

	public class INFIBATTLE_RECORDINFO
	{
		public long i64InfinityBattleRecordID;
	}
}
