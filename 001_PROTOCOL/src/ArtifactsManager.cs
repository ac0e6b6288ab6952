/*
 * Keeps the artifact tables sent to the client, the set of artifacts the user owns, and the
 * request and reply flow with the game server for artifact set, info, experience-up and level-up.
 * Table rows come in through the Add methods and are read back by unique id, level or grade. Each
 * Send method checks the content limit before it sends a packet. The matching Recv handler writes
 * the reply into the soldier's data, inventory counts and open dialogs, or sends the error code to
 * Artifact_ServerError. Send_GS_ARTIFACT_EXPUP_REQ and Send_GS_ARTIFACT_LEVELUP_REQ turn user
 * input off, and input is turned back on by the experience-up reply and by Artifact_ServerError.
 * When a soldier gets its first artifact, _tempSoldID and m_goEffect link the reply to the effect
 * load and the ShowUI coroutine.
 */
using UnityEngine;
using GAME;
using System;
using System.Collections;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System.Linq;
using TsBundle;
using UnityForms;

/// <summary>
/// A single shared instance holds both the static table data and the per-user owned list, so any
/// code that reaches this manager sees and changes the same collections.
/// </summary>
public class ArtifactsManager : NrTSingleton<ArtifactsManager>
{
    /// <summary>
    /// Base rows are grouped by artifact unique id, and each list holds one row per level in the
    /// order the rows were added.
    /// </summary>
    private Dictionary<int, List<ARTIFACT_BASE>> m_DicArtifactBaseData;
    /// <summary>
    /// Detail rows are looked up by level or grade with a linear scan, and GetMaxArtifactLevel
    /// reads the last entry, so the order they are added in matters.
    /// </summary>
    private List<ARTIFACT_DETAIL> m_ListArtifactDetailData;
    private List<ARTIFACT_IMG> m_ListArtifactImgData;
    private List<ARTIFACT_BREAK> m_ListArtifactBreakData;

    /// <summary>
    /// Unique ids of artifacts the user owns, kept free of duplicates by AddHaveArtifact.
    /// </summary>
    private List<int> m_ListHaveArtifacts_Unique; //영입아티팩트

    /// <summary>
    /// Every unique id seen by AddArtifactBaseData, in the order it first appeared, with no
    /// duplicates.
    /// </summary>
    private List<int> m_ListArtifacts_Unique;

    /// <summary>
    /// Holds the soldier id from the set reply until ShowUI opens the artifact dialog for it, and 0
    /// means there is nothing pending.
    /// </summary>
    private long _tempSoldID = 0;
    /// <summary>
    /// The effect object that ShowUI waits on and reads the Animation from.
    /// </summary>
    private GameObject m_goEffect;

    /// <summary>
    /// The constructor is private and calls Init, so every collection starts empty rather than
    /// null.
    /// </summary>
    private ArtifactsManager()
    {
        Init();
    }

    void Init()
    {
        m_DicArtifactBaseData = new Dictionary<int, List<ARTIFACT_BASE>>();
        m_ListArtifactDetailData = new List<ARTIFACT_DETAIL>();
        m_ListArtifactImgData = new List<ARTIFACT_IMG>();
        m_ListArtifactBreakData = new List<ARTIFACT_BREAK>();
        m_ListHaveArtifacts_Unique = new List<int>();

        m_ListArtifacts_Unique = new List<int>();
    }

    #region 클라 제공 데이터 관리

    /// <summary>
    /// Adds one base row under its unique id and creates the group list on first use. Adding the
    /// same unique and level twice keeps both rows, and lookups return the first one.
    /// </summary>
    public void AddArtifactBaseData(ARTIFACT_BASE add_ArtifactBaseData)
    {
        if (m_DicArtifactBaseData == null)
            m_DicArtifactBaseData = new Dictionary<int, List<ARTIFACT_BASE>>();

        // Creating the group first lets the indexer below be used without a KeyNotFoundException.
        if (!m_DicArtifactBaseData.ContainsKey(add_ArtifactBaseData.i32ArtifactUnique))
            m_DicArtifactBaseData.Add(add_ArtifactBaseData.i32ArtifactUnique, new List<ARTIFACT_BASE>());

        if (m_DicArtifactBaseData[add_ArtifactBaseData.i32ArtifactUnique] == null)
            m_DicArtifactBaseData[add_ArtifactBaseData.i32ArtifactUnique] = new List<ARTIFACT_BASE>();

        m_DicArtifactBaseData[add_ArtifactBaseData.i32ArtifactUnique].Add(add_ArtifactBaseData);

        // Contains is a linear scan, which keeps the unique list free of duplicates while it keeps
        // first-seen order.
        if (!m_ListArtifacts_Unique.Contains(add_ArtifactBaseData.i32ArtifactUnique))
            m_ListArtifacts_Unique.Add(add_ArtifactBaseData.i32ArtifactUnique);
    }

    public bool IsArtifactBaseData(int ArtifactUnique)
    {
        if (m_DicArtifactBaseData == null)
            return false;

        if (m_DicArtifactBaseData.ContainsKey(ArtifactUnique))
            return true;

        return false;
    }

    /// <summary>
    /// True only when the group exists, is not empty, and holds a row whose level matches exactly.
    /// Null rows are skipped.
    /// </summary>
    public bool IsArtifactBaseData(int ArtifactUnique, byte ArtifactLevel)
    {
        if (m_DicArtifactBaseData == null)
            return false;

        if (!m_DicArtifactBaseData.ContainsKey(ArtifactUnique))
            return false;

        if (m_DicArtifactBaseData[ArtifactUnique] == null || 0 >= m_DicArtifactBaseData[ArtifactUnique].Count)
            return false;

        foreach (var item in m_DicArtifactBaseData[ArtifactUnique])
        {
            if (item == null)
                continue;

            if (item.i8ArtifactLevel == ArtifactLevel)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the stored list itself, so any change a caller makes to it changes the table.
    /// </summary>
    public List<ARTIFACT_BASE> GetArtifactBaseData(int ArtifactUnique)
    {
        if (!IsArtifactBaseData(ArtifactUnique))
            return null;

        return m_DicArtifactBaseData[ArtifactUnique];
    }

    /// <summary>
    /// The existence check runs first, so the loop only runs over a non-empty group that is known
    /// to have the level.
    /// </summary>
    public ARTIFACT_BASE GetArtifactBaseData(int ArtifactUnique, byte ArtifactLevel)
    {
        if (!IsArtifactBaseData(ArtifactUnique, ArtifactLevel))
            return null;

        foreach (var item in GetArtifactBaseData(ArtifactUnique))
        {
            if (item == null)
                continue;

            if (item.i8ArtifactLevel == ArtifactLevel)
            {
                return item;
            }

        }

        return null;
    }

    public List<int> GetArtifacts_UniqueList()
    {
        return m_ListArtifacts_Unique;
    }

    public void AddArtifactDetailData(ARTIFACT_DETAIL add_ArtifactDetailData)
    {
        if (m_ListArtifactDetailData == null)
            m_ListArtifactDetailData = new List<ARTIFACT_DETAIL>();

        m_ListArtifactDetailData.Add(add_ArtifactDetailData);
    }

    /// <summary>
    /// Searches all detail rows by level alone and skips null entries. An empty list returns false.
    /// </summary>
    public bool IsArtifactDetailData(byte ArtifactLevel)
    {
        if (m_ListArtifactDetailData == null)
            return false;

        foreach (var item in m_ListArtifactDetailData)
        {
            if (item == null)
                continue;

            if (item.i8ArtifactLevel == ArtifactLevel)
                return true;

        }

        return false;
    }

    public ARTIFACT_DETAIL GetArtifactDetailData(byte ArtifactLevel)
    {
        if (!IsArtifactDetailData(ArtifactLevel))
            return null;

        foreach (var item in m_ListArtifactDetailData)
        {
            if (item == null)
                continue;

            if (item.i8ArtifactLevel == ArtifactLevel)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// 등급별 GetArtifactDetailData
    /// </summary>
    public ARTIFACT_DETAIL GetArtifactDetailData_ByGrade(eARTIFACTS_GRADE grade)
    {
        // Returns the first row with that grade in insertion order, or null if no row has it.
        return m_ListArtifactDetailData.Find(x => x.eArtifactGrade == grade);
    }

    /// <summary>
    /// 등급별 최고 레벨을 구한다.
    /// </summary>
    public ARTIFACT_DETAIL GetArtifactDetailData_MaxLevelByGrade(eARTIFACTS_GRADE grade)
    {
        // The level starts at 0, so if no row has the grade, the lookup below searches for level
        // 0.
        int level = 0;

        List<ARTIFACT_DETAIL> listDetail = m_ListArtifactDetailData.FindAll(x => x.eArtifactGrade == grade);

        foreach (var item in listDetail)
        {
            if (item.i8ArtifactLevel > level)
            {
                level = item.i8ArtifactLevel;
            }
        }

        // The highest level found for the grade is then looked up again across the whole detail
        // list by level alone. For example, grade rows at levels 3, 4 and 5 give level 5, and the
        // first detail row with level 5 is returned.
        return m_ListArtifactDetailData.Find(x => x.i8ArtifactLevel == level);
    }

    public void AddArtifactImgData(ARTIFACT_IMG add_ArtifactImgData)
    {
        if (m_ListArtifactImgData == null)
            m_ListArtifactImgData = new List<ARTIFACT_IMG>();

        m_ListArtifactImgData.Add(add_ArtifactImgData);
    }

    /// <summary>
    /// False when no image row exists for the character kind. The grade is checked only in
    /// GetArtifcatImgData.
    /// </summary>
    private bool IsArtifactImgData(int selectCharKind)
    {
        if (m_ListArtifactImgData == null)
            return false;

        return m_ListArtifactImgData.Exists(x => x.i32ArtifactCharKind == selectCharKind);
    }

    /// <summary>
    /// Returns null if the kind has no rows, or if it has rows but none for the given grade.
    /// </summary>
    public ARTIFACT_IMG GetArtifcatImgData(int selectCharKind, eARTIFACTS_GRADE grade)
    {
        if (!IsArtifactImgData(selectCharKind))
            return null;

        return m_ListArtifactImgData.Find(x => x.i32ArtifactCharKind == selectCharKind && x.eArtifactGrade == grade);
    }

    public void AddArtifactBreakData(ARTIFACT_BREAK add_ArtifactBreakData)
    {
        if (m_ListArtifactBreakData == null)
            m_ListArtifactBreakData = new List<ARTIFACT_BREAK>();

        m_ListArtifactBreakData.Add(add_ArtifactBreakData);
    }

    /// <summary>
    /// The grade arrives as a byte, and each row's enum is cast to int for the compare, so the byte
    /// must equal the enum's numeric value.
    /// </summary>
    public bool IsArtifactBreakData(byte ArtifactGrade)
    {
        if (m_ListArtifactBreakData == null)
            return false;

        foreach (var item in m_ListArtifactBreakData)
        {
            if (item == null)
                continue;

            if ((int)item.eArtifactGrade == ArtifactGrade)
                return true;

        }

        return false;

    }

    /// <summary>
    /// Returns the first break row whose grade value matches, or null.
    /// </summary>
    public ARTIFACT_BREAK GetArtifactBreakData(byte ArtifactGrade)
    {
        if (!IsArtifactBreakData(ArtifactGrade))
            return null;

        foreach (var item in m_ListArtifactBreakData)
        {
            if (item == null)
                continue;

            if ((int)item.eArtifactGrade == ArtifactGrade)
            {
                return item;
            }
        }

        return null;

    }

    /// <summary>
    /// Casts the enum to byte, so this relies on the grade values fitting in a byte.
    /// </summary>
    public ARTIFACT_BREAK GetArtifactBreakData_ByGrade(eARTIFACTS_GRADE grade)
    {
        return GetArtifactBreakData((byte)grade);
    }

    /// <summary>
    /// The unique id is only checked for existence, and the grade itself comes from the detail row
    /// for the level. If either lookup fails, the result is MIN.
    /// </summary>
    public GAME.eARTIFACTS_GRADE GetArtifactGrade(int ArtifactUnique, byte ArtifactLevel)
    {
        if (!IsArtifactBaseData(ArtifactUnique))
            return GAME.eARTIFACTS_GRADE.MIN;
        if (!IsArtifactDetailData(ArtifactLevel))
            return GAME.eARTIFACTS_GRADE.MIN;

        return GetArtifactDetailData(ArtifactLevel).eArtifactGrade;
    }

    /// <summary>
    /// Takes the level of the last detail row, so the rows must be added in rising level order for
    /// this to be the maximum. An empty or null list gives 0.
    /// </summary>
    public byte GetMaxArtifactLevel()
    {
        if (m_ListArtifactDetailData == null || 0 >= m_ListArtifactDetailData.Count)
            return 0;

        return m_ListArtifactDetailData[m_ListArtifactDetailData.Count - 1].i8ArtifactLevel;
    }

    /// <summary>
    /// Experience still needed to finish the current level. Example: with max level 10, level 4, a
    /// level-4 row with i64MAX_EXP 500 and current experience 320, the result is 180. At level 10,
    /// above the max, with no row for the level, or when experience is already 500 or more, the
    /// result is 0.
    /// </summary>
    public long GetLeftNextLevelEXP(int ArtifactUnique, byte ArtifactLevel, long ArtifactExp)
    {
        if (GetMaxArtifactLevel() == ArtifactLevel)
            return 0;

        if (GetMaxArtifactLevel() > ArtifactLevel)
        {
            ARTIFACT_DETAIL artifact_detail = GetArtifactDetailData(ArtifactLevel);
            if (artifact_detail == null)
                return 0;

            // The subtraction is followed by a floor at zero, so experience past the level cap
            // never gives a negative value.
            long leftEXP = artifact_detail.i64MAX_EXP - ArtifactExp;

            if (0 >= leftEXP)
                return 0;

            return leftEXP;
        }

        return 0;
    }

    // 캐릭터 종족에 맞는 arti baseData
    public List<ARTIFACT_BASE> GetArtifactBaseData_ByCharKind(int selectCharKind)
    {
        // Dictionary enumeration order decides which group wins if more than one group has the
        // same character kind.
        foreach (var item in m_DicArtifactBaseData.Values)
        {
            if (item == null || 0 >= item.Count)
                continue;

            // Only the first row of each group is checked, so this relies on all levels in a group
            // sharing one character kind.
            if (item[0].i32ArtifactCharKind == selectCharKind)
                return item;
        }

        return null;
    }

    // 캐릭터 종족에 맞는 처음 깔리는 기본 Arti
    public ARTIFACT_BASE GetArtifactBaseData_Lv1_ByCharKind(int selectCharKind)
    {
        // Returns the level-1 row of the matching group, or null when there is no group or no
        // level-1 row.
        List<ARTIFACT_BASE> art = GetArtifactBaseData_ByCharKind(selectCharKind);

        if(art != null && art.Count > 0)
            return art.Find(x => x.i8ArtifactLevel == 1);

        return null;
    }

    public bool IsArtifactBaseData_ByCharKind(int selectCharKind)
    {
        bool bRtn = false;

        // Unlike GetArtifactBaseData_ByCharKind, this checks every row in each group, not just the
        // first, so the two can disagree when a group mixes character kinds.
        foreach (var item in m_DicArtifactBaseData.Values)
        {
            if (item == null || 0 >= item.Count)
                continue;

            bRtn = item.Exists(x => x.i32ArtifactCharKind == selectCharKind);

            if (bRtn)
                return true;
        }

        return bRtn;
    }

    #endregion 클라 제공 데이터 관리

    #region 유저 보유 데이터 관리

    /// <summary>
    /// Duplicate ids are ignored, so adding the same id twice leaves the list unchanged.
    /// </summary>
    public void AddHaveArtifact(int Unique)
    {
        if (!m_ListHaveArtifacts_Unique.Contains(Unique))
            m_ListHaveArtifacts_Unique.Add(Unique);
    }

    /// <summary>
    /// Returns the stored list itself, not a copy.
    /// </summary>
    public List<int> GetHaveArtifacts()
    {
        return m_ListHaveArtifacts_Unique;
    }

    public bool IsHaveArtifact(int Unique)
    {
        return m_ListHaveArtifacts_Unique.Contains(Unique);
    }

    #endregion 유저 보유 데이터 관리

    #region 서버 패킷

    /// <summary>
    /// The integer result from the server is cast straight to this enum, so the order of members
    /// has to match the server's numbering starting at 0. Values with no member reach the default
    /// branch in Artifact_ServerError.
    /// </summary>
    enum eARTIFACTS_SERVER_ERRORCODE
    {
        eARTIFACTS_SERVER_ERRORCODE_NONE = 0,
        eARTIFACTS_SERVER_ERRORCODE_SET_FAILED,  // 영입 실패
        eARTIFACTS_SERVER_ERRORCODE_EXP_FAILED,  // 진화 실패
        eARTIFACTS_SERVER_ERRORCODE_EXP_ADD, // 진화 수치 애드 실패	( 현재 미사용 )
        eARTIFACTS_SERVER_ERRORCODE_LVUP_EXP,    // 강화 실패	( 현재 미사용 )
        eARTIFACTS_SERVER_ERRORCODE_LVUP_ITEM_NUM, // 강화 실패	( 현재 미사용 )
        eARTIFACTS_SERVER_ERRORCODE_SOL_HAVE,    // 장비중인 소울을 찾을 수 없음
        eARTIFACTS_SERVER_ERRORCODE_SOL_GRADE, // 아티팩트 캐릭터 종족 불일치
        eARTIFACTS_SERVER_ERRORCODE_INVENTORY,   // 로우에서 찾을수 없음.
        eARTIFACTS_SERVER_ERRORCODE_ITEM_HAVE,   // 인벤토리에  아이템이 없음
        eARTIFACTS_SERVER_ERRORCODE_ITEM_LOCK, // 락 걸린 아이템
        eARTIFACTS_SERVER_ERRORCODE_ITEM_NUM,    // 남은 아이템 개수 맞지않음. 이미 사용됨.	( 현재 미사용 )
        eARTIFACTS_SERVER_ERRORCODE_ARTIFACT_HAVE,// 장착하려는 아티팩트가 있음
        eARTIFACTS_SERVER_ERRORCODE_ARTIFACT_DEF,    // 장비할려는 아티팩트를 소유하고 있지않음
        eARTIFACTS_SERVER_ERRORCODE_ARTIFACT_SAME,    // 장착된 아티팩트와 같은 아이템으로 강화 불가	( 현재 미사용 )
        eARTIFACTS_SERVER_ERRORCODE_ARTIFACT_LV_MAX,    // 아티팩트 레벨 Max
        eARTIFACTS_SERVER_ERRORCODE_DATA,    // 서버에서 사용하는 테이블 ( DB ) 	( 현재 미사용 )
        eARTIFACTS_SERVER_ERRORCODE_GM,  // gm인데 아티팩트레벨 요청이 0레벨이 아닌 경우
        eARTIFACTS_SERVER_ERRORCODE_END,// 마지막		( 현재 미사용 )
    }

    public void Send_GS_ARTIFACT_INFO_SET_REQ(GS_ARTIFACT_INFO_SET_REQ Send_GS_Artifact_Set)   // 영입 패킷
    {
        // The content limit is checked before the null check, so a limited client shows the notice
        // even for a null request, and nothing is sent.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteArtifact())
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1208"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MIDDLE_SYSTEM_MESSAGE);
            return;
        }

        // A null request is dropped with no message.
        if (Send_GS_Artifact_Set == null)
            return;

        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARTIFACT_INFO_SET_REQ, Send_GS_Artifact_Set);
    }

    public void Send_GS_ARTIFACT_INFO_GET_REQ(GS_ARTIFACT_INFO_GET_REQ Send_GS_Artifact_Get) // 인포 얻어오기
    {
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteArtifact())
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1208"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MIDDLE_SYSTEM_MESSAGE);
            return;
        }

        if (Send_GS_Artifact_Get == null)
            return;

        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARTIFACT_INFO_GET_REQ, Send_GS_Artifact_Get);
    }

    public void Send_GS_ARTIFACT_EXPUP_REQ(GS_ARTIFACT_EXPUP_REQ Send_GS_Artifact_ExpUp)  // 진화 패킷
    {
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteArtifact())
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1208"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MIDDLE_SYSTEM_MESSAGE);
            return;
        }

        if (Send_GS_Artifact_ExpUp == null)
            return;

        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARTIFACT_EXPUP_REQ, Send_GS_Artifact_ExpUp);

        // Input stays off until Recv_GS_ARTIFACT_EXPUP_ACK or Artifact_ServerError turns it back
        // on.
        NkInputManager.IsInputMode = false;
    }

    public void Send_GS_ARTIFACT_LEVELUP_REQ(GS_ARTIFACT_LEVELUP_REQ Send_GS_Artifact_LvUp) // 강화 패킷
    {
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteArtifact())
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1208"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MIDDLE_SYSTEM_MESSAGE);
            return;
        }

        if (Send_GS_Artifact_LvUp == null)
            return;

        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARTIFACT_LEVELUP_REQ, Send_GS_Artifact_LvUp);

        // Input is turned off after the level-up request is sent, and Artifact_ServerError turns
        // it back on if the server reports an error.
        NkInputManager.IsInputMode = false;
    }

    #endregion 서버 패킷

    #region 패킷 후처리
    /// <summary>
    /// Handles the server's reply to a set request. It applies the artifact to the soldier,
    /// refreshes the open dialogs, and rebuilds the character model if the soldier is the face
    /// soldier.
    /// </summary>
    public void Recv_GS_ARTIFACT_INFO_SET_ACK(GS_ARTIFACT_INFO_SET_ACK Send_GS_Artifact_Set)
    {
        if (Send_GS_Artifact_Set == null)
        {
            Artifact_ServerError(eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_SET_FAILED);
            return;
        }

        // Any non-zero result is treated as an error code, and nothing is changed locally.
        if (Send_GS_Artifact_Set.i32Result != 0)
        {
            Artifact_ServerError((eARTIFACTS_SERVER_ERRORCODE)Send_GS_Artifact_Set.i32Result);
            return;
        }

        NkSoldierInfo artifactSol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(Send_GS_Artifact_Set.i64SolID);

        if (artifactSol == null)
            return;

        // IsArtifact is read before SetArtifactData below, which tells a soldier getting its first
        // artifact apart from one that already had one. Moving this check after the update would
        // stop the equip effect and dialog from appearing.
        if (!artifactSol.IsArtifact() && Send_GS_Artifact_Set.i8ArtifactLevel > 0)
        {
            _tempSoldID = artifactSol.GetSolID();
            SetEffectLoad();
        }

        // A new info object is filled from every artifact field of the reply and handed to the
        // soldier.
        SOL_ARTIFACTSINFO solArtifactInfo = new SOL_ARTIFACTSINFO();
        solArtifactInfo.i64SolID = Send_GS_Artifact_Set.i64SolID;
        solArtifactInfo.i32ArtifactsUnique = Send_GS_Artifact_Set.i32ArtifactUnique;
        solArtifactInfo.i8ArtifactsLevel = Send_GS_Artifact_Set.i8ArtifactLevel;
        solArtifactInfo.i64ArtifactsEXP = Send_GS_Artifact_Set.i64ArtifactEXP;
        solArtifactInfo.i8ArtifactsParam = Send_GS_Artifact_Set.i8ArtifactParam;
        solArtifactInfo.i32ArtifactBonus = Send_GS_Artifact_Set.i32ArtifactBonus;
        artifactSol.SetArtifactData(solArtifactInfo);

        SolMilitaryGroupRenew_DLG solMilitaryGroupdlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
        if (solMilitaryGroupdlg != null)
        {
            solMilitaryGroupdlg.RefereshSelectSolInfo(artifactSol);
        }

        ArtifactsDlg artifactdlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
        if (artifactdlg != null)
        {
            artifactdlg.SetSol(artifactSol);
            // The false argument here matches the other refresh paths, while ShowUI opens the
            // dialog with true after the equip effect.
            artifactdlg.Init(false);
        }

        // When the changed soldier is the one shown as the face, the model of the character from
        // GetChar(1) is rebuilt from the current face data, which includes the artifact parameter.
        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (charinfo != null)
        {
            if (charinfo.GetFaceSolID() == Send_GS_Artifact_Set.i64SolID)
            {
                NrCharUser pUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
                if (pUser != null)
                {
                    int iClass = charinfo.GetFaceCharKind();
                    byte cGrade = charinfo.GetFaceSolGrade();
                    long Sol_ID = charinfo.GetFaceSolID();
                    int costume_unique = charinfo.GetFaceCostumeUnique();
                    bool costume_on = charinfo.GetFaceCostumeOn();
                    int fly_level = charinfo.GetFaceFlyLevel();
                    byte artifact_param = charinfo.GetFaceArtifactParam();

                    pUser.ChangeCharModel(iClass, cGrade, Sol_ID, costume_unique, costume_on, fly_level, artifact_param);

                }
            }
        }
    }

    /// <summary>
    /// Copies the artifact state from the reply onto the soldier and updates the open dialogs. This
    /// path has no result-code check, and the artifact dialog only gets SetSol, with no Init call.
    /// </summary>
    public void Recv_GS_ARTIFACT_INFO_GET_ACK(GS_ARTIFACT_INFO_GET_ACK Send_GS_Artifact_Get)
    {
        if (Send_GS_Artifact_Get == null)
        {
            Artifact_ServerError(eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_NONE);
            return;
        }

        NkSoldierInfo artifactSol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(Send_GS_Artifact_Get.i64SolID);

        if (artifactSol == null)
            return;

        SOL_ARTIFACTSINFO solArtifactInfo = new SOL_ARTIFACTSINFO();
        solArtifactInfo.i64SolID = Send_GS_Artifact_Get.i64SolID;
        solArtifactInfo.i32ArtifactsUnique = Send_GS_Artifact_Get.i32ArtifactUnique;
        solArtifactInfo.i8ArtifactsLevel = Send_GS_Artifact_Get.i8ArtifactLevel;
        solArtifactInfo.i64ArtifactsEXP = Send_GS_Artifact_Get.i64ArtifactEXP;
        solArtifactInfo.i8ArtifactsParam = Send_GS_Artifact_Get.i8ArtifactParam;
        solArtifactInfo.i32ArtifactBonus = Send_GS_Artifact_Get.i32ArtifactBonus;
        artifactSol.SetArtifactData(solArtifactInfo);

        SolMilitaryGroupRenew_DLG solMilitaryGroupdlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
        if (solMilitaryGroupdlg != null)
        {
            solMilitaryGroupdlg.RefereshSelectSolInfo(artifactSol);
        }

        ArtifactsDlg artifactdlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
        if (artifactdlg != null)
        {
            artifactdlg.SetSol(artifactSol);
        }
    }

    /// <summary>
    /// On success, sets the count of the consumed item from the server's value, shows a notice,
    /// refreshes the artifact dialog, closes the upgrade dialog, and turns input back on.
    /// </summary>
    public void Recv_GS_ARTIFACT_EXPUP_ACK(GS_ARTIFACT_EXPUP_ACK Send_GS_Artifact_ExpUp)
    {
        if (Send_GS_Artifact_ExpUp == null)
        {
            Artifact_ServerError(eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_NONE);
            return;
        }
        if (Send_GS_Artifact_ExpUp.i32Result != 0)
        {
            Artifact_ServerError((eARTIFACTS_SERVER_ERRORCODE)Send_GS_Artifact_ExpUp.i32Result);
            return;
        }

        // The item is found by its unique id, and its count is set to the server's after value
        // rather than reduced here. A missing item is skipped.
        ITEM item = NkUserInventory.instance.GetItem(Send_GS_Artifact_ExpUp.i32NeedItemUnique);
        if (item != null)
        {
            NkUserInventory.instance.SetItemNum(item.m_nPosType, item.m_nItemPos, Send_GS_Artifact_ExpUp.i32AfterItemNum);
        }

        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1188"), SYSTEM_MESSAGE_TYPE.QUEST_ALAM);

        ArtifactsDlg artifactdlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
        if (artifactdlg != null)
        {
            artifactdlg.Init(false);
        }

        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ARTIFACTS_UPGRADE_DLG);

        NkInputManager.IsInputMode = true;
    }

    /// <summary>
    /// Updates inventory counts after a level-up or upgrade reply. It then refreshes the soldier
    /// dialogs, and the artifact dialog's reaction depends on bUPGrade and bSuccess.
    /// </summary>
    public void Recv_GS_ARTIFACT_LEVELUP_ACK(GS_ARTIFACT_LEVELUP_ACK Send_GS_Artifact_LvUp)
    {
        if (Send_GS_Artifact_LvUp == null)
        {
            Artifact_ServerError(eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_NONE);
            return;
        }

        if (Send_GS_Artifact_LvUp.i32Result != 0)
        {
            Artifact_ServerError((eARTIFACTS_SERVER_ERRORCODE)Send_GS_Artifact_LvUp.i32Result);
            return;
        }

        // Both items are found by item id, and either can be null, which each branch below checks.
        ITEM need_item = NkUserInventory.instance.GetItemFromItemID(Send_GS_Artifact_LvUp.i64NeedItemID);
        ITEM back_item = NkUserInventory.instance.GetItemFromItemID(Send_GS_Artifact_LvUp.m_nItemID);

        // On success, the needed item takes the server's count and the other item is lowered by
        // one locally. Example: a count of 3 becomes 2.
        if (Send_GS_Artifact_LvUp.bSuccess == true)
        {
            if (need_item != null)
            {
                NkUserInventory.instance.SetItemNum(need_item.m_nPosType, need_item.m_nItemPos, Send_GS_Artifact_LvUp.i32AfterItemNum);
            }

            if (back_item != null)
            {
                NkUserInventory.instance.SetItemNum(back_item.m_nPosType, back_item.m_nItemPos, back_item.m_nItemNum - 1);
            }
        }
        else
        {
            //back_item은 활성화된 아이템이 없으면 null 값이 들어 온다. 이런경우에는 need_item만 갯수를 갱신해주면 됨.
            if (back_item == null)
            {
                if (need_item != null)
                {
                    NkUserInventory.instance.SetItemNum(need_item.m_nPosType, need_item.m_nItemPos, Send_GS_Artifact_LvUp.i32AfterItemNum);
                }
            }
            else
            {
                // When the attempt fails and the other item exists, only that item is lowered by
                // one, and the needed item's count is not changed.
                NkUserInventory.instance.SetItemNum(back_item.m_nPosType, back_item.m_nItemPos, back_item.m_nItemNum - 1);
            }
        }

        // A soldier that cannot be found stops the handler here, after the inventory has already
        // been updated.
        NkSoldierInfo artifactSol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(Send_GS_Artifact_LvUp.i64SolID);

        if (artifactSol == null)
            return;

        SolMilitaryGroupRenew_DLG solMilitaryGroupdlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
        if (solMilitaryGroupdlg != null)
        {
            solMilitaryGroupdlg.RefereshSelectSolInfo(artifactSol);
        }

        ArtifactsDlg artifactdlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
        if (artifactdlg != null)
        {
            // For an upgrade, success calls OnUPGrade. Failure calls OnUpGradeFailed,
            // re-initialises the dialog and clears the added percent. A plain level-up calls
            // OnLevelUp.
            if (Send_GS_Artifact_LvUp.bUPGrade == true)
            {
                if (Send_GS_Artifact_LvUp.bSuccess == true)
                {
                    artifactdlg.OnUPGrade();
                }
                else
                {
                    artifactdlg.OnUpGradeFailed();
                    artifactdlg.Init(false);
                    artifactdlg.SetUPGradeAddPercent(null);
                }
            }
            else
            {
                artifactdlg.OnLevelUp();
            }
        }
    }

    #endregion 패킷 후처리

    /// <summary>
    /// Requests the equip effect bundle. The path joins a fixed effect name, the file path suffix
    /// from UIDataManager, and the asset extension, and OnEffectLoad is called when the download
    /// completes.
    /// </summary>
    void SetEffectLoad()
    {
        string path = string.Format("{0}", "effect/instant/fx_item_equip" + NrTSingleton<UIDataManager>.Instance.AddFilePath);
        WWWItem item = Holder.TryGetOrCreateBundle(path + Option.extAsset, NkBundleCallBack.UIBundleStackName);
        item.SetItemType(ItemType.ASSET);
        item.SetCallback(OnEffectLoad, null);
        TsImmortal.bundleService.RequestDownloadCoroutine(item, DownGroup.RES, true);
    }

    /// <summary>
    /// Stops without doing anything if the bundle or its main asset is missing or is not a
    /// GameObject. Otherwise it plays a sound, creates the effect, and places it at the centre of
    /// the screen.
    /// </summary>
    void OnEffectLoad(WWWItem _item, object _param)
    {
        if (_item.GetSafeBundle() == null || _item.GetSafeBundle().mainAsset == null)
        {
            return;
        }

        GameObject prefab = _item.GetSafeBundle().mainAsset as GameObject;

        if (prefab == null)
            return;

        TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "WING_EVOLUTION", "EVOLUTION", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);

        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;

        // The screen centre is turned into GUI space. The y value is negated to match the GUI's
        // axis, and z is set to the effect UI depth, so the effect draws at that layer.
        Vector2 center = new Vector2(Screen.width / 2, Screen.height / 2);
        Vector3 UIPos = GUICamera.ScreenToGUIPoint(center);
        UIPos.y = -UIPos.y;
        UIPos.z = UIPanelManager.EFFECT_UI_DEPTH;

        go.transform.position = UIPos;

        NkUtil.SetAllChildLayer(go, GUICamera.UILayer);
        NkUtil.SetShader(go);

        m_goEffect = go;
        // m_goEffect has to be set before the coroutine starts, because ShowUI reads it on its
        // first step. The coroutine runs on the main framework object.
        NmMainFrameWork.GetMainFrameWork().StartCoroutine(ShowUI());

        // EffectAutoClose is added after the coroutine has started.
        go.AddComponent<EffectAutoClose>();
    }

    /// <summary>
    /// Waits for the length of the effect's animation clip, then opens the artifact dialog for the
    /// soldier stored in _tempSoldID.
    /// </summary>
    IEnumerator ShowUI()
    {
        if (m_goEffect == null)
            yield break;

        Animation ani = m_goEffect.GetComponentInChildren<Animation>();
        if (ani == null)
            yield break;

        // The wait time comes from the first Animation found in the effect's children, so the
        // dialog opens when that clip ends.
        yield return new WaitForSeconds(ani.clip.length);

        // A value of 0 means no soldier is pending, so no dialog is opened.
        if (_tempSoldID == 0)
            yield break;

        NkSoldierInfo SoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(_tempSoldID);

        ArtifactsDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
        if (dlg == null)
            yield break;

        dlg.SetSol(SoldierInfo);
        dlg.Init(true);

        // _tempSoldID is cleared only after the dialog has been loaded and set up. The earlier
        // yield break exits leave the stored id as it was.
        _tempSoldID = 0;
    }

    /// <summary>
    /// Turns an error code into a notify text key, shows it as a message, and turns input back on
    /// so the user is not left without input after a failed request.
    /// </summary>
    void Artifact_ServerError(eARTIFACTS_SERVER_ERRORCODE errorcode)
    {
        string errorstr = string.Empty;
        switch (errorcode)
        {
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_NONE:
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_SET_FAILED:
                errorstr = "1192";  // 영입 실패
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_EXP_FAILED:
                errorstr = "1193";  // 진화 실패
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_EXP_ADD:
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_LVUP_EXP:
                errorstr = "1194";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_LVUP_ITEM_NUM:
                errorstr = "1195";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_SOL_HAVE:
                errorstr = "1196";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_SOL_GRADE:
                errorstr = "1197";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_INVENTORY:
                errorstr = "1198";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_ITEM_HAVE:
                errorstr = "1199";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_ITEM_LOCK:
                errorstr = "1200";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_ITEM_NUM:
                errorstr = "1201";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_ARTIFACT_HAVE:
                errorstr = "1202";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_ARTIFACT_DEF:
                errorstr = "1203";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_ARTIFACT_SAME:
                errorstr = "1204";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_ARTIFACT_LV_MAX:
                errorstr = "1205";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_DATA:
                errorstr = "1206";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_GM:
                errorstr = "1207";
                break;
            case eARTIFACTS_SERVER_ERRORCODE.eARTIFACTS_SERVER_ERRORCODE_END:
                errorstr = string.Empty;
                break;
            // Any code that matches no member, such as a server value past the end of the enum,
            // uses this general key.
            default:
                errorstr = "1191";  //서버에서 패킷오류 왔을때
                break;
        }

        // The key chosen above is resolved to display text, and the result replaces errorstr.
        errorstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(errorstr);
        Main_UI_SystemMessage.ADDMessage(errorstr, SYSTEM_MESSAGE_TYPE.IMPORTANT_MIDDLE_SYSTEM_MESSAGE);
        NkInputManager.IsInputMode = true;
    }
}
