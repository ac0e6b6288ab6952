/*
 * Shows details of one clicked abyss floor: the title, the boss with its HP, tip and weapon limit,
 * and the first-clear and daily rewards. It also lets the player challenge the floor they have
 * reached. The caller supplies three floors to SetFloorInfo: the clicked floor, the floor now open
 * for challenge, and the highest floor whose daily reward was taken. Each label's state comes from
 * comparing the clicked floor with the other two. The challenge button sends the stored challenge
 * floor to request the lobby. The reward buttons carry their item in the data field, so
 * OnClickItem can open a tooltip.
 */
using UnityEngine;
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

public class BabelAbyss_FloorInfo : Form
{
    private Button m_btChallenge;
    private Button m_btClose;
    private Label m_lbTitle;
    private DrawTexture m_dtVictory;
    private DrawTexture m_dtVictoryBG;
    private DrawTexture m_dtBossInfo;
    private Label m_lbBossName;
    private Label m_lbBossTip;
    private Label m_lbBossHP;
    private DrawTexture m_dtBossHP;
    private Label m_lbRewardGold;

    private Button m_btFirstReward;
    private Button m_btDailyReward;
    private ItemTexture m_itFirstReward;
    private ItemTexture m_itDailyReward;

    private Label m_lbFirstReward;
    private Label m_lbDailyReward;

    private DrawTexture m_dtFirstReward_GetFinish;
    private DrawTexture m_dtDailyReward_GetFinish;

    private Label m_lbFirstReward_GetFinish;
    private Label m_lbDailyReward_GetFinish;
    private Label m_lbItemLimit;
    /// <summary>
    /// Set by SetFloorInfo; the challenge request sends this value, not the clicked floor.
    /// </summary>
    private Int16 m_i16Challengefloor;

    public BabelAbyss_FloorInfo()
    {
    }

    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelAbyss/dlg_BabelAbyssInfo", G_ID.DLG_BABELABYSS_INFO, true);
        base.ShowBlackBG(0.5f);
        base.BLACK_BG.RemoveValueChangedDelegate(CloseForm);
    }

    public override void SetComponent()
    {
        m_btChallenge = GetControl("btn_Challenge") as Button;
        m_btChallenge.AddValueChangedDelegate(BtClickChalleng);
        m_btClose = GetControl("Button_cancel") as Button;
        m_btClose.AddValueChangedDelegate(CloseForm);
        m_lbTitle = GetControl("Label_title") as Label;
        m_dtVictory = GetControl("DT_Victory") as DrawTexture;
        m_dtVictoryBG = GetControl("DT_VictoryBG") as DrawTexture;
        m_dtBossInfo = GetControl("DT_BossInfo") as DrawTexture;
        m_lbBossName = GetControl("LB_BossName") as Label;
        m_lbBossTip = GetControl("LB_BossTip") as Label;
        m_lbBossHP = GetControl("LB_BossHP") as Label;
        m_dtBossHP = GetControl("DT_BossHP_BG2") as DrawTexture;
        m_lbRewardGold = GetControl("LB_Gold") as Label;
        m_btFirstReward = GetControl("BTN_FirstRewardInfo") as Button;
        m_btDailyReward = GetControl("BTN_RewardInfo") as Button;
        m_itFirstReward = GetControl("ItemTexture_first_reward2") as ItemTexture;
        m_itDailyReward = GetControl("ItemTexture_bonus_reward2") as ItemTexture;
        m_lbFirstReward = GetControl("Label_first_reward2") as Label;
        m_lbDailyReward = GetControl("Label_daily_reward") as Label;
        m_dtFirstReward_GetFinish = GetControl("DT_Get") as DrawTexture;
        m_lbFirstReward_GetFinish = GetControl("LB_Get") as Label;
        m_dtDailyReward_GetFinish = GetControl("DT_Get_2") as DrawTexture;
        m_lbDailyReward_GetFinish = GetControl("LB_Get2") as Label;
        m_lbItemLimit = GetControl("LB_ItemLimit") as Label;

        SetLocation(GetLocationX(), GetLocationY(), GetLocation().z - 10.0f);
        SetScreenCenter();
    }

    public void BtClickChalleng(IUIObject obj)
    {
        // Players below the unlock level for this content get a centered notice naming the
        // required level, and no request is sent.
        if (!NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.ePIC_TYPE_BABELABYSS))
        {
            string strMessage = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage,
                                                                NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("996"),
                                                                "level",
                                                                NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(GAME.ePLAYERACHIEVEMENT_CONTENTTYPE.ePIC_TYPE_BABELABYSS));

            Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.CENTER_1);

            return;
        }
        // The challenge button is enabled only when the clicked floor equals the challenge floor,
        // so the floor sent here matches the floor being viewed.
        GS_BABELABYSS_GOLOBBY_REQ req = new GS_BABELABYSS_GOLOBBY_REQ();
        req.i16Floor = m_i16Challengefloor;
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELABYSS_GOLOBBY_REQ, req);
    }

    public void BtClickCancel(IUIObject obj)
    {
        Close();
    }

    public void SetFloorInfo(Int16 clickfloor, Int16 challengefloor, Int16 rewardfloor)
    {
        m_i16Challengefloor = challengefloor;
        string text = string.Empty;
        
        string format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4694");
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format, "floor", clickfloor.ToString());
        m_lbTitle.SetText(text);

        BabelAbyss_Info info = NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssInfo(clickfloor);
        if (null != info)
        {
            // Picks one of three states. For example, with challenge floor 7, floor 5 counts as
            // cleared: victory marks are shown, HP reads 0, the HP bar width is zero and the
            // button is off. Floor 7 shows full HP with the button on. Floor 9 shows full HP with
            // the button off.
            if (clickfloor < challengefloor)
            {
                m_dtVictory.Visible = true;
                m_dtVictoryBG.Visible = true;
                format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4489");
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format, "count1", ANNUALIZED.Convert(0));
                m_dtBossHP.SetSize(0.0f, m_dtBossHP.GetSize().y);
                m_btChallenge.SetEnabled(false);
            }
            else
            {
                if (clickfloor == challengefloor)
                {
                    m_dtVictory.Visible = false;
                    m_dtVictoryBG.Visible = false;
                    format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4489");
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format, "count1", ANNUALIZED.Convert(info.m_nBossMaxHp));
                    m_btChallenge.SetEnabled(true);
                }
                else
                {
                    m_dtVictory.Visible = false;
                    m_dtVictoryBG.Visible = false;
                    format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4489");
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format, "count1", ANNUALIZED.Convert(info.m_nBossMaxHp));
                    m_btChallenge.SetEnabled(false);
                }
            }

            m_lbBossHP.SetText(text);

            NrCharKindInfo characterInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfoFromCode(info.m_strBossCharCode);
            // An unresolved boss kind returns from the whole method, so the tip, item limit and
            // both reward sections are left unchanged.
            if (characterInfo == null)
            {
                return;
            }
            m_dtBossInfo.SetTexture(eCharImageType.SLOT, characterInfo.GetCharKind(), 0, string.Empty);
            m_lbBossName.SetText(characterInfo.GetName());

            // Unlike the battle dialog, the explanation text is looked up here even when
            // m_nExplain is zero or negative.
            format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(info.m_nExplain.ToString());
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format,
                                                                    "targetname",characterInfo.GetName());
            m_lbBossTip.SetText(text);

            format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4498");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format, "item", NrTSingleton<ItemManager>.Instance.GetWeaponTypeName(info.m_eWeaponType));
            m_lbItemLimit.SetText(text);
        }



        // Rewards are looked up even when the floor info above was missing. Only an unresolved
        // boss kind skips this part.
        BabelAbyss_Reward reward = NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssReward(clickfloor);

        if (null != reward)
        {
            format = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4490");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, format, "count", ANNUALIZED.Convert(reward.m_nFirst_RewardGold));
            m_lbRewardGold.SetText(text);

            GAME.ITEM firstReward = new GAME.ITEM();
            firstReward.m_nItemUnique = reward.m_nFirst_RewardItem;
            firstReward.m_nItemNum = reward.m_nFirst_RewardItem_Num;
            // The item is stored in the button's data field so that OnClickItem can read it back
            // for the tooltip.
            m_btFirstReward.data = firstReward;
            m_btFirstReward.Click += new EZValueChangedDelegate(OnClickItem);
            m_itFirstReward.SetItemTexture(firstReward);
            m_lbFirstReward.SetText(NrTSingleton<ItemManager>.Instance.GetName(firstReward));

            GAME.ITEM dailyReward = new GAME.ITEM();
            dailyReward.m_nItemUnique = reward.m_nDaily_RewardItem;
            dailyReward.m_nItemNum = reward.m_nDaily_RewardItem_Num;
            m_btDailyReward.data = dailyReward;
            m_btDailyReward.Click += new EZValueChangedDelegate(OnClickItem);
            m_itDailyReward.SetItemTexture(dailyReward);
            m_lbDailyReward.SetText(NrTSingleton<ItemManager>.Instance.GetName(dailyReward));

            // The first-clear reward is marked as taken exactly for floors already cleared, the
            // same test that shows the victory marks.
            if (clickfloor < challengefloor)
            {
                m_dtFirstReward_GetFinish.Visible = true;
                m_lbFirstReward_GetFinish.Visible = true;
            }
            else
            {
                m_dtFirstReward_GetFinish.Visible = false;
                m_lbFirstReward_GetFinish.Visible = false;
            }

            // The daily reward is marked as taken for every floor up to and including rewardfloor;
            // for example, with rewardfloor 6, floors 1 through 6 show the mark.
            if (clickfloor <= rewardfloor)
            {
                m_dtDailyReward_GetFinish.Visible = true;
                m_lbDailyReward_GetFinish.Visible = true;
            }
            else
            {
                m_dtDailyReward_GetFinish.Visible = false;
                m_lbDailyReward_GetFinish.Visible = false;
            }
        }

    }

    private void OnClickItem(IUIObject obj)
    {
        // Reads the item through the drag-drop interface's Data; anything that is not a GAME.ITEM
        // ends the handler without a tooltip.
        GAME.ITEM _ItemData = (((IEZDragDrop)obj).Data) as GAME.ITEM;

        if (null == _ItemData)
        {
            return;
        }

        ItemTooltipDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
        if (null != dlg)
        {
            // Passes this dialog's window id to the tooltip.
            dlg.Set_Tooltip((G_ID)base.WindowID, _ItemData, null, false);
        }
    }
}
