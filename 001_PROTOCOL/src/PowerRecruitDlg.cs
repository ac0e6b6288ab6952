/*
 * Runs a gauge-based special recruit dialog. SetComponent binds the controls with the recruit
 * button disabled and then calls initComponent. initComponent requests banner info, draws the
 * gauge, remaining count and cost, and sets a flag so Update begins its per-frame work. Each
 * frame, Update refreshes the held count of the consumable item and shows or hides the gauge
 * particle. When the gauge is full, the recruit button is enabled. Clicking it checks the held
 * items against the cost, then asks for confirmation, and OK sends the recruit request. Other code
 * can call RefreshPowerRecruitData to redraw the gauge and UpdateBannerInfo to set the banner
 * image.
 */
using UnityEngine;
using UnityForms;

public class PowerRecruitDlg : Form
{
    private DrawTexture m_dtBanner01;
    private DrawTexture m_dtBanner02;

    private DrawTexture m_dtGage;
    private DrawTexture m_dtGageBG;

    private Button m_btClose;

    private Button m_btRecruit;
    private Button m_btShopMove01;
    private Button m_btShopMove02;

    private Label m_lCount;

    private Label m_lGageCount;
    private Label m_lMythElixier;

    private Label m_LB_Cost;
    private Label m_LB_Timealert;

    /// <summary>
    /// Update does nothing until initComponent sets this, so the per-frame code never runs before
    /// the controls and first data are in place.
    /// </summary>
    private bool m_bisInitComponent = false;

    /// <summary>
    /// This is a container object for the full-gauge effect, created the first time the gauge is
    /// full. The next field holds the particle child found inside the loaded effect, and
    /// Update_PowerEffect toggles it.
    /// </summary>
    private GameObject m_GOPowerRecruitEffect01 = null;
    private GameObject m_GOPowerRecruitEffect02 = null;
    private bool m_isPowerRecruit = false;

    /// <summary>
    /// Starts at -1 so the first Update always writes the label, because any held count of zero or
    /// more differs from it.
    /// </summary>
    private int m_nMythElxiresCount = -1;

    public PowerRecruitDlg()
    {
    }

    public override void InitializeComponent()
    {
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref m_Form, "Item/DLG_PowerRecruit", G_ID.POWER_RECRUIT, true);
    }

    public override void SetComponent()
    {
        m_dtBanner01 = GetControl("DT_Banner01") as DrawTexture;
        m_dtBanner02 = GetControl("DT_Banner02") as DrawTexture;

        m_dtGage = GetControl("DT_Gage") as DrawTexture;
        m_dtGageBG = GetControl("DT_GageBG") as DrawTexture;
        // When the gauge effect requested on this background finishes loading,
        // OnPowerRecruitEffect moves it into the effect container.
        m_dtGageBG.AddEffectLoadDelegate(OnPowerRecruitEffect);

        m_btRecruit = GetControl("Btn_Summon") as Button;
        m_btRecruit.AddValueChangedDelegate(OnClickPowerRecruit);
        m_btRecruit.SetEnabled(false);

        m_btClose = GetControl("Button_cancel") as Button;
        m_btClose.AddValueChangedDelegate(OnClickClose);

        m_btShopMove01 = GetControl("Btn_Shop01") as Button;
        m_btShopMove02 = GetControl("Btn_Shop02") as Button;

        // Both shop buttons share one handler, which opens the item mall on the mystery shop tab.
        m_btShopMove01.AddValueChangedDelegate(OnClickSoulGemState);
        m_btShopMove02.AddValueChangedDelegate(OnClickSoulGemState);

        m_lCount = GetControl("LB_Count") as Label;

        m_lGageCount = GetControl("LB_GagePer") as Label;
        m_lMythElixier = GetControl("LB_MythElixier") as Label;

        m_LB_Cost = GetControl("LB_Cost") as Label;
        m_LB_Timealert = GetControl("LB_Timealert") as Label;
        m_LB_Timealert.Visible = false;

        SetScreenCenter();
        ShowBlackBG(0.5f);

        initComponent();
    }

    public override void Update()
    {
        if (m_bisInitComponent == false)
            return;

        UpdateUserGoodsData();
        Update_PowerEffect();
        
    }

    public void initComponent()
    {
        // The banner request goes out before the gauge is drawn. The banner image is set later
        // through UpdateBannerInfo.
        SendToServerBannerInfo();

        m_dtBanner02.SetTextureFromBundle("UI/itemshop/specialsummon04");  

        SetPowerRecruitData();

        if (NrTSingleton<ContentsLimitManager>.Instance.IsSpecialRecruit_TimeLimit())
            m_LB_Timealert.Visible = true;
        
        m_bisInitComponent = true;
    }

    private void UpdateUserGoodsData()
    {
        COMMON_CONSTANT_Manager kInstance = COMMON_CONSTANT_Manager.GetInstance();
        if (kInstance == null)
            return;

        int nItemUnique = kInstance.GetValue(GAME.eCOMMON_CONSTANT.POWERRECRUIT_USEITEMKINDID1);
        int nCount = NkUserInventory.GetInstance().Get_First_ItemCnt(nItemUnique);

        // The label is rewritten only when the count changes. For example, going from 12 to 10
        // writes it once, and later frames at 10 skip it.
        if (m_nMythElxiresCount != nCount)
        {
            m_nMythElxiresCount = nCount;
            m_lMythElixier.SetText(ANNUALIZED.Convert(m_nMythElxiresCount));
        }

    }

    private void SetPowerRecruitData()
    {
        NrMyCharInfo local_char = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

        if (local_char == null)
            return;

        long lCurrentCount = local_char.GetCharSubData(GAME.eCHAR_SUBDATA.MANA_POINT); //현재 카운트
        string strCount = string.Empty;

        COMMON_CONSTANT_Manager mMana_Constant = COMMON_CONSTANT_Manager.GetInstance();
        if (mMana_Constant == null)
            return;

        int lMaxCount = mMana_Constant.GetValue(GAME.eCOMMON_CONSTANT.POWERRECRUIT_MAXPOINT); //전체 카운트

        // Current points are capped at the maximum. For example, 130 against a maximum of 100
        // shows 100/100, a remaining count of 0, and takes the full branch.
        if (lCurrentCount >= lMaxCount)
        {
            lCurrentCount = lMaxCount;
        }

        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCount,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603"), "count1",
            lCurrentCount, "count2", lMaxCount);

        m_lGageCount.SetText(strCount);

        // The remaining count is maximum minus current, and it is never negative after the cap
        // above.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCount,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4185"), "count", lMaxCount - lCurrentCount);

        m_lCount.SetText(strCount);

        if (lCurrentCount == lMaxCount) //모두 찼을 경우
        {
            m_isPowerRecruit = true;

            // A full gauge spans the whole background width.
            m_dtGage.SetSize(m_dtGageBG.width, m_dtGage.GetSize().y);
            m_btRecruit.SetEnabled(true);

            // The container is created only once, and it exists before the effect is requested,
            // because the load callback parents into it. Later full states just reactivate it.
            if (m_GOPowerRecruitEffect01 == null)
            {
                m_GOPowerRecruitEffect01 = new GameObject("P_PowerRecruitGaugeEffecet");
                m_GOPowerRecruitEffect01.transform.parent = InteractivePanel.transform;

                NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect(
                    string.Format("effect/instant/fx_premium_employ_gauge{0}", NrTSingleton<UIDataManager>.Instance.AddFilePath), m_dtGageBG,
                    m_dtGageBG.GetSize(), null);

            }
            else
                m_GOPowerRecruitEffect01.SetActive(true);
        }
        else
        {
            m_isPowerRecruit = false;

            // A maximum of zero with a current value that is not negative is capped to equal and
            // takes the full branch, so this division runs with a maximum above current. For
            // example, 30 of 100 gives 0.3, and with a 202-wide background the width is (202 - 2)
            // * 0.3 = 60.
            float fRatio = (float)lCurrentCount / (float)lMaxCount;

            m_dtGage.SetSize(((m_dtGageBG.GetSize().x) - 2) * fRatio, m_dtGageBG.GetSize().y);
            m_btRecruit.SetEnabled(false);

            if (m_GOPowerRecruitEffect01 !=null)
                m_GOPowerRecruitEffect01.SetActive(false);
        }

        int nItemCost = mMana_Constant.GetValue(GAME.eCOMMON_CONSTANT.POWERRECRUIT_CONSUMEPOINT);
        m_LB_Cost.SetText(ANNUALIZED.Convert(nItemCost));
    }

    private void OnClickPowerRecruit(IUIObject obj)
    {
        COMMON_CONSTANT_Manager kInstance = COMMON_CONSTANT_Manager.GetInstance();
        if (kInstance == null)
            return;

        int nItemUnique = kInstance.GetValue(GAME.eCOMMON_CONSTANT.POWERRECRUIT_USEITEMKINDID1);
        int nMaxCount = NkUserInventory.GetInstance().Get_First_ItemCnt(nItemUnique);
        int nItemCost = kInstance.GetValue(GAME.eCOMMON_CONSTANT.POWERRECRUIT_CONSUMEPOINT);

        // The held item count is compared with the cost. With a cost of 50, holding 40 posts a
        // system message naming the item, while holding 50 opens an OK/cancel box.
        if (nItemCost > nMaxCount)
        {
            string strName = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("198");

            string strBuf = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strBuf, strName, "targetname",
                NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nItemUnique));

            Main_UI_SystemMessage.ADDMessage(strBuf);

            return;
        }
        else
        {
            string strFullText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4177");
            string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("459");

            MsgBoxUI msgString = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
            if (msgString != null)
                msgString.SetMsg(new YesDelegate(this.MsgBoxOKPowerRecruit), null, null, null,
                   strFullText, strMessage, eMsgType.MB_OK_CANCEL);
        }
    }

    /// <summary>
    /// Only the OK path reaches the server. Cancel has no delegate, so nothing is sent.
    /// </summary>
    void MsgBoxOKPowerRecruit(object obj)
    {
        SendToServerPowerRecruit();
    }

    void OnClickSoulGemState(IUIObject obj)
    {
        ItemMallDlg itemmall = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;

        if (itemmall != null)
            itemmall.SetShowType(GAME.eITEMMALL_TYPE.MYSTERYSHOP);
    }

    public void OnClickClose(IUIObject obj)
    {
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.POWER_RECRUIT);
    }

    public void RefreshPowerRecruitData()
    {
        SetPowerRecruitData();
    }

    public void UpdateBannerInfo(short i16BannerImageIndex)                                            // 배너 이미지 정보를 갱신한다.
    {
        // The banner path is built from the index, so index 3 loads the texture ending in
        // "solrecruit_specialad3".
        m_dtBanner01.SetTextureFromBundle(string.Format("UI/solrecruit/solrecruit_specialad{0}", i16BannerImageIndex.ToString()));
    }

    private void Update_PowerEffect()
    {
        // This runs only while the gauge is full and the particle child has been found. The
        // particle is hidden while any of the listed dialogs is showing and shown again when none
        // are.
        if (m_isPowerRecruit == false)
            return;

        if(m_GOPowerRecruitEffect02 != null)
        {
            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MSGBOX_DLG) ||
               NrTSingleton<FormsManager>.Instance.IsShow(G_ID.RAIDOBJECT_DLG) ||
               NrTSingleton<FormsManager>.Instance.IsShow(G_ID.WAREHOUSE_DLG) ||
               NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ITEMMALL_DLG) ||
               NrTSingleton<FormsManager>.Instance.IsShow(G_ID.AUTOFIGHT_CONFIG_DLG) ||
               NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SUMMONBASK_GET_ITEM_DLG))
            {
                m_GOPowerRecruitEffect02.SetActive(false);
            }
            else
            {
                m_GOPowerRecruitEffect02.SetActive(true); 
            }
        }
    }

    void SendToServerBannerInfo()
    {
        // The banner request carries no fields.
        PROTOCOL.GAME.GS_SPECIALRECRUIT_BANNER_REQ recvData = new PROTOCOL.GAME.GS_SPECIALRECRUIT_BANNER_REQ();

        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SPECIALRECRUIT_BANNER_REQ, recvData);
    }

    void SendToServerPowerRecruit()
    {
        PROTOCOL.GAME.GS_SPECIALRECRUIT_REQ recvData = new PROTOCOL.GAME.GS_SPECIALRECRUIT_REQ();

        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SPECIALRECRUIT_REQ, recvData);
    }

    void OnPowerRecruitEffect(string effectKey, IUIObject control, GameObject effect, System.Object param)
    {
        // The effect is matched by a substring of its key. It is reparented under the container
        // with a local Z of 0, and the container is set to Z 2.7. The particle is then found as
        // the "Particle System" child of the effect's first child. Storing it in the second effect
        // field is what lets Update_PowerEffect start toggling it.
        if(effectKey.Contains("fx_premium_employ_gauge"))
        {            
            effect.transform.parent = m_GOPowerRecruitEffect01.transform;
            effect.transform.localPosition = new Vector3(effect.transform.localPosition.x, effect.transform.localPosition.y, 0f);
            m_GOPowerRecruitEffect01.transform.localPosition = new Vector3(m_GOPowerRecruitEffect01.transform.localPosition.x, m_GOPowerRecruitEffect01.transform.localPosition.y, 2.7f);

            GameObject childEffect = null;

            childEffect = effect.transform.GetChild(0).gameObject;

            if (childEffect == null)
                return;

            GameObject childeffect = null;

            childeffect = childEffect.transform.FindChild("Particle System").gameObject;

            if (childeffect == null)
                return;

            m_GOPowerRecruitEffect02 = childeffect;
        }
    }
}
