/*
 * Shows a small popup for one knight, offering detail, level-up compose, transcendence and release
 * actions. The caller loads it, then calls Set_KnightsInfo for a protocol knight record or
 * Set_DemigodKnightInfo for a soldier record. Either call fixes m_eKnightType and greys out the
 * buttons that knight cannot use, and Set_Location may then place the popup near a point. Each
 * click handler sets m_eUpdateType and calls Load_SolUpgradeDLG, which resolves the soldier and
 * opens the matching follow-up dialog, while release opens the knights message box instead.
 * Compose, transcendence and release first check the main soldier's state and stop with a system
 * message when it is flagged.
 */
using UnityEngine;
using UnityForms;

public class KnightsMemberPopUp_DLG : Form
{
#region PRIVATE_REGION

/// <summary>
/// Read by IsCanChangeByMainSolState_FailMessage without a null check, so it must be set before
/// compose, transcendence or release is clicked.
/// </summary>
private NkSoldierInfo					m_pkMainSoldierInfo;
/// <summary>
/// Used only when m_eKnightType is KNIGHT; Load_SolUpgradeDLG looks up the full soldier record from
/// its KnightSolID.
/// </summary>
private PROTOCOL.GAME.KNIGHTS_INFO		m_pKnightInfo;
private NkSoldierInfo					m_pkDemigodKnightInfo;

/// <summary>
/// Set by a click handler just before Load_SolUpgradeDLG, which switches on it to choose the dialog
/// to open.
/// </summary>
private eKNIGHTS_UPGRADE				m_eUpdateType;
/// <summary>
/// Defaults to KNIGHT until a Set_ method runs, so if neither was called Load_SolUpgradeDLG finds
/// m_pKnightInfo null and returns.
/// </summary>
private eKNIGHTS_TYPE					m_eKnightType;

private DrawTexture						m_dtComposeOff;
private DrawTexture						m_dtTranscendenceOff;

private Button							m_btnDetailInfo;
private Button							m_btnCompose;
private Button							m_btnTranscendence;
private Button							m_btnRelease;

#endregion PRIVATE_REGION
public enum eKNIGHTS_TYPE
{
	KNIGHT,
	DEMIGOD_KNIGHTS,
}

public enum eKNIGHTS_UPGRADE
{
	COMPOSE = 0,    // 레벨업
	TRANSCENDENCE,  // 초월
	MAKELEGEND,     // 전설화
	MAKEMYTH,       // 신화화
	DETAIL,         // 디테일 정보
}

/// <summary>
/// When the knight chain dialog is open this loads the chain popup layout, and otherwise the member
/// popup layout; both register under the same form ID and must contain the control names
/// SetComponent looks up.
/// </summary>
public override void		InitializeComponent()
{
	Form _form		= this;
	//기사단이라면 
	if ( NrTSingleton<FormsManager>.Instance.IsForm( G_ID.KNIGHT_CHAIN_DLG ) )
	    NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref _form, "Soldier/DLG_KnightsChainPopup", G_ID.KNIGHTS_PPOPUP, true );
	else    	//용병단이라면 
	   NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref _form ,  "Soldier/DLG_KnightsMemberPopup", G_ID.KNIGHTS_PPOPUP, true );
	
	Draggable = false;
	ShowBlackBG( 0.5f );
	SetScreenCenter();
}

public override void		SetComponent()
{
	// Both off overlays start hidden; the Set_ methods show each one together with disabling its
	// button.
	m_dtComposeOff			= GetControl( "DT_Off03" ) as DrawTexture;
	m_dtComposeOff.Visible	= false;

	m_dtTranscendenceOff			= GetControl( "DT_Off04" ) as DrawTexture;
	m_dtTranscendenceOff.Visible	= false;

	m_btnDetailInfo			= GetControl( "Btn_Info" ) as Button;
	m_btnDetailInfo.AddValueChangedDelegate( Click_DetailInfo );

	m_btnCompose			= GetControl( "Btn_Compose" ) as Button;
	m_btnCompose.AddValueChangedDelegate( Click_Compose );

	m_btnTranscendence		= GetControl( "Btn_Chowal" ) as Button;
	m_btnTranscendence.AddValueChangedDelegate( Click_Transcendence );

	m_btnRelease			= GetControl( "Btn_Restore" ) as Button;
	m_btnRelease.AddValueChangedDelegate( Click_Release );
}

public	void		Set_KnightsInfo( PROTOCOL.GAME.KNIGHTS_INFO pInfo, NkSoldierInfo pkMainSoldierInfo )
{
	// A null record returns before any field changes, leaving the type and button states as they
	// were.
	if ( null == pInfo )
		return;

	m_eKnightType = eKNIGHTS_TYPE.KNIGHT;

	m_pKnightInfo = pInfo;

	m_pkMainSoldierInfo = pkMainSoldierInfo;
		
	// 최고 레벨에 도달한 기사라면
	if ( NrTSingleton< NrKnightsManager >.Instance.Is_MaxGrade( m_pKnightInfo.CharKind, m_pKnightInfo.Grade ) && NrTSingleton< NrKnightsManager >.Instance.Is_MaxLevel( pInfo ) )
	{
		// 합성 버튼을 그레이로 바꿔줌
		m_dtComposeOff.Visible	= true;
		// Compose is greyed only when the knight is at both max grade and max level; either one
		// alone keeps it enabled.
		m_btnCompose.SetEnabled( false );
	}
	
	// 초월 조건 보다 낮거나(6) ~ 최고단계(13) 일때는 초월 버튼을 그레이로 
	if ( m_pKnightInfo.Grade < 6 || m_pKnightInfo.Grade == 9 || m_pKnightInfo.Grade >= 13 )
	{
		// Examples: grade 5, 9, 13 or 14 greys transcendence, while grade 6, 7, 8, 10, 11 or 12
		// leaves it enabled.
		m_dtTranscendenceOff.Visible	= true;
		m_btnTranscendence.SetEnabled( false );
	}
}

public	void		Set_DemigodKnightInfo( NkSoldierInfo kSolInfo, NkSoldierInfo pkMainSoldierInfo )
{
	// If either argument is null this returns without changing anything, so an earlier type and
	// record stay in place.
	if( null == kSolInfo || null == pkMainSoldierInfo )
		return;
	
	m_eKnightType = eKNIGHTS_TYPE.DEMIGOD_KNIGHTS;
	
	m_pkDemigodKnightInfo = kSolInfo;
	
	m_pkMainSoldierInfo = pkMainSoldierInfo;
	
	// Here the soldier record decides max level and transcendence itself, unlike the fixed grade
	// thresholds used for protocol knights.
	if( true == m_pkDemigodKnightInfo.IsMaxLevel() )
	{
		m_dtComposeOff.Visible	= true;
		m_btnCompose.SetEnabled( false );
	}
	
	if( false == m_pkDemigodKnightInfo.CanTranscendence() )
	{
		m_dtTranscendenceOff.Visible	= true;
		m_btnTranscendence.SetEnabled( false );
	}
}

/// <summary>
/// Offsets the popup left by 30% of its width and by 60% of its height, then passes Y negated.
/// Example: point (400, -200) with size 200x100 gives fPosX 340 and fPosY -260, so SetLocation
/// receives (340, 260).
/// </summary>
public	void		Set_Location( Vector3 v3Pos )
{
	float fWidth = GetSizeX();
	float fHeight = GetSizeY();

	float fPosX = v3Pos.x - fWidth * 0.3f;
	float fPosY = v3Pos.y - fHeight * 0.6f;

	SetLocation( fPosX, -fPosY );
}

public	void		Load_SolUpgradeDLG()
{
	// Resolves the soldier record for the current knight type, then opens the dialog chosen by
	// m_eUpdateType with that record.
	NkSoldierInfo	pkSolInfo = null;
	
	if( eKNIGHTS_TYPE.KNIGHT == m_eKnightType )
	{
		if( null == m_pKnightInfo )
			return;
		
		pkSolInfo = NrTSingleton<NrKnightsManager>.Instance.Get_KnightsSoldierInfoFromSolID( m_pKnightInfo.KnightSolID );
		
		if ( null == pkSolInfo )
		{
			// 정보가 없으면 서버로 요청
			NrTSingleton<NrKnightsManager>.Instance.Request_KnightSoldierInfo( m_pKnightInfo.KnightSolID );
			// No dialog opens on this click; the action ends once the request is sent.
			return;
		}
		
	}
	else if( eKNIGHTS_TYPE.DEMIGOD_KNIGHTS == m_eKnightType )
	{
		if( null == m_pkDemigodKnightInfo )
			return;
		
		pkSolInfo = m_pkDemigodKnightInfo;
	}
	
	// pkSolInfo is non-null from here on, because both type branches return when their record is
	// missing.
	switch ( m_eUpdateType )
	{
	case eKNIGHTS_UPGRADE.COMPOSE :						// 기사단 레벨업
		{
			// Checked again against the resolved record, regardless of how the buttons were
			// greyed.
			if ( pkSolInfo.IsMaxLevel() )
				return;
			
			SolComposeMainDlg pDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.SOLCOMPOSEMAIN_DLG ) as SolComposeMainDlg;	// 병사 합성 창
			if ( null != pDlg )
			{
				pDlg.SetComposeType( SOLCOMPOSE_TYPE.COMPOSE );	// 클릭 창에 따른 제목 교체및 스퀘어 리스트 교체
				pDlg.SelectBase( pkSolInfo );					// 선택한 기초기사단 등록
				pDlg.Set_KnightComponent();						// 초기화
			}
		}
		break;
	case eKNIGHTS_UPGRADE.TRANSCENDENCE :				// 기사단 초월
		{
			if ( false == pkSolInfo.CanTranscendence() )
				return;
			
			SolComposeMainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.SOLCOMPOSEMAIN_DLG ) as SolComposeMainDlg;	// 병사 합성 창
			if ( null != dlg )
			{
				dlg.SetComposeType( SOLCOMPOSE_TYPE.TRANSCENDENCE );	// 클릭 창에 따른 제목 교체및 스퀘어 리스트 교체
				dlg.SelectBase( pkSolInfo );							// 선택한 기초기사단 등록
				dlg.Set_KnightComponent();								// 초기화
			}
		}
		break;
	case eKNIGHTS_UPGRADE.MAKELEGEND :					// 기사단 전설화
		{
			Myth_Legend_Info_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MYTH_LEGEND_INFO_DLG) as Myth_Legend_Info_DLG;
			if ( null != dlg )
			{
				dlg.Set_KnightsMythLegend( pkSolInfo );
				dlg.InitSetCharKind( pkSolInfo.GetCharKind() );
			}
		}
		break;
	case eKNIGHTS_UPGRADE.MAKEMYTH :					// 기사단 신화화
		{
			Myth_Evolution_Main_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
			if ( null != dlg )
			{
				dlg.SetEvolution();
				// The base soldier is the evolution dialog's own record for this SolID, looked up
				// through GetSoldierInfo, rather than pkSolInfo itself.
				dlg.SetBaseSol( dlg.GetSoldierInfo( pkSolInfo.GetSolID() ) );
			}
		}
		break;
	case eKNIGHTS_UPGRADE.DETAIL :
		{
			SolDetailinfoDlg	pDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.SOL_DETAIL_INFO_DLG ) as SolDetailinfoDlg;
			if ( null != pDlg )
			{
				pDlg.SetData( ref pkSolInfo );
				pDlg.Set_KnightComponent();
				pDlg.SetLocationByForm( this );
				pDlg.SetFocus();
			}
		}
		break;
	}
}

#region EVENT
void	Click_DetailInfo(IUIObject obj)
{
	m_eUpdateType = eKNIGHTS_UPGRADE.DETAIL;
	Load_SolUpgradeDLG();
}

//===================================================================================
//	용병 상태 체크
//===================================================================================
bool	IsCanChangeByMainSolState_FailMessage()
{
	// When common flag 16 is set on the main soldier, this shows notify text 1109 and returns
	// false, so the calling handler stops.
	if ( m_pkMainSoldierInfo.IsAtbCommonFlag( 16L ) )
	{
		Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1109" ), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG ); // 기사단은 용병에게 합성 및 초월을 할수 없습니다 
		return	false;
	}

	return	true;
}

/// <summary>
/// 기사단 합성
/// </summary>
void	Click_Compose(IUIObject obj)
{
	if (IsCanChangeByMainSolState_FailMessage() == false)
		return;
	m_eUpdateType = eKNIGHTS_UPGRADE.COMPOSE;
	Load_SolUpgradeDLG();
}

/// <summary>
/// 기사단 초월
/// </summary>
void	Click_Transcendence(IUIObject obj)
{
	if (IsCanChangeByMainSolState_FailMessage() == false)
		return;
		
	m_eUpdateType = eKNIGHTS_UPGRADE.TRANSCENDENCE;

	// The manager is reset and its cached knight list cleared before Load_SolUpgradeDLG, so the
	// soldier lookup there works against the reset list.
	NrTSingleton< NrKnightsManager >.Instance.Init();
	NrTSingleton< NrKnightsManager >.Instance.Clear_KnightsSoldierList(); // 전에 받은 기사단 챙기고 있었음
	Load_SolUpgradeDLG();
}

/// <summary>
/// 기사단 해고
/// </summary>
void	Click_Release(IUIObject obj)
{
	if (IsCanChangeByMainSolState_FailMessage() == false)
		return;
		
	// The box is only filled here. Set_MsgBox closes it again if the soldier ID is zero or below.
	KnightsMsgBox_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.KNIGHTSINFO_MSGBOX_DLG ) as KnightsMsgBox_DLG;
	if ( null != dlg )
	{
		if( eKNIGHTS_TYPE.KNIGHT == m_eKnightType )
		{
			// Protocol knights take their display name from the char kind manager; demigod knights
			// use the name, ID and grade stored on their own record.
			dlg.Set_MsgBox( eKNIGHTMSG_LAYER.RELEASE, eKNIGHT_TYPE.KNIGHT,
				m_pKnightInfo.KnightSolID,
				NrTSingleton< NrCharKindInfoManager >.Instance.GetName( m_pKnightInfo.CharKind ), m_pKnightInfo.Grade );
		}
		else if( eKNIGHTS_TYPE.DEMIGOD_KNIGHTS == m_eKnightType )
		{
			dlg.Set_MsgBox( eKNIGHTMSG_LAYER.RELEASE, eKNIGHT_TYPE.DEMIGOD_KNIGHT,
				m_pkDemigodKnightInfo.GetSolID(),
				m_pkDemigodKnightInfo.GetName(), m_pkDemigodKnightInfo.GetGrade() );
		}
	}
}
#endregion EVENT
}
