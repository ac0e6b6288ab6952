/*
 * Holds quest messages keyed by a fixed 33-char quest unique buffer: cancel, completion, group
 * reset, parameter update and a scenario battle request, plus a per-group completion record.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public class GS_QUEST_CANCLE_ACK
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] strQuestUnique;

		/// <summary>
		/// Sizes the quest unique buffer to its SizeConst of 33.
		/// </summary>
		public GS_QUEST_CANCLE_ACK()
		{
			strQuestUnique = new char[33];
		}
	}

	public struct GS_QUEST_COMPLETE_ACK
	{
		public int Result;
		public int i32CurGrade;
		public long i64CurrentMoney;
		/// <summary>
		/// A bool field with no MarshalAs marshals as a four-byte Win32 BOOL, not as one byte.
		/// </summary>
		public bool bCleared;
		public byte bGm;
		public byte byCompleteQuest;
		public short i16CharUnique;
		public int i32Flag;
		public int i32Grade;
		public int i32GroupUnique;
		public int i32RewardType;
		public byte m_ui8IsRemoveSubCharacter;
		/// <summary>
		/// This struct has no constructor, so this array stays null until it is assigned or filled
		/// by unmarshalling.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] strQuestUnique;
	}

	public class GS_QUEST_GROUP_RESET_ACK
	{
		public int i32GroupUnique;
		public bool bCleard;
		public byte byReset;
		public int i32CurGrade;
	}

	public class GS_QUEST_PARAM_UPDATE_NFY
	{
		public long i64ParamVal1;
		public long i64ParamVal2;
		public long i64ParamVal3;
		public long i64Unique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] strQuestUnique;

		/// <summary>
		/// Uses the same 33-char sizing as the cancel reply.
		/// </summary>
		public GS_QUEST_PARAM_UPDATE_NFY()
		{
			strQuestUnique = new char[33];
		}
	}

	public struct GS_QUEST_SCENARIOBATTLE_REQ
	{
		public int m_nScenarioBattleUnique;
	}

	public class USER_QUEST_COMPLETE_INFO
	{
		public int i32GroupUnique;
		public bool bCleared;
		/// <summary>
		/// Declared as int, not bool, despite its b prefix.
		/// </summary>
		public int bCurrentGrade;
		public byte byCompleteQuest;
	}
}
