/*
 * Keeps a queue of event label messages sorted by RoopTick and drives the event label dialog from
 * it. AddMessageList inserts an entry unless one with the same text is already queued, then shows
 * or loads EVENTLABEL_DLG unless the lobby dialog is visible. A caller marks the entry it displays
 * with SetCurMessageInfo. DeleteMessageInfoList later removes that entry and, if it loops and
 * EndRoop is not set, re-adds it with a fresh StartTime. Reads through GetCurMessageInfo and
 * GetMessageInfo refresh the entry's event text and apply its color before returning it.
 */
using System;
using System.Collections.Generic;
using GAME;
using UnityEngine;
using UnityForms;

public class EventLabelManager : NrTSingleton<EventLabelManager>
{
    #region Variables

    /// <summary>
    /// Entry the caller reports as on screen; set by SetCurMessageInfo and cleared at the end of
    /// DeleteMessageInfoList.
    /// </summary>
    private MessageInfo m_CurMessageInfo;
    /// <summary>
    /// Kept ascending by RoopTick, with no two entries sharing the same Message text; index 0 is
    /// what GetCurMessageInfo returns.
    /// </summary>
    private List<MessageInfo> m_MessageList = new List<MessageInfo>();

    #endregion Variables

    #region LifeCycle

    private EventLabelManager()
    {
    }

    #endregion LifeCycle

    #region Local

    #region MessageInfo

    /// <summary>
    /// Returns the last entry of the given type. If none matches, idx stays past the end, so null
    /// is returned.
    /// </summary>
    private MessageInfo GetMessageInfo(MessageInfo.eEventMessageType eType)
    {
        int idx = GetMessageListCount();
        for (int i = 0; i < GetMessageListCount(); ++i)
        {
            if (m_MessageList[i].EventMessageType == eType)
                idx = i;
        }
        // Going through GetMessageInfoByIdx means the matched entry also gets its event text and
        // color refreshed before the caller sees it.
        return GetMessageInfoByIdx(idx);
    }

    private MessageInfo GetMessageInfoByIdx(int iIDX)
    {
        // Only the upper bound is checked, which covers both callers: index 0 on an empty list and
        // the past-the-end value from GetMessageInfo both yield null.
        if (iIDX >= GetMessageListCount())
            return null;

        // Text substitution runs before coloring, so the color is applied to the final text rather
        // than to the template.
        EventMessageSetting(m_MessageList[iIDX]);
        MessageColorSetting(m_MessageList[iIDX]);

        return m_MessageList[iIDX];
    }

    #endregion MessageInfo

    /// <summary>
    /// Only KINGSWAR_RESPECT entries are rewritten here; entries of any other type pass through
    /// unchanged.
    /// </summary>
    private void EventMessageSetting(MessageInfo MsgInfo)
    {
        if (MsgInfo == null)
            return;

        string strMessage = MsgInfo.Message;
        string strParam = string.Empty;

        switch (MsgInfo.EventMessageType)
        {
            case MessageInfo.eEventMessageType.eEventMessageType_KINGSWAR_RESPECT:
                {
                    var _remainTime = NrTSingleton<KingsWarManager>.Instance.GetRespectRemainTime(GAME.eKINGSWAR_REWARD_RESPECT_TYPE.TOP_RESPECT_STAGE);
                    // Any positive remaining time, even under a minute, keeps the entry running;
                    // zero or negative time sets EndRoop so DeleteMessageInfoList will not queue
                    // it again.
                    if (_remainTime.TotalMinutes > 0)
                    {
                        string strMin = Kingswar_Control_DLG.GetTimeString((long)_remainTime.TotalSeconds);
                        strParam = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1012");
                        // ReplaceParam edits strMessage in place through ref, putting the
                        // formatted remaining time into the "min" parameter.
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strParam, "min", strMin);
                    }
                    else
                    {
                        MsgInfo.EndRoop = true;
                    }
                }
                break;
        }

        // The message is written back only when the substitution changed it.
        if (MsgInfo.Message != strMessage)
            MsgInfo.Message = strMessage;
    }

    private void MessageColorSetting(MessageInfo MsgInfo)
    {
        if (MsgInfo == null ||
            string.IsNullOrEmpty(MsgInfo.Message))
            return;

        // Coloring is skipped when the text already contains the color string, so calling this on
        // every read does not wrap the text again; MessageColor must be non-null here because
        // string.Contains throws on a null argument.
        if (!MsgInfo.Message.Contains(MsgInfo.MessageColor))
        {
            MsgInfo.Message = NrTSingleton<UIDataManager>.Instance.GetString(MsgInfo.MessageColor, MsgInfo.Message);
        }

    }

    /// <summary>
    /// Maps a system message type to a text color looked up by key in CTextParser. Every branch,
    /// including default, replaces the initial base color, and unknown types get the same key as
    /// CAUTION_MESSAGE.
    /// </summary>
    public string GetColor(SYSTEM_MESSAGE_TYPE type)
    {
        CTextParser parseText = NrTSingleton<CTextParser>.Instance;

        string baseColor = parseText.GetBaseColor();

        switch (type)
        {
            case SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE:
                baseColor = parseText.GetTextColor("1107");
                break;
            case SYSTEM_MESSAGE_TYPE.NAGATIVE_MESSAGE:
                baseColor = parseText.GetTextColor("1305");
                break;
            case SYSTEM_MESSAGE_TYPE.CAUTION_MESSAGE:
                baseColor = parseText.GetTextColor("1106");
                break;
            case SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE:
                baseColor = parseText.GetTextColor("1302");
                break;
            case SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MESSAGE:
                baseColor = parseText.GetTextColor("1105");
                break;
            case SYSTEM_MESSAGE_TYPE.ADMIN_SYSTEM_MESSAGE:
                baseColor = parseText.GetTextColor("1306");
                break;
            case SYSTEM_MESSAGE_TYPE.QUEST_COMLPETE:            // 퀘스트 완료...
                baseColor = parseText.GetTextColor("1105");
                break;
            case SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE_GREEN:
                baseColor = parseText.GetTextColor("2002");
                break;
            case SYSTEM_MESSAGE_TYPE.BATTLE_SHOWTEXT_MODE4:     //전투 텍스트쇼.
                baseColor = parseText.GetTextColor("1602");
                break;
            case SYSTEM_MESSAGE_TYPE.BATTLE_RADIO_ALARM:        //전투 무전알림.
                baseColor = parseText.GetTextColor("1002");
                break;
            default:
                baseColor = parseText.GetTextColor("1106");
                break;
        }
        return baseColor;
    }

    private void DEBUG_LOG(string strLog)
    {
    }

    #endregion Local

    #region System
    /// <summary>
    /// Entries compare by exact Message text, so two entries whose Message is null also count as
    /// duplicates.
    /// </summary>
    public void AddMessageList(MessageInfo MsgInfo)    //Insert
    {
        for (int i = 0; i < GetMessageListCount(); ++i)
        {
            // A duplicate returns before anything else, so the dialog is not shown again for it.
            if (m_MessageList[i].Message == MsgInfo.Message)
                return;
        }

        //삽입위치 찾기
        int iIndex = -1;
        // Finds the first entry with a strictly larger RoopTick, so ties go after existing
        // entries; e.g. ticks [1,3,5] plus a new 3 places it at index 2, giving [1,3,3,5].
        for (int i = 0; i < m_MessageList.Count; ++i)
        {
            if (m_MessageList[i].RoopTick > MsgInfo.RoopTick)
            {
                iIndex = i;
                break;
            }
        }

        List<MessageInfo> lstBack = new List<MessageInfo>();
        if (iIndex != -1)
        {
            // The tail is taken from the end backwards into lstBack, so lstBack holds it in
            // reverse order.
            for (int i = m_MessageList.Count - 1; i >= iIndex; --i)
            {
                lstBack.Add(m_MessageList[i]);
                m_MessageList.Remove(m_MessageList[i]);
            }

            m_MessageList.Add(MsgInfo);

            // Re-adding lstBack from its last element restores the tail's original order behind
            // the new entry.
            for (int i = lstBack.Count - 1; i >= 0; --i)
                m_MessageList.Add(lstBack[i]);
        }
        else
        {
            m_MessageList.Add(MsgInfo);
        }

        DEBUG_LOG(string.Format("AddMessageList Message : {0} Type : {1} EndRoop {2}",
            MsgInfo.Message,
            MsgInfo.EventMessageType,
            MsgInfo.EndRoop));

        // While the lobby dialog is visible the entry stays queued but no dialog is shown.
        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.LOBBY_DLG))
            return;

        // Reuses the existing dialog if present, otherwise loads it; Show is called on every
        // accepted add.
        var form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENTLABEL_DLG) as EventLabel_DLG;
        if (null == form)
        {
            form = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EVENTLABEL_DLG) as EventLabel_DLG;
        }
        form.Show();
    }

    public int GetMessageListCount()
    {
        return m_MessageList.Count;
    }

    public MessageInfo GetCurMessageInfo()
    {
        return GetMessageInfoByIdx(0);
    }

    /// <summary>
    /// Only looping entries are flagged. The flag takes effect when DeleteMessageInfoList removes
    /// the entry and skips re-adding it.
    /// </summary>
    public void EndRoop(MessageInfo.eEventMessageType eType)
    {
        MessageInfo info = GetMessageInfo(eType);

        if (info == null)
            return;

        if (info.Roop)
            info.EndRoop = true;
    }

    public void DeleteMessageInfoList()
    {
        // This empty placeholder has a null Message, so the check at 243 fails and non-looping
        // entries are not re-added.
        MessageInfo info = new MessageInfo();
        if (m_CurMessageInfo == null)
            return;

        if (m_CurMessageInfo.Roop)
            info = m_CurMessageInfo;

        DEBUG_LOG(string.Format("RemoveMessageList Message : {0} Type : {1} EndRoop : {2}",
            m_CurMessageInfo.Message,
            m_CurMessageInfo.EventMessageType,
            m_CurMessageInfo.EndRoop));
        // Removal happens before re-adding so the duplicate-text check in AddMessageList does not
        // reject the same entry.
        m_MessageList.Remove(m_CurMessageInfo);

        if (!string.IsNullOrEmpty(info.Message) &&
            !info.EndRoop)
        {
            // StartTime is reset from Unity's realtimeSinceStartup. AddMessageList re-sorts the
            // entry by RoopTick and shows the dialog again.
            info.StartTime = Time.realtimeSinceStartup;
            AddMessageList(info);
        }

        m_CurMessageInfo = null;

    }

    /// <summary>
    /// Must be called before DeleteMessageInfoList, which does nothing while this is null.
    /// </summary>
    public void SetCurMessageInfo(MessageInfo Info)
    {
        m_CurMessageInfo = Info;
    }

    #endregion System
}
