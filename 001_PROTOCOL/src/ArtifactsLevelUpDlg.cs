/*
 * Shows a modal confirmation for raising the selected soldier's artifact by one level.
 * SetComponent fetches each control and hides it. InitLevelUpBefore then makes the confirm layout
 * visible and fills its texts from the detail record for the artifact's current level. The OK
 * handler checks that the player holds enough of the required material, sends a level-up request,
 * sets a flag on the main artifact dialog and closes. InitLevelUpBefore must run before OK is
 * pressed, because the handler reads both detail and the stored soldier, and closing by any path
 * asks the main artifact dialog, when found, to show the soldier weapon effect again.
 */
using UnityEngine;
using UnityForms;

public class ArtifactsLevelUpDlg : Form
{
	private Label						m_lbTitle01;
	private Button						m_btnEvolutionOK;
	private Label						m_lbNotice;
	private DrawTexture					m_dtBeforeBox;
	private DrawTexture					m_dtBeforeImg;
	private DrawTexture					m_dtBeforeNumSlot;
	private DrawTexture					m_lbBeforeNum;
	private DrawTexture					m_dtArrow01;
	private DrawTexture					m_dtArrow02;
	private DrawTexture					m_dtAfterBox;
	private DrawTexture					m_dtAfterWingImg;
	private DrawTexture					m_dtAfterNumSlot;
	private DrawTexture					m_lbAfterNum;
	private DrawTexture					m_dtLine;
	private Label						m_lbAtk;
	private Label						m_lbAtkNum;
	private Label						m_lbDef;
	private Label						m_lbDefNum;
	private DrawTexture					m_dtMiniLine1;
	private DrawTexture					m_dtMiniLine2;
	private Label						m_lbHP;
	private Label						m_lbHPNum;
	private Label						m_lbPower;

	private Label						m_lbNotice01;
	private Label						m_lbTitle02;
	private DrawTexture					m_dtDH;
	private Label						m_lbNotice02;
	private DrawTexture					m_dtLine02;
	private Label						m_lbNotice03;
	private Button						m_btnOK;
	private Button						m_btnNo;

	private Label						m_LB_Title_03;
	private Label						m_LB_Notice04;
	private DrawTexture					m_DT_DH_C45;
	private Label						m_LB_Notice05;
	private Button						m_Btn_Ok_02;
	private Button						m_Btn_No_02;


	/// <summary>
	/// Level data looked up in InitLevelUpBefore; it stays null until then, and OnClickLevelUpOK
	/// returns without doing anything while it is null.
	/// </summary>
	private ARTIFACT_DETAIL				detail;
	/// <summary>
	/// Set together with detail in InitLevelUpBefore; the OK handler reads the soldier ID and the
	/// artifact unique from it when building the request.
	/// </summary>
	private NkSoldierInfo				m_SelectedSolInfo;


	#region virtual methodss
	/// <summary>
	/// Loads the layout file for this dialog, keeps it on top at depth 100 and stops it from being
	/// dragged.
	/// </summary>
	public override void	InitializeComponent()
	{
		Form		k_form		= this;
		
		Scale					= true;
		TopMost					= true;
		
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref k_form, "Artifacts/DLG_Artifacts_LevelUpBox", G_ID.ARTIFACTS_LVUP_DLG, false, true);
		SetLocationZ_DepthChange(100.0f);
		this.Draggable = false;
	}
	/// <summary>
	/// Every control starts hidden, so the dialog shows nothing until InitLevelUpBefore turns parts
	/// on. The two OK buttons share OnClickLevelUpOK and the two No buttons share
	/// OnClickLevelUpCancel, so either layout group behaves the same.
	/// </summary>
	public override void	SetComponent()
	{
		m_lbTitle01					= GetControl("LB_Title01") as Label;
		m_lbTitle01.Visible			= false;
		// The control named Button_cancel2 is wired to OnClickLevelUpVerify, which only closes the
		// dialog.
		m_btnEvolutionOK			= GetControl("Button_cancel2") as Button;
		m_btnEvolutionOK.AddValueChangedDelegate(OnClickLevelUpVerify);
		m_btnEvolutionOK.Visible	= false;
		m_lbNotice					= GetControl("LB_Notice") as Label;
		m_lbNotice.Visible			= false;
		m_dtBeforeBox				= GetControl("DT_BeforeBox") as DrawTexture;
		m_dtBeforeBox.Visible		= false;
		m_dtBeforeImg				= GetControl("DT_BeforeArtifacts") as DrawTexture;
		m_dtBeforeImg.Visible		= false;
		m_dtBeforeNumSlot			= GetControl("DT_BeforeNumSlot") as DrawTexture;
		m_dtBeforeNumSlot.Visible	= false;
		m_lbBeforeNum				= GetControl("LB_LvBeforeNum") as DrawTexture;
		m_lbBeforeNum.Visible		= false;
		m_dtArrow01					= GetControl("DT_Arrow01") as DrawTexture;
		m_dtArrow01.Visible			= false;
		m_dtArrow02					= GetControl("DT_Arrow02") as DrawTexture;
		m_dtArrow02.Visible			= false;
		m_dtAfterBox				= GetControl("DT_AfterBox") as DrawTexture;
		m_dtAfterBox.Visible		= false;
		m_dtAfterWingImg			= GetControl("DT_AfterArtifacts") as DrawTexture;
		m_dtAfterWingImg.Visible	= false;
		m_dtAfterNumSlot			= GetControl("DT_AfterNumSlot") as DrawTexture;
		m_dtAfterNumSlot.Visible	= false;
		m_lbAfterNum				= GetControl("LB_LvAfterNum") as DrawTexture;
		m_lbAfterNum.Visible		= false;
		m_dtLine					= GetControl("DT_Line") as DrawTexture;
		m_dtLine.Visible			= false;
		m_lbAtk						= GetControl("LB_ATK") as Label;
		m_lbAtk.Visible				= false;
		m_lbAtkNum					= GetControl("LB_ATKNum") as Label;
		m_lbAtkNum.Visible			= false;
		m_lbDef						= GetControl("LB_DEF") as Label;
		m_lbDef.Visible				= false;
		m_lbDefNum					= GetControl("LB_DEFNum") as Label;
		m_lbDefNum.Visible			= false;
		m_dtMiniLine1				= GetControl("DT_MiniLine1") as DrawTexture;
		m_dtMiniLine1.Visible		= false;
		m_dtMiniLine2				= GetControl("DT_MiniLine2") as DrawTexture;
		m_dtMiniLine2.Visible		= false;
		m_lbHP						= GetControl("LB_HP") as Label;
		m_lbHP.Visible				= false;
		m_lbHPNum					= GetControl("LB_HPNum") as Label;
		m_lbHPNum.Visible			= false;
		m_lbPower					= GetControl("LB_Power") as Label;
		m_lbPower.Visible			= false;

		m_lbNotice01				= GetControl("LB_Notice01") as Label;
		m_lbNotice01.Visible		= false;
		m_lbTitle02					= GetControl("LB_Title02") as Label;
		m_lbTitle02.Visible			= false;
		m_dtDH						= GetControl("DT_Artifacts_Piece") as DrawTexture;
		m_dtDH.Visible				= false;
		m_lbNotice02				= GetControl("LB_Notice02") as Label;
		m_lbNotice02.Visible		= false;
		m_dtLine02					= GetControl("DT_Line02") as DrawTexture;
		m_dtLine02.Visible			= false;
		m_lbNotice03				= GetControl("LB_Notice03") as Label;
		m_lbNotice03.Visible		= false;

		m_btnOK						= GetControl("Btn_Ok") as Button;
		m_btnOK.AddValueChangedDelegate(OnClickLevelUpOK);
		m_btnOK.Visible				= false;
		m_btnNo						= GetControl("Btn_No") as Button;
		m_btnNo.AddValueChangedDelegate(OnClickLevelUpCancel);
		m_btnNo.Visible				= false;

		m_LB_Title_03				= GetControl("LB_Title_03") as Label;
		m_LB_Title_03.Visible		= false;
		m_LB_Notice04				= GetControl("LB_Notice04") as Label;
		m_LB_Notice04.Visible		= false;
		m_DT_DH_C45					= GetControl("DT_DH_C45") as DrawTexture;
		m_DT_DH_C45.Visible			= false;
		m_LB_Notice05				= GetControl("LB_Notice05") as Label;
		m_LB_Notice05.Visible		= false;
		m_Btn_Ok_02					= GetControl("Btn_Ok_02") as Button;
		m_Btn_Ok_02.AddValueChangedDelegate(OnClickLevelUpOK);
		m_Btn_Ok_02.Visible			= false;
		m_Btn_No_02					= GetControl("Btn_No_02") as Button;
		m_Btn_No_02.AddValueChangedDelegate(OnClickLevelUpCancel);
		m_Btn_No_02.Visible			= false;
		
		// These layout controls are not kept in fields, so they are hidden directly by name.
		GetControl("DT_Slot").Visible = false;
		GetControl("DT_Slot_02").Visible = false;
		GetControl("DT_Artifacts_Info_Bg").Visible = false;
		GetControl("LB_Probability_Info").Visible = false;
		
		// Dims everything behind the dialog at half opacity and centres the dialog on screen.
		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	public override void OnClose()
	{
		// The main artifact dialog is looked up rather than created; when it is not open, no
		// weapon effect is restored.
		ArtifactsDlg theDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
		if (theDlg != null)
		{
			theDlg.ShowSolWeaponEffect();
		}

		base.OnClose();
	}

	#endregion

	public void			InitLevelUpBefore(NkSoldierInfo SelectedSolInfo )
	{
		m_SelectedSolInfo = SelectedSolInfo;

		// The detail row is keyed by the artifact's current level, so its material fields describe
		// the cost of the next step.
		detail = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData(m_SelectedSolInfo.GetArtifactInfo().i8ArtifactsLevel);

		m_lbTitle02.Visible = true;

		m_DT_DH_C45.Visible = true;
		m_dtLine02.Visible = true;
		m_btnOK.Visible = true;
		m_btnNo.Visible = true;

		// The notice shows the level step, for example a level 3 artifact gives count1 = 3 and
		// count2 = 4.
		int i32Level = (int)detail.i8ArtifactLevel;
		m_lbNotice01.Visible = true;
		{
			string strTemp = string.Empty;	
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp
															, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5252"), 
															"count1", i32Level, 
															"count2", i32Level + 1});
			m_lbNotice01.SetText(strTemp);
		}
		
		m_lbNotice02.Visible = true;
		{
			string strTemp = string.Empty;
			// Names the required material and its count, both taken from detail.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp
															, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("528"), 
															"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(detail.i32LEVELUP_NeedItemUnique), 
															"count", detail.i32LEVELUP_NeedItemNum});
			m_lbNotice02.SetText(strTemp);
		}

		m_lbNotice03.Visible = true;
	}

	void OnClickLevelUpOK(IUIObject obj)
	{
		if (null == detail)
			return ;
		string strTemp = string.Empty;

		// GetItem looks up the material by item unique; a null result means the player holds none
		// of it.
		GAME.ITEM item = NkUserInventory.instance.GetItem(detail.i32LEVELUP_NeedItemUnique);
		if(null == item)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp
															, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1186"),
															"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(detail.i32LEVELUP_NeedItemUnique)});
			Main_UI_SystemMessage.ADDMessage(strTemp, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);

			return;
		}
		else
		{
			// Example: if 5 are needed and 3 are held, the same notice as for a missing item is
			// shown and no request is sent.
			if (item.m_nItemNum < detail.i32LEVELUP_NeedItemNum)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp
																, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1186"),
																"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(detail.i32LEVELUP_NeedItemUnique)});
				Main_UI_SystemMessage.ADDMessage(strTemp, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);

				return;
			}
		}
		
		// Only the soldier ID and the artifact unique are sent; neither the current level nor the
		// material count goes into the packet.
		PROTOCOL.GAME.GS_ARTIFACT_LEVELUP_REQ SendPacket = new PROTOCOL.GAME.GS_ARTIFACT_LEVELUP_REQ();
		SendPacket.i64SolID				= m_SelectedSolInfo.GetSolID();
		SendPacket.i32ArtifactUnique	= m_SelectedSolInfo.GetArtifactInfo().i32ArtifactsUnique;
		NrTSingleton<ArtifactsManager>.Instance.Send_GS_ARTIFACT_LEVELUP_REQ(SendPacket);

		// Unlike OnClose, this uses LoadForm, and it sets bWaitLevelUP on the main dialog before
		// this one closes.
		ArtifactsDlg theDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
		if (theDlg != null)
			theDlg.bWaitLevelUP = true;

		// Closing runs OnClose, which restores the weapon effect on the main artifact dialog.
		Close();
	}
	void OnClickLevelUpCancel(IUIObject obj)
	{
		Close();
	}
    /// <summary>
    /// Closes the dialog without sending anything, as cancel does.
    /// </summary>
    void OnClickLevelUpVerify(IUIObject obj)
    {
		Close();
	}
}
