/*
 * Holds soldier board messages: talks and comments per character kind, with add, delete, list and
 * detail requests, likes, point ratings and a soldier ranking. List replies carry only an
 * i8ListCount, while the SOLBOARD_*_LIST classes at the end each hold one entry with fixed 21- and
 * 129-char name and text buffers. List requests carry a last comment ID, last talk ID or last row
 * number.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_SOLBOARD_COMMENT_ADD_ACK
	{
		public int i32Result;
	}

	public struct GS_SOLBOARD_COMMENT_ADD_REQ
	{
		public long i64TalkID;
		public int i32CharKind;
		public byte i8LanguageType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szComment;

		/// <summary>
		/// Sizes szComment to its SizeConst of 129; default(GS_SOLBOARD_COMMENT_ADD_REQ) skips this
		/// constructor and leaves the buffer null.
		/// </summary>
		public GS_SOLBOARD_COMMENT_ADD_REQ()
		{
			szComment = new char[129];
		}
	}

	public struct GS_SOLBOARD_COMMENT_DEL_ACK
	{
		public int i32Result;
	}

	public struct GS_SOLBOARD_COMMENT_DEL_REQ
	{
		public long i64CommentID;
		public long i64TalkID;
		public int i32CharKind;
	}

	public struct GS_SOLBOARD_COMMENT_LIST_GET_ACK
	{
		public long i64TalkID;
		/// <summary>
		/// Holds only the list count as a byte, so it can state at most 255 entries; the entries
		/// themselves are not fields of this struct.
		/// </summary>
		public byte i8ListCount;
	}

	public struct GS_SOLBOARD_COMMENT_LIST_GET_REQ
	{
		public long i64LastCommentID;
		public long i64TalkID;
		public byte i8LanguageType;
	}

	public struct GS_SOLBOARD_INFO_GET_ACK
	{
		public short i16Average;
		public short i16Point;
		public int i32CharKind;
		public int i32UserCount;
		public byte i8ListCount;
	}

	public struct GS_SOLBOARD_INFO_GET_REQ
	{
		public int i32CharKind;
		public byte i8LanguageType;
	}

	public struct GS_SOLBOARD_POINT_SET_ACK
	{
		public short i16Average;
		public short i16Point;
		public int i32CharKind;
		public int i32UserCount;
	}

	/// <summary>
	/// Sends a short point for a character kind; the ack returns the average and point as shorts
	/// alongside the kind and user count.
	/// </summary>
	public struct GS_SOLBOARD_POINT_SET_REQ
	{
		public short i16Point;
		public int i32CharKind;
	}

	public struct GS_SOLBOARD_SOLRANK_GET_ACK
	{
		public byte i8ListCount;
	}

	public struct GS_SOLBOARD_SOLRANK_GET_REQ
	{
		public int i32LastRowNum;
	}

	public struct GS_SOLBOARD_TALK_ADD_ACK
	{
		public int i32Result;
	}

	public struct GS_SOLBOARD_TALK_ADD_REQ
	{
		public int i32CharKind;
		public byte i8LanguageType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szText;

		/// <summary>
		/// Uses the same 129-char sizing as the comment add request; only an explicit new runs it.
		/// </summary>
		public GS_SOLBOARD_TALK_ADD_REQ()
		{
			szText = new char[129];
		}
	}

	public struct GS_SOLBOARD_TALK_DEL_ACK
	{
		public int i32Result;
	}

	public struct GS_SOLBOARD_TALK_DEL_REQ
	{
		public long i64TalkID;
		public int i32CharKind;
	}

	public struct GS_SOLBOARD_TALK_DETAIL_GET_ACK
	{
		public bool bIsMyLike;
		public bool bIsMyTalk;
		public short i16CharLevel;
		public int i32CommentCount;
		public int i32FaceCharCostumeUnique;
		public int i32FaceCharKind;
		public int i32RecommendCount;
		public long i64RegDate;
		public byte i8ListCount;
		/// <summary>
		/// This struct has no constructor, so both buffers stay null until they are unmarshalled or
		/// assigned by hand.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szText;
	}

	public struct GS_SOLBOARD_TALK_DETAIL_GET_REQ
	{
		public long i64TalkID;
		public int i32CharKind;
	}

	public struct GS_SOLBOARD_TALK_LIKE_SET_ACK
	{
		public int i32Result;
		public long i64TalkID;
		public int i32RecommendCount;
	}

	public struct GS_SOLBOARD_TALK_LIKE_SET_REQ
	{
		public long i64TalkID;
		public int i32CharKind;
	}

	public struct GS_SOLBOARD_TALK_LIST_GET_ACK
	{
		public bool bIsBest;
		public bool bIsRefresh;
		public int i32CharKind;
		public byte i8ListCount;
	}

	/// <summary>
	/// Carries the same bIsBest and bIsRefresh flags and character kind as
	/// GS_SOLBOARD_TALK_LIST_GET_ACK, plus the last talk ID and language type.
	/// </summary>
	public struct GS_SOLBOARD_TALK_LIST_GET_REQ
	{
		public long i64LastTalkID;
		public bool bIsBest;
		public bool bIsRefresh;
		public int i32CharKind;
		public byte i8LanguageType;
	}

	/// <summary>
	/// Holds one comment entry; the constructor sizes both char buffers to their SizeConst of 21
	/// and 129.
	/// </summary>
	public class SOLBOARD_COMMENT_LIST
	{
		public long i64CommentID;
		public bool bIsMyComment;
		public short i16CharLevel;
		public int i32FaceCharCostumeUnique;
		public int i32FaceCharKind;
		public long i64RegDate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szText;

		public SOLBOARD_COMMENT_LIST()
		{
			szCharName = new char[21];
			szText = new char[129];
		}
	}

	/// <summary>
	/// Holds one ranking entry with rank, row number and total user count; it has no arrays, so
	/// nothing needs sizing.
	/// </summary>
	public class SOLBOARD_SOLRANK_LIST
	{
		public int i32CharKind;
		public short i16Average;
		public int i32Rank;
		public int i32RowNum;
		public int i32TotalUserCount;
	}

	/// <summary>
	/// Holds one talk entry: the comment entry's fields, plus a like flag, rank, and recommend and
	/// comment counts, keyed by talk ID.
	/// </summary>
	public class SOLBOARD_TALK_LIST
	{
		public long i64TalkID;
		public bool bIsMyTalk;
		public bool bIsMyLike;
		public short i16CharLevel;
		public int i32CommentCount;
		public int i32FaceCharCostumeUnique;
		public int i32FaceCharKind;
		public int i32Rank;
		public int i32RecommendCount;
		public long i64RegDate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szText;

		public SOLBOARD_TALK_LIST()
		{
			szCharName = new char[21];
			szText = new char[129];
		}
	}
}
