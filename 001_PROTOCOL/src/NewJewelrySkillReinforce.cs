/*
 * Reads the jewelry skill reinforce table, where each row links a group ID and a jewelry unique to
 * a skill level and a rate. Every row is given to the JewelryManager singleton in reader order.
 */
using TsLibs;

public class JEWELRY_SKILLREINFORCE : NrTableData
{
    public byte m_i8GroupID;
    public int m_nJewelryUnique;
    public byte m_i8SkillLevel;
    public int m_nRate;

    public JEWELRY_SKILLREINFORCE()
    {
        Init();
    }

    public void Init()
    {
        m_i8GroupID = 0;
        m_nJewelryUnique = 0;
        m_i8SkillLevel = 0;
        m_nRate = 0;
    }

    public bool Set(JEWELRY_SKILLREINFORCE temp_JewelrySkillReinforceInfo)
    {
        m_i8GroupID = temp_JewelrySkillReinforceInfo.m_i8GroupID;
        m_nJewelryUnique = temp_JewelrySkillReinforceInfo.m_nJewelryUnique;
        m_i8SkillLevel = temp_JewelrySkillReinforceInfo.m_i8SkillLevel;
        m_nRate = temp_JewelrySkillReinforceInfo.m_nRate;

        return true;
    }

    public override void SetData(TsDataReader.Row row)
    {
        Init();

        int i = 0;

        row.GetColumn(i++, ref m_i8GroupID);
        row.GetColumn(i++, out m_nJewelryUnique);
        // Column 2 is read as text only to step past it. The skill level itself is the byte in
        // column 3, and the rate is column 4.
        string strLevel = string.Empty;
        row.GetColumn(i++, out strLevel);
        row.GetColumn(i++, ref m_i8SkillLevel);
        row.GetColumn(i++, out m_nRate);
    }
}

public class NrTable_Item_JewelrySkillReinforce : NrTableBase
{
    public NrTable_Item_JewelrySkillReinforce()
        : base(CDefinePath.s_strItemJewelrySkillReinforceURL)
    {
    }

    /// <summary>
    /// Returns true for any reader, empty or not.
    /// </summary>
    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            JEWELRY_SKILLREINFORCE rowData = new JEWELRY_SKILLREINFORCE();
            rowData.SetData(row);
            NrTSingleton<JewelryManager>.Instance.AddJewelrySkillReinforceInfo(rowData);
        }

        return true;
    }
}
