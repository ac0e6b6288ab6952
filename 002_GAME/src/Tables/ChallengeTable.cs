/*
 * Reads a challenge row in a fixed column order. Columns 0 to 9 describe the challenge itself, and
 * columns 10 to 14 describe this row's single reward step. Those step columns are written straight
 * into m_kInfo.
 */
using System.Collections.Generic;
using TsLibs;

/// <summary>
/// A challenge. One row is one reward step (m_kInfo); ChallengeManager gathers the steps of a challenge
/// in m_kRewardInfo.
/// </summary>
public class ChallengeTable : NrTableData
{
	public class RewardInfo
	{
		public int m_nConditionCount;

		public string m_szConditionTextKey = string.Empty;

		public int m_nAP;

		public int m_nItemUnique;

		public int m_nItemNum;
	}

	public byte m_nType;

	public short m_nUnique;

	public int m_nSequence;

	public int m_nLevel;

	public bool m_bReplay;

	public string m_szTitleTextKey = string.Empty;

	public string m_szIconKey = string.Empty;

	public string m_szOpenUI = string.Empty;

	public string m_szOpenEventTrigger = string.Empty;

	public string m_szRewardOpenUI = string.Empty;

	/// <summary>
	/// Created with the object so that SetData can write its fields in place; the instance is
	/// filled, not replaced.
	/// </summary>
	public RewardInfo m_kInfo = new RewardInfo();

	/// <summary>
	/// SetData never touches this list, so it is still empty right after a row is read.
	/// </summary>
	public List<RewardInfo> m_kRewardInfo = new List<RewardInfo>();

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Byte and long columns here use the ref overload of GetColumn; the other types use out.
		row.GetColumn(i++, ref this.m_nType);
		row.GetColumn(i++, out this.m_nUnique);
		row.GetColumn(i++, out this.m_nSequence);
		row.GetColumn(i++, out this.m_nLevel);
		row.GetColumn(i++, out this.m_bReplay);
		row.GetColumn(i++, out this.m_szTitleTextKey);
		row.GetColumn(i++, out this.m_szIconKey);
		row.GetColumn(i++, out this.m_szOpenUI);
		row.GetColumn(i++, out this.m_szOpenEventTrigger);
		row.GetColumn(i++, out this.m_szRewardOpenUI);
		// From here on the columns belong to the reward step rather than the challenge.
		row.GetColumn(i++, out this.m_kInfo.m_nConditionCount);
		row.GetColumn(i++, out this.m_kInfo.m_szConditionTextKey);
		row.GetColumn(i++, out this.m_kInfo.m_nAP);
		row.GetColumn(i++, out this.m_kInfo.m_nItemUnique);
		row.GetColumn(i++, out this.m_kInfo.m_nItemNum);
	}
}
