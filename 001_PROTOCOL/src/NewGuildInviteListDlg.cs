using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;

/// <summary>
/// Dialog listing characters that can be invited to the guild. Entries arrive into a reserve queue
/// and are shown in batches of at most ten.
/// </summary>
public class NewGuildInviteListDlg : Form
{
    private NewListBox m_nlbRecommandList;
    private Button m_btInvite;
    private Button m_btRefresh;

    /// <summary>
    /// Queue of received entries not yet shown. AddData appends to the back and SetNewList drains
    /// it from the front.
    /// </summary>
    private List<GS_NEWGUILD_INVITE_LIST_ACK_SUB> m_listReserveData = new List<GS_NEWGUILD_INVITE_LIST_ACK_SUB>();
    /// <summary>
    /// Entries on screen now, at most ten. They are replaced as a whole on each SetNewList that
    /// finds reserve data.
    /// </summary>
    private List<GS_NEWGUILD_INVITE_LIST_ACK_SUB> m_listcurData = new List<GS_NEWGUILD_INVITE_LIST_ACK_SUB>();

    public override void InitializeComponent()
    {
        UIBaseFileManager instance = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        form.Scale = true;
        instance.LoadFileAll(ref form, "NewGuild/dlg_newguild_invitelist", G_ID.GUILD_INVITE_DLG, true);
        SetScreenCenter();
    }

    public override void SetComponent()
    {
        m_nlbRecommandList =
            GetControl("NLB_Guildinvite") as NewListBox;

        m_btInvite =
            GetControl("Button_GuildInvite") as Button;
        m_btInvite.Click +=
            OnClickInvite;

        m_btRefresh =
            GetControl("Button_refresh") as Button;
        m_btRefresh.Click +=
            OnClickRefresh;

        // Requests the candidate list as soon as the controls are bound and their click handlers
        // attached.
        Send_GS_NEWGUILD_INVITE_LIST_REQ();
    }

    public void AddData(GS_NEWGUILD_INVITE_LIST_ACK_SUB data)
    {
        // Queues a fresh object filled through CopyTo, not the caller's instance.
        GS_NEWGUILD_INVITE_LIST_ACK_SUB CopyData = new GS_NEWGUILD_INVITE_LIST_ACK_SUB();
        data.CopyTo(CopyData);
        m_listReserveData.Add(CopyData);
    }

    public void SetNewList()
    {
        // With nothing in reserve, the list asks the server again and leaves the current rows on
        // screen untouched.
        if (m_listReserveData.Count <= 0)
        {
            Send_GS_NEWGUILD_INVITE_LIST_REQ();
            return;
        }
        m_listcurData.Clear();
        m_nlbRecommandList.Clear();
        // Moves up to ten entries from the front of the reserve. For example, with 23 reserved,
        // successive calls show 10, 10, then 3, and the fourth call finds the reserve empty and
        // sends a request.
        for (int i = 0; i < 10; ++i)
        {
            if (0 >= m_listReserveData.Count)
            {
                break;
            }
            m_listcurData.Add(m_listReserveData[0]);
            // The removed element is the same reference just taken from index 0, so the front
            // entry is the one removed.
            m_listReserveData.Remove(m_listReserveData[0]);
        }

        for (int i = 0; i < m_listcurData.Count; ++i)
        {
            GS_NEWGUILD_INVITE_LIST_ACK_SUB info = m_listcurData[i];

            NewListItem item = new NewListItem(m_nlbRecommandList.ColumnNum, true, string.Empty);
            item.Data = info;

            CostumeDrawTextureInfo _CostumeDrawInfo = new CostumeDrawTextureInfo();
            _CostumeDrawInfo.imageType = eCharImageType.SMALL;
            _CostumeDrawInfo.charKind = info.i32FaceCharKind;
            // The portrait is drawn with grade -1 and the costume portrait path looked up from the
            // entry's costume unique.
            _CostumeDrawInfo.grade = -1;
            _CostumeDrawInfo.costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(info.i32FaceCharCostumeUnique);
            item.SetListItemData(1, _CostumeDrawInfo);

            item.SetListItemData(3, ANNUALIZED.Convert(info.i64FightPower));
            item.SetListItemData(4, TKString.NEWString(info.szCharName));
            item.SetListItemData(8, info.i8AchievementLevel.ToString());

            // Seconds elapsed since the character's last connection, from which the column 9 text
            // is built.
            long sec = PublicMethod.GetCurTime() - info.tmLastConnect;

            string strDisplayConnectString = "";
            long dayCount = PublicMethod.GetTotalDayFromSec(sec);
            long hourCount = PublicMethod.GetHourFromSec(sec);
            long minuteCount = PublicMethod.GetMinuteFromSec(sec);
            // Only the largest positive unit is shown: days, else hours, else minutes. Minutes are
            // used even when the count is zero.
            if (dayCount > 0)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDisplayConnectString, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2173"), "count", dayCount);
            }
            else if (hourCount > 0)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDisplayConnectString, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2172"), "count", hourCount);
            }
            else
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDisplayConnectString, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2171"), "count", minuteCount);
            }

            item.SetListItemData(9, strDisplayConnectString);

            m_nlbRecommandList.Add(item);
        }
        // Layout is refreshed once, after every row has been added.
        m_nlbRecommandList.RepositionItems();
    }

    public void Send_GS_NEWGUILD_INVITE_LIST_REQ()
    {
        GS_NEWGUILD_INVITE_LIST_REQ Send = new GS_NEWGUILD_INVITE_LIST_REQ();
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_INVITE_LIST_REQ, Send);
    }

    public void OnClickInvite(IUIObject obj)
    {
        // A click with no selection, or a selection without attached data, does nothing.
        if (m_nlbRecommandList.SelectedItem == null || m_nlbRecommandList.SelectedItem.Data == null)
        {
            return;
        }
        GS_NEWGUILD_INVITE_LIST_ACK_SUB data = m_nlbRecommandList.SelectedItem.Data as GS_NEWGUILD_INVITE_LIST_ACK_SUB;
        if (data == null)
        {
            return;
        }

        PROTOCOL.GAME.GS_NEWGUILD_INVITE_REQ packet = new PROTOCOL.GAME.GS_NEWGUILD_INVITE_REQ();
        // The invite names its target only by the selected entry's character name.
        packet.strCharName = data.szCharName;
        PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_INVITE_REQ, packet);
    }

    public void OnClickRefresh(IUIObject obj)
    {
        // Refresh shows the next batch from the reserve. It only contacts the server once the
        // reserve is exhausted.
        SetNewList();
    }
}
