/*
 * Stores two client-side lists of reward tiers, gacha mileage tiers and ranking top rewards, each
 * looked up by a byte index. It also sends item draw requests and handles their answers. Each
 * request puts a type value into a packet and sends it through SendPacket. Each answer handler
 * reads the packet header first. A non-zero result is turned into a system message. Otherwise the
 * handler reads the per-item records that follow from the same deserializer, shows them in the
 * result dialog, and refreshes the recruit dialog if it is already open. Fill the lists with the
 * Add methods before using the Get lookups or GetMaxGachaMileagePoint.
 */
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

public class ItemGachaManager : NrTSingleton<ItemGachaManager>
{
    /// <summary>
    /// Kept in the order entries were added. GetMaxGachaMileagePoint reads the last entry, so it
    /// returns the highest need only when tiers are added in ascending order of
    /// i32NeedMileagePoint.
    /// </summary>
    private List<GACHA_MILEAGE> m_ListGachaMileageData;
    private List<RANKING_REWARD> m_ListTopRewardData;
    private ItemGachaManager()
    {
        Init();
    }

    private void Init()
    {
        m_ListGachaMileageData = new List<GACHA_MILEAGE>();
        m_ListTopRewardData = new List<RANKING_REWARD>();
    }

    /// <summary>
    /// Null input is ignored. An entry whose i8MileageIDX is already present is also dropped, so
    /// the first entry added for an index is the one kept.
    /// </summary>
    public void AddTopRewardData(RANKING_REWARD add_MileageData)
    {
        if (add_MileageData == null)
            return;

        if (IsTopRewardData(add_MileageData.i8MileageIDX) == true)
            return;

        m_ListTopRewardData.Add(add_MileageData);
    }

    /// <summary>
    /// Linear scan that skips null slots; the result is true on the first entry whose i8MileageIDX
    /// equals IDX.
    /// </summary>
    public bool IsTopRewardData(byte IDX)
    {
        foreach (var Data in m_ListTopRewardData)
        {
            if (Data == null)
                continue;

            if (Data.i8MileageIDX == IDX)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first matching entry, or null when nothing matches, so callers must check for
    /// null.
    /// </summary>
    public RANKING_REWARD GetTopRewardData(byte IDX)
    {
        foreach (var Data in m_ListTopRewardData)
        {
            if (Data == null)
                continue;

            if (Data.i8MileageIDX == IDX)
                return Data;
        }

        return null;
    }

    /// <summary>
    /// Same duplicate rule as AddTopRewardData: null is ignored and an index already present keeps
    /// its first entry.
    /// </summary>
    public void AddGachaMileageData(GACHA_MILEAGE add_MileageData)
    {
        if (add_MileageData == null)
            return;

        if (IsGachamileageData(add_MileageData.i8MileageIDX) == true)
            return;

        m_ListGachaMileageData.Add(add_MileageData);
    }

    public bool IsGachamileageData(byte IDX)
    {
        foreach (var Data in m_ListGachaMileageData)
        {
            if (Data == null)
                continue;

            if (Data.i8MileageIDX == IDX)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Linear search returning the first match, or null when none is found.
    /// </summary>
    public GACHA_MILEAGE GetGachaMileageData(byte IDX)
    {
        foreach (var Data in m_ListGachaMileageData)
        {
            if (Data == null)
                continue;

            if (Data.i8MileageIDX == IDX)
                return Data;
        }

        return null;
    }

    /// <summary>
    /// Returns the field itself rather than a copy, so changes a caller makes are seen by every
    /// later lookup.
    /// </summary>
    public List<GACHA_MILEAGE> GetListGachaMileage()
    {
        return m_ListGachaMileageData;
    }

    /// <summary>
    /// Example: tiers added with needs 10, 30 and 50 return 50, while an empty list returns 0.
    /// </summary>
    public int GetMaxGachaMileagePoint()
    {
        if (m_ListGachaMileageData == null)
            return 0;

        if (0 >= m_ListGachaMileageData.Count)
            return 0;

        return m_ListGachaMileageData[m_ListGachaMileageData.Count-1].i32NeedMileagePoint;
    }

    //아이템 뽑기 요청
    private void Send_GS_ITEM_GACHA_REQ(eITEMGACHATYPE GachaType)
    {
        GS_ITEM_GACHA_REQ sendData = new GS_ITEM_GACHA_REQ();

        // The normal draw types 1 to 4 fit in a byte. The ranking values 10010 and 10020 would
        // not, and they go through Send_GS_ITEM_GACHA_RANKING_REQ instead.
        sendData.i8ItemGachaType = (byte)GachaType;

        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEM_GACHA_REQ, sendData);
    }

    public void Send_GS_ITEM_GACHA_REQ_OneTime()
    {
        Send_GS_ITEM_GACHA_REQ(eITEMGACHATYPE.ONETIME);
    }

    public void Send_GS_ITEM_GACHA_REQ_ElevenTime()
    {
        Send_GS_ITEM_GACHA_REQ(eITEMGACHATYPE.ELEVENTIME);
    }

    public void Send_GS_ITEM_GACHA_REQ_FreeTime()
    {
        Send_GS_ITEM_GACHA_REQ(eITEMGACHATYPE.FREETIME);
    }

    public void Send_GS_ITEM_GACHA_REQ_Special()
    {
        Send_GS_ITEM_GACHA_REQ(eITEMGACHATYPE.SPECIAL);
    }

    //아이템 뽑기 응답
    public void Recv_GS_ITEM_GACHA_ACK(NkDeserializePacket kDeserializePacket)
    {
        // The header must be read first, because the item records are pulled from the same
        // deserializer right after it.
        GS_ITEM_GACHA_ACK Recvdata = kDeserializePacket.GetPacket<GS_ITEM_GACHA_ACK>();
        if (Recvdata == null)
            return;

        // On failure no dialog is opened, and the recruit dialog is not refreshed.
        if (Recvdata.i32Result != 0)
        {
            ItemGachaError(Recvdata.i32Result);
            return;
        }

        //결과창 Open
        ItemGacha_Result_DLG kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMGACHA_RESULT_DLG) as ItemGacha_Result_DLG;

        if (kDlg != null)
        {
            List<GAME.ITEMGACHAINFO> ItemGachaData = new List<GAME.ITEMGACHAINFO>();
            // Each pass reads the next ITEMGACHAINFO. For example, a count of 11 reads 11 records,
            // but records with i32ItemUnique of 0 or less are skipped, so the list can be shorter
            // than the count.
            for (int i = 0; i < Recvdata.i8ItemGachaCount; i++)
            {
                GAME.ITEMGACHAINFO ItemGachaUniqueData = kDeserializePacket.GetPacket<GAME.ITEMGACHAINFO>();

                if (0 >= ItemGachaUniqueData.i32ItemUnique)
                    continue;

                ItemGachaData.Add(ItemGachaUniqueData);
            }

            kDlg.SetItemGachaList(ItemGachaData);
        }

        // GetForm only finds a dialog that is already open, so the refresh runs only when that
        // dialog is showing.
        SpecialRecruitDlg kSpecialRecruitDlg = FormsManager.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;
        if (kSpecialRecruitDlg != null)
        {
            kSpecialRecruitDlg.RefreshSpeciaItemGachaData();
        }
    }

    //1회 랭킹 뽑기 요청
    public void Send_GS_ITEM_GACHA_RANKING_REQ_OneTime()
    {
        Send_GS_ITEM_GACHA_RANKING_REQ(eITEMGACHATYPE.ONETIMERANKING);
    }

    //11회 랭킹 뽑기 요청
    public void Send_GS_ITEM_GACHA_RANKING_REQ_ElevenTime()
    {
        Send_GS_ITEM_GACHA_RANKING_REQ(eITEMGACHATYPE.ELEVENTIMERANKING);
    }

    //뽑기 요청
    private void Send_GS_ITEM_GACHA_RANKING_REQ(eITEMGACHATYPE GachaType)
    {
        // 서버에서는 MallIndex를 이용해 구분한다.
        GS_ITEM_GACHA_RANKING_REQ sendData = new GS_ITEM_GACHA_RANKING_REQ();

        // The enum value itself, for example 10010 for a single ranking draw, is sent as the mall
        // index.
        sendData.i64MallIndex = (long)GachaType;

        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEM_GACHA_RANKING_REQ, sendData);
    }

    //뽑기 응답
    public void Recv_GS_ITEM_GACHA_RANKING_ACK(NkDeserializePacket kDeserializePacket)
    {
        GS_ITEM_GACHA_RANKING_ACK Recvdata = kDeserializePacket.GetPacket<GS_ITEM_GACHA_RANKING_ACK>();
        if (Recvdata == null)
            return;

        if (Recvdata.i32Result != 0)
        {
            RankingItemGachaError(Recvdata.i32Result);
            return;
        }

        //결과창 Open
        ItemGacha_Result_DLG kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMGACHA_RESULT_DLG) as ItemGacha_Result_DLG;

        if (kDlg != null)
        {
            List<GAME.ITEMGACHAINFO> ItemGachaData = new List<GAME.ITEMGACHAINFO>();
            // This handler reads the count from i8ItemCount rather than from i8ItemGachaCount.
            for (int i = 0; i < Recvdata.i8ItemCount; i++)
            {
                GAME.ITEMGACHAINFO ItemGachaUniqueData = kDeserializePacket.GetPacket<GAME.ITEMGACHAINFO>();

                if (0 >= ItemGachaUniqueData.i32ItemUnique)
                    continue;

                ItemGachaData.Add(ItemGachaUniqueData);
            }

            // Puts the dialog into ranking mode before the items are handed over.
            kDlg.SetRankingItemGachaType();
            kDlg.SetItemGachaList(ItemGachaData);
        }

        SpecialRecruitDlg kSpecialRecruitDlg = FormsManager.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;
        if (kSpecialRecruitDlg != null)
        {
            kSpecialRecruitDlg.RefreshSpeciaItemGachaData();
        }
    }


    //보너스 뽑기 응답
    public void Recv_GS_GACHA_MILEAGE_ACK(NkDeserializePacket kDeserializePacket)
    {
        GS_GACHA_MILEAGE_ACK Recvdata = kDeserializePacket.GetPacket<GS_GACHA_MILEAGE_ACK>();
        if (Recvdata == null)
            return;

        // A failed mileage answer is dropped without any message.
        if (Recvdata.i32Result != 0)
        {
            return;
        }

        //마일리지 보상 사용 했으면 (마일리지 뽑기 횟수 지급 알림상자 띄워주기)
        string strTempMessage = string.Empty;
        // i8MileageRewardIdx is placed into the "count" placeholder of the notify text.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTempMessage, 
                                                        NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1176"),
                                                        "count",
                                                        Recvdata.i8MileageRewardIdx);

        Main_UI_SystemMessage.ADDMessage(strTempMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM_MESSAGE);
    }

    /// <summary>
    /// NOUSER, NODATA and any unknown code all share one notify text. The raw code is also logged.
    /// </summary>
    private void ItemGachaError(int i32ErrorType)
    {
        string strError = string.Empty;

        switch((eITEMGACHA_ERRORTYPE)i32ErrorType)
        {
            case eITEMGACHA_ERRORTYPE.eITEMGACHA_ERRORTYPE_NOUSER:
                strError = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("167");
                break;
            case eITEMGACHA_ERRORTYPE.eITEMGACHA_ERRORTYPE_NOTMATCH:
                strError = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("178");
                break;
            case eITEMGACHA_ERRORTYPE.eITEMGACHA_ERRORTYPE_NODATA:
                strError = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("167");
                break;
            case eITEMGACHA_ERRORTYPE.eITEMGACHA_ERRORTYPE_NOTEMPTYINVEN:
                strError = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46");
                break;
            default:
                strError = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("167");
                break;
        }

        UnityEngine.Debug.Log(string.Format("ITEMGACHAERROE - {0}", i32ErrorType));

        Main_UI_SystemMessage.ADDMessage(strError, SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM_MESSAGE);
    }

    /// <summary>
    /// Codes that have no case here, such as NOSHOP or DATAERROR, leave strError as an empty
    /// string, and it is still passed to ADDMessage.
    /// </summary>
    private void RankingItemGachaError(int i32ErrorType)
    {
        string strError = string.Empty;

        switch ((eITEMGACHARANGING_TYPE)i32ErrorType)
        {
            case eITEMGACHARANGING_TYPE.GACHARANKING_TYPE_NOTENOUGH:
                strError = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("198");
                break;
            case eITEMGACHARANGING_TYPE.GACHARANKING_TYPE_EVENTNOTOPEN:
                // This case uses a literal English string instead of a notify text.
                strError = "The event has ended.";
                break;
            case eITEMGACHARANGING_TYPE.GACHARANKING_TYPE_NOTEMPTYINVEN:
                strError = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46");
                break;
            default:
                break;
        }

        UnityEngine.Debug.Log(string.Format("ITEMGACHAERROE - {0}", i32ErrorType));

        Main_UI_SystemMessage.ADDMessage(strError, SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM_MESSAGE);
    }

    /// <summary>
    /// Numbering starts at 1 because a result of 0 means success. For example, an i32Result of 4
    /// maps to EVENTNOTOPEN.
    /// </summary>
    private enum eITEMGACHARANGING_TYPE
    {
        GACHARANKING_TYPE_NOTENOUGH = 1,    // 재화 부족
        GACHARANKING_TYPE_NOSHOP,           // 샵이 없음
        GACHARANKING_TYPE_SHOPNOTOPEN,      // 샵 오픈되지 않음
        GACHARANKING_TYPE_EVENTNOTOPEN,     // 랭크 외 이벤트 기간
        GACHARANKING_TYPE_SHOPDISABLE,      // 샵 구매 불가
        GACHARANKING_TYPE_NOTEMPTYINVEN,    // 인벤토리에 빈 공간이 없어 구매 불가
        GACHARANKING_TYPE_SHOPERROR,        // DB 에러
        GACHARANKING_TYPE_DATAERROR,        // 데이터 확인 불가
        GACHARANKING_ERRORTYPE_NOTMACH,     // 랭킹뽑기 데이터 불일치
    };

    /// <summary>
    /// Values 1 to 4 are written as a byte draw type, while the two ranking values are sent as a
    /// long mall index.
    /// </summary>
    private enum eITEMGACHATYPE
    {
        NONE = 0,
        ONETIME,
        ELEVENTIME,
        FREETIME,
        SPECIAL,
        ONETIMERANKING = 10010,
        ELEVENTIMERANKING = 10020,
        END = 10021
    };

    /// <summary>
    /// 0 matches the success result, which the ACK handlers filter out before this mapping is used.
    /// </summary>
    private enum eITEMGACHA_ERRORTYPE
    {
        eITEMGACHA_ERRORTYPE_NONE = 0,              // 없음
        eITEMGACHA_ERRORTYPE_NOUSER,                // 유저 없음
        eITEMGACHA_ERRORTYPE_NOTMATCH,              // 수량 불일치
        eITEMGACHA_ERRORTYPE_NODATA,                // DB 오류
        eITEMGACHA_ERRORTYPE_NOTEMPTYINVEN,         // 인벤토리 빈 공간 없음
        eITEMGACHA_ERRORTYPE_END
    };
}
