using System;
using UnityEngine;
using UnityForms;


public class CardOpendlg : Form
{

    /// <summary>
    /// Progress of effect loading and playback, held in eBUNDLEDOWN. In the shown flow LoadEffect
    /// moves NONE to DOWNING, Update moves DOWNING to PLAYMAIN when the intro starts, and moves
    /// PLAYMAIN to PLAYLOOP when the intro ends. EffectLoadCheck can also set DOWNCOMPLTE.
    /// </summary>
    enum eBUNDLEDOWNSTATE
    {
        eBUNDLE_NONE = 0,
        eBUNDLE_DOWNING,	// Downing...
        eBUNDLE_DOWNCOMPLTE,// Down Complete.
        eBUNDLE_PLAYMAIN,	// MainEffect Play.
        eBUNDLE_PLAYLOOP,	// LoopEffect Play.
        eBUNDLE_PLAYOPEN,	// OpenEffect Play.
        eBUNDLE_OK,			// All Play!
    }

    /// <summary>
    /// Passed as the callback parameter of each effect bundle request. Each callback acts only when
    /// the parameter matches its own kind, and MAIN, LOOP and OPEN set bEffectUpdate slots 0, 1 and
    /// 2.
    /// </summary>
    private enum eGACHAEFFECTTYPE
    {
        NONE = 0,
        MAIN,
        LOOP,
        OPEN,
        SPECIALRECRUIT,
        END
    }

    #region Effect define
    /// <summary>
    /// LoadEffect joins these bundle names with the effect/instant/ folder and the data manager's
    /// file suffix. EFFECT_NAME_ELEVEN is used both as is and with a _myth suffix.
    /// </summary>
    private const string EFFECT_NAME_ELEVEN = "fx_gacha_ui_01";
    private const string EFFECT_NAME_MYTH_ELEVEN = "fx_gacha_ui_01_v2";

    private const string EFFECT_NAME_SPECIAL_ELEVEN = "fx_gacha_ui_myth_01";
    private const string EFFECT_NAME_SPECIAL_MYTH_ELEVEN = "fx_gacha_ui_myth_01_v2";
    private const string EFFECT_NAME_ONE = "fx_direct_hire_renewal_one";

    private const string EFFECT_SPECIAL = "card_pick";
    private const string EFFECT_HIGHSESSION = "fx_hearts_card_ui";
    private const string EFFECT_LEGEND = "fx_legend_card_ui";
    private const string EFFECT_MYTH = "fx_myth_card_ui";
    
    /// <summary>
    /// CARD_NAME and the CARD_PREFIX, CARD_GLOW and CARD_GLOW_MYTH prefixes name child objects
    /// inside the loop effect. The prefixes take a two-digit, one-based card number, so slot index
    /// 0 looks up card_01 and slot index 2 looks up card_03.
    /// </summary>
    private const string CARD_NAME = "card_dm";
    private const string CARD_PREFIX = "card_";
    private const string CARD_FACE = "fx_plan_face";
    private const string CARD_GRADE = "fx_card_rank";
    private const string CARD_GLOW = "fx_plan_cardback_";
    private const string CARD_GLOW_MYTH = "fx_plan_special_Back_";

    #endregion

    /// <summary>
    /// Background control. The loop effect is parented under it once loaded, and it receives the
    /// soldier background texture when the intro ends.
    /// </summary>
    private UnityForms.DrawTexture      m_dtGachaBack      = null;
    /// <summary>
    /// Buy-again button for the legend society recruit, wired to the same OnClickItemBuy handler as
    /// m_btOneMore.
    /// </summary>
    private UnityForms.Button           m_BT_Legend_onemore = null;   

    private UnityForms.Button           m_btAllOpen = null;
    private UnityForms.Button           m_btOk = null;			//OK
    private UnityForms.Button           m_btOneMore = null;
    private UnityForms.Label            m_lCost = null;
    private UnityForms.Label            m_lOneMore = null;

    private UnityForms.DrawTexture m_dtSoulGem = null;

    /// <summary>
    /// One button per card slot, eleven in all. Each button's data holds its slot index, so
    /// OnClickCard can map a click back to m_solArray.
    /// </summary>
    private UnityForms.Button[]	m_btcard	 = new UnityForms.Button[11];

    /// <summary>
    /// Name labels stay hidden until the card's time in m_fUpdateCardOpenTime has passed. Letter
    /// marks are created only for reserve-position soldiers in updateSetSolImage, so slots here can
    /// stay null.
    /// </summary>
    private UnityForms.Label[] m_lCharname = new Label[11];
    private UnityForms.DrawTexture[] m_DTLetterMark = new DrawTexture[11];

    /// <summary>
    /// Ensures each sound is requested only once per phase. The intro and the loop phase share this
    /// flag, and it is reset to false when the intro's animation stops and again when the loop's
    /// animation stops.
    /// </summary>
    private bool bAudiCheck;


    // card animation
    private int m_i32LoadBundleCount = 0;

    /// <summary>
    /// Real time, from Time.realtimeSinceStartup in seconds, at which each card's name label and
    /// letter mark become visible. Zero means the card has not been opened.
    /// </summary>
    private float[] m_fUpdateCardOpenTime	 = new float[11];
    /// <summary>
    /// Time at which the third card is revealed after All Open. Zero means All Open has not been
    /// used.
    /// </summary>
    private float	m_fUpdateCardAllOpenTime = 0f;
    
    public	CardOpendlg.eCardType cardType;

    /// <summary>
    /// Legend type of the soldier last passed to SetImage. Inside that call it chooses the rank
    /// image prefix.
    /// </summary>
    private GAME.eLEGENDTYPE m_legendType;
    
    #region Card image keys

    /// <summary>
    /// Per-slot image cache keys, filled by SetImage and read by updateSetSolImage. An empty rank
    /// key means no rank image is fetched for that slot.
    /// </summary>
    private string[] rankImageKey = new string[11];
    private string[] faceImageKey = new string[11];
    /// <summary>
    /// Set for soldiers in reserve position. updateSetSolImage then adds a hidden mail-icon mark,
    /// which appears together with the name label.
    /// </summary>
    public bool[] m_isLetter = new bool[11];
        
    #endregion
    /// <summary>
    /// Set once the delayed reveal of the third card after All Open has been handled, so
    /// UpdateCardOpenTime does it only once.
    /// </summary>
    private bool m_bAllOpen = false;
    /// <summary>
    /// Ensures the third card's effect scale is raised by 0.6 only once, whether the card is opened
    /// by a click or by All Open.
    /// </summary>
    private bool m_bThree = false;

    /// <summary>
    /// Counts card clicks, including repeated clicks on the same card. OnClickAllOpen sets it
    /// straight to 11, and Update shows the end controls while it equals 11.
    /// </summary>
    private int m_nCardOpenCount = 0;

    /// <summary>
    /// Soldier count passed to SetData. A count of 1 skips card setup in SetSolInfo, and only a
    /// count of 11 makes OnClose close the recruit success dialog.
    /// </summary>
    private int m_iSolCount	= 0;

    /// <summary>
    /// Starts as the solinfo passed to SetData and is used by the myth eleven path in Update.
    /// SetCardSolInfo later overwrites it with the soldier of each card it handles.
    /// </summary>
    private GAME.SOLDIER_INFO    m_solinfo	= null;
    /// <summary>
    /// Soldiers in card order. Input entries 2 and 10 trade places when there are more than ten
    /// slots.
    /// </summary>
    private GAME.SOLDIER_INFO[]	 m_solArray		= null;

    /// <summary>
    /// Set by SetData when a drawn soldier qualifies as high grade. Update then plays a different
    /// clip from the intro instead of the intro's default animation.
    /// </summary>
    private bool		  bElevenRecruit_Myth = false;
    /// <summary>
    /// Set for the myth eleven recruit. That recruit uses m_CardOpenSpecial_Main as its intro and
    /// hands off to the recruit success dialog instead of the loop effect.
    /// </summary>
    private bool          bSpecialRecruit_Myth = false;
    /// <summary>
    /// Gates the intro part of Update. It is set when the open effect or the special intro finishes
    /// loading, so for the eleven and legend society recruits the intro also waits for the open
    /// effect.
    /// </summary>
    private bool          GachaEffectCheck    = false;
    /// <summary>
    /// Set after the card layout step in Update has run, so that step and the showing of the All
    /// Open button happen once.
    /// </summary>
    private bool          bUpdate = false;

    // Effect
    private GameObject m_CardOpen_Main;                     // Effect Object Root.
    /// <summary>
    /// Intro effect used only by the myth eleven recruit, in place of m_CardOpen_Main.
    /// </summary>
    private GameObject m_CardOpenSpecial_Main;
    private GameObject m_CardOpen_Loop;                     // Effect Object Loop.
    /// <summary>
    /// Holds the reveal effect templates. SetCardSolInfo clones its children next to each card, and
    /// the instance itself is kept inactive.
    /// </summary>
    private GameObject m_CardOpen_Open;                     // Effect Object All Open.

    private CardOpendlg.eBUNDLEDOWNSTATE eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_NONE;

    /// <summary>
    /// SRT_MAX until SetData maps the recruit type. SetData leaves it unchanged for types other
    /// than legend society, ten, eleven and myth eleven.
    /// </summary>
    public GAME.eSolRecruitType eRecruitType = GAME.eSolRecruitType.SRT_MAX;


    /// <summary>
    /// Slots 0, 1 and 2 are set when the main, loop and open effects are instantiated.
    /// EffectLoadCheck needs all three to be set.
    /// </summary>
    private bool[] bEffectUpdate = new bool[3];                       // Effect between flow.

    /// <summary>
    /// Delay in seconds between revealing a card and showing its name label. All Open also waits
    /// this long before revealing the third card.
    /// </summary>
    private const float CARD_OPEN_TIME = 1.1f;
    /// <summary>
    /// Base name of the card loop and card open bundles, which append _card_loop and _card_open. It
    /// is also the name of the root child that SetSolInfo looks up inside the loop effect.
    /// </summary>
    private const string CARD_OPEN_NAME = "fx_gacha_ui_02";

    /// <summary>
    /// Loads the dialog layout into this form, marks it top-most, darkens the screen behind it and
    /// fixes it centred at the direct UI depth.
    /// </summary>
    public override void InitializeComponent()
    {

        UIBaseFileManager inst = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        form.TopMost = true;
        inst.LoadFileAll(ref form, "Item/DLG_Cardopen", G_ID.CARDOPEN_DLG, true);

        base.ShowBlackBG(1f);

        DonotDepthChange(UIPanelManager.DIRECT_UI_DEPTH);
        SetScreenCenter();
    }

    /// <summary>
    /// Looks up the controls by their layout names and hooks up their handlers. Each result control
    /// is moved 1 unit along z and hidden, until Update shows it after every card is open.
    /// </summary>
    public override void SetComponent()
    {
        m_dtGachaBack= GetControl("DT_Gachaback") as UnityForms.DrawTexture;

        m_btAllOpen= (UnityForms.Button)GetControl("BT_Allopen");
        m_btAllOpen.SetLocationZ(m_btAllOpen.GetLocation().z - 1f);
        m_btAllOpen.AddValueChangedDelegate(OnClickAllOpen);
        m_btAllOpen.Visible = false;

        m_btOk= (UnityForms.Button)GetControl("BT_Ok");
        m_btOk.SetLocationZ(m_btOk.GetLocation().z - 1f);
        m_btOk.AddValueChangedDelegate(OnClickClose);
        m_btOk.Visible = false;

        m_btOneMore= (UnityForms.Button)GetControl("BT_Onemore");
        m_btOneMore.SetLocationZ(m_btOneMore.GetLocation().z - 1f);
        m_btOneMore.AddValueChangedDelegate(OnClickItemBuy);
        m_btOneMore.Visible = false;

        m_lCost= (UnityForms.Label)GetControl("LB_Cost");
        m_lCost.SetLocationZ(m_lCost.GetLocation().z - 1f);
        m_lCost.Visible = false;

        m_lOneMore= (UnityForms.Label)GetControl("LB_Onemore");
        m_lOneMore.SetLocationZ(m_lOneMore.GetLocation().z - 1f);
        m_lOneMore.Visible = false;

        m_dtSoulGem = (UnityForms.DrawTexture)GetControl("DT_Soulgem");
        m_dtSoulGem.SetLocationZ(m_dtSoulGem.GetLocation().z - 1f);
        m_dtSoulGem.Visible = false;

        // Buttons are named BT_Card01 to BT_Card11 and labels LB_CharName01 to LB_CharName11, so
        // index i matches the two-digit number i + 1.
        for (int i = 0; i < 11; ++i) {
            m_btcard[i] = (UnityForms.Button)GetControl("BT_Card" + (i + 1).ToString("00"));
            // OnClickCard reads this index back through the IEZDragDrop Data property.
            m_btcard[i].data = i;
            m_btcard[i].EffectAni = false;
            m_btcard[i].AddValueChangedDelegate(OnClickCard);

            m_lCharname[i] = (UnityForms.Label)GetControl("LB_CharName" + (i + 1).ToString("00"));
            m_lCharname[i].EffectAni = false;
            m_lCharname[i].Visible = false;
        }


        // All three effect flags start false; the matching bundle callbacks set them.
        for (int i = 0; i < 3; i++) {
            bEffectUpdate[i] = false;
            bEffectUpdate[i] = false;
        }
        // Legend CharCard
        m_BT_Legend_onemore= (UnityForms.Button)GetControl("BT_Legend_onemore");
        m_BT_Legend_onemore.SetLocationZ(m_BT_Legend_onemore.GetLocation().z - 1f);
        m_BT_Legend_onemore.AddValueChangedDelegate(OnClickItemBuy);
        // The legend icon and legend labels are only shifted along z here; they are not kept in
        // fields.
        UnityForms.DrawTexture m_DTLegendIcon = (UnityForms.DrawTexture)GetControl("DT_LegendIcon");
        m_DTLegendIcon.SetLocationZ(m_DTLegendIcon.GetLocation().z - 1f);
        
        UnityForms.Label m_LB_Legend_Onemore = (UnityForms.Label)GetControl("LB_Legend_Onemore");
        m_LB_Legend_Onemore.SetLocationZ(m_LB_Legend_Onemore.GetLocation().z - 1f);
        m_LB_Legend_Onemore = (UnityForms.Label)GetControl("LB_Legend_Cost");
        m_LB_Legend_Onemore.SetLocationZ(m_LB_Legend_Onemore.GetLocation().z - 1f);

        // Layer 5 stays hidden until every card is open. Update then shows it only for the legend
        // society recruit.
        SetShowLayer(5,false);
    }


    #region Effect Load

    /// <summary>
    /// Starts asynchronous bundle downloads for the effects of the given recruit type. The results
    /// arrive later through the callbacks, and Update polls the fields those callbacks set rather
    /// than waiting on the downloads.
    /// </summary>
    public void LoadEffect(int _recruitType)  // Effect Load Download
    {
        string path = string.Empty;
        TsBundle.WWWItem wwirItem = null;

        // Only the eleven, myth eleven and legend society types request effects. For any other
        // type nothing is requested here and eBUNDLEDOWN keeps its value.
        switch( _recruitType)
        {
            // The eleven recruit requests the intro, the card loop and the card open effects. Each
            // request registers its callback with the matching eGACHAEFFECTTYPE as the parameter.
            case (int)GAME.eSolRecruitType.SRT_ELEVEN:
                {
                    eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_DOWNING;
                    path = string.Format("{0}", "effect/instant/" + EFFECT_NAME_ELEVEN + NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);
                    wwirItem = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
                    wwirItem.SetItemType(TsBundle.ItemType.ASSET);
                    wwirItem.SetCallback(GachaMainEffect, eGACHAEFFECTTYPE.MAIN);
                    TsImmortal.bundleService.RequestDownloadCoroutine(wwirItem);

                    path = string.Format("{0}", "effect/instant/" + CARD_OPEN_NAME + "_card_loop" + NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);
                    wwirItem = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
                    wwirItem.SetItemType(TsBundle.ItemType.ASSET);
                    wwirItem.SetCallback(GachaLoopEffect, eGACHAEFFECTTYPE.LOOP);
                    TsImmortal.bundleService.RequestDownloadCoroutine(wwirItem);

                    path = string.Format("{0}", "effect/instant/" + CARD_OPEN_NAME + "_card_open" + NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);
                    wwirItem = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
                    wwirItem.SetItemType(TsBundle.ItemType.ASSET);
                    wwirItem.SetCallback(GachaOpenEffect, eGACHAEFFECTTYPE.OPEN);
                    TsImmortal.bundleService.RequestDownloadCoroutine(wwirItem);
                }
                break;

            // Myth eleven requests only the special intro, whose callback also sets
            // GachaEffectCheck because no open effect follows.
            case (int)GAME.eSolRecruitType.SRT_MYTH_RECRUIT_ELEVEN:
                {
                    eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_DOWNING;
                    path = string.Format("{0}", "effect/instant/" + EFFECT_NAME_ELEVEN + "_myth" + NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);
                    wwirItem = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
                    wwirItem.SetItemType(TsBundle.ItemType.ASSET);
                    wwirItem.SetCallback(GachaMainEffect_Special, eGACHAEFFECTTYPE.MAIN);
                    TsImmortal.bundleService.RequestDownloadCoroutine(wwirItem);
                }
                break;
            

            // Legend society uses its own intro bundle from UI/Soldier but the same loop and open
            // effects as the eleven recruit.
            case (int)GAME.eSolRecruitType.SRT_LEGENDSOCIETY:
                {
                    eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_DOWNING;
                    path = string.Format("{0}", "UI/Soldier/fx_legend_ui" + NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);
                    wwirItem = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
                    wwirItem.SetItemType(TsBundle.ItemType.ASSET);
                    wwirItem.SetCallback(GachaMainEffect, eGACHAEFFECTTYPE.MAIN);
                    TsImmortal.bundleService.RequestDownloadCoroutine(wwirItem);

                    path = string.Format("{0}", "effect/instant/" + CARD_OPEN_NAME + "_card_loop" + NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);
                    wwirItem = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
                    wwirItem.SetItemType(TsBundle.ItemType.ASSET);
                    wwirItem.SetCallback(GachaLoopEffect, eGACHAEFFECTTYPE.LOOP);
                    TsImmortal.bundleService.RequestDownloadCoroutine(wwirItem);

                    path = string.Format("{0}", "effect/instant/" + CARD_OPEN_NAME + "_card_open" + NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);
                    wwirItem = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
                    wwirItem.SetItemType(TsBundle.ItemType.ASSET);
                    wwirItem.SetCallback(GachaOpenEffect, eGACHAEFFECTTYPE.OPEN);
                    TsImmortal.bundleService.RequestDownloadCoroutine(wwirItem);
                }
                break;
        }

        // Both card back textures are requested for every type. SetCardSolInfo reads them later
        // for cards above high session: normal_Back for legend grade and special_Back for higher
        // grades.
        NrTSingleton<UIImageBundleManager>.Instance.RequestBundleImage("ui/item/normal_Back", SetBundleImage);
        NrTSingleton<UIImageBundleManager>.Instance.RequestBundleImage("ui/item/special_Back", SetBundleImage);

        // Background music stays muted while the dialog is open; OnClose restores all mute
        // settings.
        TsAudio.SetMuteAudioType(EAudioType.BGM, true);
        TsAudio.RefreshMuteAudio(EAudioType.BGM);
    }

    /// <summary>
    /// Callback for the intro bundle of the eleven and legend society recruits. It replaces any
    /// earlier instance with a new one, placed at the screen centre on the UI layer and left
    /// inactive, then marks slot 0 as loaded and opens the skip dialog bound to OnClickMainAniStop.
    /// Unlike the other callbacks, it does not set GachaEffectCheck.
    /// </summary>
    private void GachaMainEffect(TsBundle.WWWItem _item, object _param)
    {
        // If the bundle or its main asset is missing, the callback returns and m_CardOpen_Main
        // stays null, so Update never leaves DOWNING on the regular path.
        if ((this == null) || (null == _item.GetSafeBundle()) || (null == _item.GetSafeBundle().mainAsset))
        { return; }

        GameObject objMainEffect = _item.mainAsset as GameObject;
        if (null == objMainEffect)
            return;

        if ((int)_param == (int)eGACHAEFFECTTYPE.MAIN)	
        {
            if (null != m_CardOpen_Main) {
                MonoBehaviour.Destroy(m_CardOpen_Main);
            }
            
            m_CardOpen_Main = MonoBehaviour.Instantiate(objMainEffect, Vector3.zero, Quaternion.identity) as GameObject;
            if (null == m_CardOpen_Main)
            { return; }

            // Screen centre in pixels, for example (640, 360) on a 1280x720 screen, is converted
            // to a UI position. Its z is then set 50 below the direct UI depth.
            Vector2 pos = new Vector2(Screen.width / 2, Screen.height / 2);
            Vector3 targetPos = GetEffectUIPos(pos);
            targetPos.z = UIPanelManager.DIRECT_UI_DEPTH - 50f;
            m_CardOpen_Main.transform.position = targetPos;
            NkUtil.SetAllChildLayer(m_CardOpen_Main, GUICamera.UILayer);
            // Kept inactive so it does not play until Update activates it.
            m_CardOpen_Main.SetActive(false);
            bEffectUpdate[0] = true;

            // The editor shader conversion is applied only when the platform reports both mobile
            // and editor.
            if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
            {
                NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_CardOpen_Main);
            }

            // The skip dialog sits at z -700. Its click stops the intro animation, which Update
            // treats as the end of the intro.
            SkipButtonDlg aniStopDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SKIPBUTTON_DLG) as SkipButtonDlg;
            if (null != aniStopDlg)
            {
                aniStopDlg.m_onClickEvent = OnClickMainAniStop;
                aniStopDlg.SetLocationZ(-700f);
                aniStopDlg.m_posZ = -700f;
            }
        }
    }

    /// <summary>
    /// Same handling as GachaMainEffect, for the myth eleven intro stored in
    /// m_CardOpenSpecial_Main. It also sets GachaEffectCheck because no open effect is loaded for
    /// this type.
    /// </summary>
    private void GachaMainEffect_Special(TsBundle.WWWItem _item, object _param)
    {
        if (this == null)
            return;

        if ((null != _item.GetSafeBundle()) && (null != _item.GetSafeBundle().mainAsset))
        {
            GameObject objMainEffect = _item.mainAsset as GameObject;
            if (null == objMainEffect)
                return;

            if ((int)_param == (int)eGACHAEFFECTTYPE.MAIN)	
            {
                if (null != m_CardOpenSpecial_Main) {
                    MonoBehaviour.Destroy(m_CardOpenSpecial_Main);
                }
                
                m_CardOpenSpecial_Main = MonoBehaviour.Instantiate(objMainEffect, Vector3.zero, Quaternion.identity) as GameObject;
                if (null == m_CardOpenSpecial_Main)
                { return; }

                Vector2 pos = new Vector2(Screen.width / 2, Screen.height / 2);
                Vector3 targetPos = GetEffectUIPos(pos);
                targetPos.z = UIPanelManager.DIRECT_UI_DEPTH - 50f;
                m_CardOpenSpecial_Main.transform.position = targetPos;
                NkUtil.SetAllChildLayer(m_CardOpenSpecial_Main, GUICamera.UILayer);
                m_CardOpenSpecial_Main.SetActive(false);
                bEffectUpdate[0] = true;
                GachaEffectCheck = true;

                if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
                {
                    NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_CardOpenSpecial_Main);
                }

                SkipButtonDlg aniStopDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SKIPBUTTON_DLG) as SkipButtonDlg;
                if (null != aniStopDlg)
                {
                    aniStopDlg.m_onClickEvent = OnClickMainAniStop;
                    aniStopDlg.SetLocationZ(-700f);
                    aniStopDlg.m_posZ = -700f;
                }
            }
        }
    }

    /// <summary>
    /// Instantiates the card loop effect hidden at the screen centre and marks slot 1. Update
    /// activates it when the intro ends, then reads its Animation component and its card children.
    /// </summary>
    private void GachaLoopEffect(TsBundle.WWWItem _item, object _param)
    {
        if (this == null)
            return;

        if ((null != _item.GetSafeBundle()) && (null != _item.GetSafeBundle().mainAsset))
        {
            GameObject objMainEffect = _item.mainAsset as GameObject;
            if (null == objMainEffect)
                return;

            if ((int)_param == (int)eGACHAEFFECTTYPE.LOOP)
            {
                if (null != m_CardOpen_Loop) {
                    MonoBehaviour.Destroy(m_CardOpen_Loop);
                }
                
                m_CardOpen_Loop = MonoBehaviour.Instantiate(objMainEffect, Vector3.zero, Quaternion.identity) as GameObject;
                if (null == m_CardOpen_Loop)
                { return; }

                Vector2 pos = new Vector2(Screen.width / 2, Screen.height / 2);
                Vector3 targetPos = GetEffectUIPos(pos);
                targetPos.z = UIPanelManager.DIRECT_UI_DEPTH - 50f;
                m_CardOpen_Loop.transform.position = targetPos;
                NkUtil.SetAllChildLayer(m_CardOpen_Loop, GUICamera.UILayer);
                m_CardOpen_Loop.SetActive(false);
                bEffectUpdate[1] = true;

                if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
                {
                    NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_CardOpen_Loop);
                }
            }
        }

        // The loop instance is parented under the background control, so it follows that control's
        // transform.
        if (m_CardOpen_Loop != null)
        {
            m_CardOpen_Loop.transform.SetParent(m_dtGachaBack.transform);
        }
    }

    /// <summary>
    /// Instantiates the open effect, whose children are the per-tier reveal effects that
    /// SetCardSolInfo clones onto the cards. Setting GachaEffectCheck here is what lets Update
    /// start the intro for the eleven and legend society recruits.
    /// </summary>
    private void GachaOpenEffect(TsBundle.WWWItem _item, object _param)
    {
        if (this == null)
            return;

        if ((null != _item.GetSafeBundle()) && (null != _item.GetSafeBundle().mainAsset))
        {
            GameObject objMainEffect = _item.mainAsset as GameObject;
            if (null == objMainEffect)
                return;

            if ((int)_param == (int)(eGACHAEFFECTTYPE.OPEN))
            {
                if (null != m_CardOpen_Open) {
                    MonoBehaviour.Destroy(m_CardOpen_Open);
                }

                m_CardOpen_Open = MonoBehaviour.Instantiate(objMainEffect, Vector3.zero, Quaternion.identity) as GameObject;
                if (null == m_CardOpen_Open)
                { return; }

                Vector2 pos = new Vector2(Screen.width / 2, Screen.height / 2);
                Vector3 targetPos = GetEffectUIPos(pos);
                targetPos.z = UIPanelManager.DIRECT_UI_DEPTH - 50f;
                m_CardOpen_Open.transform.position = targetPos;
                NkUtil.SetAllChildLayer(m_CardOpen_Open, GUICamera.UILayer);
                m_CardOpen_Open.SetActive(false);
                bEffectUpdate[2] = true;
                GachaEffectCheck = true;
                if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
                {
                    NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_CardOpen_Open);
                }

                // Puts the state in DOWNING, the state in which Update starts the intro.
                eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_DOWNING;
            }
        }
    }

    /// <summary>
    /// Entry point after a recruit. It starts effect loading, maps the recruit type, orders the
    /// soldiers into card slots, and calls SetImage for each slot to fill the name labels and queue
    /// images. If solinfo or solArray is null, the form closes at once and nothing else runs.
    /// </summary>
    public void SetData(GAME.SOLDIER_INFO solinfo, GAME.SOLDIER_INFO[] solArray, int iSolCount, int RecruitType)
    {
        if ((null == solinfo) || (null == solArray))
        {
            base.OnClose();
            return;
        }
        LoadEffect(RecruitType);

        // For legend society and eleven, bElevenRecruit_Myth is set when any soldier has grade 9
        // or higher. If the premium myth rate content is on, that soldier must also be a special
        // hero at its grade. For example, grades 3, 5 and 9 with the content off set the flag on
        // the grade 9 soldier.
        switch (RecruitType)
        {
            case (int)GAME.eSolRecruitType.SRT_LEGENDSOCIETY:
                eRecruitType = GAME.eSolRecruitType.SRT_LEGENDSOCIETY;
                for (int i = 0; i < iSolCount; i++)
                {
                    if (solArray[i].Grade < 9)
                        continue;

                    if (NrTSingleton<ContentsLimitManager>.Instance.IsPremiumrate_Myth())
                    {
                        NrCharKindInfo kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(solArray[i].CharKind);
                        if (kInfo != null && kInfo.IsSpecialHero(solArray[i].Grade))
                        {
                            bElevenRecruit_Myth = true;
                            break;
                        }
                    }
                    else
                    {
                        bElevenRecruit_Myth = true;
                    }
                }
                break;

            // The ten recruit only records its type; LoadEffect requests no effect bundle for it.
            case (int)GAME.eSolRecruitType.SRT_TEN:
                eRecruitType = GAME.eSolRecruitType.SRT_TEN;
                break;

            case (int)(GAME.eSolRecruitType.SRT_ELEVEN):
                eRecruitType = GAME.eSolRecruitType.SRT_ELEVEN;
                for (int i = 0; i < iSolCount; i++)
                {
                    if (solArray[i].Grade < 9)
                        continue;

                    if (NrTSingleton<ContentsLimitManager>.Instance.IsPremiumrate_Myth())
                    {
                        NrCharKindInfo kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(solArray[i].CharKind);
                        if (kInfo != null && kInfo.IsSpecialHero(solArray[i].Grade))
                        {
                            bElevenRecruit_Myth = true;
                            break;
                        }
                    }
                    else
                    {
                        bElevenRecruit_Myth = true;
                    }
                }
                break;
            // Myth eleven sets bSpecialRecruit_Myth, which sends Update down the special intro
            // path.
            case (int)(GAME.eSolRecruitType.SRT_MYTH_RECRUIT_ELEVEN):
                eRecruitType = GAME.eSolRecruitType.SRT_MYTH_RECRUIT_ELEVEN;
                bSpecialRecruit_Myth = true;
                break;
        }
        


        m_solinfo = solinfo;
        // m_solArray is sized by iSolCount and filled from at most that many entries of solArray.
        // The swap below is applied only when there are more than 10 slots.
        m_solArray = new GAME.SOLDIER_INFO[iSolCount] ;

        

        // Example with 11 soldiers a0 to a10: slot 2 gets a10, slot 10 gets a2, and every other
        // entry keeps its index. With ten or fewer soldiers, i never reaches 10 and the order is
        // unchanged.
        for (int i = 0; i < solArray.Length && i < iSolCount; i++) {
            if (i == 2 && iSolCount > 10)
                m_solArray[10] = solArray[i];
            else if (i == 10)
                m_solArray[2] = solArray[i];
            else
                m_solArray[i] = solArray[i];
        }
        m_iSolCount = iSolCount;

        // SetImage runs for every slot, so the rank and face keys, name labels and letter flags
        // are all set before the intro ends.
        for (int i = 0; i < m_solArray.Length; ++i) {
             SetImage(m_solArray[i], i);
        }

    }
    
    /// <summary>
    /// Reports whether a shop item can be offered. It returns true at once if the player holds a
    /// voucher for the item with remaining time above zero. Otherwise the item must be a permitted
    /// shop product, pass BuyItem and pass IsBuyCountLimit, and the first check that fails returns
    /// false.
    /// </summary>
    public bool IsAddItemList(ITEM_MALL_ITEM ItemMallItem)
    {
        PROTOCOL.ITEM_VOUCHER_DATA pkItemVoucherData = NrTSingleton<ItemMallItemManager>.Instance.GetItemVoucherDataFromItemID(ItemMallItem.m_Idx);
        if (pkItemVoucherData != null)
        {
            GAME.eVOUCHER_TYPE eVoucherType = (GAME.eVOUCHER_TYPE)pkItemVoucherData.ui8VoucherType;
            long iRemainTime = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetVoucherRemainTime(eVoucherType, ItemMallItem.m_Idx);
            if (iRemainTime > 0)
                return true;
        }

        if (NrTSingleton<ContentsLimitManager>.Instance.IsShopProduct(ItemMallItem.m_Idx) == false)
            return false;

        if( NrTSingleton<ItemMallItemManager>.Instance.BuyItem(ItemMallItem.m_Idx) == false)
            return false;

        if (NrTSingleton<ItemMallItemManager>.Instance.IsBuyCountLimit(ItemMallItem) == false)
                    return false;
        return true;
    }

    /// <summary>
    /// Checks only while eBUNDLEDOWN is NONE: then it returns true, and moves the state to
    /// DOWNCOMPLTE, only once all three bEffectUpdate flags are set. In any other state it returns
    /// true without checking.
    /// </summary>
    public bool EffectLoadCheck()
    {
        bool b_check = true;
        if (eBUNDLEDOWN == CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_NONE) {
            for (int i = 0; i < 3; i++) {
                if (!bEffectUpdate[i]) b_check = false;
            }
            if (b_check) eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_DOWNCOMPLTE;
        }
        return b_check;
    }

    #endregion
    
    /// <summary>
    /// Per-frame driver in three parts. The intro state machine runs behind the GachaEffectCheck
    /// gate, then the loop phase sounds the loop and lays out the cards once, and finally the
    /// end-state controls are set once every card is open. UpdateCardOpenTime runs last on every
    /// frame.
    /// </summary>
    public override void Update()
    {
        if (GachaEffectCheck) {
            // In DOWNING, the intro is activated as soon as its instance exists. Until then the
            // state is kept and the step is retried on the next frame.
            if (eBUNDLEDOWN == CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_DOWNING) {
                if( !bSpecialRecruit_Myth) {
                    if (m_CardOpen_Main != null) {
                        // Without a qualifying high-grade soldier, the intro's default animation
                        // plays on activation and the state moves straight to PLAYMAIN.
                        if (!bElevenRecruit_Myth) {
                            if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor) {
                                NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_CardOpen_Main);
                            }

                            m_CardOpen_Main.SetActive(true);
                            eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_PLAYMAIN;
                        }
                        else {
                            if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor) {
                                NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_CardOpen_Main);
                            }
                            m_CardOpen_Main.SetActive(true);

                            // For a high-grade draw, the first animation state whose name differs
                            // from the name of the object holding the Animation is played instead.
                            // If the intro has no Animation component, the state stays DOWNING and
                            // this step repeats every frame.
                            var an = m_CardOpen_Main.GetComponentInChildren<Animation>();

                            if (an != null) {
                                foreach (AnimationState anim in an) {

                                    if (an.name != anim.name) {
                                        an.clip = anim.clip;
                                        an.Play();
                                        break;
                                    }
                                }
                                eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_PLAYMAIN;
                            }
                        }
                    }
                }
                else {
                    // The myth eleven path activates the special intro, which has no alternate
                    // clip.
                    if (m_CardOpenSpecial_Main != null) {
                        if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor) {
                            NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_CardOpenSpecial_Main);
                        }
                        m_CardOpenSpecial_Main.SetActive(true);

                        eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_PLAYMAIN;
                    }
                }
            }
            else if (eBUNDLEDOWN == CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_PLAYMAIN) {      // Bundle Play.
                // Waits here while portrait downloads are pending, so the cards are set up only
                // after their face textures are cached.
                if (m_i32LoadBundleCount > 0) {
                    return;
                }
                Animation an = null;
                if (!bSpecialRecruit_Myth) {
                    an = m_CardOpen_Main.GetComponentInChildren<Animation>();
                }
                else {
                    an = m_CardOpenSpecial_Main.GetComponentInChildren<Animation>();
                }

                // If the intro has no Animation component, nothing below runs and the state stays
                // PLAYMAIN.
                if (an != null) {
                    // The intro sound is requested once, on the first frame the animation is
                    // playing. Legend society plays the audio adapter inside its intro, and other
                    // types request the card clip.
                    if (!bAudiCheck) {
                        if (an.isPlaying) {
                            if (eRecruitType == GAME.eSolRecruitType.SRT_LEGENDSOCIETY) {
                                var eff = m_CardOpen_Main.GetComponentInChildren<TsAudioAdapterUI>();
                                if (eff != null) {
                                    eff.Play();
                                }
                            }
                            else {
                                TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "GACHACARD", "CARD", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
                            }
                            bAudiCheck = true;
                        }
                    }
                    // The intro has ended, either naturally or through OnClickMainAniStop. The
                    // skip dialog is closed and the background is shown behind the cards.
                    if (an.isPlaying == false) {
                        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SKIPBUTTON_DLG);

                        m_dtGachaBack.SetTextureFromBundle("ui/soldier/background");
                        m_dtGachaBack.Visible = true;

                        // Regular recruits swap the intro for the loop effect, whose animation the
                        // loop part below then watches.
                        if (!bSpecialRecruit_Myth) {
                            m_CardOpen_Main.SetActive(false);
                            if (m_CardOpen_Loop != null) {
                                if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor) {
                                    NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_CardOpen_Loop);
                                }
                                m_CardOpen_Loop.SetActive(true);
                            }
                        }
                        else {
                            // Myth eleven passes the result to the recruit success dialog, using
                            // the soldier held in m_solinfo, and closes the myth success dialog if
                            // it is showing.
                            SolRecruitSuccessDlg newDlg = (SolRecruitSuccessDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_DLG);
                            if (newDlg != null) {
                                newDlg.StartSoldierGetBundle((int)GAME.eSolRecruitType.SRT_MYTH_RECRUIT_ELEVEN, 1);
                                newDlg.SetImage(m_solinfo);
                            }
                            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MYTH_RECRUIT_SUCCESS_DLG)) {
                                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MYTH_RECRUIT_SUCCESS_DLG);
                            }
                            m_CardOpenSpecial_Main.SetActive(false);
                        }


                        // Cleared so the loop phase can request its own sound.
                        bAudiCheck = false;
                        // The state moves on to PLAYLOOP, so this block runs only once.
                        SetSolInfo();
                        eBUNDLEDOWN = CardOpendlg.eBUNDLEDOWNSTATE.eBUNDLE_PLAYLOOP;
                    }
                }
            }
           
        }


        // Loop phase, outside the GachaEffectCheck gate: it runs on every frame in which the loop
        // instance exists.
        if (m_CardOpen_Loop != null) {
            var an = m_CardOpen_Loop.GetComponentInChildren<Animation>();
            if (an != null) {
                // The loop sound is requested once while the loop animation plays, using the same
                // bAudiCheck flag as the intro.
                if (!bAudiCheck) {
                    if (an.isPlaying) {
                        TsLog.LogError("Loop bcheck{0}", new object[] { bAudiCheck });

                        TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "GACHACARD", "CARD_LOOP", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
                        bAudiCheck = true;
                    }
                }
                // On the first frame the loop animation is not playing, each card button and label
                // found by name under the loop effect is positioned. Buttons go to local (200,
                // 285, 45), and labels go to (175, -210, 35) when their card has an fx_card_name
                // child, with the third card's label at (140, -223, 35). bUpdate limits this to a
                // single pass, after which All Open is shown.
                if (an.isPlaying == false && bUpdate == false) {
                    bAudiCheck = false;
                    for (int i = 0; i < m_solArray.Length; i++) {
                        Vector3 vPos = new Vector3();
                        vPos.x = 200;
                        vPos.y = 285;
                        vPos.z = 45;
                        Transform t_Btn = NkUtil.GetChild(m_CardOpen_Loop.transform, "BT_Card" + (i + 1).ToString("00"));
                        if (t_Btn != null) {
                            t_Btn.transform.localPosition = vPos;
                        }

                        Transform t_label = NkUtil.GetChild(m_CardOpen_Loop.transform, "LB_CharName" + (i + 1).ToString("00"));
                        if (t_label != null) {
                            Transform t_card = NkUtil.GetChild(m_CardOpen_Loop.transform, "card_" + (i + 1).ToString("00"));
                            if (t_card != null) {
                                Transform _name = NkUtil.GetChild(t_card, "fx_card_name");
                                if (_name != null) {
                                    vPos.x = 175;
                                    vPos.y = -210;
                                    vPos.z = 35;
                                    if (i == 2) {
                                        vPos.x = 140;
                                        vPos.y = -223;
                                    }
                                    t_label.transform.localPosition = vPos;
                                }
                            }
                        }
                    }
                    m_btAllOpen.Visible = true;
                    bUpdate = true;
                }
            }
        }

        // End state, applied again on every frame while the count equals 11. All Open is hidden
        // and OK is shown; legend society shows layer 5 in place of the one-more button, and other
        // types do the reverse.
        if (m_nCardOpenCount == 11) {
            m_btAllOpen.Visible = false;
            m_btOk.Visible = true;		//OK
            
            if (eRecruitType == GAME.eSolRecruitType.SRT_LEGENDSOCIETY) {
                m_btOneMore.Visible = false;
                base.SetShowLayer(5,true);
            }
            else {
                m_btOneMore.Visible = true;
                base.SetShowLayer(5,false);
            }
            m_lCost.Visible = true;
            m_lOneMore.Visible = true;
            m_dtSoulGem.Visible = true;

            // If the last shop purchase was paid with a voucher, the soul gem, cost and one-more
            // controls are hidden again.
            GAME.eITEMMALL_MONEY_TYPE lastItemMallType = NrTSingleton<ItemMallItemManager>.Instance.GetLastItemMallType();
            if (lastItemMallType == GAME.eITEMMALL_MONEY_TYPE.IMT_VOUCHER) {
                m_dtSoulGem.Visible = false;
                m_btOneMore.Visible = false;
                m_lOneMore.Visible = false;
                m_lCost.Visible = false;
            }
        }
        

        UpdateCardOpenTime();
    }
    
    /// <summary>
    /// Called every frame from Update. It shows the name label and any letter mark of each card
    /// whose scheduled time has passed, and after All Open it performs the delayed reveal of the
    /// third card. Example: All Open at t = 20.0 shows the other names at 21.1, reveals card 3 at
    /// 21.1 and shows its name at 22.2.
    /// </summary>
    public void UpdateCardOpenTime()
    {
		for( int i = 0;i< 11;i++)
		{
            // Zero marks an unopened card, whose label stays hidden.
            if (m_fUpdateCardOpenTime[i] == 0)
            {
                continue;
            }
            if (UnityEngine.Time.realtimeSinceStartup >= m_fUpdateCardOpenTime[i])
            {
                m_lCharname[i].Visible = true;
                if (m_DTLetterMark[i] != null)
                {
                    m_DTLetterMark[i].Visible = true;
                }
            }
        }

		// Runs once: m_bAllOpen is set even when slot 2 is empty, so the third card is not
		// revisited.
		if(0 != m_fUpdateCardAllOpenTime && UnityEngine.Time.realtimeSinceStartup >= m_fUpdateCardAllOpenTime && !m_bAllOpen)
		{
            if(m_solArray != null && m_solArray[2] != null)
            {
				CardOpendlg.eCardType cardType = GetCardType(m_solArray [2]);
				// Looks up card_03 in the loop effect, the object for slot index 2.
				Transform targetObj = NkUtil.GetChild (m_CardOpen_Loop.transform, CARD_PREFIX + (3).ToString ("00"));
				if (null != targetObj) {
					Transform _effect = null;

                    if (cardType == CardOpendlg.eCardType.LEGEND || cardType == CardOpendlg.eCardType.MYTH
                    || cardType == CardOpendlg.eCardType.DEMIGOD || cardType == CardOpendlg.eCardType.IMMORTAL)  // legend, myth, demigod, immortal
                    {    
                        if (cardType == CardOpendlg.eCardType.LEGEND) {
                            _effect = NkUtil.GetChild(targetObj, "fx_gacha_ui_legend(Clone)");
                        }
                        else if (cardType == CardOpendlg.eCardType.MYTH) {
                            _effect = NkUtil.GetChild (targetObj, "fx_gacha_ui_myth(Clone)");
                        }
                        else if (cardType == CardOpendlg.eCardType.DEMIGOD) {
                            _effect = NkUtil.GetChild (targetObj, "fx_gacha_ui_demigod(Clone)");
                        }
                        else if (cardType == CardOpendlg.eCardType.IMMORTAL) {
                            _effect = NkUtil.GetChild (targetObj, "fx_gacha_ui_immortal(Clone)");
                        }
                        if (null != _effect) {
                            // The scale grows by 0.6 on x and y, for example from 1.0 to 1.6,
                            // unless a click already enlarged this card.
                            if(!m_bThree) {
                                Vector3 scale = _effect.transform.localScale;
                                scale.x = scale.x + 0.6f;
                                scale.y = scale.y + 0.6f;
                                _effect.transform.localScale = scale;
                                m_bThree = true;
                            }
                            _effect.gameObject.SetActive (true);
                        }	
                    }	

					// Both back-glow objects are turned off whatever the grade; a missing one is
					// skipped.
					Transform targetBackObj = NkUtil.GetChild (targetObj, CARD_GLOW + (3).ToString ("00"));
					if (null != targetBackObj) {
						targetBackObj.gameObject.SetActive (false);
					}
					Transform targetFrameObj = NkUtil.GetChild (targetObj, CARD_GLOW_MYTH + (3).ToString ("00"));
					if (null != targetFrameObj) {
						targetFrameObj.gameObject.SetActive (false);
					}
				}
		        // Scheduling the name one CARD_OPEN_TIME after this reveal puts it two delays
		        // after the All Open click.
		        m_fUpdateCardOpenTime[2] = UnityEngine.Time.realtimeSinceStartup + CARD_OPEN_TIME;	

				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "GACHACARD", "OPEN", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
			}
			m_bAllOpen = true;
		}
    }
    
    /// <summary>
    /// Prepares the loop effect's cards once the intro ends, and does nothing when there is only
    /// one soldier. Otherwise it walks from the loop effect down to CARD_OPEN_NAME and card_dm. For
    /// each slot it picks a glow child by grade, moves the dialog's button and label under the
    /// matching card object, and builds that card's hidden reveal effects through SetCardSolInfo. A
    /// missing object logs an error and stops the method, leaving the remaining cards unset.
    /// </summary>
    public void SetSolInfo()
    {
        if (m_iSolCount == 1) {
        }
        else if (1 < m_iSolCount) {
            Transform rootTransform = m_CardOpen_Loop.transform.FindChild(CARD_OPEN_NAME);
            if(rootTransform == null) {
                Debug.LogError("There are no rootTransform");
                return;
            }

            Transform _cardTrans = rootTransform.FindChild(CARD_NAME);
            if(_cardTrans == null)
            {
                Debug.LogError("There are no _cardTrans");
                return;
            }

            SolSettingInfo setInfo;
            string card_name;

            Transform _cardPrefix = null;

            for (int i = 0; i < m_solArray.Length; i++) {
                setInfo = new SolSettingInfo();

                card_name = CARD_PREFIX + (i + 1).ToString("00");
                _cardPrefix = _cardTrans.FindChild(card_name);
                if(_cardPrefix == null)
                {
                    Debug.LogError("There are no _cardPrefix");
                    return;
                }

                // Relies on child order: child 0 is shown for grades below 6 and child 1 for grade
                // 6 and above. For example, grade 5 shows child 0 and grade 6 shows child 1.
                if (m_solArray[i].Grade < 6) {
                    setInfo.glowObj = _cardPrefix.transform.GetChild(0).gameObject;
                    _cardPrefix.transform.GetChild(0).gameObject.SetActive(true);
                    _cardPrefix.transform.GetChild(1).gameObject.SetActive(false);
                }
                else {
                    setInfo.glowObj = _cardPrefix.transform.GetChild(1).gameObject;
                    _cardPrefix.transform.GetChild(0).gameObject.SetActive(false);
                    _cardPrefix.transform.GetChild(1).gameObject.SetActive(true);
                }

                
				// Reparenting the button and label makes them follow the card object, and lets
				// Update and SetCardSolInfo find them by name under the loop effect.
				Transform targetObj = NkUtil.GetChild (m_CardOpen_Loop.transform, CARD_PREFIX + (i + 1).ToString ("00"));
				if (null != targetObj) {
					m_btcard [i].transform.SetParent (targetObj.transform);
					m_lCharname [i].transform.SetParent (targetObj.transform);
				}

                SetCardSolInfo(i, false);
            }
        }
    }
    
    /// <summary>
    /// Reveals one card. It activates the reveal effect clone that SetCardSolInfo placed next to
    /// the card, found by its name with Unity's (Clone) suffix, hides the card's back objects,
    /// schedules its name label CARD_OPEN_TIME ahead and counts the click. Cards of type NONE,
    /// grade above 21, get no effect but are still counted.
    /// </summary>
    public void OnClickCard(IUIObject obj)
    {
        if (null == obj)
        { return; }

        int itemIndex = (int)((IEZDragDrop)obj).Data;
        // A null slot ignores the click and is not counted.
        if (null == m_solArray[itemIndex])
        { return; }

        CardOpendlg.eCardType cardType = GetCardType(m_solArray[itemIndex]);
        Transform t_card = NkUtil.GetChild(m_CardOpen_Loop.transform, CARD_PREFIX + (itemIndex + 1).ToString("00"));
        if (null != t_card) {
            Transform _effect = null;

            if (cardType == CardOpendlg.eCardType.HIGHSESSION)
            {
                _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_normal(Clone)");
                if (null != _effect) {
                    _effect.gameObject.SetActive(true);
                }
            }
            else if (cardType == CardOpendlg.eCardType.LEGEND || cardType == CardOpendlg.eCardType.MYTH
             || cardType == CardOpendlg.eCardType.DEMIGOD || cardType == CardOpendlg.eCardType.IMMORTAL)  // legend, myth, demigod, immortal
            {
                if (cardType == CardOpendlg.eCardType.LEGEND) {
                    _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_legend(Clone)");
                }
                else if (cardType == CardOpendlg.eCardType.MYTH) {
                    _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_myth(Clone)");
                }
                else if (cardType == CardOpendlg.eCardType.DEMIGOD) {
                    _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_demigod(Clone)");
                }
                else if (cardType == CardOpendlg.eCardType.IMMORTAL) {
                    _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_immortal(Clone)");
                }
                if (null != _effect) {
                    // Only the third card's effect is enlarged, and only once.
                    if ( !m_bThree && itemIndex == 2) {
                        Vector3 scale = _effect.transform.localScale;
                        scale.x = scale.x + 0.6f;
                        scale.y = scale.y + 0.6f;
                        _effect.transform.localScale = scale;
                        m_bThree = true;
                    }
                    _effect.gameObject.SetActive(true);
                }
            }
            m_fUpdateCardOpenTime[itemIndex] = UnityEngine.Time.realtimeSinceStartup + CARD_OPEN_TIME;
            Transform targetBackObj = NkUtil.GetChild(t_card, CARD_GLOW + (itemIndex + 1).ToString("00"));
            if (null != targetBackObj) {
                targetBackObj.gameObject.SetActive(false);
            }
            Transform targetFrameObj = NkUtil.GetChild(t_card, CARD_GLOW_MYTH + (itemIndex + 1).ToString("00"));
            if (null != targetFrameObj) {
                targetFrameObj.gameObject.SetActive(false);
            }
        }
        
        // The count rises even when the same card is clicked again or its card object was not
        // found.
        m_nCardOpenCount++;

        TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "GACHACARD", "OPEN", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
    }

    #region Card setting

    /// <summary>
    /// Maps grade to a reveal tier: below 6 is HIGHSESSION, 6 to 9 is LEGEND, 10 to 13 is MYTH, 14
    /// to 17 is DEMIGOD, 18 to 21 is IMMORTAL, and anything above 21 stays NONE. For example, grade
    /// 12 falls in 10 to 13 and gives MYTH.
    /// </summary>
    private CardOpendlg.eCardType GetCardType(GAME.SOLDIER_INFO _solInfo)
    {
        CardOpendlg.eCardType cardType = CardOpendlg.eCardType.NONE;

        if (_solInfo.Grade < 6)
            cardType = CardOpendlg.eCardType.HIGHSESSION;
        else if (_solInfo.Grade >= 6 && _solInfo.Grade <= 9)
            cardType = CardOpendlg.eCardType.LEGEND;
        else if (_solInfo.Grade >= 10 && _solInfo.Grade <= 13)
            cardType = CardOpendlg.eCardType.MYTH;
        else if (_solInfo.Grade >= 14 && _solInfo.Grade <= 17)
            cardType = CardOpendlg.eCardType.DEMIGOD;
        else if (_solInfo.Grade >= 18 && _solInfo.Grade <= 21)
            cardType = CardOpendlg.eCardType.IMMORTAL;
        return cardType;
    }

    /// <summary>
    /// Builds the hidden reveal effects and card images for one slot, or for every slot when
    /// bAllOpen is true, and overwrites m_solinfo with each soldier it handles. A null soldier ends
    /// the call, so in the all-slots case the later slots are skipped.
    /// </summary>
    public void SetCardSolInfo(int nIndex, bool bAllOpen)
    {
        for (int i = 0; i < m_solArray.Length; i++) {
            if (bAllOpen) {
                nIndex = i;
            }
            else if (i != nIndex) {
                continue;
            }

            m_solinfo = m_solArray[nIndex];
            if (null == m_solinfo) {
                return;
            }

            CardOpendlg.eCardType cardType = GetCardType(m_solinfo);

            Transform targetObj = null;
            // High-session cards anchor to the CARD_GLOW object and higher tiers to the
            // CARD_GLOW_MYTH object, both looked up by the one-based card number. If the anchor is
            // missing, no effect is built, but the images are still set below.
            if (cardType == CardOpendlg.eCardType.HIGHSESSION) {
                targetObj = NkUtil.GetChild(m_CardOpen_Loop.transform, CARD_GLOW + (nIndex + 1).ToString("00"));
            }
            else {
                targetObj = NkUtil.GetChild(m_CardOpen_Loop.transform, CARD_GLOW_MYTH + (nIndex + 1).ToString("00"));
            }

            if (null != targetObj) {
                Transform eff_Trans = null;
                if (cardType == CardOpendlg.eCardType.HIGHSESSION) {
                    // The normal effect is cloned twice, once scaled like the card button and once
                    // like the name label. Both clones sit beside the anchor at its position,
                    // inactive until a reveal activates one by name.
                    eff_Trans = m_CardOpen_Open.transform.FindChild("fx_gacha_ui_normal");
                    if (eff_Trans != null) {
                        Transform _cardBTTrans = NkUtil.GetChild(m_CardOpen_Loop.transform, "BT_Card" + (nIndex + 1).ToString("00"));
                        if (_cardBTTrans != null) {
                            GameObject clone = Instantiate(eff_Trans.gameObject) as GameObject;
                            clone.transform.parent = targetObj.transform.parent;
                            clone.transform.position = targetObj.transform.position;
                            clone.transform.localScale = _cardBTTrans.transform.localScale;
                            clone.SetActive(false);
                        }

                        Transform _cardLTrans = NkUtil.GetChild(m_CardOpen_Loop.transform, "LB_CharName" + (nIndex + 1).ToString("00"));
                        if (_cardLTrans != null) {
                            GameObject clone = Instantiate(eff_Trans.gameObject) as GameObject;
                            clone.transform.parent = targetObj.transform.parent;
                            clone.transform.position = targetObj.transform.position;
                            clone.transform.localScale = _cardLTrans.transform.localScale;
                            clone.SetActive(false);
                        }
                    }
                }
                else if (cardType == CardOpendlg.eCardType.LEGEND || cardType == CardOpendlg.eCardType.MYTH
                      || cardType == CardOpendlg.eCardType.DEMIGOD || cardType == CardOpendlg.eCardType.IMMORTAL)  // legend, myth, demigod, immortal
                {
                    // Higher tiers get a new material carrying the card back texture: legend uses
                    // normal_Back, and myth and above use special_Back, both requested in
                    // LoadEffect. If that texture is not cached yet, the anchor keeps its current
                    // material.
                    string str = string.Empty;
                    str = "ui/item/special_Back";
                    
                    if (cardType == CardOpendlg.eCardType.LEGEND) {
                        eff_Trans = m_CardOpen_Open.transform.FindChild("fx_gacha_ui_legend");
                        str = "ui/item/normal_Back";
                    }
                    else if (cardType == CardOpendlg.eCardType.MYTH) {
                        eff_Trans = m_CardOpen_Open.transform.FindChild("fx_gacha_ui_myth");
                    }
                    else if (cardType == CardOpendlg.eCardType.DEMIGOD) {
                        eff_Trans = m_CardOpen_Open.transform.FindChild("fx_gacha_ui_demigod");
                    }
                    else if (cardType == CardOpendlg.eCardType.IMMORTAL) {
                        eff_Trans = m_CardOpen_Open.transform.FindChild("fx_gacha_ui_immortal");
                    }
                    
                    Texture2D image_Bkgrd = NrTSingleton<UIImageBundleManager>.Instance.GetTexture(str);
                    if (null != image_Bkgrd) {
                        Material material_Bkgrd = new Material(Shader.Find("Transparent/Vertex Colored" + NrTSingleton<UIDataManager>.Instance.AddFilePath));
                        if (null != material_Bkgrd) {
                            material_Bkgrd.mainTexture = image_Bkgrd;

                            if (null != targetObj.renderer) {
                                targetObj.renderer.sharedMaterial = material_Bkgrd;
                            }
                        }
                    }

                    // One reveal clone is made per higher-tier card, scaled like the card button.
                    if (null != eff_Trans)
                    {
                        Transform _cardBTTrans = NkUtil.GetChild(m_CardOpen_Loop.transform, "BT_Card" + (nIndex + 1).ToString("00"));
                        if (_cardBTTrans != null) {
                            GameObject clone = Instantiate(eff_Trans.gameObject) as GameObject;
                            clone.transform.parent = targetObj.transform.parent;
                            clone.transform.position = targetObj.transform.position;
                            clone.transform.localScale = _cardBTTrans.transform.localScale;
                            clone.SetActive(false);
                        }
                    }
                }
            }

            updateSetSolImage(nIndex);
        }
    }
    
    /// <summary>
    /// Applies the cached rank and face textures to the card's fx_card_rank and fx_plan_face
    /// renderers through new materials, and adds the hidden letter mark for reserve soldiers.
    /// Textures that are not cached yet are skipped; a missing rank texture hides the rank object
    /// unless the hero season unite limit is on.
    /// </summary>
    public void updateSetSolImage(int nIndex)
    {
        Transform parentTrans = NkUtil.GetChild(m_CardOpen_Loop.transform, CARD_PREFIX + (nIndex + 1).ToString("00"));
        if (parentTrans != null) {
            GameObject fxGradeGameObj = NkUtil.GetChild(parentTrans.transform, CARD_GRADE).gameObject;
            if (null != fxGradeGameObj) {
                Texture2D gradeImage = NrTSingleton<UIImageBundleManager>.Instance.GetTexture(rankImageKey[nIndex]);

                if (null != gradeImage)
                {
                    Material gradeMat = new Material(Shader.Find("Transparent/Vertex Colored" + NrTSingleton<UIDataManager>.Instance.AddFilePath));
                    if (null != gradeMat)
                    {
                        gradeMat.mainTexture = gradeImage;

                        if (null != fxGradeGameObj.renderer)
                        {
                            fxGradeGameObj.renderer.sharedMaterial = gradeMat;
                        }
                    }
                }
                else if (!NrTSingleton<ContentsLimitManager>.Instance.IsHeroSeasonUniteLimit())
                    fxGradeGameObj.SetActive(false);
            }

            GameObject fxFaceGameObj = NkUtil.GetChild(parentTrans.transform, CARD_FACE).gameObject;
            if (null != fxFaceGameObj)
            {
                Texture2D faceImage = NrTSingleton<UIImageBundleManager>.Instance.GetTexture(faceImageKey[nIndex]);
                if (null != faceImage)
                {
                    Material faceMat = new Material(Shader.Find("Transparent/Vertex Colored" + NrTSingleton<UIDataManager>.Instance.AddFilePath));
                    if (null != faceMat)
                    {
                        faceMat.mainTexture = faceImage; 

                        if (null != fxFaceGameObj.renderer)
                        {
                            fxFaceGameObj.renderer.sharedMaterial = faceMat;
                        }
                    }
                }
            }
            // The letter mark is a 40x40 mail icon, parented under the card's season_number object
            // and left hidden. UpdateCardOpenTime shows it together with the name label.
            GameObject season_Num_Trans = NkUtil.GetChild(parentTrans.transform, "season_number").gameObject;
            if (null != season_Num_Trans && m_isLetter[nIndex])
            {
                GameObject line = new GameObject("Letter");
                UnityForms.DrawTexture dtTexture = line.AddComponent<UnityForms.DrawTexture>();
                dtTexture.SetUseBoxCollider(false);
                dtTexture.gameObject.layer = GUICamera.UILayer;
                dtTexture.autoResize = false;
                dtTexture.width = 40;
                dtTexture.height = 40;
                dtTexture.SetTextureKey("Win_I_Sendmail_01");
                dtTexture.SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
                dtTexture.transform.localRotation = new Quaternion(0, 180, 0, 0);
                dtTexture.gameObject.transform.parent = season_Num_Trans.transform;
                dtTexture.gameObject.transform.localPosition = new Vector3(-0.2f, 0.01f, -0.001f);
                dtTexture.DeleteSpriteText();
                dtTexture.Visible = false;
                m_DTLetterMark[nIndex] = dtTexture;
            }

        }
    }
    
    /// <summary>
    /// Fills the slot's rank and face image keys, starts downloads for any that are not cached,
    /// sets the name label and flags reserve soldiers for a letter mark. If the character kind is
    /// unknown, nothing is set for that slot.
    /// </summary>
    public void SetImage(GAME.SOLDIER_INFO solinfo, int nIndex, NkSoldierInfo paramSolInfo = null)
    {
        GAME.SOLDIER_INFO pkSoldierInfo = null;
        NrCharKindInfo kInfo_ = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(solinfo.CharKind);
        if (null == kInfo_)
        {
            return;
        }
        
        pkSoldierInfo = solinfo;
        m_legendType = (GAME.eLEGENDTYPE)NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendType(solinfo.CharKind, solinfo.Grade);
        // The rank key is a prefix plus grade + 1: rankl for DIVINE_GOD1, rankm for DIVINE_GOD6,
        // DIVINE_GOD14 and DEAL_GOD, and plain rank for other types only under the hero season
        // unite limit; otherwise it is empty. For example, grade 7 with DIVINE_GOD6 gives rankm8.
        if( GAME.eLEGENDTYPE.DIVINE_GOD1 == m_legendType)
        {
            rankImageKey[nIndex] = "rankl" + (solinfo.Grade+1).ToString();
        }
        else if(GAME.eLEGENDTYPE.DIVINE_GOD6 == m_legendType)
        {
            rankImageKey[nIndex] = "rankm" + (solinfo.Grade+1).ToString();
        }
        else if (GAME.eLEGENDTYPE.DIVINE_GOD14 == m_legendType)
        {
            rankImageKey[nIndex] = "rankm" + (solinfo.Grade + 1).ToString();
        }
        else if (GAME.eLEGENDTYPE.DEAL_GOD == m_legendType)
        {
            rankImageKey[nIndex] = "rankm" + (solinfo.Grade + 1).ToString();
        }
        else if (NrTSingleton<ContentsLimitManager>.Instance.IsHeroSeasonUniteLimit())
            rankImageKey[nIndex] = "rank" + (solinfo.Grade + 1).ToString();
        else
            rankImageKey[nIndex] = string.Empty;

		// An empty key requests nothing. Otherwise the rank image is fetched from UI/Soldier and
		// cached under its key by SetBundleImage. These downloads are not counted in
		// m_i32LoadBundleCount, so the intro does not wait for them.
		if (rankImageKey[nIndex] != string.Empty && null == NrTSingleton<UIImageBundleManager>.Instance.GetTexture(rankImageKey[nIndex]))
		{
			string path = string.Format("{0}", "UI/Soldier/" + rankImageKey[nIndex] + NrTSingleton<UIDataManager>.Instance.AddFilePath);
			TsBundle.WWWItem gradeBundle = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
			gradeBundle.SetItemType(TsBundle.ItemType.ASSET);
			gradeBundle.SetCallback(SetBundleImage, rankImageKey[nIndex]);
			TsImmortal.bundleService.RequestDownloadCoroutine(gradeBundle);
		}
		
        // The face key is the grade's portrait file plus _256 or _512, chosen by the texture size
        // setting.
        if (UIDataManager.IsUse256Texture())
            faceImageKey[nIndex] = kInfo_.GetPortraitFile1(solinfo.Grade) + "_256";
        else
            faceImageKey[nIndex] = kInfo_.GetPortraitFile1(solinfo.Grade) + "_512";
        // Each uncached face raises the pending count that Update waits on; SetBundleSolImage
        // lowers it again.
        if (null == NrTSingleton<UIImageBundleManager>.Instance.GetTexture(faceImageKey[nIndex]))
        {
            m_i32LoadBundleCount += 1;

            NrTSingleton<UIImageBundleManager>.Instance.RequestCharImage(faceImageKey[nIndex], UnityForms.eCharImageType.SMALL, SetBundleSolImage);
        }
        NrCharKindInfo kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(pkSoldierInfo.CharKind);
        if (kInfo != null)
        {
            m_lCharname[nIndex].SetText(kInfo.GetName());
        }
        // Reserve-position soldiers are flagged here for the letter mark added in
        // updateSetSolImage.
        if (null != pkSoldierInfo && pkSoldierInfo.SolPosType == (short)GAME.eSOLPOS_TYPE.SPT_RESERVE)
        {
            m_isLetter[nIndex] = true;
        }
    }

    /// <summary>
    /// Caches a downloaded texture in the image bundle manager under the string passed as the
    /// parameter. A non-string parameter or a non-texture asset caches nothing.
    /// </summary>
    private void SetBundleImage(TsBundle.WWWItem _item, System.Object _param)
    {
		if (null != _item.GetSafeBundle() && null != _item.GetSafeBundle().mainAsset)
		{
			Texture2D loadTexture = _item.GetSafeBundle().mainAsset as Texture2D;
			if (null != loadTexture)
			{
				string imageKey = string.Empty;
				if (_param is string)
				{
					imageKey = (string)_param;
					NrTSingleton<UIImageBundleManager>.Instance.AddTexture(imageKey, loadTexture);
				}
			}
		}
    }

    /// <summary>
    /// Does the same caching as SetBundleImage, for the portrait requests made in SetImage.
    /// </summary>
    private void SetBundleSolImage(TsBundle.WWWItem _item, System.Object _param)
    {
		if (null != _item.GetSafeBundle() && null != _item.GetSafeBundle().mainAsset)
		{
			Texture2D loadTexture = _item.GetSafeBundle().mainAsset as Texture2D;
			if (null != loadTexture)
			{
				string imageKey = string.Empty;
				if (_param is string)
				{
					imageKey = (string)_param;
					NrTSingleton<UIImageBundleManager>.Instance.AddTexture(imageKey, loadTexture);
				}
			}
		}
		// The count is lowered for every finished request, whether or not it loaded.
		m_i32LoadBundleCount -= 1;
    }


    /// <summary>
    /// Per-card record that pairs the face, grade and glow objects with their image keys and load
    /// flags. SettingImage applies both textures only after TextureLoaded has marked both keys as
    /// loaded.
    /// </summary>
    class SolSettingInfo
    {
        public GameObject	faceObj = null;
        public GameObject	gradeObj = null;
        public GameObject	glowObj = null;

        public bool			isfaceTextureLoaded = false;
        public bool			isgradeTextureLoaded = false;

        public string		faceImageKey = string.Empty;
        public string		gradeImageKey = string.Empty;

        public bool			isLetter = false;
        public string		name = string.Empty;

        /// <summary>
        /// Marks whichever key matches, checking the face key first, so if both keys are equal only
        /// the face flag is set. Returns false for a key that matches neither.
        /// </summary>
        public bool TextureLoaded(string imageKey)
        {
            if (imageKey == faceImageKey)
            {
                isfaceTextureLoaded = true;
                return true;
            }
            else if (imageKey == gradeImageKey)
            {
                isgradeTextureLoaded = true;
                return true;
            }
            return false;
        }

        public bool isTextureLoaded()
        {
            return (isfaceTextureLoaded && isgradeTextureLoaded);
        }

        /// <summary>
        /// Fails unless both textures are loaded and both objects are set. It resets both rotations
        /// to identity and writes into each renderer's shared material, so other objects using that
        /// material change too.
        /// </summary>
        public bool SettingImage()
        {
            if (!isTextureLoaded())
            { return false; }
            if (null == faceObj)
            { return false; }
            if (null == gradeObj)
            { return false; }

            Texture2D faceImage = NrTSingleton<UIImageBundleManager>.Instance.GetTexture(faceImageKey);
            if (null != faceImage)
            {
                faceObj.transform.localRotation = Quaternion.identity;
                faceObj.renderer.sharedMaterial.mainTexture = faceImage;
            }

            Texture2D gradeImage = NrTSingleton<UIImageBundleManager>.Instance.GetTexture(gradeImageKey);
            if (null != gradeImage)
            {
                gradeObj.transform.localRotation = Quaternion.identity;
                gradeObj.renderer.sharedMaterial.mainTexture = gradeImage;
            }
            return true;
        }
        /// <summary>
        /// Activates the named child of the glow object; returns false only when glowObj is null.
        /// </summary>
        public bool SettingGlow(string objName)
        {
            if (null == glowObj)
            { return false; }
            glowObj.transform.FindChild(objName).gameObject.SetActive(true);
            return true;
        }
    }


    #endregion


    #region Button handlers
    /// <summary>
    /// Skip button handler: it stops the active intro animation, which Update's PLAYMAIN step takes
    /// as the end of the intro on the next frame. It does nothing if the intro is missing, inactive
    /// or already stopped.
    /// </summary>
    public void OnClickMainAniStop()
    {
        Animation aniObj = null;
        if (!bSpecialRecruit_Myth)
        {
            if (null == m_CardOpen_Main || false == m_CardOpen_Main.activeInHierarchy)
            { return; }
            else
                aniObj = m_CardOpen_Main.GetComponentInChildren<Animation>();
        }
        else
        {
            if (null == m_CardOpenSpecial_Main || false == m_CardOpenSpecial_Main.activeInHierarchy)
            { return; }
            else
                aniObj = m_CardOpenSpecial_Main.GetComponentInChildren<Animation>();
        }
        
        if (false == aniObj.isPlaying)
        { return; }

        aniObj.Stop();
        return;
    }

    /// <summary>
    /// Both one-more buttons route here. The purchase goes through the special recruit dialog if it
    /// is loaded, with legend society using the essence variant; if that dialog is not found,
    /// nothing happens.
    /// </summary>
    public void OnClickItemBuy(IUIObject obj)
    {
        SpecialRecruitDlg recruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;
        if (recruitDlg != null)
        {
            if(eRecruitType == GAME.eSolRecruitType.SRT_LEGENDSOCIETY)
            {
                recruitDlg.BuyItemOneMoreESSENCE();
            }
            else
            {
                recruitDlg.BuyItemOneMore();
            }
            
        }
    }

    /// <summary>
    /// Reveals every card except the third at once, scheduling each name label CARD_OPEN_TIME
    /// ahead. It also arms m_fUpdateCardAllOpenTime so that UpdateCardOpenTime reveals the third
    /// card after the same delay. A null slot returns before the sound and the count update,
    /// leaving the later cards closed.
    /// </summary>
    public void OnClickAllOpen(IUIObject obj)
    {
        for (int i = 0; i < m_solArray.Length; i++)
        {
            if (null == m_solArray[i])
            {
                return;
            }
            if (i == 2)
            {
                continue;
            }

            CardOpendlg.eCardType cardType = GetCardType(m_solArray[i]);

            Transform t_card = NkUtil.GetChild(m_CardOpen_Loop.transform, CARD_PREFIX + (i + 1).ToString("00"));
            if (null != t_card)
            {
                Transform _effect = null;
                if (cardType == CardOpendlg.eCardType.HIGHSESSION)
                {
                    _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_normal(Clone)");
                    if (null != _effect)
                    {
                        _effect.gameObject.SetActive(true);
                    }
                }
                else if (cardType == CardOpendlg.eCardType.LEGEND || cardType == CardOpendlg.eCardType.MYTH
                 || cardType == CardOpendlg.eCardType.DEMIGOD || cardType == CardOpendlg.eCardType.IMMORTAL)  // legend, myth, demigod, immortal
                {
                    if (cardType == CardOpendlg.eCardType.LEGEND) {
                        _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_legend(Clone)");
                    }
                    else if (cardType == CardOpendlg.eCardType.MYTH) {
                        _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_myth(Clone)");
                    }
                    else if (cardType == CardOpendlg.eCardType.DEMIGOD) {
                        _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_demigod(Clone)");
                    }
                    else if (cardType == CardOpendlg.eCardType.IMMORTAL) {
                        _effect = NkUtil.GetChild(t_card, "fx_gacha_ui_immortal(Clone)");
                    }
                    if (null != _effect)
                    {
                        if (i == 2)
                        {
                            Vector3 scale = _effect.transform.localScale;
                            scale.x = scale.x + 0.6f;
                            scale.y = scale.y + 0.6f;
                            _effect.transform.localScale = scale;
                        }
                        _effect.gameObject.SetActive(true);
                    }
                }
                Transform targetBackObj = NkUtil.GetChild(t_card, CARD_GLOW + (i + 1).ToString("00"));
                if (null != targetBackObj){
                    targetBackObj.gameObject.SetActive(false);
                }
                Transform targetFrameObj = NkUtil.GetChild(t_card, CARD_GLOW_MYTH + (i + 1).ToString("00"));
                if (null != targetFrameObj) {
                    targetFrameObj.gameObject.SetActive(false);
                }
            }
            m_fUpdateCardOpenTime[i] = UnityEngine.Time.realtimeSinceStartup + CARD_OPEN_TIME;
			m_fUpdateCardAllOpenTime = UnityEngine.Time.realtimeSinceStartup + CARD_OPEN_TIME;
        }
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "GACHACARD", "OPEN", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
        // Setting the count to 11 makes Update show the end controls on the next frame, whatever
        // was clicked before.
        m_nCardOpenCount = 11;
    }

    public void OnClickClose(IUIObject obj)
    {
        OnClose();
    }

    /// <summary>
    /// Queues this form for deletion and destroys all four effect instances. With eleven soldiers
    /// it also sets the recruit success dialog's bCloseCardOpenDlg flag and closes that dialog.
    /// Last, all audio mute settings are restored, which undoes the background music mute from
    /// LoadEffect.
    /// </summary>
    public override void OnClose()
    {
        NrTSingleton<FormsManager>.Instance.AddReserveDeleteForm(WindowID);

        // Effect Destory.
        if (null != m_CardOpen_Main) {
            MonoBehaviour.Destroy(m_CardOpen_Main);
        }
        if (null != m_CardOpenSpecial_Main) {
            MonoBehaviour.Destroy(m_CardOpenSpecial_Main);
        }
        if (null != m_CardOpen_Open) {
            MonoBehaviour.Destroy(m_CardOpen_Open);
        }
        if (null != m_CardOpen_Loop) {
            MonoBehaviour.Destroy(m_CardOpen_Loop);
        }

		SolRecruitSuccessDlg solRecruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLRECRUIT_SUCCESS_DLG) as SolRecruitSuccessDlg;
		if (solRecruitDlg != null && m_iSolCount == 11)
        {
			solRecruitDlg.bCloseCardOpenDlg = true;
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOLRECRUIT_SUCCESS_DLG);
        }

        TsAudio.RestoreMuteAllAudio ();
        TsAudio.RefreshAllMuteAudio ();
    }


    #endregion
    /// <summary>
    /// Reveal tiers chosen by GetCardType from grade. Each tier from HIGHSESSION to IMMORTAL has
    /// its own reveal effect child in the open effect, and NONE has none.
    /// </summary>
    public enum eCardType
    {
        NONE = 0,
        HIGHSESSION,
        LEGEND,
        MYTH,
        DEMIGOD,
        IMMORTAL,
        END
    }

}
