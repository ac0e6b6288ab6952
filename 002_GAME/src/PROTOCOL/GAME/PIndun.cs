/*
 * Declares instance-dungeon messages for room info, opening, timers, results, excluded areas,
 * character attributes and scripted events. The count-only types GS_INDUN_EXCEPT_AREA_NFY and
 * GS_INDUN_CHAR_ATB_TOTAL pair with per-entry types that hold no counts of their own.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_INDUN_CHAR_ATB_INFO_NFY
	{
		public int m_nATB;
		public short m_nCharUnique;
	}

	public struct GS_INDUN_CHAR_ATB_TOTAL
	{
		public int m_nCount;
	}

	public struct GS_INDUN_EVENT_ACTION_EFFECT_NFY
	{
		public int nType;
		public int nHorizon;
		public int nCharKind;
		public float fPosX;
		public float fPosZ;
		/// <summary>
		/// The effect name and effect code are fixed inline buffers of 21 and 65 chars. The struct
		/// has no constructor, so in a default value both arrays are null until they are allocated.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szEffectName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] szEffectCode;
	}

	public struct GS_INDUN_EVENT_DRAMA_NFY
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] szDramaCode;
	}

	public struct GS_INDUN_EVENT_TRIGGER_NFY
	{
		public int i32Code;
		public int i32Type;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public int[] i32Params;
	}

	public struct GS_INDUN_EXCEPT_AREA_INFO
	{
		public bool m_bMode;
		public int m_nAreaIndex;
	}

	public struct GS_INDUN_EXCEPT_AREA_NFY
	{
		public int m_nCount;
	}

	public struct GS_INDUN_INFO_ACK
	{
		public int m_nRoomState;
		public float m_fTime;
		public int m_nIndunIDX;
		public int m_nIndunUnique;
		public int m_nUserNum;
	}

	public struct GS_INDUN_OPEN_ACK
	{
		public int nIndunIDX;
		public int nIndunUnique;
	}

	public struct GS_INDUN_RESULT_NFY
	{
		public int RewardGold;
		public bool bWin;
		public int nIndunUnique;
		public int nReason;
	}

	public struct GS_INDUN_TIME_NFY
	{
		public float m_fTime;
	}
}
