/*
 * Shows a modal popup for raising a soldier's artifact to its next grade, in two modes that share
 * one set of controls. SetComponent caches every control and hides most of them, so it must run
 * before either init method. InitLevelUpBefore fills a confirmation layer with the material cost
 * and success rates. The OK buttons on that layer check the inventory and send the level-up
 * request. InitLevelUpAfter fills a result layer that compares the previous and current grade.
 * Both init methods hide the weapon effect on the open ArtifactsDlg, and OnClose shows it again.
 */
using UnityEngine;
using PROTOCOL;
using System.Text;
using System;
using UnityForms;



public class ArtifactsUpGradeDlg : Form
{
	Label m_lbTitle01;
	Button m_btnEvolutionOK;
	
	Label m_lbNotice;
	
	/// <summary>
	/// Controls for the result layer, shown only by InitLevelUpAfter: before and after images,
	/// grade badges, arrows and stat labels.
	/// </summary>
	DrawTexture m_dtBeforeBox;
	
	DrawTexture m_dtBeforeImg;
	DrawTexture m_dtBeforeNumSlot;
	DrawTexture m_lbBeforeNum;
	DrawTexture m_dtArrow01;
	DrawTexture m_dtArrow02;
	
	DrawTexture m_dtAfterBox;
	DrawTexture m_dtAfterWingImg;
	DrawTexture m_dtAfterNumSlot;
	DrawTexture m_lbAfterNum;
	
	DrawTexture m_dtLine;
	
	Label m_lbAtk;
	Label m_lbAtkNum;
	Label m_lbDef;
	Label m_lbDefNum;
	DrawTexture m_dtMiniLine1;
	DrawTexture m_dtMiniLine2;
	Label m_lbHP;
	Label m_lbHPNum;
	Label m_lbPower;
	
	Label m_lbNotice01;
	
	Label m_lbTitle02;
	
	DrawTexture m_dtDH;
	
	Label m_lbNotice02;
	
	DrawTexture m_dtLine02;
	
	Label m_lbNotice03;

	Button m_btnOK;
	Button m_btnNo;

	/// <summary>
	/// Detail row for the current level, set only by InitLevelUpBefore. OnClickLevelUpOK reads its
	/// cost and returns early while it is still null, so confirming only works after the
	/// confirmation layer was initialized.
	/// </summary>
	ARTIFACT_DETAIL detail;

	/// <summary>
	/// Controls for the confirmation layer, shown by InitLevelUpBefore. Their OK and No buttons use
	/// the same handlers as Btn_Ok and Btn_No.
	/// </summary>
	Label m_LB_Title_03;
	Label m_LB_Notice04;
	DrawTexture m_DT_DH_C45;
	Label m_LB_Notice05;
	Button m_Btn_Ok_02;
	Button m_Btn_No_02;

	Label m_LB_Probability_Info;

	ItemTexture m_Item_Artifacts;
	Label m_LB_AddPercentComment;
	Label m_LB_AddItemName;
	Label m_LB_Probability_Info02;

	NkSoldierInfo m_SelectedSolInfo;

	/// <summary>
	/// Optional extra item chosen by the caller. Null means no added rate, and item ID 0 is sent in
	/// the request. InitLevelUpAfter never clears it.
	/// </summary>
	GAME.ITEM		m_selectedItem;

	/// <summary>
	/// Loads the layout for this dialog ID and sets it to scale, stay topmost and stay fixed in
	/// place.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;

		base.Scale = true;
		base.TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Artifacts/DLG_Artifacts_UpgradeBox", G_ID.ARTIFACTS_UPGRADEBOX_DLG, false, true);
		base.SetLocationZ_DepthChange(100.0f, false);
		Draggable = false;
	}

	/// <summary>
	/// Looks up each control by its layout name and starts nearly all of them hidden, so each init
	/// method only has to reveal its own layer.
	/// </summary>
	public override void SetComponent()
	{
		m_lbTitle01 = GetControl("LB_Title01") as Label;
		m_lbTitle01.Visible = false;

		// This button only closes the dialog, through OnClickLevelUpVerify.
		m_btnEvolutionOK = GetControl("Button_cancel2") as Button;
		m_btnEvolutionOK.AddValueChangedDelegate(OnClickLevelUpVerify);
		m_btnEvolutionOK.Visible = false;

		m_lbNotice = GetControl("LB_Notice") as Label;
		m_lbNotice.Visible = false;


		m_dtBeforeBox = GetControl("DT_BeforeBox") as DrawTexture;
		m_dtBeforeBox.Visible = false;

		m_dtBeforeImg = GetControl("DT_BeforeArtifacts") as DrawTexture;
		m_dtBeforeImg.Visible = false;

		m_dtBeforeNumSlot = GetControl("DT_BeforeNumSlot") as DrawTexture;
		m_dtBeforeNumSlot.Visible = false;

		m_lbBeforeNum = GetControl("LB_LvBeforeNum") as DrawTexture;
		m_lbBeforeNum.Visible = false;

		m_dtArrow01 = GetControl("DT_Arrow01") as DrawTexture;
		m_dtArrow01.Visible = false;

		m_dtArrow02 = GetControl("DT_Arrow02") as DrawTexture;
		m_dtArrow02.Visible = false;

		m_dtAfterBox = GetControl("DT_AfterBox") as DrawTexture;
		m_dtAfterBox.Visible = false;

		m_dtAfterWingImg = GetControl("DT_AfterArtifacts") as DrawTexture;
		m_dtAfterWingImg.Visible = false;

		m_dtAfterNumSlot = GetControl("DT_AfterNumSlot") as DrawTexture;
		m_dtAfterNumSlot.Visible = false;

		m_lbAfterNum = GetControl("LB_LvAfterNum") as DrawTexture;
		m_lbAfterNum.Visible = false;


		m_dtLine = GetControl("DT_Line") as DrawTexture;
		m_dtLine.Visible = false;


		m_lbAtk = GetControl("LB_ATK") as Label;
		m_lbAtk.Visible = false;

		m_lbAtkNum = GetControl("LB_ATKNum") as Label;
		m_lbAtkNum.Visible = false;

		m_lbDef = GetControl("LB_DEF") as Label;
		m_lbDef.Visible = false;

		m_lbDefNum = GetControl("LB_DEFNum") as Label;
		m_lbDefNum.Visible = false;

		m_dtMiniLine1 = GetControl("DT_MiniLine1") as DrawTexture;
		m_dtMiniLine1.Visible = false;

		m_dtMiniLine2 = GetControl("DT_MiniLine2") as DrawTexture;
		m_dtMiniLine2.Visible = false;

		m_lbHP = GetControl("LB_HP") as Label;
		m_lbHP.Visible = false;

		m_lbHPNum = GetControl("LB_HPNum") as Label;
		m_lbHPNum.Visible = false;

		m_lbPower = GetControl("LB_Power") as Label;
		m_lbPower.Visible = false;


		m_lbNotice01 = GetControl("LB_Notice01") as Label;
		m_lbNotice01.Visible = false;

		m_lbTitle02 = GetControl("LB_Title02") as Label;
		m_lbTitle02.Visible = false;

		m_dtDH = GetControl("DT_Artifacts_Piece") as DrawTexture;
		m_dtDH.Visible = false;

		m_lbNotice02 = GetControl("LB_Notice02") as Label;
		m_lbNotice02.Visible = false;

		m_dtLine02 = GetControl("DT_Line02") as DrawTexture;
		m_dtLine02.Visible = false;

		m_lbNotice03 = GetControl("LB_Notice03") as Label;
		m_lbNotice03.Visible = false;

		m_btnOK = GetControl("Btn_Ok") as Button;
		m_btnOK.AddValueChangedDelegate(OnClickLevelUpOK);
		m_btnOK.Visible = false;

		m_btnNo = GetControl("Btn_No") as Button;
		m_btnNo.Visible = false;
		m_btnNo.AddValueChangedDelegate(OnClickLevelUpCancel);


		m_LB_Title_03 = GetControl("LB_Title_03") as Label;
		m_LB_Title_03.Visible = false;
		m_LB_Notice04 = GetControl("LB_Notice04") as Label;
		m_LB_Notice04.Visible = false;
		m_DT_DH_C45 = GetControl("DT_DH_C45") as DrawTexture;
		m_DT_DH_C45.Visible = false;
		m_LB_Notice05 = GetControl("LB_Notice05") as Label;
		m_LB_Notice05.Visible = false;
		m_Btn_Ok_02 = GetControl("Btn_Ok_02") as Button;
		m_Btn_Ok_02.AddValueChangedDelegate(OnClickLevelUpOK);
		m_Btn_Ok_02.Visible = false;
		m_Btn_No_02 = GetControl("Btn_No_02") as Button;
		m_Btn_No_02.AddValueChangedDelegate(OnClickLevelUpCancel);
		m_Btn_No_02.Visible = false;

		// These five controls are cached but not hidden here. Their visibility is left to the
		// layout and the show layer.
		m_Item_Artifacts		= GetControl("Item_Artifacts")				as ItemTexture;
		m_LB_Probability_Info	= GetControl("LB_Probability_Info")			as Label;
		m_LB_AddPercentComment	= GetControl("LB_AddPercentComment")		as Label;
		m_LB_AddItemName		= GetControl("LB_AddItemName")				as Label;
		m_LB_Probability_Info02 = GetControl("LB_Probability_Info02")		as Label;

		ShowBlackBG (0.5f);
		SetScreenCenter ();
	}

	/// <summary>
	/// Brings back the weapon effect that InitLevelUpBefore or InitLevelUpAfter hid on the
	/// artifacts dialog, if that dialog is open.
	/// </summary>
	public override void OnClose()
	{
		ArtifactsDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;

		if (dlg != null)
		{
			dlg.ShowSolWeaponEffect();
		}
		base.OnClose();
	}

	/// <summary>
	/// Prepares the confirmation layer from the soldier's current artifact level and an optional
	/// extra item, and stores both for OnClickLevelUpOK.
	/// </summary>
	public void InitLevelUpBefore( NkSoldierInfo SelectedSolInfo, GAME.ITEM item )
	{
		ArtifactsDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
		if( dlg != null )
		{
			dlg.HideSolWeaponEffect();
		}

		SetShowLayer(1);
		m_SelectedSolInfo = SelectedSolInfo;
		m_selectedItem	 = item;

		// Looks up rows for the current level and for level + 1. The byte cast makes level 255
		// wrap around to 0.
		detail					 = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData(m_SelectedSolInfo.GetArtifactInfo().i8ArtifactsLevel);
		ARTIFACT_DETAIL detailNextGrade = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData((byte)(m_SelectedSolInfo.GetArtifactInfo().i8ArtifactsLevel + 1));

		m_LB_Title_03.Visible = true;
		m_dtDH.Visible = true;
		m_LB_Notice04.Visible = true;
		m_LB_Notice05.Visible = true;
		m_Btn_Ok_02.Visible = true;
		m_Btn_No_02.Visible = true;

		string strTemp = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5253"), "count1", ItemManager.ChangeRankToString((int)detail.eArtifactGrade), "count2", ItemManager.ChangeRankToString((int) detailNextGrade.eArtifactGrade)});
		this.m_LB_Notice04.Text = strTemp;
		
		// An event proportion above zero is read as a percentage, and any other value means 1. For
		// example, 150 becomes 1.5, so a need of 10 shows Math.Round(15) = 15. Math.Round rounds
		// halves to even, so 12.5 shows 12.
		float	fEventRate	= NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(GAME.eEVENTLIMIT.ARTIFACT_MOM_RATE_UP);
		if( fEventRate > 0.0f )	fEventRate *= 0.01f;
		else					fEventRate = 1.0f;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("529"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(detail.i32Evolution_Need_unique), "count", Math.Round((double)(detail.i32Evolution_Need_num * fEventRate))});
		m_LB_Notice05.Text = strTemp;


		// The base rate and the added rate appear to be in hundredths of a percent. For example,
		// 3000 + 1000 = 4000 gives 40.0 after the 0.01 scale.
		Int32 nAddRate	= detail.i32Evolution_Rate;

		if( m_selectedItem != null )
		{
			m_Item_Artifacts.SetItemTexture(m_selectedItem, false, true);
			m_LB_AddItemName.SetText( NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_selectedItem.m_nItemUnique));
			nAddRate	+= detail.i32Evolution_AddRate;
		}

		float	fResultRate = nAddRate * 0.01f;
		// The cap is applied before the luck factor. So 9000 gives 90, and with a 150 luck
		// proportion that becomes 135, which can pass 100.
		if(	fResultRate > 100.0f ) fResultRate = 100.0f;
		float	fEventRateLuck	= NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(GAME.eEVENTLIMIT.ARTIFACT_MOM_RATE_UP_LUCK);
		if( fEventRateLuck > 0.0f )	fEventRateLuck *= 0.01f;
		else					fEventRateLuck = 1.0f;
		fResultRate *= fEventRateLuck;

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5363"), "count", Mathf.Round(fResultRate)});
		m_LB_Probability_Info.Text	= strTemp;

		// Builds the rate comment from the base constant. When an extra item is selected, the text
		// is rebuilt from the same template with the ADD constant instead.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5362"), "count", COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ARTIFACT_EVOLUTION_PROB) * 0.01f});
		if(	m_selectedItem != null ){
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5362"), "count", COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ARTIFACT_EVOLUTION_PROB_ADD) * 0.01f});
		}
		m_LB_AddPercentComment.SetText(strTemp);

		// The soldier's stored artifact bonus is scaled by 0.01 for display. For example, 250
		// shows as 2.5.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5363"), "count", m_SelectedSolInfo.GetArtifactInfo().i32ArtifactBonus * 0.01f});
		m_LB_Probability_Info02.SetText(strTemp);

	}

	/// <summary>
	/// Prepares the result layer after a level-up. The soldier's level already counts as the new
	/// one, so level - 1 is the previous grade and level is the current grade.
	/// </summary>
	public void InitLevelUpAfter(NkSoldierInfo SelectedSolInfo)
	{
		
		ArtifactsDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
		if( dlg != null )
		{
			dlg.HideSolWeaponEffect();
		}

		m_SelectedSolInfo = SelectedSolInfo;

		SetShowLayer(4);

		// The byte cast of level - 1 wraps level 0 to 255.
		ARTIFACT_BASE bdBefore = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData(m_SelectedSolInfo.GetArtifactInfo().i32ArtifactsUnique, (byte)(m_SelectedSolInfo.GetArtifactInfo().i8ArtifactsLevel - 1));
		ARTIFACT_DETAIL detailBefore = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData((byte)(m_SelectedSolInfo.GetArtifactInfo().i8ArtifactsLevel - 1));
		ARTIFACT_IMG imgBefore = NrTSingleton<ArtifactsManager>.Instance.GetArtifcatImgData(m_SelectedSolInfo.GetCharKind(), detailBefore.eArtifactGrade);
		// If any row for the previous level is missing, the dialog closes without showing the
		// result layer.
		if (bdBefore == null || detailBefore == null || imgBefore == null)
		{
			Close();
			return;
		}

		ARTIFACT_BASE bdAfter = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData(m_SelectedSolInfo.GetArtifactInfo().i32ArtifactsUnique, (byte)m_SelectedSolInfo.GetArtifactInfo().i8ArtifactsLevel);
		ARTIFACT_DETAIL detailAfter = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData((byte)m_SelectedSolInfo.GetArtifactInfo().i8ArtifactsLevel);
		ARTIFACT_IMG imgAfter = NrTSingleton<ArtifactsManager>.Instance.GetArtifcatImgData(m_SelectedSolInfo.GetCharKind(), detailAfter.eArtifactGrade);
		// The same check applies to the current level, so both sides are resolved before any
		// control is revealed.
		if (bdAfter == null || detailAfter == null || imgAfter == null)
		{
			Close();
			return;
		}

		m_lbTitle01.Visible = true;
		m_btnEvolutionOK.Visible = true;
		m_lbNotice.Visible = true;

		m_dtBeforeBox.Visible = true;

		m_dtBeforeImg.Visible = true;
		m_dtBeforeImg.SetTextureFromBundle(imgBefore.strArtifactImageKey);

		m_dtBeforeNumSlot.Visible = true;
		m_lbBeforeNum.Visible = true;
		// The grade badge is a texture key from GetGradeToString, not label text.
		m_lbBeforeNum.SetTexture(GetGradeToString(detailBefore.eArtifactGrade));

		m_dtArrow01.Visible = true;
		m_dtArrow02.Visible = true;

		m_dtAfterBox.Visible = true;

		m_dtAfterWingImg.Visible = true;
		m_dtAfterWingImg.SetTextureFromBundle(imgAfter.strArtifactImageKey);

		m_dtAfterNumSlot.Visible = true;
		m_lbAfterNum.Visible = true;
		m_lbAfterNum.SetTexture(GetGradeToString(detailAfter.eArtifactGrade));

		m_dtLine.Visible = true;

		m_lbAtk.Visible = true;
		m_lbAtkNum.Visible = true;
		string strTemp = string.Empty;
		// Shows the soldier's current min and max damage next to the new grade's ATK bonus scaled
		// by 0.01. For example, 500 shows as 5.0.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3729"), "count1", ANNUALIZED.Convert(m_SelectedSolInfo.GetMinDamage()), "count2", ANNUALIZED.Convert(m_SelectedSolInfo.GetMaxDamage()), "count3", bdAfter.i32ArtifactATKBonus * 0.01f});
		m_lbAtkNum.Text = strTemp;

		m_lbDef.Visible = true;
		m_lbDefNum.Visible = true;
		// DEF and HP follow the same pattern: the current stat alongside the new grade's bonus
		// times 0.01.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3730"), "count1", ANNUALIZED.Convert(m_SelectedSolInfo.GetPhysicalDefense()), "count2", bdAfter.i32ArtifactDEFBonus * 0.01f});
		m_lbDefNum.Text = strTemp;

		m_lbHP.Visible = true;
		m_lbHPNum.Visible = true;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3730"), "count1", ANNUALIZED.Convert(m_SelectedSolInfo.GetHP()), "count2", bdAfter.i32ArtifactHPBonus * 0.01f});
		m_lbHPNum.Text = strTemp;

		m_dtMiniLine1.Visible = true;
		m_dtMiniLine2.Visible = true;

		m_lbPower.Visible = true;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1659"), "count", ANNUALIZED.Convert(m_SelectedSolInfo.GetTotalFightPower())});
		m_lbPower.Text = strTemp;

		// The info background and the probability label belong to the confirmation mode, so they
		// are hidden on the result layer.
		GetControl("DT_Artifacts_Info_Bg").Visible = false;
		GetControl("LB_Probability_Info").Visible = false;
	}

	/// <summary>
	/// Maps an artifact grade to its badge sprite key. Any grade not listed falls back to the D
	/// sprite.
	/// </summary>
	string GetGradeToString(GAME.eARTIFACTS_GRADE grade)
	{
		switch (grade)
		{
			case GAME.eARTIFACTS_GRADE.D:
				{
					return "Win_I_WorrGradeD";
				}
			case GAME.eARTIFACTS_GRADE.C:
				{
					return "Win_I_WorrGradeC";
				}
			case GAME.eARTIFACTS_GRADE.B:
				{
					return "Win_I_WorrGradeB";
				}
			case GAME.eARTIFACTS_GRADE.A:
				{
					return "Win_I_WorrGradeA";
				}
			case GAME.eARTIFACTS_GRADE.S:
				{
					return "Win_I_WorrGradeS";
				}
			case GAME.eARTIFACTS_GRADE.SS:
				{
					return "Win_I_WorrGradeSS";
				}
			case GAME.eARTIFACTS_GRADE.EX:
				{
					return "Win_I_WorrGradeEX";
				}
			default:
				{
					return "Win_I_WorrGradeD";
				}
		}

	}

	


	/// <summary>
	/// Confirms the upgrade. It returns without sending if detail is unset or the required material
	/// is short. Otherwise it sends one level-up request, flags the artifacts dialog as waiting,
	/// and closes.
	/// </summary>
	void OnClickLevelUpOK(IUIObject obj)
	{
		if( detail == null ){
			return;
		}

		string strText = string.Empty;
		GAME.ITEM needItem			= NkUserInventory.instance.GetItem(detail.i32Evolution_Need_unique);

		// Scales the required count with the same event rule as the confirmation text, so the
		// check matches the number shown. For example, proportion 150 and need 10 requires 15
		// items.
		float	fEventRate	= NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(GAME.eEVENTLIMIT.ARTIFACT_MOM_RATE_UP);
		if( fEventRate > 0.0f )	fEventRate *= 0.01f;
		else					fEventRate = 1.0f;

		// A missing material item and too small a stack are treated the same: a notice naming the
		// material is shown and nothing is sent.
		if (needItem == null || needItem.m_nItemNum < Mathf.Round(detail.i32Evolution_Need_num * fEventRate))
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1185"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(detail.i32Evolution_Need_unique)});
			Main_UI_SystemMessage.ADDMessage(strText);
			return;
		}

		PROTOCOL.GAME.GS_ARTIFACT_LEVELUP_REQ packet = new PROTOCOL.GAME.GS_ARTIFACT_LEVELUP_REQ();
		packet.i64SolID = m_SelectedSolInfo.GetSolID();
		packet.i32ArtifactUnique = m_SelectedSolInfo.GetArtifactInfo().i32ArtifactsUnique;
		packet.bUPGrade	= true;
		// Sends the extra item's instance ID, or 0 when no item was chosen.
		packet.m_nItemID = m_selectedItem == null ? 0 : m_selectedItem.m_nItemID;

		NrTSingleton<ArtifactsManager>.Instance.Send_GS_ARTIFACT_LEVELUP_REQ(packet);


		// Sets bWaitUPGrade on the artifacts dialog before this popup closes.
		ArtifactsDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
		if (dlg != null)
		{
			dlg.bWaitUPGrade = true;
		}

		Close();

	}

	/// <summary>
	/// Cancel only closes the dialog, and OnClose restores the weapon effect.
	/// </summary>
	void OnClickLevelUpCancel(IUIObject obj)
	{
		Close();
	}

	/// <summary>
	/// Closes the result layer the same way as cancel.
	/// </summary>
	void OnClickLevelUpVerify(IUIObject obj)
	{
		Close();
	}
}
