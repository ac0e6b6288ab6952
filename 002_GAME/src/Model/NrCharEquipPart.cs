using System.Runtime.InteropServices;

/// <summary>
/// The equipment a character is drawn with: the item unique and rank per equip position. Also a
/// wire record inside the character shape packets.
/// </summary>
public class NrCharEquipPart
{
	public const int MAX_EQUIPPART = NkEquipItemInfo.MAX_EQUIP;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_EQUIPPART)]
	public int[] m_nItemUnique = new int[MAX_EQUIPPART];
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_EQUIPPART)]
	public int[] m_nItemRank = new int[MAX_EQUIPPART];

	public void Init()
	{
		for (int i = 0; i < MAX_EQUIPPART; i++)
		{
			m_nItemUnique[i] = 0;
			m_nItemRank[i] = 0;
		}
	}

	public void SetData(NrCharEquipPart kPart)
	{
		for (int i = 0; i < MAX_EQUIPPART; i++)
		{
			m_nItemUnique[i] = kPart.m_nItemUnique[i];
			m_nItemRank[i] = kPart.m_nItemRank[i];
		}
	}

	public void SetFromEquipItem(NkEquipItemInfo kEquip)
	{
		for (int i = 0; i < MAX_EQUIPPART; i++)
		{
			GAME.ITEM kItem = kEquip.GetItem(i);
			bool bValid = kItem != null && kItem.IsValid();
			m_nItemUnique[i] = bValid ? kItem.m_nItemUnique : 0;
			m_nItemRank[i] = bValid ? kItem.m_nRank : 0;
		}
	}
}
