/*
 * A modal dialog shows battle statistics on three tabs: character usage, rankers and guilds. Each
 * tab's content is handled by a processor object created in InitVariables, and SetComponent wires
 * the dialog's controls to those processors, so SetComponent needs the processors to exist first.
 * Server data comes in through the Init*StatisticsUI methods, which drop it unless the matching
 * tab is current. Char3DProcess loads the selected character's model asynchronously and discards
 * results for stale selections. It parents the model into the dialog panel and sizes it from the
 * costume table, and the dialog's Update drives the model's idle animation and drag rotation every
 * frame.
 */
using UnityEngine;
using UnityForms;
using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

using Text = UnityForms.Label;
//-------------------------------------------------------------------------------
public class BattleStatisticsDlg	: Form
{
	/// <summary>
	/// Controls are looked up by name in SetComponent. Only some of them are wired to processor
	/// callbacks there.
	/// </summary>
	public UnityForms.Toolbar			m_tToolBar;
	public UnityForms.DropDownList		m_ddlBattleRoomList;
	public UnityForms.DrawTexture		m_dtDDLBackground;
	public UnityForms.Label				m_lbName;
	public UnityForms.NewListBox		m_nlbCharList;
	public UnityForms.DrawTexture		m_dtCharPortrait;
	public UnityForms.DrawTexture		m_dtBatchBG;
	public FlashLabel					m_lbCharName;
	public UnityForms.CheckBox			m_cbShowMyth;
	public UnityForms.Button			m_btPreview;
	public UnityForms.Label				m_lbPreview;
	public UnityForms.Button			m_btCostume;
	public UnityForms.Label				m_lbCostume;
	public UnityForms.Label				m_lbCheckBoxLabel;
	/// <summary>
	/// Six ranker list boxes follow. They all forward scrolling to the same
	/// OnScroll_RankerStatistics handler.
	/// </summary>
	public UnityForms.NewListBox		m_nlbFightPower;
	public UnityForms.NewListBox		m_nlbPurchaseInCash;
	public UnityForms.NewListBox		m_nlbMythRaid;
	public UnityForms.NewListBox		m_nlbInfiBattle;
	public UnityForms.NewListBox		m_nlbArenaBattle;
	public UnityForms.NewListBox		m_nlbNewColosseum;
	public UnityForms.NewListBox		m_nlbGuildList;

	/// <summary>
	/// The toolbar handler sets this by casting the tab panel index directly, so the enum values
	/// must follow the toolbar order 0, 1, 2 used by ChangeTabIndexToPostype.
	/// </summary>
	public GAME.eBATTLE_STATISTICS_UI_TAB m_eCurrentTab;
	/// <summary>
	/// This is public because Char3DProcess reads SelectedKindData through its owner to detect
	/// stale model loads.
	/// </summary>
	public BATTLE_STATISTICS_DLG.CharStatisticsProcess	m_CharStatisticsProcessor;
	private BATTLE_STATISTICS_DLG.RankerStatisticsProcess	m_RankerStatisticsProcessor;
	private BATTLE_STATISTICS_DLG.GuildStatisticsProcess	m_GuildStatisticsProcessor;

	/// <summary>
	/// Loads the dialog layout, dims the background at 0.5, centers the dialog and disables
	/// dragging. It then calls InitVariables, which creates the tab processors.
	/// </summary>
	public override void	InitializeComponent()
	{
		Form targetForm = this;
		
		base.Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref targetForm, "statistics/DLG_statistics",G_ID.STATISTICS_DLG,false,true);
		ShowBlackBG(0.5f);
		SetScreenCenter();
		base.Draggable = false;

		InitVariables();
	}

	public override void	SetComponent()
	{
		m_tToolBar = GetControl("ToolBar_ContentRank") as UnityForms.Toolbar;
		string[] toolBoxArr = {
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4217")
			,NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4306")
			,NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1687")
		};
		// Only the first three toolbar tabs get labels. Delegate.Combine appends OnClick_TabButton
		// to any handler already on the tab instead of replacing it.
		for(int i=0; i<toolBoxArr.Length; ++i )
		{
			((UIRadioBtn)m_tToolBar.Control_Tab[i]).Text = toolBoxArr[i];
			m_tToolBar.Control_Tab[i].ButtonClick = (UnityForms.EZValueChangedDelegate)System.Delegate.Combine( m_tToolBar.Control_Tab[i].ButtonClick, new UnityForms.EZValueChangedDelegate(OnClick_TabButton) );
		}

		m_nlbCharList = GetControl("nlb_statisticsRank") as UnityForms.NewListBox;	// "nlb_statisticsRank"
		m_nlbCharList.Reserve = false;
		// Scrolling and row selection in the character list are both forwarded to the character
		// processor. ReUse is turned on only after both delegates are added.
		m_nlbCharList.AddReUseScrollDelegate(m_CharStatisticsProcessor.OnScroll_CharStatistics);
		m_nlbCharList.AddValueChangedDelegate(m_CharStatisticsProcessor.OnClick_CharStatistics);
		m_nlbCharList.ReUse = true;

		m_lbName = GetControl("LB_Name") as UnityForms.Label;
		m_lbName.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4230");

		m_dtCharPortrait = GetControl("DT_Char") as UnityForms.DrawTexture;
		// The portrait and the batch background use the same costume background texture. A
		// mouse-down on the portrait records the drag start for model rotation.
		m_dtCharPortrait.SetTextureFromBundle("ui/soldier/BG_costume");
		m_dtCharPortrait.AddMouseDownDelegate(m_CharStatisticsProcessor.m_3DCharProcessor.OnClick_CharView);

		m_dtBatchBG = GetControl("DT_BatchBG") as UnityForms.DrawTexture;		
		m_dtBatchBG.SetTextureFromBundle("ui/soldier/BG_costume");	

		m_lbCharName = GetControl("LB_CharName") as FlashLabel;					// "LB_CharName";

		m_cbShowMyth = GetControl("CheckBox_MythHero") as UnityForms.CheckBox;				// "CheckBox_MythHero"
		m_cbShowMyth.AddValueChangedDelegate(m_CharStatisticsProcessor.OnClick_MythCheckBox);

		m_btPreview = GetControl("BT_SolPreview") as UnityForms.Button;					// "BT_SolPreview"
		m_btPreview.AddValueChangedDelegate(m_CharStatisticsProcessor.OnClick_PreView);
		m_lbPreview = GetControl("LB_Movie") as UnityForms.Label;						// Prev(LB_Movie) 

		m_ddlBattleRoomList = GetControl("DDL_BattleType") as UnityForms.DropDownList;	// "DDL_BattleType"
		m_ddlBattleRoomList.Reserve = false;
		m_dtDDLBackground = GetControl("DT_BattleType") as UnityForms.DrawTexture;		//DT_BattleType

		m_btCostume = GetControl("BT_Costume") as UnityForms.Button;					// "BT_Costume"
		m_btCostume.AddValueChangedDelegate(m_CharStatisticsProcessor.OnClick_Costume);
		// The costume button and its label start hidden.
		m_btCostume.Visible = false;
		m_lbCostume = GetControl("LB_CostumeBT") as UnityForms.Label;					// "LB_CostumeBT"
		m_lbCostume.Visible = false;

		m_lbCheckBoxLabel = GetControl("LB_MythHero") as UnityForms.Label;				// "LB_MythHero"
		m_lbCheckBoxLabel.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4238");

		m_nlbFightPower = GetControl("nlb_fightpowerlist") as UnityForms.NewListBox;			// "nlb_fightpowerlist"
		m_nlbFightPower.Reserve = false;
		m_nlbFightPower.AddReUseScrollDelegate(m_RankerStatisticsProcessor.OnScroll_RankerStatistics);
		m_nlbFightPower.ReUse = true;
		m_nlbPurchaseInCash = GetControl("nlb_paymentlist") as UnityForms.NewListBox;			// "nlb_paymentlist"
		m_nlbPurchaseInCash.Reserve = false;
		m_nlbPurchaseInCash.AddReUseScrollDelegate(m_RankerStatisticsProcessor.OnScroll_RankerStatistics);
		m_nlbPurchaseInCash.ReUse = true;
		m_nlbMythRaid = GetControl("nlb_mythlist") as UnityForms.NewListBox;					// "nlb_mythlist"
		m_nlbMythRaid.Reserve = false;
		m_nlbMythRaid.AddReUseScrollDelegate(m_RankerStatisticsProcessor.OnScroll_RankerStatistics);
		m_nlbMythRaid.ReUse = true;
		m_nlbInfiBattle = GetControl("nlb_muhanlist") as UnityForms.NewListBox;				// "nlb_muhanlist"
		m_nlbInfiBattle.Reserve = false;
		m_nlbInfiBattle.AddReUseScrollDelegate(m_RankerStatisticsProcessor.OnScroll_RankerStatistics);
		m_nlbInfiBattle.ReUse = true;
		m_nlbArenaBattle = GetControl("nlb_arenalist") as UnityForms.NewListBox;				// "nlb_arenalist"
		m_nlbArenaBattle.Reserve = false;
		m_nlbArenaBattle.AddReUseScrollDelegate(m_RankerStatisticsProcessor.OnScroll_RankerStatistics);
		m_nlbArenaBattle.ReUse = true;
		m_nlbNewColosseum = GetControl("NLB_Newcolosseumlist") as UnityForms.NewListBox;		// NLB_Newcolosseumlist
		m_nlbNewColosseum.Reserve = false;
		m_nlbNewColosseum.AddReUseScrollDelegate(m_RankerStatisticsProcessor.OnScroll_RankerStatistics);
		m_nlbNewColosseum.ReUse = true;

		m_nlbGuildList = GetControl("NLB_NewGuildrank") as UnityForms.NewListBox;		// NLB_NewGuildrank
		m_nlbGuildList.Reserve = false;
		m_nlbGuildList.AddReUseScrollDelegate(m_GuildStatisticsProcessor.OnScroll_GuildStatistics);
		m_nlbGuildList.ReUse = true;

		// Applies the initial tab, which is the character tab set in InitVariables. That shows
		// layer 1, resets the myth checkbox and refreshes the room list and data.
		ShowLayerByTab(m_eCurrentTab);
	}

	public override void	Update()
	{
		// Each frame, after the base form update, the 3D model plays its idle animation and
		// follows mouse drags.
		base.Update();

		m_CharStatisticsProcessor.m_3DCharProcessor.Update();
	}

	private void	InitVariables()
	{
		// Each processor gets this dialog as its owner so it can reach the public controls.
		m_eCurrentTab = GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_CHAR;
		m_CharStatisticsProcessor		= new BATTLE_STATISTICS_DLG.CharStatisticsProcess( this );
		m_RankerStatisticsProcessor		= new BATTLE_STATISTICS_DLG.RankerStatisticsProcess( this );
		m_GuildStatisticsProcessor		= new BATTLE_STATISTICS_DLG.GuildStatisticsProcess( this );
	}

	public void	InitCharStatisticsUI(int iBattleRoomType, long iTotalUseCount, List<BATTLE_CHARKIND_STATISTICS> dataList )
	{
		// If the user has left the character tab, the response is returned without being stored
		// anywhere.
		if( m_eCurrentTab != GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_CHAR )
		{
			return;
		}
		m_CharStatisticsProcessor.InitStatisticsUI( iBattleRoomType, iTotalUseCount, dataList );
	}

	/// <summary>
	/// The data is passed on untyped, and the ranker processor decides how to read it.
	/// </summary>
	public void	InitRankerStatisticsUI( object dataList )
	{
		if( m_eCurrentTab != GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_RANKER )
		{
			return;
		}
		m_RankerStatisticsProcessor.InitRankerUI( dataList );
	}

	public void	InitGuildStatisticsUI( List<NEWGUILD_LIST_INFO> guildList, bool bIsWarGuild )
	{
		if( m_eCurrentTab != GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_GUILD )
		{
			return;
		}
		m_GuildStatisticsProcessor.InitGuildUI( guildList, bIsWarGuild );
	}

	public void	VisibleChar(bool bVisible)
	{
		m_CharStatisticsProcessor.m_3DCharProcessor.VisibleChar(bVisible);
	}

	#region	UI_Event
	private void OnClick_TabButton(IUIObject obj)
	{
		UIPanelTab kTabObj = (UIPanelTab)obj;
		// Clicking the panel that is already current does nothing.
		if( kTabObj.panel.index == kTabObj.panelManager.CurrentPanel.index )
		{
			return;
		}
		
		// For example, tab index 1 becomes BST_TAB_RANKER, which shows the ranker layers and hides
		// the model.
		m_eCurrentTab = (GAME.eBATTLE_STATISTICS_UI_TAB)kTabObj.panel.index;
		ShowLayerByTab(ChangeTabIndexToPostype(kTabObj.panel.index));
	}

	private GAME.eBATTLE_STATISTICS_UI_TAB	ChangeTabIndexToPostype(int TabIndex)
	{
		// Indices outside 0 to 2 map to BST_TAB_MAX, which ShowLayerByTab ignores.
		switch(TabIndex)
		{
		case 0:
			return GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_CHAR;
		case 1:
			return GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_RANKER;
		case 2:
			return GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_GUILD;
		}

		return	GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_MAX;
	}

	#endregion UI_event

	#region Tab
	private void	ShowLayerByTab(GAME.eBATTLE_STATISTICS_UI_TAB tab)
	{
			// Layer 1 holds the character view and layer 9 the guild view. The ranker layers are
			// switched by the ranker processor's Init and OffLayer.
			if(tab == GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_MAX)
				return;
			if(tab == GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_RANKER)
			{
				SetShowLayer(1, false);		// Char
				SetShowLayer(9, false);		// Guild
				m_RankerStatisticsProcessor.Init();		// fighting, raid, payment 버튼 초기화
				m_CharStatisticsProcessor.m_3DCharProcessor.VisibleChar(false);		// 숨기기
			}
			else if(tab == GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_CHAR)
			{
				// This branch does not call VisibleChar(true) itself. The myth checkbox is reset
				// to unchecked (state 0) before the room list and data are refreshed.
				SetShowLayer(1, true);		// Char
				m_RankerStatisticsProcessor.OffLayer();		// Ranker
				SetShowLayer(9, false);		// Guild
				m_cbShowMyth.SetCheckState(0);
				m_CharStatisticsProcessor.RefreshRoomDDL();
				m_CharStatisticsProcessor.Refresh();
			}
			else if(tab == GAME.eBATTLE_STATISTICS_UI_TAB.BST_TAB_GUILD)
			{
				// Leaving for the guild tab hides the 3D model, just as the ranker tab does.
				SetShowLayer(1, false);		// Char
				m_RankerStatisticsProcessor.OffLayer();		// Ranker
				SetShowLayer(9, true);		// Guild
				m_CharStatisticsProcessor.m_3DCharProcessor.VisibleChar(false);		// 숨기기
				m_GuildStatisticsProcessor.Init();
			}

	}
	#endregion
} // end class BattleStatisticsDlg : Form
//-------------------------------------------------------------------------------
#region struct
namespace BATTLE_STATISTICS_DLG
{
	using GAME;

	//-------------------------------------------------------------------------------
	public class	Char3DProcess
	{
		public	Char3DProcess( BattleStatisticsDlg owner )
		{
			m_Owner = owner;
			// 210 is the base model scale, which GetCalculateCharScale multiplies by the costume
			// table's scale.
			m_fCharScale = 210.0f;
		}

		#region Controller
		public void		InitChar( BATTLE_CHARKIND_STATISTICS data ) {
			// The light is set up first so that SetLightIntense has a light to adjust. SetChar
			// then only requests the bundle, and the model appears later in OnComplete_3DCharLoad.
			SetLight();
			SetLightIntense(data);
			SetChar(data);
		}
		public void		Update() {
			PlayDefaultIdelAni();
			CharacterRotation();
		}
		public void		DestroyChar() {
			if( m_3DChar == null )
				return;
			VisibleChar(false);
			UnityEngine.Object.Destroy( m_3DChar );
		}

		/// <summary>
		/// The wanted visibility is stored even when no model exists yet, so a model that finishes
		/// loading later starts in this state. The light and the attack animation change only when
		/// the active state actually changes, and each show or hide replays attack1.
		/// </summary>
		public void		VisibleChar( bool visible ) {
			m_bVisibleChar = visible;
			if( m_3DChar == null )
				return;
			if( m_3DChar.activeSelf == visible )
				return;

			m_3DChar.SetActive(visible);
			VisibleLight( visible );

			PlayAttackAni();
		}
		#endregion Controller

		#region System
		/// <summary>
		/// 캐릭터 로딩후 처리.
		/// </summary>
		/// <param name="bundle"></param>
		/// <param name="paramobj">type: BATTLE_CHARKIND_STATISTICS</param>
		public void	OnComplete_3DCharLoad(ref TsBundle.IDownloadedItem bundle, object paramobj)
		{
			// paramobj is the data object that SetChar passed to the bundle request.
			if( paramobj == null )
			{
				return;
			}
			BATTLE_CHARKIND_STATISTICS requestData = (BATTLE_CHARKIND_STATISTICS)paramobj;

			if( m_Owner.m_CharStatisticsProcessor.SelectedKindData != null )
			{
				// If the current selection differs from this request in kind, costume or count, a
				// newer selection has replaced it and this load is dropped. With no selection, the
				// load is accepted.
				if(		m_Owner.m_CharStatisticsProcessor.SelectedKindData.i32CharKind != requestData.i32CharKind
					||	m_Owner.m_CharStatisticsProcessor.SelectedKindData.i32CostumeUnique != requestData.i32CostumeUnique
					||	m_Owner.m_CharStatisticsProcessor.SelectedKindData.i32Count != requestData.i32Count )
				{
					return;
				}
			}
			// This is recorded before the bundle checks, so scale calculations use this request
			// even if the asset turns out to be missing.
			m_SelectedCharData = requestData;
			

			if( bundle == null || bundle.isCanceled)
			{
				return;
			}
			else if( bundle.GetSafeBundle() == null )
			{
				Debug.LogWarning("wItem.mainAsset is null -> Path = {0}" + bundle.assetPath);
				return;
			}
			else if( bundle.GetSafeBundle().mainAsset == null )
			{
				return;
			}

			// The previous model is destroyed only once a usable main asset exists, so a failed
			// load leaves the old model in place.
			DestroyPrev3DChar();

			UnityEngine.GameObject orgObj = bundle.GetSafeBundle().mainAsset as UnityEngine.GameObject;
			m_3DChar = UnityEngine.Object.Instantiate(orgObj) as UnityEngine.GameObject;

			// The new instance takes the visibility last asked for through VisibleChar.
			m_3DChar.SetActive(m_bVisibleChar);
			ArtifactsWeapon	weaponScript = m_3DChar.AddComponent<ArtifactsWeapon>();	
			{
				weaponScript.FirstWeaponIndex(0);
			}

			// The new model is set up in order: UI layer and colliders, parenting into the dialog
			// panel, billboard target, position and scale, shaders, particle sizing, then line
			// renderer widths.
			Set3DCharLayer();
			AttachCharInDlg();
			SetCharBillboardCamera();
			InitCharTransform();
			RestoreCharShader();
			SetParticleEffectSize();
			SetLineRendererScale(requestData);
			
			PlayAttackAni();
		}
		#endregion System

		#region User_Event
		public void	OnClick_CharView(IUIObject obj)
		{
			if( m_3DChar == null )
			{
				return;
			}
			
			// Stores the press point in two forms: one with y flipped from the bottom of the
			// screen, and the raw one. It also stores the model's current yaw, which the drag
			// angle is added to.
			Vector3 _gloablPos = Input.mousePosition;
			
			if (_gloablPos != Vector3.zero)
			{
				_v2TouchStart = new Vector2(_gloablPos.x, Screen.height - _gloablPos.y);
				_v3TouchStart = _gloablPos;
				_fAngle = m_3DChar.transform.rotation.eulerAngles.y;
			}
		}

		private void		CharacterRotation()
		{
			if( m_3DChar == null )
			{
				return;
			}

			Vector3	gloablPos  = Input.mousePosition;
			// Rotation runs only while the left button is held after a press on the portrait and
			// the mouse has moved.
			if (NkInputManager.GetMouseButton(0) && _v3TouchStart != Vector3.zero && _v3TouchStart != gloablPos)
			{
				// Horizontal movement under 5 pixels is ignored. On a 1000-pixel-wide screen,
				// dragging from x=600 to x=350 gives 360*(250/1000) = 90 degrees added to the
				// stored yaw.
				if (gloablPos != Vector3.zero && Mathf.Abs(_v2TouchStart.x - gloablPos.x) > 5)
				{
					_fTempAngle = 360 * ((_v2TouchStart.x - gloablPos.x) / Screen.width);
	
					// The lerp factor is Time.time*0.1. Quaternion.Lerp clamps it at 1, so once
					// the application has run 10 seconds the target rotation is applied in full.
					Quaternion _QuaternionLerp = Quaternion.Lerp(Quaternion.identity, Quaternion.AngleAxis(_fAngle + _fTempAngle, Vector3.up), Time.time * 0.1f);
					m_3DChar.transform.rotation	= _QuaternionLerp;
				}

			}
			else if( NkInputManager.GetMouseButtonUp(0) && gloablPos != UnityEngine.Vector3.zero )
			{
				// Releasing the button clears the start point, so no more rotation happens until
				// the next press on the portrait.
				_v3TouchStart =	Vector3.zero;
			}
		}
		#endregion User_Event

		#region Private
		private void SetLight()
		{
			// An existing light is reactivated and reused. Otherwise a directional light is
			// created under the interactive panel at the default intensity.
			if( m_CharLight != null ) {
				m_CharLight.gameObject.SetActive(true);
				return;
			}

			if( m_Owner == null || m_Owner.InteractivePanel == null )
			{
				return;
			}

			GameObject newObj = new GameObject("StatisticsLight");
			newObj.transform.parent = m_Owner.InteractivePanel.transform;
			m_CharLight = newObj.AddComponent<Light>();
			m_CharLight.transform.position = Vector3.zero;
			m_CharLight.transform.rotation = Quaternion.identity;
			m_CharLight.type = UnityEngine.LightType.Directional;
			m_CharLight.intensity = m_fDefaultIntense;
		}
		private void SetLightIntense(BATTLE_CHARKIND_STATISTICS data)
		{
			if( data == null )
			{
				return;
			}
			if( m_CharLight == null )
			{
				return;
			}

			// The intensity is 0.55 times the first costume row's m_Light, so an m_Light of 2
			// gives 1.1. An unknown kind resets the default, while an empty costume list leaves
			// the previous intensity.
			NrCharKindInfo charInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32CharKind);
			if( charInfo == null )
			{
				m_CharLight.intensity = m_fDefaultIntense;
				return;
			}
			
			List<CharCostumeInfo_Data> costumeList = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeDataList(charInfo.GetCode());
			if( costumeList == null || costumeList.Count == 0 )
			{
				return;
			}
			
			m_CharLight.intensity = m_fDefaultIntense*costumeList[0].m_Light;
		}
		private void VisibleLight( bool bVisible ) {
			if( m_CharLight == null )
				return;
			m_CharLight.gameObject.SetActive(bVisible);
		}
		
		private void SetChar( BATTLE_CHARKIND_STATISTICS data )
		{
			if( data == null )
			{
				return;
			}

			//	여기선 적군 캐릭터 그릴 필요 없음.
			NrCharKindInfo charInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32CharKind);
			if( charInfo == null )
			{
				return;
			}

			// A costume unique above 0 selects the costume bundle, otherwise the character's own
			// bundle is used. Either path is prefixed with "Char/", and the data object comes back
			// to OnComplete_3DCharLoad as paramobj.
			string bundleName = 0 < data.i32CostumeUnique ? NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeBundlePath(data.i32CostumeUnique) : charInfo.GetBundlePath();
			if( string.IsNullOrEmpty(bundleName) )
			{
				return;
			}

			string path = "Char/" + bundleName;
			NrTSingleton<NkBundleCallBack>.Instance.RequestBundleCallBackRunTime( path, NkBundleCallBack.BattlePreLoadingChar, this.OnComplete_3DCharLoad, data, false );// 캐릭터(펫, 캐릭터)
		}

		/// <summary>
		/// 로드한 캐릭터 Layer 설정.
		/// </summary>
		private void Set3DCharLayer()
		{
			if( m_3DChar == null )
			{
				return;
			}

			// The UI camera is only checked for presence here. If it is missing, the colliders and
			// layer are left unchanged.
			GameObject cameraObj = GameObject.Find("UI Camera");
			if( cameraObj == null )
			{
				return;
			}

			Camera uiCamera = cameraObj.GetComponentInChildren<Camera>();
			if( uiCamera == null )
			{
				return;
			}

			// Colliders are disabled on every child. All children are then moved to the UI layer.
			Collider[] aryCollider = m_3DChar.GetComponentsInChildren<Collider>();
			foreach( Collider colObj in aryCollider )
			{
				colObj.enabled = false;
			}
			NkUtil.SetAllChildLayer(m_3DChar, GUICamera.UILayer);
		}

		/// <summary>
		/// Dlg에 붙인 3D Texture 좌표와 맞춤.
		/// </summary>
		private void InitCharTransform()
		{
			if( m_3DChar == null )
			{
				return;
			}

			UnityForms.DrawTexture	targetTexture = m_Owner.m_dtCharPortrait;
			// x is the horizontal center of the portrait texture and y is minus the sum of its
			// absolute y position and its height. z is 400 below the interactive panel's local z.
			Vector3 vPos = targetTexture.GetLocation();
			vPos.x = targetTexture.transform.position.x + targetTexture.GetSize().x / 2;
			vPos.y = -(Mathf.Abs(targetTexture.transform.position.y) + targetTexture.GetSize().y);
			vPos.z = m_Owner.InteractivePanel.transform.localPosition.z - 400;
			m_3DChar.transform.position = vPos;
			m_3DChar.transform.localPosition = new Vector3( m_3DChar.transform.localPosition.x, m_3DChar.transform.localPosition.y, m_3DChar.transform.localPosition.z );
			float charScale = GetCalculateCharScale();
			// Applies the uniform costume-based scale and turns the model 180 degrees about Y.
			m_3DChar.transform.localScale = new Vector3( charScale, charScale, charScale );
			m_3DChar.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
		}

		/// <summary>
		/// Shader를 원래의 것으로 복원. 
		/// </summary>
		private void RestoreCharShader()
		{
			if( m_3DChar == null )
			{
				return;
			}

			// Includes inactive children. Each non-null shared material is given the runtime
			// shader found under its current shader's name.
			Renderer[] aryRenderers = m_3DChar.GetComponentsInChildren<Renderer>(true);
			foreach( Renderer render in aryRenderers )
			{
				if( render == null || render.sharedMaterials == null )
				{
					continue;
				}
				for( int i = 0; i < render.sharedMaterials.Length; ++i )
				{
					if( render.sharedMaterials[i] == null )
					{
						continue;
					}
					render.sharedMaterials[i].shader = Shader.Find(render.sharedMaterials[i].shader.name);
				}
			}
		}

		/// <summary>
		/// Hides the model, destroys it and clears the reference, so the checks in later calls see
		/// no model.
		/// </summary>
		private void DestroyPrev3DChar()
		{
			if( m_3DChar == null )
			{
				return;
			}

			m_3DChar.SetActive(false);
			UnityEngine.Object.Destroy( m_3DChar );
			m_3DChar = null;
		}

		private void SetParticleEffectSize()
		{
			if( m_3DChar == null )
			{
				return;
			}

			ParticleSystem[] aryParticle = m_3DChar.GetComponentsInChildren<ParticleSystem>();
			if( aryParticle == null )
			{
				return;
			}

			foreach( ParticleSystem ps in aryParticle )
			{
				// Both values are multiplied by the model scale. With scale 210, a start size of
				// 0.1 becomes 21.
				ps.startSize *= GetCalculateCharScale();
				ps.gravityModifier *= GetCalculateCharScale();
			}
		}

		/// <summary>
		/// The result is 210 times the first costume row's m_Scale, so an m_Scale of 0.8 gives 168.
		/// It falls back to 210 when there is no selection, kind info or costume row.
		/// </summary>
		private float	GetCalculateCharScale()
		{
			if( m_SelectedCharData == null )
			{
				return m_fCharScale;
			}

			NrCharKindInfo charInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_SelectedCharData.i32CharKind);
			if( charInfo == null )
			{
				return m_fCharScale;
			}

			List<CharCostumeInfo_Data> costumeList = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeDataList(charInfo.GetCode());
			if( costumeList == null || costumeList.Count == 0 )
			{
				return m_fCharScale;
			}

			return m_fCharScale*costumeList[0].m_Scale;
		}

		/// <summary>
		/// 이펙트 출력에 필요한 Billboard 세팅.
		/// </summary>
		private void SetCharBillboardCamera()
		{
			if( m_3DChar == null )
			{
				return;
			}

			// Every billboard effect in the model is pointed at one shared target transform.
			FX_BB_MakeBillboard[] aryBillboard = m_3DChar.GetComponentsInChildren<FX_BB_MakeBillboard>();
			if( aryBillboard == null )
			{
				return;
			}

			Transform targetObj = GetBillboardTargetObj();
			if( targetObj == null )
			{
				return;
			}

			foreach( FX_BB_MakeBillboard billboard in aryBillboard )
			{
				if( billboard == null )
				{
					continue;
				}
				billboard.target = targetObj;
			}
		}

		/// <summary>
		/// 빌보드 사용할 대상.
		/// </summary>
		/// <returns></returns>
		private Transform GetBillboardTargetObj()
		{
			if( m_3DChar == null )
			{
				return null;
			}
			// The target is first searched by the name "BillBoardTarget", then created if still
			// missing, and cached after that. Each call moves it 1000 units behind the model's
			// local z and puts it on the UI layer.
			if( m_effectBillboardTargetObj == null )
			{
				GameObject billboardTargetObj = GameObject.Find("BillBoardTarget");
				if( billboardTargetObj != null )
				{
					m_effectBillboardTargetObj = billboardTargetObj.transform;
				}
			}

			if( m_effectBillboardTargetObj == null )
			{
				m_effectBillboardTargetObj = new GameObject().transform;
				m_effectBillboardTargetObj.transform.name = "BillBoardTarget";
			}

			NkUtil.SetAllChildLayer(m_effectBillboardTargetObj.gameObject, GUICamera.UILayer);
			m_effectBillboardTargetObj.localPosition = new Vector3( m_3DChar.transform.localPosition.x, m_3DChar.transform.localPosition.y, m_3DChar.transform.localPosition.z - 1000.0f );
			return m_effectBillboardTargetObj;
		}

		private void AttachCharInDlg()
		{
			if( m_Owner == null )
			{
				return;
			}
			if( m_Owner.InteractivePanel == null )
			{
				return;
			}
			if( m_3DChar == null )
			{
				return;
			}

			// Parenting under the interactive panel makes the model move with the dialog.
			// InitCharTransform later sets its position.
			m_3DChar.transform.parent = m_Owner.InteractivePanel.transform;
		}

		/// <summary>
		/// iel 에니메이션 수동 동작.
		/// </summary>
		private void PlayDefaultIdelAni()
		{
			if( m_3DChar == null )
			{
				return;
			}
			Animation aniInfo = m_3DChar.GetComponent<Animation>();
			if( aniInfo == null )
			{
				return;
			}
			// Idle bstay1 starts only when no clip is playing, so it resumes after attack1 ends.
			if( aniInfo.isPlaying )
			{
				return;
			}
			aniInfo.Play("bstay1");
		}
		private void PlayAttackAni()
		{
			if( m_3DChar == null )
			{
				return;
			}
			Animation aniInfo = m_3DChar.GetComponent<Animation>();
			if( aniInfo == null )
			{
				return;
			}
			// Stopping first makes attack1 restart from the beginning even if it is already
			// playing.
			aniInfo.Stop( );
			aniInfo.Play("attack1");
		}

		/// <summary>
		/// 로드한 캐릭터와 함께 붙는 Effect 중 Line Renderer 효과가 있다면 길이를 조절해준다. 
		/// </summary>
		/// <param name="data"></param>
		private void SetLineRendererScale(BATTLE_CHARKIND_STATISTICS data)
		{
			if( data == null )
			{
				return;
			}

			NrCharKindInfo charInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32CharKind);
			if( charInfo == null )
			{
				return;
			}

			
			List<CharCostumeInfo_Data> costumeList = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeDataList(charInfo.GetCode());
			if( costumeList == null || costumeList.Count == 0 )
			{
				return;
			}
			
			// Start and end widths come from the first costume row and are scaled by the same
			// factor as the model.
			CharCostumeInfo_Data charData = costumeList[0];
			
			if( charData == null )
			{
				return;
			}

			NkUtil.SetRineRendererSize( m_3DChar, charData.m_LineRenderer_StartWidth, charData.m_LineRenderer_EndWidth, GetCalculateCharScale() );
		}
		#endregion Private

		/// <summary>
		/// The owning dialog. Through it this class reads the portrait control, the interactive
		/// panel and the current selection.
		/// </summary>
		BattleStatisticsDlg				m_Owner;
		private GameObject				m_3DChar;
		private	Light					m_CharLight;
		private bool					m_bVisibleChar;
		private	Transform				m_effectBillboardTargetObj;
		// Particle Effect에 사용되는 Billboard
		private float					m_fCharScale;
		/// <summary>
		/// The request most recently accepted in OnComplete_3DCharLoad. It is used for scale
		/// lookups.
		/// </summary>
		private BATTLE_CHARKIND_STATISTICS	m_SelectedCharData = null;		// 비동기 문제로 지연 Nerequest 처리(오래 걸림) 후 갱신되기 때문에 마지막으로 요청한 캐릭터 관리
		private float					m_fDefaultIntense		= 0.55f;
		private float					_fTempAngle;
		/// <summary>
		/// A zero start point means no drag is in progress.
		/// </summary>
		Vector3							_v3TouchStart			= Vector3.zero;
		Vector2							_v2TouchStart			= Vector2.zero;
		float							_fAngle;
	}
}

//-------------------------------------------------------------------------------
#endregion struct
