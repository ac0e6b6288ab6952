/*
 * Holds one item with fixed-size option and socket arrays, MAX_OPTION and MAX_SOCKET long, so the
 * MarshalAs attributes lay them out inline. Init clears it to an empty item, Set copies another
 * item into it field by field, and IsValid, IsLock and GetSocketCount read its state.
 */
using System.Runtime.InteropServices;

namespace GAME
{
	/// <summary>
	/// One item as the server sends it and the client keeps it (inventory slot or equipped on a
	/// soldier). The fields are the wire record in declaration order.
	/// </summary>
	public class ITEM
	{
		public const int MAX_OPTION = 10;
		public const int MAX_SOCKET = 5;

		public enum TYPE
		{
			NONE,
			SWORD,
			SPEAR,
			AX,
			BOW,
			GUN,
			STAFF,
			KATAR,
			THROW,
			ARMOR,
			HELMET,
			BOOTS,
			RING,
			NECKLACE,
			DEMIGOD,
			MAX
		}

		public enum OPTION
		{
			TRADE_ID,
			TRADE_GETTYPE,
			SLOT,
			SLOTCOLOR,
			FACTORTYPE,
			FACTORVALUE,
			GRADE,
			PASSIVESKILL,
			TRADEABLE,
			MAX
		}

		public enum POS_TYPE
		{
			ITEMPOS_WEAPON,
			ITEMPOS_ARMOR,
			ITEMPOS_HELMET,
			ITEMPOS_BOOTS,
			ITEMPOS_RING,
			ITEMPOS_NECKLACE,
			/// <summary>
			/// Six equip positions come before ITEMPOS_MAX, the same count as
			/// eEQUIPMODE.EQUIPMODE_MAX.
			/// </summary>
			ITEMPOS_MAX
		}

		public long m_nItemID;
		public int m_nItemUnique;
		public int m_nItemNum;
		public int m_nPosType;
		public int m_nItemPos;
		public int m_nDurability;
		/// <summary>
		/// IsLock treats any nonzero value as locked.
		/// </summary>
		public int m_nLock;
		public int m_nRank;
		public int m_nEndTime;
		/// <summary>
		/// SizeConst and the initializer share MAX_OPTION, so the array each new item gets already
		/// has the marshaled length.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_OPTION)]
		public int[] m_nOption = new int[MAX_OPTION];
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SOCKET)]
		public int[] m_nSocketValue = new int[MAX_SOCKET];

		public void Init()
		{
			m_nItemID = 0L;
			m_nItemUnique = 0;
			m_nItemNum = 0;
			m_nPosType = 0;
			m_nItemPos = 0;
			m_nDurability = 0;
			m_nLock = 0;
			m_nRank = 0;
			m_nEndTime = 0;
			// These are fresh arrays, not cleared ones, so a reference to the old arrays taken
			// earlier keeps its values.
			m_nOption = new int[MAX_OPTION];
			m_nSocketValue = new int[MAX_SOCKET];
		}

		/// <summary>
		/// Copies the values; the arrays stay this item's own.
		/// </summary>
		public void Set(ITEM kItem)
		{
			m_nItemID = kItem.m_nItemID;
			m_nItemUnique = kItem.m_nItemUnique;
			m_nItemNum = kItem.m_nItemNum;
			m_nPosType = kItem.m_nPosType;
			m_nItemPos = kItem.m_nItemPos;
			m_nDurability = kItem.m_nDurability;
			m_nLock = kItem.m_nLock;
			m_nRank = kItem.m_nRank;
			m_nEndTime = kItem.m_nEndTime;
			// The lengths come from this item's constants, so a null or shorter source array
			// leaves zeros in the tail. A 3-long source option array copies 3 values and zeros the
			// other 7.
			for (int i = 0; i < MAX_OPTION; i++)
				m_nOption[i] = (kItem.m_nOption != null && i < kItem.m_nOption.Length) ? kItem.m_nOption[i] : 0;
			for (int i = 0; i < MAX_SOCKET; i++)
				m_nSocketValue[i] = (kItem.m_nSocketValue != null && i < kItem.m_nSocketValue.Length) ? kItem.m_nSocketValue[i] : 0;
		}

		public bool IsValid()
		{
			// Both must be positive, so unique 5 with count 0 is not a valid item.
			return m_nItemUnique > 0 && m_nItemNum > 0;
		}

		public long GetItemID()
		{
			return m_nItemID;
		}

		public void SetDurability(int nDurability)
		{
			m_nDurability = nDurability;
		}

		public int GetRank()
		{
			return m_nRank;
		}

		public bool IsLock()
		{
			return m_nLock != 0;
		}

		/// <summary>
		/// Sockets in use: the filled socket values.
		/// </summary>
		public int GetSocketCount()
		{
			int nCount = 0;
			for (int i = 0; i < MAX_SOCKET; i++)
			{
				// Zero and negative values don't count, so {3, 0, 7, -1, 0} gives 2.
				if (m_nSocketValue[i] > 0)
					nCount++;
			}
			return nCount;
		}
	}
}
