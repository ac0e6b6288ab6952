/*
 * Reads a list of file names and registers, for one stage type, the base table type that each name
 * resolves to. SEPERATE_NDT_LOAD turns a row's first column into an E_BASETABLE_TYPE through
 * BaseTableDefineManager. NrTableSeperateNdtLoad clears that stage's list, then adds one entry per
 * row.
 */
using TsLibs;
using UnityEngine;

public class SEPERATE_NDT_LOAD : NrTableData
{
	public E_BASETABLE_TYPE m_eBaseTableType;

	public SEPERATE_NDT_LOAD()
	{
		Init();
	}

	public void Init()
	{
		m_eBaseTableType = E_BASETABLE_TYPE.START;
	}

	public override void SetData(TsDataReader.Row row)
	{
		Init();
		string strSeperateFileName = string.Empty;

		int i32StructPos = 0;
		row.GetColumn(i32StructPos++, out strSeperateFileName);

		m_eBaseTableType = NrTSingleton<BaseTableDefineManager>.Instance.GetBaseTableType(strSeperateFileName);
	}
}

/// <summary>
/// Seperate NDT File들이 정의되있는 Table을 Load한다.
/// </summary>
public class NrTableSeperateNdtLoad : NrTableBase
{
	/// <summary>
	/// Set at construction; it selects which stage's file list this parse clears and fills.
	/// </summary>
	private E_SEPERATE_NDT_TYPE m_eStageType;

	public NrTableSeperateNdtLoad(string strfilepath, E_SEPERATE_NDT_TYPE etype) : base(strfilepath)
	{
		m_eStageType = etype;
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<BaseTableDefineManager>.Instance.Clear_SeperateNDTFileList(m_eStageType);

		foreach (TsDataReader.Row row in dr)
		{
			SEPERATE_NDT_LOAD kInfo = new SEPERATE_NDT_LOAD();
			kInfo.SetData(row);

			NrTSingleton<BaseTableDefineManager>.Instance.Add_SeperateNDTFileList(m_eStageType, kInfo);
		}

		return true;
	}
}
