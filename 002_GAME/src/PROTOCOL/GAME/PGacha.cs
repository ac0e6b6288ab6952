/*
 * Holds the fixed-shape records exchanged for gacha draws, box-gacha ticket needs, mileage and
 * integral rankings. Each type is a set of public fields, and one type also has a constructor.
 * MarshalAs attributes pin the inline array lengths, so a marshaled instance always has the same
 * size.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public class GACHA_INTEGRAL_RANKING_INFO
	{
		public short i16Ranking;
		public long i64Integral;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] tcCharName;

		/// <summary>
		/// Allocates the name buffer at the declared 21 elements, so the managed array matches the
		/// fixed length the attribute declares.
		/// </summary>
		public GACHA_INTEGRAL_RANKING_INFO()
		{
			tcCharName = new char[21];
		}
	}

	public struct GS_GACHA_BOXGACHA_NEED_ITEM_INFO_ACK
	{
		public int i32GachaCount;
	}

	public struct GS_GACHA_BOXGACHA_NEED_ITEM_INFO_REQ
	{
	}

	public struct GS_GACHA_INFO_ACK
	{
		public byte i8GachaIndex;
		// Per ticket kind (NowBoxGachaInfo.MAX_NEED_ITEM): the first and the second ticket.
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32NeedItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32NeedItemUnique;
		public int i32NowSelectNum;
		public int i32ReadyTime;
		public int i32RefreshTime;
		public int i32WinDataCount;
		public long i64GachaStartTime;
		public byte i8GachaState;
		public byte i8RewardDataCount;
	}

	public struct GS_GACHA_INFO_REQ
	{
	}

	public class GS_GACHA_MILEAGE_ACK
	{
		public int i32Result;
		public byte i8MileageRewardIdx;
	}

	public struct GS_GACHA_MILEAGE_REQ
	{
	}

	public struct GS_GACHA_REWARD_ACK
	{
		/// <summary>
		/// By default this marshals to 16 bytes. The byte sits at offset 0, and the bool becomes a
		/// four-byte value aligned to offset 4. The two ints follow at offsets 8 and 12.
		/// </summary>
		public byte i8Result;
		public bool bIsJackpot;
		public int i32RewardItemNum;
		public int i32RewardItemUnique;
	}

	public struct GS_GACHA_REWARD_REQ
	{
		public byte i8GachaIndex;
		public byte i8NeedItemIndex;
	}

	public struct GS_GACHA_UPDATE_NFY
	{
		public byte i8AleryType;
		public int i32GachaCount;
		public byte i8GachaIndex;
	}

	public struct GS_GACHA_USER_STATE_NFY
	{
		public sbyte i8UserGachaState;
	}
}
