/*
 * Defines the row types for the artifact detail, image and break tables, plus four loaders that
 * read each table row by row. Each loader makes a fresh row object for every row, has it fill
 * itself from the reader through SetData, and passes it to the ArtifactsManager singleton, which
 * owns the stored data. Every SetData first calls Init, so any field it does not read keeps its
 * zero or MIN default. It then reads columns by a running index, so the order of the reads must
 * match the table's column order. Detail and image rows turn a letter grade into the grade enum,
 * while break rows read the grade as a number.
 */
using UnityEngine;
using TsLibs;

/// <summary>
/// One row of the artifact detail table, read as 12 columns: the letter grade, then level and EX
/// level limit, then the item unique, count and rate values for experience, level-up and evolution.
/// </summary>
public class ARTIFACT_DETAIL : NrTableData
{

    public GAME.eARTIFACTS_GRADE eArtifactGrade;
    public byte i8ArtifactLevel;
    public byte i8LimitEXLevel;
    public int i32EXPUP_NeedItemUnique;
    public int i32EXPUP_NeedItemNum;
    public long i64MAX_EXP;
    public int i32LEVELUP_NeedItemUnique;
    public int i32LEVELUP_NeedItemNum;
    public int i32Evolution_Need_unique;
    public int i32Evolution_Need_num;
    public int i32Evolution_Rate;
    public int i32Evolution_AddRate;

    public ARTIFACT_DETAIL()
    {
        Init();
    }

    public void Init()
    {
        eArtifactGrade = GAME.eARTIFACTS_GRADE.MIN;
        i8ArtifactLevel = 0;
        i8LimitEXLevel = 0;
        i32EXPUP_NeedItemUnique = 0;
        i32EXPUP_NeedItemNum = 0;
        i64MAX_EXP = 0;
        i32LEVELUP_NeedItemUnique = 0;
        i32LEVELUP_NeedItemNum = 0;
        i32Evolution_Need_unique = 0;
        i32Evolution_Need_num = 0;
        i32Evolution_Rate = 0;
        i32Evolution_AddRate = 0;
    }

    /// <summary>
    /// Copies every field from the argument and always returns true.
    /// </summary>
    public bool Set(ARTIFACT_DETAIL t_ArtifactDetailData)
    {
        eArtifactGrade = t_ArtifactDetailData.eArtifactGrade;
        i8ArtifactLevel = t_ArtifactDetailData.i8ArtifactLevel;
        i8LimitEXLevel = t_ArtifactDetailData.i8LimitEXLevel;
        i32EXPUP_NeedItemUnique = t_ArtifactDetailData.i32EXPUP_NeedItemUnique;
        i32EXPUP_NeedItemNum = t_ArtifactDetailData.i32EXPUP_NeedItemNum;
        i64MAX_EXP = t_ArtifactDetailData.i64MAX_EXP;
        i32LEVELUP_NeedItemUnique = t_ArtifactDetailData.i32LEVELUP_NeedItemUnique;
        i32LEVELUP_NeedItemNum = t_ArtifactDetailData.i32LEVELUP_NeedItemNum;
        i32Evolution_Need_unique = t_ArtifactDetailData.i32Evolution_Need_unique;
        i32Evolution_Need_num = t_ArtifactDetailData.i32Evolution_Need_num;
        i32Evolution_Rate = t_ArtifactDetailData.i32Evolution_Rate;
        i32Evolution_AddRate = t_ArtifactDetailData.i32Evolution_AddRate;

        return true;
    }

    public override void SetData(TsDataReader.Row row)
    {
        // Resets all fields first, so a reused object carries nothing over from an earlier row.
        Init();

        int i = 0;

        string strGrade = string.Empty;
        // Column 0 holds the grade as text, and GetGrade maps it; any text it does not recognise
        // leaves the grade at MIN.
        row.GetColumn(i++, out strGrade);
        eArtifactGrade = GetGrade(strGrade);

        // The byte and long columns use the ref overload and the int and string columns use out.
        // Each call moves i on by one, so columns 1 to 11 must follow in exactly this order.
        row.GetColumn(i++, ref i8ArtifactLevel);
        row.GetColumn(i++, ref i8LimitEXLevel);
        row.GetColumn(i++, out i32EXPUP_NeedItemUnique);
        row.GetColumn(i++, out i32EXPUP_NeedItemNum);
        row.GetColumn(i++, ref i64MAX_EXP);
        row.GetColumn(i++, out i32LEVELUP_NeedItemUnique);
        row.GetColumn(i++, out i32LEVELUP_NeedItemNum);
        row.GetColumn(i++, out i32Evolution_Need_unique);
        row.GetColumn(i++, out i32Evolution_Need_num);
        row.GetColumn(i++, out i32Evolution_Rate);
        row.GetColumn(i++, out i32Evolution_AddRate);
    }

    /// <summary>
    /// Maps the exact, case-sensitive strings D, C, B, A, S, SS and EX to their enum values.
    /// Anything else, such as "d", an empty string or null, matches no case and returns MIN.
    /// </summary>
    GAME.eARTIFACTS_GRADE GetGrade(string grade)
    {
        GAME.eARTIFACTS_GRADE eGrade = GAME.eARTIFACTS_GRADE.MIN;

        switch (grade)
        {
            case "D":
                eGrade = GAME.eARTIFACTS_GRADE.D;
                break;

            case "C":
                eGrade = GAME.eARTIFACTS_GRADE.C;
                break;

            case "B":
                eGrade = GAME.eARTIFACTS_GRADE.B;
                break;

            case "A":
                eGrade = GAME.eARTIFACTS_GRADE.A;
                break;

            case "S":
                eGrade = GAME.eARTIFACTS_GRADE.S;
                break;

            case "SS":
                eGrade = GAME.eARTIFACTS_GRADE.SS;
                break;

            case "EX":
                eGrade = GAME.eARTIFACTS_GRADE.EX;
                break;
        }

        return eGrade;
    }
}

/// <summary>
/// One row of the artifact image table. Unlike the detail table, its first column is the character
/// kind and the grade comes second.
/// </summary>
public class ARTIFACT_IMG : NrTableData
{
    public GAME.eARTIFACTS_GRADE eArtifactGrade;
    public string strArtifactImageKey;
    public int i32ArtifactCharKind;
    public float fScale;

    public ARTIFACT_IMG()
    {
        Init();
    }

    public void Init()
    {
        eArtifactGrade = GAME.eARTIFACTS_GRADE.MIN;
        strArtifactImageKey = string.Empty;
        i32ArtifactCharKind = 0;
        fScale = 0;
    }

    public bool Set(ARTIFACT_IMG t_ArtifactDetailImg)
    {
        eArtifactGrade = t_ArtifactDetailImg.eArtifactGrade;
        strArtifactImageKey = t_ArtifactDetailImg.strArtifactImageKey;
        i32ArtifactCharKind = t_ArtifactDetailImg.i32ArtifactCharKind;
        fScale = t_ArtifactDetailImg.fScale;

        return true;
    }

    public override void SetData(TsDataReader.Row row)
    {
        Init();

        int i = 0;

        // The column order here is character kind, grade text, image key, then scale. Swapping the
        // first two reads would misparse every row.
        row.GetColumn(i++, out i32ArtifactCharKind);

        string strGrade = string.Empty;
        row.GetColumn(i++, out strGrade);
        eArtifactGrade = GetGrade(strGrade);
        row.GetColumn(i++, out strArtifactImageKey);
        row.GetColumn(i++, out fScale);
    }

    /// <summary>
    /// Same mapping as ARTIFACT_DETAIL.GetGrade; the two copies must be kept in step if a grade is
    /// added.
    /// </summary>
    GAME.eARTIFACTS_GRADE GetGrade(string grade)
    {
        GAME.eARTIFACTS_GRADE eGrade = GAME.eARTIFACTS_GRADE.MIN;

        switch (grade)
        {
            case "D":
                eGrade = GAME.eARTIFACTS_GRADE.D;
                break;

            case "C":
                eGrade = GAME.eARTIFACTS_GRADE.C;
                break;

            case "B":
                eGrade = GAME.eARTIFACTS_GRADE.B;
                break;

            case "A":
                eGrade = GAME.eARTIFACTS_GRADE.A;
                break;

            case "S":
                eGrade = GAME.eARTIFACTS_GRADE.S;
                break;

            case "SS":
                eGrade = GAME.eARTIFACTS_GRADE.SS;
                break;

            case "EX":
                eGrade = GAME.eARTIFACTS_GRADE.EX;
                break;
        }

        return eGrade;
    }
}

/// <summary>
/// One row of the artifact break table: a numeric grade, an item unique, and a min and max count.
/// </summary>
public class ARTIFACT_BREAK : NrTableData
{

    public GAME.eARTIFACTS_GRADE eArtifactGrade;
    public int i32GetItemUnique;
    public int i32MinNum;
    public int i32MaxNum;

    public ARTIFACT_BREAK()
    {
        Init();
    }

    public void Init()
    {
        eArtifactGrade = GAME.eARTIFACTS_GRADE.MIN;
        i32GetItemUnique = 0;
        i32MinNum = 0;
        i32MaxNum = 0;
    }

    public bool Set(ARTIFACT_BREAK t_ArtifactBreakData)
    {
        eArtifactGrade = t_ArtifactBreakData.eArtifactGrade;
        i32GetItemUnique = t_ArtifactBreakData.i32GetItemUnique;
        i32MinNum = t_ArtifactBreakData.i32MinNum;
        i32MaxNum = t_ArtifactBreakData.i32MaxNum;

        return true;
    }

    public override void SetData(TsDataReader.Row row)
    {
        Init();

        int i = 0;

        byte tempByte = 0;
        // The grade column is a number cast straight to the enum, not a letter. The cast does not
        // check the value, so a number outside the enum's defined members is stored as it is.
        row.GetColumn(i++, ref tempByte);
        eArtifactGrade = (GAME.eARTIFACTS_GRADE)tempByte;

        row.GetColumn(i++, out i32GetItemUnique);
        // Column 2 is read only to move the index past it; its text is discarded, and i32MinNum
        // comes from column 3.
        string strMinNum = string.Empty;
        row.GetColumn(i++, out strMinNum);
        row.GetColumn(i++, out i32MinNum);
        row.GetColumn(i++, out i32MaxNum);
    }
}


public class NrTable_ArtifactBase : NrTableBase
{
    public NrTable_ArtifactBase()
        : base(CDefinePath.ARTIFACTBASE_URL)
    {
    }

    /// <summary>
    /// Returns true for any reader, including one with no rows; rows reach the manager in reader
    /// order.
    /// </summary>
    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            ARTIFACT_BASE artifactDetail = new ARTIFACT_BASE();
            artifactDetail.SetData(row);
            NrTSingleton<ArtifactsManager>.Instance.AddArtifactBaseData(artifactDetail);
        }
        return true;
    }
}

public class NrTable_ArtifactDetail : NrTableBase
{
    public NrTable_ArtifactDetail()
        : base(CDefinePath.ARTIFACTDETAIL_URL)
    {
    }

    /// <summary>
    /// Each row gets its own ARTIFACT_DETAIL, so the object handed to the manager is never reset by
    /// a later row.
    /// </summary>
    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            ARTIFACT_DETAIL artifactDetail = new ARTIFACT_DETAIL();
            artifactDetail.SetData(row);
            NrTSingleton<ArtifactsManager>.Instance.AddArtifactDetailData(artifactDetail);
        }
        return true;
    }
}

public class NrTable_ArtifactImg : NrTableBase
{
    public NrTable_ArtifactImg()
        : base(CDefinePath.ARTIFACTIMG_URL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            ARTIFACT_IMG artifactImg = new ARTIFACT_IMG();
            artifactImg.SetData(row);
            NrTSingleton<ArtifactsManager>.Instance.AddArtifactImgData(artifactImg);
        }
        return true;
    }
}

public class NrTable_ArtifactBreak : NrTableBase
{
    public NrTable_ArtifactBreak()
        : base(CDefinePath.ARTIFACTBREAK_URL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        foreach (TsDataReader.Row row in dr)
        {
            ARTIFACT_BREAK artifactBreak = new ARTIFACT_BREAK();
            artifactBreak.SetData(row);
            NrTSingleton<ArtifactsManager>.Instance.AddArtifactBreakData(artifactBreak);
        }
        return true;
    }
}
