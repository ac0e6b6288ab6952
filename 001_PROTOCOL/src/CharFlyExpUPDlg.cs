/*
 * Runs a modal dialog where the player chooses how many batches of an experience material to spend
 * on raising the fly experience percentage, then sends that count to the server. Init computes the
 * allowed maximum and resets the chosen count, so it needs the controls bound by SetComponent
 * first. The slider, the plus and minus buttons and the number pad each write m_itemUseCount, and
 * SetItemCountReferenceVariable then refreshes every label and bar from it. Confirming sends
 * GS_FLY_EXP_UP_REQ and loads a whiteout effect, whose callback attaches it to CharFlyDlg and
 * closes this dialog.
 */
using System;
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

public class CharFlyExpUPDlg : Form
{
	HorizontalSlider		m_pbrExpUpCount = null;
	Button					m_btnMinus		= null;
	Button					m_btnPlus		= null;
	Label					m_lbNum			= null;
	Button					m_btnNum		= null;

	Label					m_lbMyPowderNum	= null;
	Label					m_lbUsePowderNum= null;

	Label					m_lbExpUPCount	= null;
	ProgressBar				m_pbrExpResult	= null;
	Button					m_btnExpUP		= null;
	Label					m_lbNotice		= null;
	Label					m_lbExpResultNum= null;
	Button					m_btnClose		= null;

	/// <summary>
	/// Chosen number of batches, kept between 0 and m_useMaxCount by the plus, minus, slider and
	/// number-pad handlers.
	/// </summary>
	int						m_itemUseCount	= 0;
	int						m_useMaxCount	= 0;

	public CharFlyExpUPDlg()
	{
	}

	public override void InitializeComponent()
	{
		Form frm = this;
		Scale = true;
		TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref frm, "SolGuide/DLG_ExpUPBox", G_ID.CHAR_FLY_EXP_UP_DLG);
		ShowBlackBG();	
		SetScreenCenter();
		Draggable = false;
	}

	public override void SetComponent()
	{
		m_pbrExpUpCount = GetControl("PB_Count") as HorizontalSlider;
		m_pbrExpUpCount.SetValueChangedDelegate( OnChangeSlide );
		m_pbrExpUpCount.Value = 0f;

		m_btnMinus		= GetControl("Btn_Minus") as Button;
		m_btnMinus.AddValueChangedDelegate( OnValueMinus );

		m_btnPlus		= GetControl("Btn_Plus") as Button;
		m_btnPlus.AddValueChangedDelegate( OnValuePlus );

		m_lbNum			= GetControl("LB_Num") as Label;
		m_btnNum		= GetControl("Btn_Num") as Button;
		m_btnNum.AddValueChangedDelegate( OnClickNumPad );

		m_lbMyPowderNum	= GetControl("LB_MyPowderNum") as Label;
		m_lbUsePowderNum= GetControl("LB_PowderNum") as Label;

		m_lbExpUPCount	= GetControl("LB_ExpUpCount") as Label;
		m_pbrExpResult	= GetControl("PB_Exp") as ProgressBar;
		m_pbrExpResult.Value = 0f;

		m_btnExpUP		= GetControl("Btn_ExpUp") as Button;
		m_btnExpUP.AddValueChangedDelegate( OnClickFlyExpUp );

		m_lbNotice		= GetControl("LB_Notice") as Label;
		m_lbExpResultNum= GetControl("LB_ExpResultNum") as Label;

		m_btnClose		= GetControl("Btn_Close") as Button;
		m_btnClose.AddValueChangedDelegate( OnClickClose );
	}

	public override void OnClose()
	{
		// Shows the character in CharFlyDlg again when this dialog closes.
		CharFlyDlg cCharFlyDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAR_FLY_DLG) as CharFlyDlg;
		if( null == cCharFlyDlg )
			return;
		cCharFlyDlg.m_charViewProcessor.SetVisibleChar(true);
		base.OnClose();
	}

	public void Init()
	{
		SetUseItemCount();

		string strChange = string.Empty;
		string strAmount = string.Format( "{0:##,##0}", NrTSingleton<NrCharFlyTableManager>.Instance.GetNeedExpOnePercent() );
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strChange,
														 new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3697"), 
																		"count", NrTSingleton<NrCharFlyTableManager>.Instance.GetNeedExpUpMaterialCount(), 
																		"count1", strAmount } );
		m_lbNotice.Text = strChange;

		m_lbMyPowderNum.Text = string.Format( "{0:##,##0}", GetOwnExpMaterialNum() );

		SetItemCountReferenceVariable();
	}

	void SetUseItemCount()
	{		
		// Owned material divided by the per-batch need, rounded down, then capped at the percent
		// still missing to 100. Example: 2,500 owned at 1,000 per batch gives 2, but at 99 percent
		// the cap makes it 1.
		m_useMaxCount = (int)Mathf.Floor((float)GetOwnExpMaterialNum() / (float)NrTSingleton<NrCharFlyTableManager>.Instance.GetNeedExpUpMaterialCount());
		int RemainExpAmountPersent      = 100 - NrTSingleton<NrCharFlyTableManager>.Instance.GetFlyCurrentExpPercent();

		if( RemainExpAmountPersent < m_useMaxCount )
			m_useMaxCount = RemainExpAmountPersent;

		m_itemUseCount = 0;
	}

	void SetItemCountReferenceVariable(bool bSetProgressBar = true)
	{
		if( true == bSetProgressBar )
		{
			// Delegate calls are switched off while Value is set, so OnChangeSlide does not fire
			// and recompute the count from the slider.
			m_pbrExpUpCount.CallChangeDelegate = false;
			// A zero maximum would divide by zero, so the slider is pinned to 0.
			if( 0 == m_useMaxCount )
				m_pbrExpUpCount.Value = 0f;
			else
				m_pbrExpUpCount.Value = (float)m_itemUseCount / (float)m_useMaxCount;
			m_pbrExpUpCount.CallChangeDelegate = true;
		}

		m_lbNum.Text			= m_itemUseCount.ToString();
		m_lbUsePowderNum.Text	= string.Format( "{0:##,##0}", m_itemUseCount * NrTSingleton<NrCharFlyTableManager>.Instance.GetNeedExpUpMaterialCount() );

		string ChangeTxt = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref ChangeTxt, 
														 new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3731"), 
																		"count", m_itemUseCount } );
		m_lbExpUPCount.Text = ChangeTxt;

		// Each batch adds one percent here. Example: 40 percent plus 3 batches shows 43 and sets
		// the result bar to 0.43.
		int ExpPercent = m_itemUseCount + NrTSingleton<NrCharFlyTableManager>.Instance.GetFlyCurrentExpPercent();
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref ChangeTxt, 
														 new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3696"), 
																		"count", ExpPercent } );
		m_lbExpResultNum.Text	= ChangeTxt;

		m_pbrExpResult.Value = (float)ExpPercent / 100f;
	}

	int GetOwnExpMaterialNum()
	{
		// Looks up the item whose unique id is the table's experience material. If the player has
		// none, the count is 0.
		ITEM cItem = NkUserInventory.instance.GetItem( NrTSingleton<NrCharFlyTableManager>.Instance.GetExpMaterialUnique() );
		if( null != cItem )
			return cItem.m_nItemNum;

		return 0;
	}

	void OnClickFlyExpUp( IUIObject obj )
	{
		// Nothing is sent for zero batches. Instead a notice is shown, with the system message's
		// TopMost flag turned off for that call and then restored.
		if( m_itemUseCount <= 0 )
		{
			Main_UI_SystemMessage.m_bUseTopMost = false;
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("994"), SYSTEM_MESSAGE_TYPE.EFFECT_MSG );
			Main_UI_SystemMessage.m_bUseTopMost = true;
			return;
		}

		GS_FLY_EXP_UP_REQ cInfo		= new GS_FLY_EXP_UP_REQ();
		cInfo.i32ExpUpCount			= m_itemUseCount;
		SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_FLY_EXP_UP_REQ, cInfo );

		// The whiteout effect is downloaded as a prefab bundle. OnEffectLoad does the rest once it
		// arrives.
		string path = string.Format( "{0}", "effect/instant/fx_whiteout_ui" + NrTSingleton<UIDataManager>.Instance.AddFilePath );
		TsBundle.WWWItem item = TsBundle.Holder.TryGetOrCreateBundle(path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
		item.SetItemType(TsBundle.ItemType.PREFAB);
		item.SetCallback(this.OnEffectLoad, null);
		TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.DialogBody, true);
	}

	void OnEffectLoad(TsBundle.WWWItem _item, object _param)
	{
		// If the bundle or its asset is missing, it returns early and the dialog stays open.
		if( null == _item.GetSafeBundle() || null == _item.GetSafeBundle().mainAsset )
			return;

		GameObject tmpObj = _item.GetSafeBundle().mainAsset as GameObject;
		if (tmpObj == null)
			return;		
		
		TsAudioManager.Instance.AudioContainer.RequestAudioClip ("UI_SFX", "WING_EVOLUTION",
			"EXP", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));

		GameObject obj = UnityEngine.Object.Instantiate(tmpObj) as GameObject;
		
		CharFlyDlg charFlyDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAR_FLY_DLG) as CharFlyDlg;
		if( null == charFlyDlg )
			return;

		// The screen centre is converted to CharFlyDlg's effect space. The effect is then placed
		// 1000 units nearer in z than that dialog so it draws in front.
		Vector2 parImagePos = new Vector2( Screen.width/2, Screen.height/2 );
		Vector3 convertedPar = charFlyDlg.GetEffectUIPos(parImagePos);
		convertedPar.z = charFlyDlg.GetLocation().z - 1000;
		obj.transform.position = convertedPar;
		NkUtil.SetAllChildLayer(obj, GUICamera.UILayer);
		charFlyDlg.InteractivePanel.MakeChild(obj);
		if( true == NrTSingleton<NrPlatform>.Instance.IsMobile && true == NrTSingleton<NrPlatform>.Instance.IsEditor )
			NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref obj);

		// Close is reached only after the effect has been placed.
		Close();
	}

	void OnValueMinus( IUIObject obj )
	{
		// Stops the count going below zero.
		if( 1 > m_itemUseCount )
			return;
		m_itemUseCount--;
		SetItemCountReferenceVariable();
	}

	void OnValuePlus( IUIObject obj )
	{
		// Stops the count going past m_useMaxCount.
		if( m_useMaxCount <= m_itemUseCount )
			return;
		m_itemUseCount++;
		SetItemCountReferenceVariable();
	}

	void OnClickNumPad( IUIObject obj )
	{
		InputNumberDlg InputNumDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.INPUTNUMBER_DLG ) as InputNumberDlg;
		if( null == InputNumDlg )
			return;
		InputNumDlg.SetCallback( OnNumPadInputData, null, OnCloseNumPad, null );
		InputNumDlg.SetMinMax( 1, m_useMaxCount );
		InputNumDlg.SetNum( m_itemUseCount );

		// The pad keeps its own x and y but sits 2 units nearer in z than this dialog, so it shows
		// on top.
		InputNumDlg.SetLocation( InputNumDlg.GetLocationX(),
								  InputNumDlg.GetLocationY(),
								 GetLocation().z - 2.0f );
	}

	void OnNumPadInputData( InputNumberDlg a_cForm, object a_oObject )
	{
		long sendData = a_cForm.GetNum();
		// Pad input above the maximum is clamped before the narrowing cast.
		if( m_useMaxCount < sendData )
			sendData = m_useMaxCount;
		m_itemUseCount = (int)sendData;
		SetItemCountReferenceVariable();		
		NrTSingleton<FormsManager>.Instance.CloseForm( G_ID.INPUTNUMBER_DLG );
	}

	void OnCloseNumPad( InputNumberDlg a_cForm, object a_oObject )
	{
		NrTSingleton<FormsManager>.Instance.CloseForm( G_ID.INPUTNUMBER_DLG );
	}

	void OnChangeSlide( IUIObject obj )
	{		
		// Maps the slider fraction to whole batches. Example: 0.5 with a maximum of 5 gives 2.5,
		// floored to 2.
		int value = (int)Mathf.Floor( m_pbrExpUpCount.Value * m_useMaxCount );
		if( value == m_itemUseCount )
			return;
		if( m_useMaxCount < value )
			value = m_useMaxCount;
		m_itemUseCount = value;
		// Passing false leaves the slider where the user dragged it instead of snapping it to
		// count / max.
		SetItemCountReferenceVariable(false);
	}

	void OnClickClose( IUIObject obj )
	{
		Close();
	}
}
