/*
 * Reads the jewelry item table into ITEM_JEWELRY rows and passes each one to the JewelryManager
 * singleton. A row spans 32 columns: identity and type values, text keys, stats and bonuses, five
 * skill pairs, a legend skill and icon data. The type, grade and thumbnail columns are read as
 * ints and cast to their enums, so undefined numbers are kept as they are.
 */
using TsLibs;

public class ITEM_JEWELRY : NrTableData
{
    public int JewelryUnique;
    public GAME.eITEM_JEWELRY_TYPE JewelryType;
    public GAME.eITEM_RANK_TYPE JewelryGrade;
    public byte GroupID;
    public string JewelryName;
    public string Jewelry_TEXTKEY;
    public string Jewelry_TOOLTIP_TEXTKEY;
    public GAME.eJEWELRY_THUMB_INDEX Jewelry_Thumb;
    public int OnlyUSE_ItemUnique;
    public int Stat_STR;
    public int Stat_DEX;
    public int Stat_INT;
    public int Stat_VIT;
    public int CritDMG;
    public int Add_Crit;
    public int Add_HP;
    public int Add_DEF;
    public int Add_MAG_DEF;
    /// <summary>
    /// SkillUnique and SkillLevel are parallel arrays of length 5, and index j in one pairs with
    /// index j in the other.
    /// </summary>
    public int[] SkillUnique;
    public int[] SkillLevel;
    public int LegendSkillUnique;
    public int LegendSkillLevel;
    public string IconFile;
    public string IconIndex;

    public ITEM_JEWELRY()
    {
        Init();
    }

    public void Init()
    {
        JewelryUnique = 0;
        JewelryType = 0;
        JewelryGrade = 0;
        GroupID = 0;
        JewelryName = string.Empty;
        Jewelry_TEXTKEY = string.Empty;
        Jewelry_TOOLTIP_TEXTKEY = string.Empty;
        Jewelry_Thumb = 0;
        OnlyUSE_ItemUnique = 0;
        Stat_STR = 0;
        Stat_DEX = 0;
        Stat_VIT = 0;
        Stat_INT = 0;
        CritDMG = 0;
        Add_Crit = 0;
        Add_HP = 0;
        Add_DEF = 0;
        Add_MAG_DEF = 0;
        // Init allocates new arrays on every call. SetData relies on this, because it writes into
        // them through out SkillUnique[j] right after Init.
        SkillUnique = new int[5];
        SkillLevel = new int[5];
        LegendSkillUnique = 0;
        LegendSkillLevel = 0;
        IconFile = string.Empty;
        IconIndex = string.Empty;
    }

    /// <summary>
    /// Scalar fields are copied, but the two skill arrays are assigned by reference. Both objects
    /// then share the arrays, so a later write through either one is seen by the other. Always
    /// returns true.
    /// </summary>
    public bool Set(ITEM_JEWELRY temp_JewelryInfo)
    {
        JewelryUnique = temp_JewelryInfo.JewelryUnique;
        JewelryType = temp_JewelryInfo.JewelryType;
        JewelryGrade = temp_JewelryInfo.JewelryGrade;
        GroupID = temp_JewelryInfo.GroupID;
        JewelryName = temp_JewelryInfo.JewelryName;
        Jewelry_TEXTKEY = temp_JewelryInfo.Jewelry_TEXTKEY;
        Jewelry_TOOLTIP_TEXTKEY = temp_JewelryInfo.Jewelry_TOOLTIP_TEXTKEY;
        Jewelry_Thumb = temp_JewelryInfo.Jewelry_Thumb;
        OnlyUSE_ItemUnique = temp_JewelryInfo.OnlyUSE_ItemUnique;
        Stat_STR = temp_JewelryInfo.Stat_STR;
        Stat_DEX = temp_JewelryInfo.Stat_DEX;
        Stat_INT = temp_JewelryInfo.Stat_INT;
        Stat_VIT = temp_JewelryInfo.Stat_VIT;
        CritDMG = temp_JewelryInfo.CritDMG;
        Add_Crit = temp_JewelryInfo.Add_Crit;
        Add_HP = temp_JewelryInfo.Add_HP;
        Add_DEF = temp_JewelryInfo.Add_DEF;
        Add_MAG_DEF = temp_JewelryInfo.Add_MAG_DEF;
        SkillUnique = temp_JewelryInfo.SkillUnique;
        SkillLevel = temp_JewelryInfo.SkillLevel;
        LegendSkillUnique = temp_JewelryInfo.LegendSkillUnique;
        LegendSkillLevel = temp_JewelryInfo.LegendSkillLevel;
        IconFile = temp_JewelryInfo.IconFile;
        IconIndex = temp_JewelryInfo.IconIndex;

        return true;
    }

    public override void SetData(TsDataReader.Row row)
    {
        Init();

        int i = 0;

        row.GetColumn(i++, out JewelryUnique);

        int tempInt = 0;
        // The type column is read as an int and cast to the enum, and the cast does not check that
        // the value is a defined member.
        row.GetColumn(i++, out tempInt);
        JewelryType = (GAME.eITEM_JEWELRY_TYPE)tempInt;

        tempInt = 0;
        row.GetColumn(i++, out tempInt);
        JewelryGrade = (GAME.eITEM_RANK_TYPE)tempInt;

        // GroupID, a byte, is column 3; columns 4 to 6 are the name and the two text keys.
        row.GetColumn(i++, ref GroupID);
        row.GetColumn(i++, out JewelryName);
        row.GetColumn(i++, out Jewelry_TEXTKEY);
        row.GetColumn(i++, out Jewelry_TOOLTIP_TEXTKEY);

        tempInt = 0;
        row.GetColumn(i++, out tempInt);
        Jewelry_Thumb = (GAME.eJEWELRY_THUMB_INDEX)tempInt;

        row.GetColumn(i++, out OnlyUSE_ItemUnique);
        row.GetColumn(i++, out Stat_STR);
        row.GetColumn(i++, out Stat_DEX);
        row.GetColumn(i++, out Stat_INT);
        row.GetColumn(i++, out Stat_VIT);
        row.GetColumn(i++, out CritDMG);
        row.GetColumn(i++, out Add_Crit);
        row.GetColumn(i++, out Add_HP);
        row.GetColumn(i++, out Add_DEF);
        row.GetColumn(i++, out Add_MAG_DEF);

        // Columns 18 to 27 alternate unique and level. For example, j = 0 reads columns 18 and 19
        // and j = 4 reads 26 and 27, which leaves i at 28 for the legend skill.
        for (byte j = 0; j < 5; j++)
        {
            row.GetColumn(i++, out SkillUnique[j]);
            row.GetColumn(i++, out SkillLevel[j]);
        }

        row.GetColumn(i++, out LegendSkillUnique);
        row.GetColumn(i++, out LegendSkillLevel);
        // IconFile and IconIndex are the last two columns, 30 and 31, and both stay strings.
        row.GetColumn(i++, out IconFile);
        row.GetColumn(i++, out IconIndex);
    }
}

public class NrTable_Item_Jewelry : NrTableBase
{
    public NrTable_Item_Jewelry()
        : base(CDefinePath.s_strItemJewelryURL)
    {
    }

    /// <summary>
    /// Creates a separate ITEM_JEWELRY for each row, so one row's arrays are never reused for the
    /// next. Returns true even for an empty table.
    /// </summary>
    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            ITEM_JEWELRY rowData = new ITEM_JEWELRY();
            rowData.SetData(row);
            NrTSingleton<JewelryManager>.Instance.AddJewelryInfo(rowData);
        }

        return true;
    }
}
