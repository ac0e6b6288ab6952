/*
 * Builds the Facebook invite-reward dialog and keeps its reward slots in step with the invite
 * reward table and the character's saved progress. SetComponent wires the two buttons, makes one
 * RewardItem per table row and fills each slot's label, item texture and hidden check mark through
 * RewardItemSetting. SetCount then reads one packed sub-data value, RESERVE_05, from the
 * character. It shows the invite count and checks the first slots for rewards already taken. Both
 * buttons send the same request packet and differ only by its type byte; the invite button also
 * calls InviteUser.
 */
using System.Collections;
using UnityForms;

public class Facebook_InviteReward_DLG : Form
{
    //    프리팹에 설정한 보여지는 아이템의 갯수.
    private const int REWARD_ITEMCOUNT = 5;
    private const int REPLACE_REWARDCOUNT = 1000;

    /// <summary>
    /// Groups the count label, check mark and item texture that make up one reward slot of the
    /// prefab.
    /// </summary>
    class RewardItem
    {
        private Label lbItem;
        private DrawTexture dtCheck;
        private ItemTexture itItem;

        /// <summary>
        /// The index is 1-based, so slot 0 looks up controls such as "LB_Count1", matching the i +
        /// 1 passed from SetComponent.
        /// </summary>
        public RewardItem(Form _form, int index)
        {
            lbItem = _form.GetControl("LB_Count" + index.ToString()) as Label;
            dtCheck = _form.GetControl("DT_Check" + index.ToString()) as DrawTexture;
            itItem = _form.GetControl("ItemTexture_Reward" + index.ToString()) as ItemTexture;
        }

        public Label GetLabel()
        {
            return lbItem;
        }

        public DrawTexture GetCheck()
        {
            return dtCheck;
        }

        public ItemTexture GetItemTexutre()
        {
            return itItem;
        }
    }

    //    보여져야 할 아이템
    private RewardItem[] aRewardItem = new RewardItem[REWARD_ITEMCOUNT];
    private Button btGetReward;
    //    초대 버튼.
    private Button btInvite;
    private Label lbInviteCount;

    /// <summary>
    /// Scaling is turned on before LoadFileAll so the loaded layout uses it.
    /// </summary>
    public override void InitializeComponent()
    {
        UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        base.Scale = true;
        fileManager.LoadFileAll(ref form, "community/dlg_invite_fbfriend", G_ID.INVITE_REWARD, false);
    }

    public override void SetComponent()
    {
        base.SetScreenCenter();

        btGetReward = GetControl("BT_Get_Reward") as Button;
        btGetReward.Click = ClickGetReward;

        btInvite = GetControl("BT_FBInvite") as Button;
        btInvite.Click = ClickInviteButton;

        lbInviteCount = GetControl("LB_InviteCNT") as Label;

        ICollection reward = NrTSingleton<NrBaseTableManager>.Instance.GetAllFacebookInviteRewardInfo();
        // One slot object is made per table row, in the same order RewardItemSetting and SetCheck
        // later walk the table.
        for (int i = 0; i < reward.Count; i++)
        {
            aRewardItem[i] = new RewardItem(this, i + 1);
        }

        // IsLinkFacebook returns true here, so layer 3 is shown and the slots are filled.
        if (IsLinkFacebook())
        {
            this.SetShowLayer(2, false);
            this.SetShowLayer(3, true);

            RewardItemSetting();
        }

        else
        {
            this.SetShowLayer(2, true);
            this.SetShowLayer(3, false);
        }

        ShowBlackBG(1.0f);

        // Detaches CloseForm from the background's value-changed delegate, so changes on the
        // background no longer call CloseForm.
        if (null != BLACK_BG)
            BLACK_BG.RemoveValueChangedDelegate(this.CloseForm);

        // Runs after RewardItemSetting, which hides every check, so only rewards already taken end
        // up checked.
        SetCount();
    }

    // ndt에 설정된 내용을 필요로 하는 곳에 셋팅.
    public void RewardItemSetting()
    {
        ICollection rewardNdt = NrTSingleton<NrBaseTableManager>.Instance.GetAllFacebookInviteRewardInfo();

        // Stops before touching the slots unless the table has exactly five rows, the number of
        // slots in the prefab.
        if (rewardNdt.Count != REWARD_ITEMCOUNT)
        {
            UnityEngine.Debug.LogError("ndt의 설정한 아이템 갯수와 다릅니다. Count : " + rewardNdt.Count);
            return;
        }

        string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3792");

        int cnt = 0;
        foreach (FACEBOOK_INVITEREWARD_INFO info in rewardNdt)
        {
            string rewardItemText = string.Empty;
            string strItemName = string.Empty;

            ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(info.nItemUnique);
            if (null == itemInfo)
            {
                strItemName = "Not Exist : " + info.nItemUnique;
            }

            else
            {
                strItemName = itemInfo.m_strEnglishName;
            }

            // Fills the "3792" text, for example invite count 3, item name and count 2, into the
            // slot's label.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref rewardItemText, strText
                , "InviteCNT", info.nInviteCount
                , "ItemUnique", strItemName
                , "ItemNum", info.nItemNum);

            //text 적용.
            aRewardItem[cnt].GetLabel().Text = rewardItemText;

            //체크 텍스처 무조건 비활성화
            aRewardItem[cnt].GetCheck().Visible = false;

            //아이템 텍스처 적용.
            aRewardItem[cnt].GetItemTexutre().SetItemTexture(info.nItemUnique);

            ++cnt;
        }
    }

    public void SetCount()
    {
        // With no character info, both getters return -1. The label then shows -1, and SetCheck
        // checks nothing because no index is below -1.
        SetInviteCount(GetInviteCount());
        SetCheck(GetRewardCount());
    }

    private void SetInviteCount(int inviteCount)
    {
        string strText = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3793"), "count", inviteCount);

        lbInviteCount.SetText(strText);
    }

    private void SetCheck(int rewardCount)
    {
        ICollection rewardNdt = NrTSingleton<NrBaseTableManager>.Instance.GetAllFacebookInviteRewardInfo();

        if (rewardNdt.Count != REWARD_ITEMCOUNT)
        {
            UnityEngine.Debug.LogError("ndt의 설정한 아이템 갯수와 다릅니다. Count : " + rewardNdt.Count);
            return;
        }

        int cnt = 0;
        // Only turns checks on, never off, so it relies on RewardItemSetting having hidden them.
        // For rewardCount 2, slots 0 and 1 get checked.
        foreach (FACEBOOK_INVITEREWARD_INFO info in rewardNdt)
        {
            if (cnt < rewardCount)
            {
                aRewardItem[cnt].GetCheck().Visible = true;
            }
            ++cnt;
        }
    }

    private void ClickGetReward(IUIObject obj)
    {
        PROTOCOL.GAME.GS_FACEBOOK_INVITEREWARD_REQ pkNetSend = new PROTOCOL.GAME.GS_FACEBOOK_INVITEREWARD_REQ();
        // Type 1 here, and type 0 in ClickInviteButton, are the only difference between the two
        // requests.
        pkNetSend.i8Type = 1;
        PROTOCOL.SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_FACEBOOK_INVITEREWARD_REQ, pkNetSend);
    }

    private void ClickInviteButton(IUIObject obj)
    {
        PROTOCOL.GAME.GS_FACEBOOK_INVITEREWARD_REQ pkNetSend = new PROTOCOL.GAME.GS_FACEBOOK_INVITEREWARD_REQ();
        pkNetSend.i8Type = 0;
        PROTOCOL.SendPacket.GetInstance().SendObject((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_FACEBOOK_INVITEREWARD_REQ, pkNetSend);

        NmFacebookManager.instance.InviteUser();
    }

    private bool IsLinkFacebook()
    {
        return true;
    }

    private int GetInviteCount()
    {
        NrMyCharInfo info = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == info)
            return -1;

        // The value packs two numbers: for 3004, GetInviteCount gives 3004 % 1000 = 4 invites and
        // GetRewardCount gives 3004 / 1000 = 3 rewards taken.
        int rewardValue = (int)info.GetCharSubData(GAME.eCHAR_SUBDATA.RESERVE_05);

        // 초대 횟수를 추출 1000 나머지를 구하면 횟수.
        int count = rewardValue % REPLACE_REWARDCOUNT;

        return count;
    }

    private int GetRewardCount()
    {
        NrMyCharInfo info = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == info)
            return -1;

        int rewardValue = (int)info.GetCharSubData(GAME.eCHAR_SUBDATA.RESERVE_05);

        // 횟수별 보상을 추출. 1000으로 나누면 해당 횟수만큼 보상을 받은 것.
        int rewardCount = rewardValue / REPLACE_REWARDCOUNT;

        return rewardCount;
    }
}
