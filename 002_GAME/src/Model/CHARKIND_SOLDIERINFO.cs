using TsLibs;

/// <summary>
/// An alchemy recipe (table CHARKIND_SOLDIERINFO): the soldier made (CharCode), the base soldier
/// and its grade, the gold it costs and five material soldiers. Columns: CharCode, BaseCharCode,
/// bBaseRank, i64NeedMoney, then code and rank of each material.
/// </summary>
public class CHARKIND_SOLDIERINFO : NrTableData
{
	public const int MAX_ELEMENT = 5;

	public string CharCode = string.Empty;
	public string BaseCharCode = string.Empty;
	public int i32BaseCharKind
	{
		get { return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(BaseCharCode); }
	}
	public byte bBaseRank;
	public long i64NeedMoney;
	public ELEMENT_CHAR[] kElement_CharData = new ELEMENT_CHAR[MAX_ELEMENT];

	public CHARKIND_SOLDIERINFO()
	{
		for (int i = 0; i < MAX_ELEMENT; i++)
			kElement_CharData[i] = new ELEMENT_CHAR();
	}

	public override string GetKeyValue()
	{
		return CharCode;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.CharCode);
		row.GetColumn(i++, out this.BaseCharCode);
		row.GetColumn(i++, ref this.bBaseRank);
		row.GetColumn(i++, ref this.i64NeedMoney);
		for (int j = 0; j < MAX_ELEMENT; j++)
		{
			row.GetColumn(i++, out kElement_CharData[j].CharCode);
			row.GetColumn(i++, out kElement_CharData[j].Element_Rank);
		}
	}
}
