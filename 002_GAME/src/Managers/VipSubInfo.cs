using System.Collections;
using System.Collections.Generic;
using TsLibs;

/// <summary>One VIP level of the vip_sub / china_vip_sub tables: its mark icon and its texts.</summary>
public class VipSubInfo : NrTableData
{
	public byte byVipLevel;
	public string strIconPath = string.Empty;
	public string strTitle = string.Empty;
	public string strNote = string.Empty;
	public string strState = string.Empty;

	public override string GetKeyValue()
	{
		return byVipLevel.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref byVipLevel);
		row.GetColumn(i++, out strIconPath);
		row.GetColumn(i++, out strTitle);
		row.GetColumn(i++, out strNote);
		row.GetColumn(i++, out strState);
	}
}

/// <summary>The VIP levels of the vip_sub table, by level.</summary>
public class NrVipSubInfoManager
{
	private NrVipSubInfoManager()
	{
	}

	public int GetSize()
	{
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<VipSubInfo>();
		return (kRows == null) ? 0 : kRows.Count;
	}

	/// <summary>The mark icon of a level (under UI/etc), empty for an unknown level.</summary>
	public string GetIconPath(byte byVipLevel)
	{
		VipSubInfo kInfo = NrTSingleton<NrBaseTableManager>.Instance.GetResource<VipSubInfo>(byVipLevel.ToString());
		return (kInfo == null) ? string.Empty : kInfo.strIconPath;
	}
}

/// <summary>The VIP levels of the china_vip_sub table, by level.</summary>
public class NrChinaVipSubInfoManager
{
	private Dictionary<byte, VipSubInfo> m_kVipSubInfo = new Dictionary<byte, VipSubInfo>();

	private NrChinaVipSubInfoManager()
	{
	}

	public void AddVipSubInfo(VipSubInfo kInfo)
	{
		m_kVipSubInfo[kInfo.byVipLevel] = kInfo;
	}

	public VipSubInfo Get_VipSubInfo(byte byVipLevel)
	{
		VipSubInfo kInfo;
		m_kVipSubInfo.TryGetValue(byVipLevel, out kInfo);
		return kInfo;
	}
}
