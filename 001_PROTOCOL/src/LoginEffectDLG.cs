/*
 * Builds the login screen's effects. A layout file is loaded, and seven numbered DrawTexture slots
 * are collected, center-anchored and hidden. A few slots are then filled with particle prefabs,
 * and a background texture is put on the framework's GUITexture. Each effect instance is parented
 * under its slot and kept in m_TempEffectObject, so OnClose can destroy it. The logo effect is
 * added during setup only when bEndBI is set or in the editor; otherwise ShowEffectBI adds it
 * later. Once effects are attached, visible slots and all their children are moved to the "GUI"
 * layer.
 */
using UnityEngine;

public class LoginEffectDLG : UnityForms.Form
{
    private const int MAX_PARAMNUM = 7;
    private const int MAX_EFFECT_OBJECT = 3;	// 0 : charactor, 1, BI(Logo), 2 : bg

    /// <summary>
    /// Index 0 is written by SetEffect_LoginChar, 1 by SetEffect_Logo and 2 by SetEffect_BGEffect;
    /// an entry stays null when its prefab fails to load.
    /// </summary>
    private GameObject[] m_TempEffectObject;
    public LoginEffectDLG()
    {
    }

    /// <summary>
    /// Filled from controls DT_Effect01 to DT_Effect07; only indices 0, 1 and 4 are given content
    /// by the calls in this class.
    /// </summary>
    UnityForms.DrawTexture[] DT_Effect;


    // 텍스처 타입의 effect
    public static bool bEndBI = false;	// 사라지는 BI가 전부 로딩되었는지를 체크하는 Bool. 이걸 체크해야 Loading페이지가 사라지는 페이드가 시작된다.

    /// <summary>
    /// Fills this form from the layout file, which provides the DT_Effect controls that
    /// SetComponent looks up by name.
    /// </summary>
    public override void InitializeComponent()
    {
        UnityForms.Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Login/DLG_Login_Effect", G_ID.DLG_LOGIN_EFFECT, false);
    }

    public override void SetComponent()
    {
        m_TempEffectObject = new GameObject[MAX_EFFECT_OBJECT];

        string str = string.Empty;
        DT_Effect = new UnityForms.DrawTexture[MAX_PARAMNUM];

        for (int i = 0; i < MAX_PARAMNUM; i++)
        {
            str = string.Empty;
            // D2 pads the one-based index, so i = 0 gives "DT_Effect01" and i = 6 gives
            // "DT_Effect07".
            str = string.Format("DT_Effect{0:D2}", i + 1);
            DT_Effect[i] = GetControl(str) as UnityForms.DrawTexture;
            DT_Effect[i].anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
            // Every slot starts hidden; each SetEffect call turns on only its own slot, and the
            // layer pass later touches visible slots only.
            DT_Effect[i].Visible = false;
        }

        InitComponent();
    }

    public override void Update()
    {
    }


    public override void OnClose()
    {
        base.OnClose();
        // Destroys the three stored effect instances at once rather than at the end of the frame.
        for (int i = 0; i < MAX_EFFECT_OBJECT; i++)
        {
            DestroyImmediate(m_TempEffectObject[i]);
        }
    }

    private void InitComponent()
    {
        SetEffect_BG();

        // 캐릭터 날아오는 에니메이션
        SetEffect_LoginChar(DT_Effect[0]);

        // 먼지나는 Effect
        SetEffect_BGEffect(DT_Effect[1]);

        // Loding이후에 Logo 이펙트를 출력 시킨다. loding 페이지에서는 이펙트가 출력되지 않는다.
        if (bEndBI || NrTSingleton<NrPlatform>.Instance.IsEditor)
        {
            // Logo 에니메이션
            SetEffect_Logo(DT_Effect[4]);
        }

        // Runs after the effects are parented, so the recursive layer change also reaches the new
        // effect instances.
        for (int i = 0; i < MAX_PARAMNUM; i++)
        {
            if (DT_Effect[i].Visible)
            {
                ChangeLayerByName(DT_Effect[i].transform, "GUI");
            }
        }
    }

    // Loading페이지에서 캡쳐 shot 이 찍혀 후에 BI가 지워진 상태에서 액티브 되었다가 중복된 BI를 출력하지 않았도록 별도로 BI 출력 처리.
    public void ShowEffectBI()
    {
        SetEffect_Logo(DT_Effect[4]);

        // Repeated here so the logo instance that was just attached is also moved to the GUI
        // layer.
        for (int i = 0; i < MAX_PARAMNUM; i++)
        {
            if (DT_Effect[i].Visible)
            {
                ChangeLayerByName(DT_Effect[i].transform, "GUI");
            }
        }
    }


    void SetEffect_BG()
    {
        // The texture goes onto the framework's shared GUITexture, not onto a DT_Effect slot.
        Texture texture = CResources.Load(NrTSingleton<UnityForms.UIDataManager>.Instance.FilePath + "Texture/LoginEffectBG_mobile") as Texture;

        GUITexture guiTex = NmMainFrameWork.frameWorkGuiTexture.GetComponent<GUITexture>();
        guiTex.texture = texture;
    }



    #region Effect_ParticleObject

    // 먼지나는 Effect
    void SetEffect_BGEffect(UnityForms.DrawTexture tempDT)
    {
        tempDT.Visible = true;
        // Centers the slot on the GUI camera while keeping its current z depth.
        tempDT.SetLocation(GUICamera.width / 2f, GUICamera.height / 2f, tempDT.GetLocation().z);

        // The loaded object serves as a template: Instantiate copies it, the copy takes its local
        // position and rotation under the slot, and the template is then destroyed.
        GameObject fxObject = CResources.LoadClone(NrTSingleton<UnityForms.UIDataManager>.Instance.FilePath + "Prefabs/fx_bg_effect_legacy") as GameObject;

        if (fxObject == null)
        {
            return;
        }

        m_TempEffectObject[2] = Instantiate(fxObject) as GameObject;
        m_TempEffectObject[2].transform.parent = tempDT.transform;
        // Set after parenting, so the prefab's local offset becomes relative to the slot.
        m_TempEffectObject[2].transform.localPosition = fxObject.transform.localPosition;
        m_TempEffectObject[2].transform.localRotation = fxObject.transform.localRotation;

        Destroy(fxObject);
    }

    // 캐릭터 붙는 이펙트
    void SetEffect_LoginChar(UnityForms.DrawTexture tempDT)
    {
        tempDT.Visible = true;
        // A fixed position, unlike the screen-relative centre used for the dust effect.
        tempDT.SetLocation(528, 338, tempDT.GetLocation().z);

        GameObject fxObject = CResources.LoadClone(NrTSingleton<UnityForms.UIDataManager>.Instance.FilePath + "Prefabs/fx_character_legacy") as GameObject;

        if (fxObject == null)
        {
            return;
        }

        m_TempEffectObject[0] = Instantiate(fxObject) as GameObject;
        m_TempEffectObject[0].transform.parent = tempDT.transform;
        m_TempEffectObject[0].transform.localPosition = fxObject.transform.localPosition;
        m_TempEffectObject[0].transform.localRotation = fxObject.transform.localRotation;

        Destroy(fxObject);
    }

    void SetTextureLogo(UnityForms.DrawTexture tempDT)
    {
        // Path is FilePath + "Texture/Login/" + the logo name + AddFilePath.
        string strLogoName = string.Format("{0}Texture/Login/{1}{2}", NrTSingleton<UnityForms.UIDataManager>.Instance.FilePath, "LegionOfHeroes_BI", NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);

        Texture2D texLogoMain = CResources.Load(strLogoName) as Texture2D;

        tempDT.SetTexture(texLogoMain);
        tempDT.Visible = true;
    }

    void SetSubLogo(UnityForms.DrawTexture tempDT, UnityForms.DrawTexture mainLogoDT)
    {
        string strLogoNameSub = string.Format("{0}Texture/Login/{1}{2}", NrTSingleton<UnityForms.UIDataManager>.Instance.FilePath, "BigMatch_BI", NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath);
        Texture2D texLogoSub = CResources.Load(strLogoNameSub) as Texture2D;

        tempDT.SetTexture(texLogoSub);
        tempDT.SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
        // Puts the sub logo's upper-centre anchor at the main logo's horizontal middle, 10 past
        // its far y edge; e.g. main at (100, 50) with size (200, 80) gives (200, 140).
        tempDT.SetLocation(mainLogoDT.GetLocationX() + mainLogoDT.GetSize().x / 2, mainLogoDT.GetLocationY() + mainLogoDT.GetSize().y + 10, tempDT.GetLocation().z);
        tempDT.Visible = true;
    }

    void SetEffect_Logo(UnityForms.DrawTexture tempDT)
    {
        tempDT.Visible = true;
        // Placed 272 in from the GUI camera's right edge, at y 137.5.
        tempDT.SetLocation(GUICamera.width - 272, 137.5f);

        GameObject fxObject = null;
        // The service area picks the prefab: Band gets the band variant, Band test and Band Taiwan
        // get the kakao variant, and all other areas get the default.
        SERVICE.eSERVICE_AREA eArea = NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceArea();

        // 밴드 런칭 관련 이펙트 출력 추가
        if (eArea == SERVICE.eSERVICE_AREA.SERVICE_BAND)
        {
            fxObject = CResources.LoadClone(NrTSingleton<UnityForms.UIDataManager>.Instance.FilePath + "Prefabs/fx_bi_legacy_band") as GameObject;
        }
        else if (eArea == SERVICE.eSERVICE_AREA.SERVICE_BAND_TEST || eArea == SERVICE.eSERVICE_AREA.SERVICE_BAND_TAIWAN)
        {
            fxObject = CResources.LoadClone(NrTSingleton<UnityForms.UIDataManager>.Instance.FilePath + "Prefabs/fx_bi_legacy_kakao") as GameObject;
        }
        else
        {
            fxObject = CResources.LoadClone(NrTSingleton<UnityForms.UIDataManager>.Instance.FilePath + "Prefabs/fx_bi_legacy") as GameObject;
        }

        if (fxObject == null)
        {
            return;
        }

        // Index 1 is the logo entry that OnClose destroys.
        m_TempEffectObject[1] = Instantiate(fxObject) as GameObject;
        m_TempEffectObject[1].transform.parent = tempDT.transform;
        m_TempEffectObject[1].transform.localPosition = fxObject.transform.localPosition;
        m_TempEffectObject[1].transform.localRotation = fxObject.transform.localRotation;

        Destroy(fxObject);
    }

    void SetPlatformLogo(UnityForms.DrawTexture PlatformLogoDT, UnityForms.DrawTexture mainLogoDT)
    {
        // The two checks are independent; if both flags are true, the Band block runs last and its
        // texture key is the one that remains.
        if (NrTSingleton<NrPlatform>.Instance.IsKakao)
        {
            // Right-aligns the platform logo 10 inside the main logo's right edge, 186 below its
            // top.
            PlatformLogoDT.SetLocation(mainLogoDT.GetLocationX() + mainLogoDT.GetSize().x - PlatformLogoDT.GetSize().x - 10, mainLogoDT.GetLocationY() + 186, PlatformLogoDT.GetLocation().z);
            PlatformLogoDT.SetTextureKey("Win_I_ForKakao");
            PlatformLogoDT.Visible = true;
        }

        if (NrTSingleton<NrPlatform>.Instance.IsBand)
        {
            PlatformLogoDT.SetLocation(mainLogoDT.GetLocationX() + mainLogoDT.GetSize().x - PlatformLogoDT.GetSize().x - 10, mainLogoDT.GetLocationY() + 186, PlatformLogoDT.GetLocation().z);
            PlatformLogoDT.SetTextureKey("Win_I_WithBand");
            PlatformLogoDT.Visible = true;
        }
    }


    void ChangeLayerByName(Transform trans, string LayerName)
    {
        // Recurses depth-first through every descendant, so particle children under a slot get the
        // same layer.
        trans.gameObject.layer = LayerMask.NameToLayer(LayerName);
        foreach (Transform transChild in trans)
        {
            ChangeLayerByName(transChild, LayerName);
        }
    }

    void SetAllChildZeroPosition(Transform Obj)
    {
        // Zeroes the local position of this object, then recurses so every descendant is zeroed as
        // well.
        Obj.localPosition = Vector3.zero;
        foreach (Transform transChild in Obj)
        {
            SetAllChildZeroPosition(transChild);
        }
    }
    #endregion
}
