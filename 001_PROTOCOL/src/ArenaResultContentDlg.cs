/*
 * Shows an arena battle's result popup: the win or loss text, the points gained, the streak bonus
 * and one list row per allied soldier with portrait, name, level and experience gained. The caller
 * must pass the result to SetResultInfo and each soldier to AddSolData before InitResultInfo,
 * because the labels read m_ResultInfo and the list is built from m_SolDataList only at that
 * moment. InitButton hides the close button, and Update reveals it, hiding the loading label, once
 * a short real-time delay has passed. Closing the popup can send an arena rank request and a warp
 * request to the server.
 */
using UnityEngine;
using System;
using PROTOCOL;
using System.Text;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using UnityForms;

class ArenaResultContentDlg : Form
{
	/// <summary>
	/// Zero means the reveal delay has not been started yet, and any other value is the
	/// realtimeSinceStartup deadline set by IsLoadingComplate.
	/// </summary>
	float m_LoadingTime;

	Label m_LoadingLB;
	Button		m_CloseBT;

	NewListBox	m_SolListBox;

	PROTOCOL.GAME.GS_ARENA_RESULT_ACK	m_ResultInfo;

	/// <summary>
	/// Set by the first RepositionDLG call so that only the first Show moves the popup.
	/// </summary>
	bool			m_IsReposition;		//팝업 초기화 완료 여부

	List<PROTOCOL.GAME.GS_BATTLE_RESULT_SOLDIER> m_SolDataList;

	/// <summary>
	/// Places the form 8 below the current topmost depth and keeps it alive across scene changes,
	/// and it starts with an empty result and an empty soldier list.
	/// </summary>
	public override void InitializeComponent()
	{
		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref m_Form,
															"Arena/DLG_Arena_Result_content",
															G_ID.ARENA_RESULT_CONTENT_DLG,
															true );

		m_ResultInfo = new PROTOCOL.GAME.GS_ARENA_RESULT_ACK();

		m_SolDataList = new List<PROTOCOL.GAME.GS_BATTLE_RESULT_SOLDIER>();
		
		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
		ChangeSceneDestory = false;
		Draggable = false;

		DonotDepthChange( NrTSingleton<FormsManager>.Instance.GetTopMostZ() - 8 );
	}

	public override void SetComponent()
	{
		
	}

	public override void Update()
	{
		//로딩 텍스트를 감추고 확인 버틑을 보여준다.
		if( m_LoadingLB != null && m_CloseBT != null && !m_CloseBT.Visible )
		{
			// The button stays hidden until the delay has run, and because m_LoadingTime is never
			// reset this swap happens only once.
			if( IsLoadingComplate() )
			{
				m_CloseBT.Visible = true;
				m_LoadingLB.Visible = false;
			}
		}

		base.Update();
	}

	public override void Show()
	{
		base.Show();
		RepositionDLG();
	}

	public override void OnClose()
	{
		// The rank request is sent only when ARENA_DLG is not being shown.
		if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_DLG)) // 반대쪽 팝업이 떠 있지 않으면
		{
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (myCharInfo != null)
			{
				// 합전 랭킹 보기 패킷
				PROTOCOL.GAME.GS_ARENA_RANK_GET_REQ getRankReq = new PROTOCOL.GAME.GS_ARENA_RANK_GET_REQ();
				getRankReq.i64PersonID	= myCharInfo.m_PersonID;
				PROTOCOL.SendPacket.GetInstance().SendObject( (int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_RANK_GET_REQ, getRankReq );
			}
		}

		// 출전이면 성이동?
		if( NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_bNoMove )
		{
			// Mode 1 is sent only while m_bNoMove is set on the player's character info.
			PROTOCOL.GAME.GS_WARP_REQ warp_req = new PROTOCOL.GAME.GS_WARP_REQ();
			warp_req.nMode = 1;		//1:전투지역에서 자기 성으로	
			PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WARP_REQ, warp_req);	//	워프요청 
		}
		
		base.OnClose();
	}

	//합전 결과 컨텐츠 초기화
	public void InitResultInfo()
	{
		InitLabel();
		InitButton();
		InitListBox();
	}

	//합전 전체 결과 정보 셋팅
	public void SetResultInfo( PROTOCOL.GAME.GS_ARENA_RESULT_ACK Info )
	{
		m_ResultInfo = Info;
	}

	//아군 장수 정보 추가
	public void AddSolData( PROTOCOL.GAME.GS_BATTLE_RESULT_SOLDIER SolData )
	{
		m_SolDataList.Add( SolData );
	}

	void InitLabel()
	{
		//아군 승패 정보에 현재 총 점수는 표시하지 않기로 했다.
		Label UpScoreTextLabel = ( GetControl( "LB_ScoreText" ) as Label );
		if(null != UpScoreTextLabel)
		{
			UpScoreTextLabel.Visible = false;
		}

		Label UpScoreLabel = ( GetControl( "LB_Score" ) as Label );
		if(null != UpScoreLabel)
		{
			UpScoreLabel.Visible = false;
		}

		Label WinOrLabel = ( GetControl( "LB_WinOrLose" ) as Label );
		if(null != WinOrLabel)
		{
			string strWinOrTokenKey = string.Empty;
			// A zero i8WinAlly selects one interface text key and any other value selects the
			// other.
			if( 0 == m_ResultInfo.i8WinAlly )					// 이겼네
			{
				strWinOrTokenKey = "4264";
			}
			else					// 졌네
			{
				strWinOrTokenKey = "4265";
			}

			WinOrLabel.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( strWinOrTokenKey );
		}

		// The streak label is hidden below two straight wins, so a count of 1 hides it and a count
		// of 2 shows it.
		if( 2 > m_ResultInfo.i32StraightWinCount )
		{
			Label StraightWinLabel = (GetControl( "LB_StraightWin") as Label );
			if(null != StraightWinLabel)
			{
				StraightWinLabel.Visible = false;
			}
		}

		Label GetPointTextLabel = ( GetControl( "LB_GetPoint" ) as Label );
		if(null != GetPointTextLabel)
		{
			// The shown gain is the base win points plus the bonus, so 10 and 5 display as "15".
			string strGetAlly = ( m_ResultInfo.i32WinPoint + m_ResultInfo.i32BonusPoint ).ToString();
			string strGetText = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strGetText, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4254" ), "getpoint", strGetAlly} );
			GetPointTextLabel.SetText( strGetText );
		}

		Label WinningPointLabel = ( GetControl( "LB_WinningPoint" ) as Label );
		if(null != WinningPointLabel)
		{
			//주의 현재 연승 추가 점수는 현재 규칙에 비추어 봤을때 연승 횟수가 아니라 보너스 점수를 말한다.
			//	기본 승리 점수 + 연승(연승 보상 점수 + 출전 연승 보상 점수) 이다.
			if ( 1 < m_ResultInfo.i32StraightWinCount )		//연승시 연승 추가 포인트 표시
			{
				string strWinningText = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strWinningText, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4268" ), "count", m_ResultInfo.i32BonusPoint.ToString()} );
				WinningPointLabel.SetText( strWinningText );
			}
			else
			{
				WinningPointLabel.Visible = false;
			}
		}

		// Fetched here and not in InitButton, and Update only swaps the labels once both this
		// label and the close button are found.
		m_LoadingLB = GetControl( "Label_Loading" ) as Label;
	}

	void InitButton()
	{
		m_CloseBT = GetControl( "Button_ok" ) as Button;
		if( null != m_CloseBT )
		{
			m_CloseBT.AddValueChangedDelegate( OnClickClose );
			// Kept hidden until Update sees the loading delay expire, so the popup cannot be
			// closed before then.
			m_CloseBT.Visible = false;
		}
	}

	void InitListBox()
	{
		m_SolListBox = GetControl( "plunder_result_sollist" ) as NewListBox;
		if( null != m_SolListBox )
		{
			// Rows are built only when the list control exists.
			InitSolData();
		}
	}
	
	bool InitSolData()
	{
		if( null == m_SolListBox )
		{
			return false;
		}

		//초기화 후 데이타 생성
		m_SolListBox.Clear();

		foreach( PROTOCOL.GAME.GS_BATTLE_RESULT_SOLDIER SolData in m_SolDataList )
		{
			// A new row is made per soldier, but it is dropped without being added when the
			// character kind has no info.
			NewListItem Item = new NewListItem(m_SolListBox.ColumnNum, true, string.Empty);

			NrCharKindInfo charInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo( SolData.CharKind );
			if ( null == charInfo )
			{
				continue;
			}
		
			//초상화 설정
			NkListSolInfo solInfo = new NkListSolInfo();
			solInfo.SolInjuryStatus = SolData.bInjury;
			solInfo.ExPlusGrade = SolData.ExPlusGrade;
			solInfo.SolCharKind = SolData.CharKind;
			solInfo.SolGrade = SolData.SolGrade;
			solInfo.SolLevel =SolData.i16Level;
			solInfo.ShowLevel = true;
			
			//코스튬 입은 경우등 초상화 처리
			bool bEqualCostumeKind		= NrTSingleton<NrCharCostumeTableManager>.Instance.IsCostumeUniqueEqualSolKind(SolData.i32CostumeUnique, SolData.CharKind);
			if (bEqualCostumeKind && SolData.bCostumeOn)
			{
				solInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(SolData.i32CostumeUnique);
			}

			// When the player's own portrait texture applies, it takes column 1 in place of the
			// soldier portrait and no frame is set in column 0.
			Texture2D LeaderSolFrame = GetPortraitLeaderSol( SolData.CharKind );
			if( null != LeaderSolFrame )
			{
				Item.SetListItemData(1, LeaderSolFrame, null);
			}
			else
			{
				// Column 0 gets the event mark for event heroes, otherwise the legend frame if the
				// grade has one.
				if ( null != NrTSingleton<NrTableEvnetHeroManager>.Instance.GetEventHeroCharCode( SolData.CharKind,SolData.SolGrade ) )
				{
					Item.SetListItemData( 0, "Win_I_EventSol" );
					Item.EventMark = true;
				}
				else
				{
					UIBaseInfoLoader kLoader = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(SolData.CharKind, SolData.SolGrade);
					if( null != kLoader )
						Item.SetListItemData(0, kLoader, null);
				}
					
				Item.SetListItemData(1, solInfo, null);
			}

			// 장수 이름
			NkSoldierInfo solinfo = NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, SolData.SolID);
			// Returning here ends the whole build, so any later soldiers are not listed while rows
			// already added remain.
			if (solinfo == null)
			{
				return false;
			}
				
			short limitLevel = solinfo.GetSolMaxLevel();

			string strExp = string.Empty;
			// At or above the soldier's max level, a fixed text replaces the experience amount.
			if ( limitLevel <= SolData.i16Level )
				strExp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("286");		// 경험치를 획득할 수 없습니다.
			else
			{
				// 경험치 포함
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strExp, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "1802" ), "exp", ANNUALIZED.Convert(SolData.i32AddExp)} );
			}

			// 장수 이름(레벨)
			string strSolName = string.Empty;
			// 주인공이면 내 캐릭터 이름을 보여준다
			if( NrTSingleton<NrCharKindInfoManager>.Instance.IsUserCharKind( SolData.CharKind ) )
			{
				// The player character's kind shows the attacker name from the result and not the
				// kind's name.
				strSolName = TKString.NEWString( m_ResultInfo.strAttackName );
			}
			else
			{
				strSolName = charInfo.GetName();
			}

			string Rv = string.Empty;
			// Column 2 holds the name and level on the first line and the experience text on the
			// second.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref Rv, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "471" ), "targetname", strSolName, "count", SolData.i16Level} );
			Rv += "\r\n";
			Rv += strExp;
			Item.SetListItemData( 2, Rv );
			
			m_SolListBox.Add( Item );
			// Repositioning after every add keeps the layout current as the rows grow.
			m_SolListBox.RepositionItems();
		}

		return true;
	}

	//서버에서 이겼을 경우, 아군 장수가 하나도 안 출전했을 경우 점수가 넘어오지 않는다.
	//때문에 임시로 여기서 아군 점수를 갱신해준다.	
	public void SetPointText( int i32Point )
	{
		// Zero or negative points leave the label as InitLabel set it.
		if( 0 >= i32Point )
		{
			return;
		}

		Label PointLabel = ( GetControl( "LB_GetPoint" ) as Label );
		if(null != PointLabel)
		{
			string strPointText = string.Empty;
			// Uses the same template as InitLabel, so this replaces the text shown there with the
			// given total.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strPointText, new object[]{NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4254" ), "getpoint", i32Point.ToString()} );
			PointLabel.SetText( strPointText );
		}
	}

	void RepositionDLG()
	{
		if( false == m_IsReposition )
		{
			Vector3 vec3Loc = GetLocation();
			// Only the vertical position is forced, and the horizontal position from GetLocation
			// is kept.
			vec3Loc.y = 85;
			SetLocation( vec3Loc );
			m_IsReposition = true;
		}
	}

	void OnClickClose(IUIObject obj)
	{
		// 자동 스킵
		if(Teldetec.Framework.Stage.Scene.CurScene == Teldetec.Framework.Stage.Scene.Type.AUTO_BATTLE_SKIP)
			return;
		
		// StageHelper 에서 프리워크가 끝났는지 확인해서 처리하세요.
		if (!StageHelper.CommonTasks.IsEndOfPrework)
			return;	// 유닛 움직이는 동안 디비젼은 눌릴 수 없음.

		NrTSingleton<FormsManager>.Instance.CloseForm( G_ID.ARENA_RESULT_CONTENT_DLG );
	}

	Texture2D GetPortraitLeaderSol( int CharKind )
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if( null != kMyCharInfo )
		{
			// The custom portrait is used only when it is enabled and the soldier's kind matches
			// the kind of character 1.
			if( true == kMyCharInfo.UserPortrait )
			{
				NrCharUser kCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
				if ( CharKind == kCharUser.GetCharKind() )
				{
					return kMyCharInfo.UserPortraitTexture;
				}
			}
		}
			
		return null;
	}

	//로딩 완료 체크
	bool IsLoadingComplate()
	{
		// The first call starts a 0.3 s deadline and reports not ready, so a call at 10.0 s sets
		// 10.3 s and a later call at 10.35 s returns true.
		if ( 0 == m_LoadingTime )
		{
			//0.xx초 지연 셋팅
			m_LoadingTime = Time.realtimeSinceStartup + 0.3f;
			return false;
		}
		//실제 체크
		if ( m_LoadingTime < Time.realtimeSinceStartup )
		{
			return true;
		}
		return false;
	}
}
