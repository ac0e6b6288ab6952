/*
 * Runs the married-couple status dialog. SetComponent fills it once from the wedding system's
 * info: elapsed days, the wedding date, both partners' names and their small portraits, plus the
 * divorce and attendance-reward buttons. Each portrait's char kind comes from
 * GetChangeManCharKind, which maps a kind onto the per-gender face kind from the wedding constants
 * and keeps its combine level. Update then polls a character detail every two seconds and enables
 * or disables the reward button from it. The divorce button only sends a check request packet.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.LOGIN;

public class WeddingMarriedMainDLG : Form
{
    /// <summary>
    /// Seconds of real time between polls in Update.
    /// </summary>
    const float FORM_UPDATE_TICK = 2f;
    
    #region Control Var Define
    private Toolbar m_MainTab = null;

    private Button m_Btn_AttendanceItemGet = null;
    #endregion

    /// <summary>
    /// The next real time at which Update polls; it starts at 0, so the first Update polls at once.
    /// </summary>
    private float m_fUpdateTick;

    public WeddingMarriedMainDLG()
	{
	}

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "wedding/DLG_WeddingMarried_Main", G_ID.WEDDING_MARRIED_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
        // 베이스 클래스 참조
        base.SetComponent();

        Label Title = GetControl("Label_Title") as Label;
        Title.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110005"));

        m_MainTab = GetControl("ToolBar_00") as Toolbar;
        (m_MainTab.Control_Tab[0] as UIRadioBtn).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110024");

        string fontText = string.Empty;
        string tempText = string.Empty;

        CWeddingSystem.WEDDING_INFO weddingInfo = CWeddingSystem.Instance.GetWeddingInfo();
        // Only the year, month and day of this due date are shown.
        System.DateTime dayDue = PublicMethod.GetDueDate(weddingInfo.i64WeddingDate);
        
        Label Day = GetControl("Label_Day") as Label;
        fontText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110020");
        // tempText is reused for each label, and ReplaceParam rewrites it by ref from the
        // localized format; here the elapsed day count fills param1.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref tempText, fontText, "param1", weddingInfo.i32ElapsedDay);
        Day.SetText(tempText);

        Label WeddingDay = GetControl("Label_WeddingDay") as Label;
        fontText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110019");
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref tempText, fontText, "param1", dayDue.Year, "param2", dayDue.Month, "param3", dayDue.Day);
        WeddingDay.SetText(tempText);

        Label Anniversary = GetControl("Label_Anniversary") as Label;
        Anniversary.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110022"));

        Button divorce = GetControl("Button_Divorce") as Button;
        divorce.Click += OnClickDivorce;

        Label Divorce1 = GetControl("Label_Divorce1") as Label;
        Divorce1.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("110026"));

        // These hold the char kinds for the two portraits. When i32Gender is neither 1 nor 2, both
        // kinds stay 0 and both names stay empty. A side also stays 0 when no leader is found.
        int man = 0;
        int woman = 0;
        string sManName = string.Empty;
        string sWomanName = string.Empty;

        // With gender 1 the local character fills the man's side and the stored couple name and
        // char kind fill the woman's side; gender 2 swaps the sides.
        if (weddingInfo.i32Gender == 1)
        {
            sManName = NrTSingleton<NkCharManager>.Instance.GetChar(1).GetCharName();
            sWomanName = weddingInfo.strCoupleName; // 배우자이름 시트에 없슴

            NrSoldierList sList = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierList();
            if (sList != null)
            {
                // Scans soldier slots 0 to 5 for a leader; if more than one slot reports a leader,
                // the last one found wins.
                for (int i = 0; i < 6; ++i)
                {
                    NkSoldierInfo sinfo = sList.GetSoldierInfo(i);
                    if (sinfo != null && sinfo.IsLeader())
                    {
                        man = GetChangeManCharKind(WeddingGenderData.eGenderType.eGenderType_Man, sinfo.GetCharKind());
                    }
                }
            }
            woman = GetChangeManCharKind(WeddingGenderData.eGenderType.eGenderType_Female, weddingInfo.i32CoupleCharKind);
        }
        ///남자는 배우자이름 예약아이디, 여자는 내 캐릭터 이름
        else if (weddingInfo.i32Gender == 2)
        {
            sManName = weddingInfo.strCoupleName;
            sWomanName = NrTSingleton<NkCharManager>.Instance.GetChar(1).GetCharName();

            NrSoldierList fList = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierList();
            if (fList != null)
            {
                for (int i = 0; i < 6; ++i)
                {
                    NkSoldierInfo sinfo = fList.GetSoldierInfo(i);
                    if (sinfo != null && sinfo.IsLeader())
                    {
                        woman = GetChangeManCharKind(WeddingGenderData.eGenderType.eGenderType_Female, sinfo.GetCharKind());
                    }
                }
            }
            // The partner's kind goes through the same per-gender mapping as the local leader, so
            // both portraits use face kinds.
            man = GetChangeManCharKind(WeddingGenderData.eGenderType.eGenderType_Man, weddingInfo.i32CoupleCharKind);
        }

        Label ManName = GetControl("Label_ManName") as Label;
        ManName.SetText(sManName);

        Label WomanName = GetControl("Label_WomanName") as Label;
        WomanName.SetText(sWomanName);

        DrawTexture ring = GetControl("DrawTexture_Ring") as DrawTexture;
        ring.SetTextureFromBundle("UI/wedding/wedding_ring");

        DrawTexture dtMan = GetControl("DT_MAN") as DrawTexture;
        dtMan.SetTexture(eCharImageType.SMALL, man);

        DrawTexture dtWoman = GetControl("DT_WOMAN") as DrawTexture;
        dtWoman.SetTexture(eCharImageType.SMALL, woman);

        m_Btn_AttendanceItemGet = GetControl("BTN_ItemGet") as Button;
        m_Btn_AttendanceItemGet.Click += OnClickAttendanceItemGet;

        SetScreenCenter();
	}

    public override void Update()
    {
        // Limits the check to once per FORM_UPDATE_TICK seconds of real time, so it is not
        // affected by the game's time scale.
        if (Time.realtimeSinceStartup < m_fUpdateTick) return;
        m_fUpdateTick = Time.realtimeSinceStartup + FORM_UPDATE_TICK;
        
        // This is read again on every poll, so the button follows the detail value both ways:
        // enabled at zero, disabled otherwise.
        long timeLong = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail(45);
        m_Btn_AttendanceItemGet.SetEnabled(timeLong == 0); // 아이템 수령한 경우 버튼 Disable
    }

    // 남녀별로 수동으로 세팅된 charkind 의 코드에 전직 단계를 붙인 charkind 로 변경
    private int GetChangeManCharKind(WeddingGenderData.eGenderType eGenderType, int i32CharKind)
    {
        // The input kind is returned unchanged when either kind info is missing, or when the
        // code's level is 1 or less.
        int charkind = i32CharKind;

        int giftCharkind = 0;
        int combineLevel = 1;
        string sCode = string.Empty;

        if (eGenderType == WeddingGenderData.eGenderType.eGenderType_Man)
        {
            // The face kind is read from the wedding constants for the given gender; any other
            // gender leaves it 0.
            giftCharkind = CWeddingSystem.Instance.GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_MAN_FACE_CHARKIND);
        }
        else if (eGenderType == WeddingGenderData.eGenderType.eGenderType_Female)
        {
            giftCharkind = CWeddingSystem.Instance.GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WOMAN_FACE_CHARKIND);
        }

        NrCharKindInfo kCharKindInfo_Gift = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(giftCharkind);
        NrCharKindInfo kCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i32CharKind);

        NrCharKindInfo kChangeCharKindInfo = null;

        if (kCharKindInfo_Gift != null && kCharKindInfo != null)
        {
            sCode = kCharKindInfo.GetCode();

            // Example: a code "A_3" splits into two parts and combineLevel becomes 3, so the
            // lookup uses the face kind's code plus "_3". If that code has no kind info, the input
            // kind is kept.
            string[] sCharCode = sCode.Split('_');
            if (sCharCode.Length == 2)
            {
                sCode = sCharCode[1];
                // On a non-numeric suffix TryParse sets combineLevel to 0, so the input kind is
                // kept.
                int.TryParse(sCode, out combineLevel);
                if (combineLevel > 1)
                {
                    sCode = string.Format("{0}_{1}", kCharKindInfo_Gift.GetCode(), combineLevel);
                    kChangeCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfoFromCode(sCode);
                    if (kChangeCharKindInfo != null)
                    {
                        charkind = kChangeCharKindInfo.GetCharKind();
                    }
                }
            }
            else
            {
                // A code without exactly one underscore maps straight to the face kind, with no
                // level added.
                charkind = giftCharkind;
            }
        }

        return charkind;
    }

    #region Delegate
    private void OnClickDivorce(IUIObject obj)
    {
        // A newly constructed packet is sent; the click changes nothing on the client by itself.
        GS_WEDDING_HELPMATE_CONNNECT_DAY_CHECK_REQ Packet = new GS_WEDDING_HELPMATE_CONNNECT_DAY_CHECK_REQ();

        SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WEDDING_HELPMATE_CONNNECT_DAY_CHECK_REQ, Packet );
    }

    private void OnClickAttendanceItemGet(IUIObject obj)
    {
        // The reward claim is handed to the wedding system; the button's state only changes at the
        // next Update poll.
        CWeddingSystem.Instance.AttendanceRewardGet();
    }

    #endregion
}
