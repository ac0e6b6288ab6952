/*
 * A Unity dialog for viewing and upgrading a character's wings. It loads its layout, binds named
 * controls to fields, and routes each control's events to one of five processor objects that the
 * form creates itself. Init and Refresh call all five processors in a fixed order: list, stat,
 * money, character view, evolution. Update and OnClose forward only to the character-view
 * processor, and then to the base form. The static helpers work apart from any dialog instance:
 * they load a wing bundle for a level and character code, attach the model to a spine bone under a
 * given root, and start one of its animations.
 */
using System;
using UnityEngine;
using UnityForms;

public class CharFlyDlg : Form
{
	public NewListBox m_nlbWingListBox = null;

	public Label m_lbPowder;
	public Label m_lbDragonHeart;
	public Button m_btnShopLink;

	public DrawTexture m_dtCharBG = null;
	public DrawTexture m_dtMainBG = null;

	public Label m_lbCharName = null;
	public Label m_lbWingLevel = null;
	public DrawTexture m_dtWingImg = null;

	// 능력치
	public Label m_lbAtk = null;
	public Label m_lbDef = null;
	public Label m_lbHP = null;
	public Label m_lbSolPower = null;

	// 날개 진화
	public Label m_lbNextLevelExplain = null;
	public Label m_lbEvolution = null;
	public Button m_btnEvolution = null;
	public DrawTexture m_dtDragonHeart = null;

	public Label m_lbChangeExplain = null;
	public Button m_btnChange = null;
	public Button m_btnRelease = null;

	// 경험치 업
	public DrawTexture m_dtExpGage01 = null;
	public Label m_lbExpTitle = null;
	public DrawTexture m_dtExpGage02 = null;
	public Label m_lbExpPoint = null;
	public DrawTexture m_dtExpGageBG = null;
	public ProgressBar m_prbEXP = null;

	public DrawTexture m_dtPowder;
	public Label m_lbExpUPExplain = null;
	public Button m_btnExpUP = null;

	public FlyListProcessor m_flyListProcessor = null;
	public FlyMoneyProcessor m_moneyProcessor = null;
	public FlyCharViewProcessor m_charViewProcessor = null;
	public FlyStatProcessor m_statProcessor = null;
	public FlyEvolutionProcessor m_evolutionProcessor = null;

	/// <summary>
	/// Builds the five processors after loading the layout. SetComponent registers methods of these
	/// processors as delegates, so they must exist before it runs or it throws on null.
	/// </summary>
	public override void InitializeComponent()
	{
		Form _form = this;
		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref _form, "SolGuide/DLG_WingsRoom", G_ID.CHAR_FLY_DLG, false, true);
		ShowBlackBG(0.5f);
		SetScreenCenter();
		Draggable = false;
		m_flyListProcessor = new FlyListProcessor(this);
		m_moneyProcessor = new FlyMoneyProcessor(this);
		m_charViewProcessor = new FlyCharViewProcessor(this);
		m_statProcessor = new FlyStatProcessor(this);
		m_evolutionProcessor = new FlyEvolutionProcessor(this);
	}
	public override void SetComponent()
	{
		// 날개 리스트
		m_nlbWingListBox = GetControl("NLB_WingsList") as NewListBox;
		m_nlbWingListBox.Reserve = false;
		m_nlbWingListBox.AddValueChangedDelegate(m_flyListProcessor.OnClickFlyList);

		// 보유 재화
		m_lbPowder = GetControl("LB_MyPowder") as Label;
		m_lbDragonHeart = GetControl("LB_MyDragonHeart") as Label;
		m_btnShopLink = GetControl("Btn_DragonHeart_Shop1") as Button;
		m_btnShopLink.AddValueChangedDelegate(m_moneyProcessor.OnClickShopLink);

		// 캐릭터 뷰
		m_dtCharBG = GetControl("DrawTexture_CharView") as DrawTexture;

		// 날개 배경
		m_dtMainBG = GetControl("DT_MainBG") as DrawTexture;
		m_dtMainBG.AddMouseDownDelegate(m_charViewProcessor.OnCharTouch);
		m_dtMainBG.SetTextureFromBundle("ui/soldier/WingsBG");

		// 날개 정보
		m_lbCharName = GetControl("LB_UserName") as Label;
		m_lbWingLevel = GetControl("LB_LvNum") as Label;
		m_dtWingImg = GetControl("DT_WingsImg") as DrawTexture;

		// 능력치
		m_lbAtk = GetControl("LB_ATKNum") as Label;
		m_lbDef = GetControl("LB_DEFNum") as Label;
		m_lbHP = GetControl("LB_HPNum") as Label;
		m_lbSolPower = GetControl("LB_SolPower") as Label;

		// 날개 진화
		m_lbNextLevelExplain = GetControl("LB_NextLvNotice") as Label;
		m_lbEvolution = GetControl("LB_LvUP") as Label;
		m_btnEvolution = GetControl("Btn_LvUP") as Button;
		m_btnEvolution.AddValueChangedDelegate(m_evolutionProcessor.OnClickLevelUP);
		m_dtDragonHeart = GetControl("DT_DragonHeart") as DrawTexture;

		m_lbChangeExplain = GetControl("LB_Change") as Label;
		m_btnChange = GetControl("Btn_Change") as Button;
		m_btnChange.AddValueChangedDelegate(m_evolutionProcessor.OnClickChangeFly);
		m_btnRelease = GetControl("Btn_ChangeCencel") as Button;
		m_btnRelease.AddValueChangedDelegate(m_evolutionProcessor.OnClickReleaseFly);

		// 경험치 업
		m_dtExpGage01 = GetControl("DT_GageAdd01") as DrawTexture;
		m_lbExpTitle = GetControl("LB_EXPTitle2") as Label;
		m_dtExpGage02 = GetControl("DT_GageAdd02") as DrawTexture;
		m_lbExpPoint = GetControl("LB_EXPPoint") as Label;
		m_dtExpGageBG = GetControl("DT_GageBG") as DrawTexture;
		m_prbEXP = GetControl("PRB_EXP") as ProgressBar;
		// The EXP bar starts empty; the processors set its real value.
		m_prbEXP.Value = 0.0f;

		m_dtPowder = GetControl("DT_Powder") as DrawTexture;
		m_lbExpUPExplain = GetControl("LB_EXPUP") as Label;
		m_btnExpUP = GetControl("Btn_EXPUP") as Button;
		m_btnExpUP.AddValueChangedDelegate(m_evolutionProcessor.OnClickExpUP);
	}

	/// <summary>
	/// The character-view processor is updated each frame, ahead of the base form's update.
	/// </summary>
	public override void Update()
	{
		m_charViewProcessor.Update();
		base.Update();
	}

	public override void OnClose()
	{
		m_charViewProcessor.OnClose();
		base.OnClose();
	}

	/// <summary>
	/// Resets every processor, starting with the list processor and ending with the evolution
	/// processor.
	/// </summary>
	public void Init()
	{
		m_flyListProcessor.Init();
		m_statProcessor.Init();
		m_moneyProcessor.Init();
		m_charViewProcessor.Init();
		m_evolutionProcessor.Init();
	}

	/// <summary>
	/// A positive level first reselects that level's wing data in the list. For example, Refresh(3)
	/// selects the level-3 entry, then refreshes everything. With zero or less, the current
	/// selection stays and only the refresh runs.
	/// </summary>
	public void Refresh(int iRefreshFlyLevel = 0)
	{
		if (0 < iRefreshFlyLevel)
		{
			m_flyListProcessor.SetSelectedFlyData(NrTSingleton<NrCharFlyTableManager>.Instance.GetDataByLevel(iRefreshFlyLevel));
		}
		m_flyListProcessor.Refresh();
		m_statProcessor.Refresh();
		m_moneyProcessor.Refresh();
		m_charViewProcessor.Refresh();
		m_evolutionProcessor.Refresh();
	}

	/// <summary>
	/// Only plays the level-up effect on the character view; the displayed data is updated through
	/// Refresh.
	/// </summary>
	public void OnLevelUp()
	{
		m_charViewProcessor.ShowLevelUpEffect();
	}

	/// <summary>
	/// Returns without loading if the table has no entry for the level or no bundle path for the
	/// character code. Otherwise it requests "Char/" plus that path and passes root as the callback
	/// parameter, which OnCharFlyLoadComplete receives as paramobj.
	/// </summary>
	public static void SetCharFly(GameObject root, int equipFlyLevel, string charCode)
	{
		CharFlyInfo_Data flyData = NrTSingleton<NrCharFlyTableManager>.Instance.GetDataByLevel(equipFlyLevel);
		if (flyData == null)
		{
			return;
		}
		string strBundlePath = flyData.GetFlyBundlePath(charCode);
		if (string.IsNullOrEmpty(strBundlePath))
		{
			return;
		}
		NrTSingleton<NkBundleCallBack>.Instance.RequestBundleCallBackRunTime("Char/" + strBundlePath,
			NkBundleCallBack.BattlePreLoadingChar, new NkBundleParam.funcParamBundleCallBack(OnCharFlyLoadComplete), root, false);
	}

	/// <summary>
	/// Does nothing on a cancelled or empty download, or when the parameter is not a GameObject. It
	/// also stops when the root has no "Bone01 Spine2" child, but only after the instance has been
	/// created.
	/// </summary>
	public static void OnCharFlyLoadComplete(ref TsBundle.IDownloadedItem bundle, object paramobj)
	{
		if (bundle == null || bundle.isCanceled || bundle.GetSafeBundle() == null || bundle.GetSafeBundle().mainAsset == null)
		{
			return;
		}
		GameObject parent = paramobj as GameObject;
		if (parent == null)
		{
			return;
		}
		GameObject flyGO = bundle.GetSafeBundle().mainAsset as GameObject;
		GameObject loadedGO = (GameObject)UnityEngine.Object.Instantiate(flyGO);
		Transform bone = NkUtil.GetChild(parent.transform, "Bone01 Spine2");
		if (bone == null)
		{
			return;
		}
		loadedGO.transform.parent = bone;
		loadedGO.transform.localPosition = Vector3.zero;
		// The wing sits at the bone's origin, rotated 270 degrees about X relative to the bone, at
		// unit scale.
		loadedGO.transform.localRotation = Quaternion.Euler(270.0f, 0.0f, 0.0f);
		loadedGO.transform.localScale = Vector3.one;
		NkUtil.SetShader(loadedGO);
		PlayAnimation(loadedGO);
	}

	/// <summary>
	/// Plays only the first non-null state found while enumerating the Animation component, then
	/// stops. Without an Animation component, nothing plays.
	/// </summary>
	private static void PlayAnimation(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		Animation anim = obj.GetComponent<Animation>();
		if (anim == null)
		{
			return;
		}
		foreach (AnimationState state in anim)
		{
			if (state == null)
			{
				continue;
			}
			anim.Play(state.name);
			break;
		}
	}
}
