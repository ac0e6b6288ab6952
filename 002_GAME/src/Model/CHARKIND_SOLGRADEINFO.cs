using System.Collections.Generic;

/// <summary>
/// The grades a soldier kind has, with the highest level of each (from the BASE_SOLGRADEINFO rows
/// of its char code).
/// </summary>
public class CHARKIND_SOLGRADEINFO
{
	private SortedDictionary<byte, short> m_kMaxLevel = new SortedDictionary<byte, short>();

	public void AddGrade(byte ui8Grade, short i16MaxLevel)
	{
		m_kMaxLevel[ui8Grade] = i16MaxLevel;
	}

	public short GetMaxLevel(byte ui8Grade)
	{
		short i16MaxLevel = 0;
		m_kMaxLevel.TryGetValue(ui8Grade, out i16MaxLevel);
		return i16MaxLevel;
	}

	/// <summary>
	/// The highest grade listed, 0 when none is.
	/// </summary>
	public byte GetMaxGrade()
	{
		byte ui8Max = 0;
		foreach (byte ui8Grade in m_kMaxLevel.Keys)
			ui8Max = ui8Grade;
		return ui8Max;
	}
}
