using System.Collections.Generic;

/// <summary>
/// Wedding constants (costs, times, the wedding look's char kinds, the level needed), filled
/// from the wedding_constant table by name and read by the wedding system and its dialogs.
/// </summary>
public class WeddingConstantData
{
	public enum eCONSTANT_TYPE
	{
		eCONSTANT_TYPE_WEDDING_LEVEL,
		eCONSTANT_TYPE_WEDDING_GOLD,
		eCONSTANT_TYPE_WEDDING_SOUL,
		eCONSTANT_TYPE_DIVORCE_COMPULSORY_SOUL,
		eCONSTANT_TYPE_WEDDING_MAN,
		eCONSTANT_TYPE_WEDDING_WOMAN,
		eCONSTANT_TYPE_MAN_FACE_CHARKIND,
		eCONSTANT_TYPE_WOMAN_FACE_CHARKIND,
		eCONSTANT_TYPE_WEDDINGWAITING_TIME,
		eCONSTANT_TYPE_WEDDINGROOM_END_TIME
	}

	private Dictionary<eCONSTANT_TYPE, int> m_dicValue = new Dictionary<eCONSTANT_TYPE, int>();

	public WeddingConstantData()
	{
	}

	public void SetValue(eCONSTANT_TYPE eType, int iValue)
	{
		m_dicValue[eType] = iValue;
	}

	/// <summary>A table row: the constant's name without the eCONSTANT_TYPE_ prefix and its value. Unknown names are skipped.</summary>
	public bool SetValue(string strName, int iValue)
	{
		eCONSTANT_TYPE eType;
		if (!System.Enum.TryParse<eCONSTANT_TYPE>("eCONSTANT_TYPE_" + strName, true, out eType))
		{
			return false;
		}
		SetValue(eType, iValue);
		return true;
	}

	/// <summary>0 for a constant the table did not give.</summary>
	public int GetValue(eCONSTANT_TYPE eType)
	{
		int iValue = 0;
		m_dicValue.TryGetValue(eType, out iValue);
		return iValue;
	}
}
