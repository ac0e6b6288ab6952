/*
 * Defines the records a GM command uses to copy soldiers together with their items, knight links,
 * battle skills and sub-data. It also defines notifications for changed money, items, shop counts
 * and myth skills. GS_GMCOMMAND_COPY_SOL_NFY carries one count for each kind of sub-record. Each
 * sub-record is tied to a soldier by m_i64SolID, or by master and knight IDs for knights. The item
 * sub-record takes its array lengths from ITEM.MAX_OPTION and ITEM.MAX_SOCKET, so changing those
 * constants changes this layout as well.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct GMCOMMAND_COPY_SOLDIER_ITEM_SUB
	{
		public long m_i64ItemID;
		public long m_i64SolID;
		public int m_i32EndTime;
		public int m_i32ItemDur;
		public int m_i32ItemNum;
		public int m_i32ItemPos;
		public int m_i32ItemRank;
		public int m_i32ItemUnique;
		public int m_i32PosType;
		public int m_i32SealInfo;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = ITEM.MAX_OPTION)]
		public int[] m_i32OPTIONID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = ITEM.MAX_SOCKET)]
		public int[] m_i32SocketID;
	}

	public struct GMCOMMAND_COPY_SOLDIER_KNIGHT_SUB
	{
		public long m_i64KnightSolID;
		public long m_i64MasterSolID;
		public byte m_ui8SlotIndex;
	}

	public struct GMCOMMAND_COPY_SOLDIER_SKILL_SUB
	{
		public long m_i64SolID;
		public int m_i32BattleSkillLevel;
		public int m_i32BattleSkillUnique;
		public byte m_ui8BattleSKillIndex;
	}

	public struct GMCOMMAND_COPY_SOLDIER_SUB
	{
		public long m_i64SolID;
		public short m_i16BattlePos;
		public short m_i16level;
		public int m_i32CharKind;
		public int m_i32InitiativeValue;
		public long m_i64exp;
		public byte m_ui8MilitaryUnique;
		public byte m_ui8SolPosIndex;
		public byte m_ui8SolPosType;
		public byte m_ui8grade;
	}

	public struct GMCOMMAND_COPY_SOLDIER_SUBDATA_SUB
	{
		public long m_i64SolID;
		public int m_i32SubDataType;
		public long m_i64SubDataValue;
	}

	public struct GMCOMMAND_RESET_READY_SOL_SUB
	{
		public long i64SolID;
	}

	public struct GS_GMCOMMAND_CITEM_NFY
	{
		public ITEM item;
	}

	public struct GS_GMCOMMAND_CMONEY_NFY
	{
		public long i64NewMoney;
	}

	/// <summary>
	/// Holds counts only; the sub-records they count are not fields of this class.
	/// </summary>
	public class GS_GMCOMMAND_COPY_SOL_NFY
	{
		public int i32ItemCount;
		public int i32KnightCount;
		public int i32SkillCount;
		public int i32SolCount;
		public int i32SubDataCount;
	}

	public struct GS_GMCOMMAND_FRIEND_REWARD_RESET_ACK
	{
	}

	public struct GS_GMCOMMAND_ITEMBYCOUNT_CHANGE_NFY
	{
		public int i32Result;
		public int i32ChangeCnt;
		public int i32ShopIdx;
	}

	public struct GS_GMCOMMAND_MYTHSKILL_NFY
	{
		public long i64BaseSOLID;
		public int i32BattleSkillUnique;
		public int i32BattleSkillLevel;
	}

	public class GS_GMCOMMAND_RESET_READY_SOL_NFY
	{
		public int i32SubCount;
	}
}
