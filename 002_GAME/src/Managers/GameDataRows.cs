using System.Collections.Generic;
using TsLibs;

/// <summary>
/// One reward of an event attendance (event_attendence table): which event, its place, the day
/// (sequence) it is given on, and the item.
/// </summary>
public class EventAttendance : NrTableData
{
	public byte EventType;
	public int Index;
	public byte Sequence;
	public byte RewardType;
	public int Unique;
	public int Number;
	public int TitleTextKey;
	public string ImageBundlePath = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref EventType);
		row.GetColumn(i++, out Index);
		row.GetColumn(i++, ref Sequence);
		row.GetColumn(i++, ref RewardType);
		row.GetColumn(i++, out Unique);
		row.GetColumn(i++, out Number);
		row.GetColumn(i++, out TitleTextKey);
		row.GetColumn(i++, out ImageBundlePath);
	}

	/// <summary>A copy, so a screen can change it without touching the table's row.</summary>
	public EventAttendance GetClone()
	{
		return (EventAttendance)MemberwiseClone();
	}
}

/// <summary>
/// A costume of a soldier kind (costume_info table): its unique, the kind it is for, portrait,
/// the skill it brings, and how the dressed character is shown (scale, light, line widths).
/// </summary>
public class CharCostumeInfo_Data : NrTableData
{
	public int m_costumeUnique;
	public string m_CharCode = string.Empty;
	/// <summary>1 for the kind's basic look, which can't be bought or hidden.</summary>
	public int m_NormalCostume;
	public string m_PortraitPath = string.Empty;
	public int m_SkillUnique;
	public float m_Scale = 1f;
	public float m_Light = 1f;
	public float m_LineRenderer_StartWidth;
	public float m_LineRenderer_EndWidth;

	public override string GetKeyValue()
	{
		return m_costumeUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_costumeUnique);
		row.GetColumn(i++, out m_CharCode);
		row.GetColumn(i++, out m_NormalCostume);
		row.GetColumn(i++, out m_PortraitPath);
		row.GetColumn(i++, out m_SkillUnique);
		row.GetColumn(i++, out m_Scale);
		row.GetColumn(i++, out m_Light);
		row.GetColumn(i++, out m_LineRenderer_StartWidth);
		row.GetColumn(i++, out m_LineRenderer_EndWidth);
	}

	public bool IsNormalCostume()
	{
		return m_NormalCostume != 0;
	}
}

/// <summary>
/// A soldier combination (a set of kinds that together give a bonus): its unique, whether it is
/// listed, and the char codes of its kinds.
/// </summary>
public class SolCombinationInfo_Data : NrTableData
{
	public const int MAX_COMBINATION_CHAR = 5;

	public int m_nCombinationUnique;
	/// <summary>1 while the combination is listed; 0 hides it (a kind of it can't be recruited).</summary>
	public int m_nCombinationIsShow = 1;
	public string[] m_strCharCode = new string[MAX_COMBINATION_CHAR];
	/// <summary>Text key of the combination's name.</summary>
	public string m_strTextTitleKey = string.Empty;

	public override string GetKeyValue()
	{
		return m_nCombinationUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_nCombinationUnique);
		row.GetColumn(i++, out m_nCombinationIsShow);
		for (int j = 0; j < MAX_COMBINATION_CHAR; j++)
		{
			row.GetColumn(i++, out m_strCharCode[j]);
		}
		row.GetColumn(i++, out m_strTextTitleKey);
	}

	/// <summary>The char codes of the combination's kinds, empty slots left out.</summary>
	public List<string> GetSolCombinationCharCodeList()
	{
		List<string> lstCode = new List<string>();
		foreach (string strCode in m_strCharCode)
		{
			if (!string.IsNullOrEmpty(strCode) && strCode != "0")
			{
				lstCode.Add(strCode);
			}
		}
		return lstCode;
	}
}

/// <summary>The box gacha being played: which box, what a draw costs, how far it went and its time.</summary>
public class NowBoxGachaInfo
{
	public const int MAX_NEED_ITEM = 2;

	public byte i8BoxGachaIndex;
	public eGACHA_BOXGACHASTATE eGachaState;
	public int i32NowSelectNum;
	/// <summary>Draws the box holds: its rewards' counts added up.</summary>
	public int i32TotalSelectNum;
	public long i64GachaStartTime;
	public int[] i32NeedItemUnique = new int[MAX_NEED_ITEM];
	public int[] i32NeedItemNum = new int[MAX_NEED_ITEM];
	public int i32ReadyTime;
	/// <summary>Minutes after the start at which the box refills.</summary>
	public int i32RefreshTime;
}
