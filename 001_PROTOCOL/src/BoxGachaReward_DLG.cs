/*
 * Plays a box gacha reward sequence. SetRewardItem stores the reward from the server
 * acknowledgement, SetComponent binds the controls, and InitComponent hides the item widgets,
 * creates a holder object and requests the box and item icon effects. When the box effect loads,
 * OnRewardEffect shows the open animation, mutes non-UI audio and enters the OPEN state. Update
 * then moves to REWARD, where CallRewardEffect shows the jackpot or normal animation and the item,
 * and closes the dialog later unless the background button closes it first. OnClose restores audio
 * and notifies the box gacha dialog.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;

public class BoxGachaReward_DLG : UnityForms.Form
{

	private const string BOXGACHA_OPEN_ANIMATION = "fx_gacha_box";
	private const string BOXGACHA_NORMAL_ANIMATION = "fx_gacha_box_normal";
	private const string BOXGACHA_BEST_ANIMATION = "fx_gacha_box_best";
	private const string BOXGACHA_OBJECT = "BoxGachaEffect";
	/// <summary>
	/// Both durations are compared against differences of PublicMethod.GetCurTime(): the open stage
	/// lasts 2 units and the reward stage 6 units from when the reward is shown.
	/// </summary>
	private const long BOXGACHAOPEN_EFFECTTIME = 2;
	private const long BOXGACHACLOSE_TIME = 6;

	/// <summary>
	/// Stays NONE until the box effect has loaded; Update only acts in OPEN and REWARD, and END is
	/// set just before closing.
	/// </summary>
	enum eBOXGACHAEFFECT_STATE
	{
		NONE = 0,
		OPEN,
		REWARD,
		END,
	}
	/// <summary>
	/// Holder for the loaded box effect, parented to InteractivePanel; OnRewardEffect renames it to
	/// the effect key.
	/// </summary>
	private GameObject			m_WinBoxGachaEffect = null;
	private GameObject			m_BoxGachaAniObject_Open = null;
	private GameObject			m_BoxGachaAniObject_Normal = null;
	private GameObject			m_BoxGachaAniObject_Best = null;

	/// <summary>
	/// Start time of the current stage; it is reset when the state enters REWARD.
	/// </summary>
	private long				m_i64WinBoxGachaEffectTime = 0;//박스 오픈 이펙트 타임
    private eBOXGACHAEFFECT_STATE m_EffectState = eBOXGACHAEFFECT_STATE.NONE;

	private bool				m_IsJackpot = false;
	private int					m_ItemUnique = 0;
	private int					m_ItemNum = 0;

	private UnityForms.DrawTexture		m_DT_Effect = null;
	private UnityForms.Button			m_BT_GachaBG = null;
	private UnityForms.ItemTexture		m_IT_Itemicon = null;
	private UnityForms.DrawTexture		m_DT_ItemiconFrame = null;
	private UnityForms.DrawTexture		m_DT_Itemname = null;
	private UnityForms.DrawTexture		m_DT_Itemname2 = null;
	private UnityForms.Label			m_LB_Itemname = null;



	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref base.m_Form, "Gacha/DLG_MagicBoxEffect", G_ID.BOXGACHA_REWARD_DLG, false);
	}

	public override void SetComponent()
	{
		m_DT_Effect = GetControl("DT_Effect") as UnityForms.DrawTexture;
		m_BT_GachaBG = GetControl("BT_GachaBG") as UnityForms.Button;
		m_BT_GachaBG.AddValueChangedDelegate(OnClickGachaBG);
		m_IT_Itemicon = GetControl("IT_Itemicon") as UnityForms.ItemTexture;
		m_IT_Itemicon.AddEffectLoadDelegate(OnRewardItemEffect);
		m_DT_ItemiconFrame = GetControl("DT_ItemiconFrame") as UnityForms.DrawTexture;
		m_DT_Itemname = GetControl("DT_Itemname") as UnityForms.DrawTexture;
		m_DT_Itemname2 = GetControl("DT_Itemname2") as UnityForms.DrawTexture;
		m_LB_Itemname = GetControl("LB_Itemname") as UnityForms.Label;

		SetScreenCenter();
		ShowBlackBG(0.5f);

		InitComponent();
	}

	public override void Update()
	{
        // While the item mall dialog is shown, this dialog's z is kept 15 below that dialog's z on
        // every frame.
        if (NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.ITEMMALL_DLG))
        {
            ItemMallDlg itemMallDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
            SetLocation(GetLocationX(), GetLocationY(), (itemMallDlg.GetLocationZ() - 15.0f));
        }

        if (m_EffectState == eBOXGACHAEFFECT_STATE.OPEN)
        {
            // Returning here also skips the REWARD check for this frame. Example: the effect loads
            // at t=100, the reward shows at t=102, and the dialog closes at t=108.
            if (PublicMethod.GetCurTime() < m_i64WinBoxGachaEffectTime + BOXGACHAOPEN_EFFECTTIME)
                return;

            m_EffectState = eBOXGACHAEFFECT_STATE.REWARD;
            m_i64WinBoxGachaEffectTime = PublicMethod.GetCurTime();
            CallRewardEffect();
        }

        if (m_EffectState == eBOXGACHAEFFECT_STATE.REWARD)
        {
            if (PublicMethod.GetCurTime() < m_i64WinBoxGachaEffectTime + BOXGACHACLOSE_TIME)
                return;

            m_EffectState = eBOXGACHAEFFECT_STATE.END;
            Close();
        }
	}

	public override void OnClose()
	{
		base.OnClose();

		//다시 Audio Play.
		TsAudio.RestoreMuteAllAudio();
		TsAudio.RefreshAllMuteAudio();

		// Lets the box gacha dialog know the reward sequence has ended, whether by timeout or by
		// click.
		if (NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.BOXGACHA_DLG) is BoxGacha_DLG)
		{
			BoxGacha_DLG winBoxGacha = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.BOXGACHA_DLG) as BoxGacha_DLG;
			winBoxGacha.FinishRewardEffect();
		}
	}

	/// <summary>
	/// Must be called before the REWARD stage begins, because CallRewardEffect reads these three
	/// fields.
	/// </summary>
	public void SetRewardItem(GS_GACHA_REWARD_ACK pAck)
	{
		m_IsJackpot = pAck.bIsJackpot;
		m_ItemUnique = pAck.i32RewardItemUnique;
		m_ItemNum = pAck.i32RewardItemNum;
	}


	/// ////////
	// PRIVATE
	/// ////////
	private void InitComponent()
	{
		m_IT_Itemicon.Visible = false;
		m_DT_ItemiconFrame.Visible = false;
		m_DT_Itemname.Visible = false;
		m_DT_Itemname2.Visible = false;
		m_LB_Itemname.Visible = false;

		// Sets this dialog's z to 5 below the box gacha dialog's z.
		if (NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.BOXGACHA_DLG) is BoxGacha_DLG)
		{
			BoxGacha_DLG tBG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.BOXGACHA_DLG) as BoxGacha_DLG;
			if (tBG != null)
				SetLocation(GetLocationX(), GetLocationY(), tBG.GetLocation().z - 5.0f);
		}

		// Places the effect control at the horizontal centre, one third of the way down the
		// screen.
		m_DT_Effect.SetLocation(GUICamera.width / 2.0f, GUICamera.height / 3.0f);
		m_DT_Effect.AddEffectLoadDelegate(OnRewardEffect);

		// Stays disabled until CallRewardEffect enables it, so a click cannot close the dialog
		// during the open stage.
		m_BT_GachaBG.SetEnabled(false);

		// Any existing object named BOXGACHA_OBJECT is destroyed before a new holder is created
		// with that name.
		GameObject tOldGameObject = GameObject.Find(BOXGACHA_OBJECT);
		if (tOldGameObject != null)
			GameObject.Destroy(tOldGameObject.gameObject);

		m_WinBoxGachaEffect = new GameObject(BOXGACHA_OBJECT);
		m_WinBoxGachaEffect.transform.parent = InteractivePanel.transform;
		m_WinBoxGachaEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 3.0f);

		// Two loads are requested: the box effect on m_DT_Effect leads to OnRewardEffect, and the
		// icon effect on m_IT_Itemicon leads to OnRewardItemEffect, registered in SetComponent.
		NrTSingleton<UnityForms.FormsManager>.Instance.AttachEffectKey("FX_GACHA_BOXGACHA", m_DT_Effect, m_DT_Effect.GetSize());
		NrTSingleton<UnityForms.FormsManager>.Instance.RequestAttachUIEffect(
			string.Format("Effect/Instant/fx_legendhero_ui{0}", NrTSingleton<UnityForms.UIDataManager>.Instance.AddFilePath),
			m_IT_Itemicon,
			m_IT_Itemicon.GetSize());
	}

	private void OnRewardEffect(string effectKey, IUIObject control, GameObject effect, object param)
	{
		// If there is no holder, the state stays NONE and Update never advances or closes the
		// dialog.
		if (this.m_WinBoxGachaEffect == null)
			return;

        effect.transform.parent = this.m_WinBoxGachaEffect.transform;
		effect.transform.localPosition = new Vector3(GUICamera.width / 2.0f, -(GUICamera.height / 2.0f), -5.0f);
		
		this.m_WinBoxGachaEffect.name = effectKey;
        // The first child of the loaded effect is expected to contain the open, normal and best
        // animation objects.
        GameObject objectBoxGachaEffect = effect.transform.GetChild(0).gameObject; 
        if (objectBoxGachaEffect == null)
			return;

		m_BoxGachaAniObject_Open = objectBoxGachaEffect.transform.FindChild(BOXGACHA_OPEN_ANIMATION).gameObject;
		m_BoxGachaAniObject_Normal = objectBoxGachaEffect.transform.FindChild(BOXGACHA_NORMAL_ANIMATION).gameObject;
		m_BoxGachaAniObject_Best = objectBoxGachaEffect.transform.FindChild(BOXGACHA_BEST_ANIMATION).gameObject;

		// Only the open animation is left active; CallRewardEffect later swaps it for the normal
		// or best one.
		m_BoxGachaAniObject_Open.SetActive(false);
		m_BoxGachaAniObject_Normal.SetActive(false);
		m_BoxGachaAniObject_Best.SetActive(false);

		m_BoxGachaAniObject_Open.SetActive(true);

		//Audio Play Stop.
		UnityForms.UIDataManager.MuteSound(false);
		TsAudio.StoreMuteAllAudio();
		TsAudio.SetExceptMuteAllAudio(EAudioType.UI, true);
		TsAudio.RefreshAllMuteAudio();

		TsAudioManager.Instance.AudioContainer.RequestAudioClip(
			"UI_SFX", "GACHABOX", "DROP", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);		

		// Timing starts when the effect has loaded, not when the dialog opened.
		m_EffectState = eBOXGACHAEFFECT_STATE.OPEN;
		m_i64WinBoxGachaEffectTime = PublicMethod.GetCurTime();
	}

	/// <summary>
	/// Adjusts the icon effect: fx_line is scaled to 388 on x and y, and fx_aura_01 is hidden.
	/// </summary>
	private void OnRewardItemEffect(string effectKey, IUIObject control, GameObject effect, object param)
	{
		GameObject goEffect = null;
		goEffect = effect.transform.GetChild(0).gameObject;
        if (goEffect == null)
            return;

		GameObject goLine = null;
		GameObject goAura01 = null;
		goLine = goEffect.transform.FindChild("fx_line").gameObject;
		goAura01 = goEffect.transform.FindChild("fx_aura_01").gameObject;

		if (goLine != null)
			goLine.transform.localScale = new Vector3(388.0f, 388.0f, 1.0f);

		if (goAura01 != null)
			goAura01.SetActive(false);
	}

	/// <summary>
	/// Runs once, from Update, on the switch from OPEN to REWARD; it uses the animation objects
	/// found in OnRewardEffect.
	/// </summary>
	private void CallRewardEffect()
	{
		m_BoxGachaAniObject_Open.SetActive(false);

		if (m_IsJackpot)
		{
			m_BoxGachaAniObject_Best.SetActive(true);

			TsAudioManager.Instance.AudioContainer.RequestAudioClip(
				"UI_SFX", "GACHABOX", "BEST", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);		
		}
		else
		{
			m_BoxGachaAniObject_Normal.SetActive(true);

			TsAudioManager.Instance.AudioContainer.RequestAudioClip(
				"UI_SFX", "GACHABOX", "NORMAL", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);		
		}

		m_IT_Itemicon.SetItemTexture(m_ItemUnique);

		UIBaseInfoLoader imageInfo = null;
		/// 잭팟
		if (m_IsJackpot)
			imageInfo = NrTSingleton<UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary("Win_B_RenewalMythSkill");
		else
			imageInfo = NrTSingleton<UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary("Win_B_RenewalNormalSkill");

		if (imageInfo != null)
			m_DT_ItemiconFrame.SetTexture(imageInfo);
		
		// Fills interface text 7503 with the item name and count parameters.
		string temp = "";
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref temp, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("7503"),
			"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_ItemUnique),
			"count", m_ItemNum,
		});
		m_LB_Itemname.SetText(temp);

		// The icon and label are placed at z -70.5 and the frame and name textures at -70.0.
		m_IT_Itemicon.SetLocation(m_IT_Itemicon.GetLocationX(), m_IT_Itemicon.GetLocationY(), -70.5f);
		m_DT_ItemiconFrame.SetLocation(m_DT_ItemiconFrame.GetLocationX(), m_DT_ItemiconFrame.GetLocationY(), -70.0f);
		m_DT_Itemname.SetLocation(m_DT_Itemname.GetLocationX(), m_DT_Itemname.GetLocationY(), -70.0f);
		m_DT_Itemname2.SetLocation(m_DT_Itemname2.GetLocationX(), m_DT_Itemname2.GetLocationY(), -70.0f);
		m_LB_Itemname.SetLocation(m_LB_Itemname.GetLocationX(), m_LB_Itemname.GetLocationY(), -70.5f);
		m_IT_Itemicon.Visible = true;
		m_DT_ItemiconFrame.Visible = true;
		m_DT_Itemname.Visible = true;
		m_DT_Itemname2.Visible = true;
		m_LB_Itemname.Visible = true;

		// The button goes to the holder's local z minus 71, which is 3 - 71 = -68.
		m_BT_GachaBG.SetLocation(m_BT_GachaBG.GetLocationX(), m_BT_GachaBG.GetLocationY(), m_WinBoxGachaEffect.transform.localPosition.z - 71.0f);
		m_BT_GachaBG.SetEnabled(true);
	}

	/// ////////
	// Function
	/// ////////
	private void OnClickGachaBG(IUIObject obj)
	{
		Close();
	}
}
