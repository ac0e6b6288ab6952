/*
 * Lets the player choose how many fixed-size fund donations to make, shows the total cost and the
 * guild coin it would earn, and sends the total on OK. SetComponent reads the per-unit amount and
 * caps the unit count at 100 or at what the character's money covers. The plus button, the minus
 * button and the slider all route through SetCount. SetCount stores the count, rewrites the labels
 * and moves the slider unless the slider itself made the change. ClickOk sends per-unit amount
 * times count and closes.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

public class NewGuild_Fund_MsgBoxDlg : Form
{
    const int MAX_FUND_COUNT = 100;

    Label m_lbCount;
    Label m_lbNotice2;

    Button m_btMinus;
    Button m_btPlus;

    HorizontalSlider m_slider;
    Button m_btOk;
    Button m_btCancel;
    Label m_lbCanGetGuildCoin;

    int m_CurFundCount = 0;
    /// <summary>
    /// Money per donation unit; SetComponent replaces this default with the value from
    /// NewGuildManager.
    /// </summary>
    long m_FundDonation = 1000000;

    /// <summary>
    /// Stays at 100 when the character info is null.
    /// </summary>
    int m_MaxFundCount = MAX_FUND_COUNT;

    public override void InitializeComponent()
    {
        UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        fileManager.LoadFileAll(ref form, "NewGuild/DLG_NewGuild_Fund_MsgBox", G_ID.NEWGUILD_FUND_DLG, true);
        SetScreenCenter();
        ShowBlackBG(0.5f);
    }

    public override void SetComponent()
    {
        m_FundDonation = NrTSingleton<NewGuildManager>.Instance.GetFundDonation();

        m_lbCount = GetControl("LB_Num") as Label;
        m_lbNotice2 = GetControl("LB_Notice2") as Label;

        m_btMinus = GetControl("Btn_Minus") as Button;
        m_btMinus.AddValueChangedDelegate(ClickMinus);

        m_btPlus = GetControl("Btn_Plus") as Button;
        m_btPlus.AddValueChangedDelegate(ClickPlus);

        m_slider = GetControl("HSlider_HSlider21") as HorizontalSlider;
        m_slider.SetValueChangedDelegate(ClickSlider);

        m_btOk = GetControl("Button_ok") as Button;
        m_btOk.AddValueChangedDelegate(ClickOk);
        m_btCancel = GetControl("Button_cancel") as Button;
        m_btCancel.AddValueChangedDelegate(ClickCancel);

        m_lbCanGetGuildCoin = GetControl("LB_GetCoin") as Label;

        NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if(kMyChar != null)
        {
            // Example: 350,000,000 money at 1,000,000 per unit gives 350 affordable units, capped
            // to 100; 2,500,000 money gives 2.
            long userFundCount = kMyChar.m_Money / m_FundDonation;
            m_MaxFundCount = (int)(MAX_FUND_COUNT < userFundCount ? MAX_FUND_COUNT : userFundCount);
        }

        SetCount(0);
    }

    void SetCount(int count, bool setSlide = true)
    {
        // Counts above the cap are ignored, not clamped, so plus at the cap does nothing.
        if (count > m_MaxFundCount)
            return;

        m_CurFundCount = count;
        m_lbCount.SetText(count.ToString());

        string strText = string.Empty;
        // Example: 3 units at 1,000,000 each gives a total of 3,000,000.
        long lSumFundCopper    = m_FundDonation * count;
        long lCanExchangeCoin    = 0;
        // A rate of zero or below leaves the exchange amount at 0 and avoids dividing by it.
        if(NrTSingleton<NewGuildManager>.Instance.GetFundExchangeRate() > 0)
        {
            lCanExchangeCoin = lSumFundCopper / NrTSingleton<NewGuildManager>.Instance.GetFundExchangeRate();
        }
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("232"),
            "count1", ANNUALIZED.Convert(lSumFundCopper),
            "count2", lCanExchangeCoin);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2566"),
                                                        "count", "0");
        // This label is set again further down with the guild coin text, and that later SetText is
        // the one left showing.
        m_lbCanGetGuildCoin.SetText(strText);

        string strText2 = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText2, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3686"),
                                                        "count", ANNUALIZED.Convert(lSumFundCopper));
        m_lbNotice2.SetText(strText2);

        long maxGuildCoin = 0;
        int iReceiveCount = 0;
        MEMBER_DAILYRESET_INFO kMemberDailyResetInfo = NrTSingleton<NewGuildManager>.Instance.GetMemberDailyResetInfo();
        if (kMemberDailyResetInfo != null)
        {
            NEWGUILD_CONSTANT kConstData = NewGuildConstant_Manager.GetInstance().GetData(eNEWGUILD_CONSTANT.GUILD_COIN_DAY_MAX_COUNT);
            if (kConstData != null && kConstData.i64Value > 0)
            {
                maxGuildCoin = kConstData.i64Value;
                // Remaining guild coin today is the daily maximum minus what was already received,
                // floored at 0; for example, a maximum of 10 with 7 received leaves 3.
                iReceiveCount = (int)maxGuildCoin - kMemberDailyResetInfo.ui8GetTodayGuildCoin;
                if (iReceiveCount < 0) iReceiveCount = 0;
            }
        }

        int itmpGetGuildCoin = 0;       
        NEWGUILD_CONSTANT kConstData26 = NewGuildConstant_Manager.GetInstance().GetData(eNEWGUILD_CONSTANT.GUILD_COIN_FUND_DONATION_COUNT);
        if(count > 0 && kConstData26 != null)
        {
            // Example: a total of 3,000,000 with a constant of 1,000,000 gives 3 coins, cut to 2
            // if only 2 remain today; the cut applies only when a daily maximum was found.
            itmpGetGuildCoin = (int)(lSumFundCopper / kConstData26.i64Value);
            if (maxGuildCoin > 0 && iReceiveCount < itmpGetGuildCoin)
            {
                itmpGetGuildCoin = iReceiveCount;
            }
        }
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4566"),
                                                        "count", itmpGetGuildCoin.ToString());
        m_lbCanGetGuildCoin.SetText(strText);

        if (setSlide)
        {
            // The change delegate is switched off before Value is written, so moving the slider
            // from code does not run ClickSlider.
            m_slider.CallChangeDelegate = false;
            // Example: a count of 25 with a cap of 100 puts the slider at 0.25; a cap of 0 puts it
            // at 0.
            m_slider.Value = m_MaxFundCount > 0 ? (float)count / (float)m_MaxFundCount : 0f;
        }
    }

    void ClickSlider(IUIObject obj)
    {
        // Example: a slider value of 0.257 with a cap of 100 truncates to 25; any slider position
        // picks at least 1, unless the cap is 0.
        int count = (int)(m_slider.Value * m_MaxFundCount);
        if (count <= 0) count = 1;
        if (count > m_MaxFundCount) count = m_MaxFundCount;

        // Passes false so the slider is not snapped to the truncated count while it is being
        // dragged.
        SetCount(count, false);
    }

    public void ClickPlus(IUIObject obj)
    {
        SetCount(m_CurFundCount + 1);
    }

    public void ClickMinus(IUIObject obj)
    {
        // Keeps the count from going below zero, since SetCount checks only the upper bound.
        if (m_CurFundCount <= 0)
            return;

        SetCount(m_CurFundCount - 1);
    }

    public void ClickCancel(IUIObject obj)
    {
        Close();
    }

    public void ClickOk(IUIObject obj)
    {
        if (m_CurFundCount <= 0)
            return;

        // Money is checked against one unit only; the chosen count was already limited by the
        // money the character had when the dialog opened.
        if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money < NrTSingleton<NewGuildManager>.Instance.GetFundDonation())
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("89"));
            return;
        }

        // Sends the total amount, such as 3,000,000 for 3 units, not the unit count.
        NrTSingleton<NewGuildManager>.Instance.Send_GS_NEWGUILD_DONATION_FUND_REQ(m_FundDonation * m_CurFundCount);
        Close();
    }
}
