/*
 * Confirmation box for knight actions, with three layers in one layout: release, delete and entry.
 * SetComponent hides all three through Set_Init. Set_MsgBox then shows one layer, stores the
 * soldier ID, name, knight type and layer, and fills that layer's texts according to grade.
 * Click_OK acts on the stored layer and type: it sends a release, placement or deletion request to
 * NrKnightsManager or DemigodManager, or, for dummy placement, writes a local knight record into
 * the knights main dialog and fires the tutorial button event. It then closes the box. ShowUIGuide
 * attaches a tutorial touch marker to a named control, and HideTouch hides that marker and tells
 * the guide windows recorded in guideWinIDList to close.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityForms;
	
// 기사단, 용병단 메시지 창
public class KnightsMsgBox_DLG : Form
{
#region PRIVATE_REGION
/// <summary>
/// Read by Click_OK to pick the action; it stays RELEASE until Set_MsgBox assigns a layer.
/// </summary>
eKNIGHTMSG_LAYER	m_eLayerType = eKNIGHTMSG_LAYER.RELEASE;
eKNIGHT_TYPE		m_eKnightType;

long				m_i64SolID;

/// <summary>
/// Kept for the delete confirmation text that Click_OK builds after this box's own text is already
/// shown.
/// </summary>
string				m_strSolName = string.Empty;

/// <summary>
/// When set, OK on the ENTRY layer for a KNIGHT places DummySoldier locally instead of requesting
/// placement. DummySoldier is then read without a null check, so it must be assigned first.
/// </summary>
bool				m_bDummy;
NkSoldierInfo		m_DummySoldier;

private Label		m_lbReleaseTitle;	// 기사단 해고 라벨
private Label		m_lbReleaseNote;
private Label		m_lbReleaseNotice;
private Button		m_btnReleaseOK;
private Button		m_btnReleaseCancel;

private Label		m_lbDeleteNote;		// 기사단 용병 삭제 라벨
private Button		m_btnDeleteOK;
private Button		m_btnDeleteCancel;

private Label		m_lbEntryTitle;		// 기사단 편성 라벨
private Label		m_lbEntryNote;
private Button		m_btnEntryOK;
private Button		m_BtnEntryCancel;
private Label		m_lbKnightNotice;

int _challengeQuestUnique = -1;

/// <summary>
/// Window IDs passed to ShowUIGuideFix, each stored once; HideTouch(true) flags every one of them
/// to close.
/// </summary>
List<int> guideWinIDList						= new List<int>();
/// <summary>
/// Created on the first ShowUIGuideFix call and reused after that; HideTouch(true) drops the
/// reference so the next call creates a new marker.
/// </summary>
private	UIButton			_Touch			= null;

#endregion PRIVATE_REGION
public bool Dummy
{
    get { return m_bDummy; }
    set { m_bDummy = value; }
}

public NkSoldierInfo DummySoldier
{
    get { return m_DummySoldier; }
    set { m_DummySoldier = value; }
}
    
public override void		InitializeComponent()
{
	Form _form		= this;
	NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref _form, "Soldier/DLG_knightMsgBox", G_ID.KNIGHTSINFO_MSGBOX_DLG, true );
	Draggable = false;
	ShowBlackBG( 0.5f );
	SetScreenCenter();
}

public override void		SetComponent()
{
	m_lbReleaseTitle	= GetControl( "LB_RestoreTitle" ) as Label;
	m_lbReleaseNote		= GetControl( "Label_Note" ) as Label;
	m_lbReleaseNotice		= GetControl( "LB_Notice" ) as Label;
	m_btnReleaseOK		= GetControl( "Button_ok" ) as Button;
	m_btnReleaseOK.AddValueChangedDelegate( Click_OK );

	m_btnReleaseCancel	= GetControl( "Button_cancel" ) as Button;
	m_btnReleaseCancel.AddValueChangedDelegate( Click_Cancel );

	m_lbDeleteNote		= GetControl( "LB_Delete01" ) as Label;
	m_btnDeleteOK		= GetControl( "Button_ok03" ) as Button;
	m_btnDeleteOK.AddValueChangedDelegate( Click_OK );

	m_btnDeleteCancel	= GetControl( "Button_cancel03" ) as Button;
	m_btnDeleteCancel.AddValueChangedDelegate( Click_Cancel );

	m_lbEntryTitle		= GetControl( "LB_KnightTitle" ) as Label;
	m_lbEntryNote		= GetControl( "LB_KnightNotice01" ) as Label;
	m_btnEntryOK		= GetControl( "Button_ok02" ) as Button;
	m_btnEntryOK.AddValueChangedDelegate( Click_OK );

	m_BtnEntryCancel	= GetControl( "Button_cancel02" ) as Button;
	m_BtnEntryCancel.AddValueChangedDelegate( Click_Cancel );
	
	// 기사단 용병 편성시에만 추가 메시지를 보여줌(EntryOnly)
	m_lbKnightNotice	= GetControl( "LB_KnightNotice03" ) as Label;
	
	Set_Init();
}

/// <summary>
/// Runs from SetComponent so every layer starts hidden; Set_MsgBox then turns on the one it needs.
/// </summary>
void	Set_Init()
{
	SetShowLayer( (int)eKNIGHTMSG_LAYER.RELEASE, false );
	SetShowLayer( (int)eKNIGHTMSG_LAYER.DELETE, false );
	SetShowLayer( (int)eKNIGHTMSG_LAYER.ENTRY, false );
}

/// <summary>
/// A soldier ID of zero or below closes the box at once, before any layer is shown or any field is
/// stored.
/// </summary>
public	void	Set_MsgBox( eKNIGHTMSG_LAYER eLayerType, eKNIGHT_TYPE eKnightType, long i64SolID, string strName, byte i8Grade )
{
	if ( i64SolID <= 0 )
	{
		Close();
		return;
	}

	SetShowLayer( (int)eLayerType, true );

	m_eLayerType	= eLayerType;
	m_eKnightType	= eKnightType;
	m_i64SolID		= i64SolID;

	m_strSolName	= strName;

	string	strText = string.Empty;

	switch( eLayerType )
	{
		case eKNIGHTMSG_LAYER.RELEASE :
		{
			// Each ReplaceParam call writes its template into strText with the solname placeholder
			// replaced by strName.
			if( i8Grade > 13 ) // 전설 기사단 이상부터
			{										
				m_lbReleaseTitle.SetText( NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("4707") );	// 지휘관 해고에 관련된 TEXT_ID는 4700번대 입니다.
				m_lbReleaseNotice.SetText( NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("4709") );
				NrTSingleton< CTextParser >.Instance.ReplaceParam( ref strText, NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("4708"), "solname", strName );
				m_lbReleaseNote.SetText( strText );
			}
			else
			{
				m_lbReleaseTitle.SetText( NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("3907") );	// 기사단 해고에 관련된 TEXT_ID는 3900번대 입니다.
				m_lbReleaseNotice.SetText( NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("3906") );
				NrTSingleton< CTextParser >.Instance.ReplaceParam( ref strText, NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("3905"), "solname", strName );
				m_lbReleaseNote.SetText( strText );
			}
		}
		break;

		case eKNIGHTMSG_LAYER.DELETE :
		{
			NrTSingleton< CTextParser >.Instance.ReplaceParam( ref strText, NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("3917"),  "solname", strName );
			m_lbDeleteNote.SetText( strText );
		}
		break;

		case eKNIGHTMSG_LAYER.ENTRY :
		{
			// Example: grade 14 takes the 4700-range texts and hides the extra notice; grade 11
			// takes the 3900-range texts and shows it; grade 7 takes the 3900-range texts and
			// hides it.
			if( i8Grade > 13 ) // 전설 기사단 이상부터
			{										
				m_lbEntryTitle.SetText( NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("4705") );	// 지휘관 배치에 관련된 TEXT_ID는 4700번대 입니다.
				NrTSingleton< CTextParser >.Instance.ReplaceParam( ref strText, NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("4706"), "solname", strName );
				m_lbEntryNote.SetText( strText );
				m_lbKnightNotice.Visible = false;
			}
			else
			{
				m_lbEntryTitle.SetText( NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("3909") );	// 기사단 배치에 관련된 TEXT_ID는 3900번대 입니다.
				NrTSingleton< CTextParser >.Instance.ReplaceParam( ref strText, NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("3910"), "solname", strName );
				m_lbEntryNote.SetText( strText );
	
				if( i8Grade >= 10 )	// 기간제 여신 10단계 용병단부터 
					m_lbKnightNotice.Visible = true;								// 노란색 메시지 보여줌
				else
					m_lbKnightNotice.Visible = false;								// 숨김
			}
		}
		break;
	}
}

//	확인
void		Click_OK(IUIObject obj)
{
	// Every case breaks to the Close() at the end, so OK always closes this box. On DELETE, the
	// YES/NO box opened here stays up on its own.
	switch( m_eLayerType )
	{
	case eKNIGHTMSG_LAYER.RELEASE :
		if( eKNIGHT_TYPE.KNIGHT == m_eKnightType )
			NrTSingleton<NrKnightsManager>.Instance.Request_KnightsRelease( m_i64SolID );
		else if( eKNIGHT_TYPE.DEMIGOD_KNIGHT == m_eKnightType )
			NrTSingleton<DemigodManager>.Instance.Request_DemigodKnightRelease();
		break;

	case eKNIGHTMSG_LAYER.DELETE :	// 기사단 삭제 라벨의 확인 버튼이 눌린다면
		{
			// Deletion waits for YES in this second box. MsgBoxOKEvent_Delete then sends the
			// request using the m_i64SolID stored by Set_MsgBox.
			MsgBoxUI pMsgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			if ( null != pMsgBox )
			{
				// 기사단 용병 삭제시 확인 문구 출력해줌
				String	strText = string.Empty;
				NrTSingleton< CTextParser >.Instance.ReplaceParam( ref strText, NrTSingleton< NrTextMgr >.Instance.GetTextFromInterface("4099"),  "solname", m_strSolName );
	       		pMsgBox.SetMsg( new YesDelegate( this.MsgBoxOKEvent_Delete), null, null, null,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3742" /*경고*/), strText, eMsgType.YES_NO ); // Box형 메세지팝업창
			}
		}
		break;

	case eKNIGHTMSG_LAYER.ENTRY :	// 기사단 배치
		{
			if( eKNIGHT_TYPE.KNIGHT == m_eKnightType )
			{
				if( !m_bDummy )
				{
					NrTSingleton<NrKnightsManager>.Instance.Request_KnightsSet( m_i64SolID );
				}
				else
				{
					KnightMain_DLG KnightsInfoInstance = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG ) as KnightMain_DLG;
					
					if( null != KnightsInfoInstance)
                    {
					    // Builds a local record from DummySoldier with limit break level 0 and
					    // writes it into slot 0 of the main soldier's knight data, then refreshes
					    // the main dialog. No request goes to the server on this path.
					    PROTOCOL.GAME.KNIGHTS_INFO knightInfoData = new PROTOCOL.GAME.KNIGHTS_INFO();
                        knightInfoData.CharKind = DummySoldier.GetCharKind();
                        knightInfoData.Grade = DummySoldier.GetGrade();
                        knightInfoData.i8LimitBreakLevel = 0;
                        knightInfoData.Level = DummySoldier.GetLevel();
                        knightInfoData.LevelExp = DummySoldier.GetExp();
                        
						KnightsInfoInstance.MainSoldierInfo.SetKnightsInfoData(0, ref knightInfoData);
						KnightsInfoInstance.Refresh_KnightsInfo();
	
						// Hides the marker and closes the recorded guide windows before the
						// tutorial button-click event is raised.
						HideTouch(true); // 튜토리얼

						// The event value pairs this form's window ID name with the clicked
						// object's name.
						NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set( ((G_ID)this.WindowID).ToString(), obj.gameObject.name );
						NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
					}
				}
			}
			else if( eKNIGHT_TYPE.DEMIGOD_KNIGHT == m_eKnightType )
			{
				NrTSingleton<DemigodManager>.Instance.Request_DemigodKnightSet( m_i64SolID );
			}
			
			// The soldier dialog closes for every ENTRY confirmation, dummy or not.
			NrTSingleton<FormsManager>.Instance.CloseForm( G_ID.SOLDIER_DLG );
		}
		break;
	}

	Close();
}


void		Click_Cancel(IUIObject obj)
{
	Close();
}

void MsgBoxOKEvent_Delete( System.Object EventObject )
{
	NrTSingleton<NrKnightsManager>.Instance.Request_KnightsDelete( m_i64SolID );
}

public void	ShowUIGuide( string param1, string param2, int winID )
{
	// Same as ShowUIGuideFix with no position offset.
	ShowUIGuideFix( param1, param2, winID, string.Empty );
}

public void	ShowUIGuideFix( string param1, string param2, int winID, string param3 )
{
	if ( string.IsNullOrEmpty( param1) )
		return;
		
	// The window ID is recorded for any non-empty param1, even when the later parsing or control
	// lookup returns early.
	if ( null != guideWinIDList )
	{
		if (guideWinIDList.Contains(winID) == false)
			guideWinIDList.Add(winID);
	}
	
	// param1 must hold exactly four comma-separated fields: the control name, the anchor value,
	// the X rotation and the Y rotation; any other count returns.
	string[] betweenArr		= param1.Split(',');
	if ( null == betweenArr ||  4 != betweenArr.Length)
		return;

	// 부모 설정
	IUIObject pControl = GetControl( betweenArr[0] );
	if ( null == pControl )
		return;
		
	if ( null == _Touch)
		_Touch = UICreateControl.Button( "touch", "Main_I_Touch01", 196, 154);	

	if ( null == _Touch)
		return;
	
	// int.Parse and float.Parse throw on a field that is not a number; nothing in this method
	// catches that.
	int anchor = int.Parse(betweenArr[1]);
	_Touch.SetAnchor((SpriteRoot.ANCHOR_METHOD)anchor);	
		
	_Touch.PlayAni(true);

	_Touch.gameObject.SetActive(true);	
	// Parenting the marker makes it follow the target control; its world position is then set
	// directly.
	_Touch.transform.parent = pControl.gameObject.transform;		
	// 로컬 좌표 설정

	float parentsPosX = 0.0f;
	float parentsPosY = 0.0f;
	
	if( false == string.IsNullOrEmpty( param3) )
	{
		string[] coordinate		= param3.Split(',');
		
		parentsPosX = float.Parse(coordinate[0]);
		parentsPosY = float.Parse(coordinate[1]);
	}

	// param3, when given, is "x,y" subtracted from the control's position. Example: a control at
	// (10, 20, 0) with param3 "5,2" puts the marker at (5, 18, -3); with no param3 it goes to (10,
	// 20, -3).
	_Touch.transform.position	= new Vector3(pControl.transform.position.x - parentsPosX, pControl.transform.position.y - parentsPosY, pControl.transform.position.z - 3);
	
	// 파라메타로 넘어온 좌표 값들을 대입해준다.
	float x		= float.Parse(betweenArr[2]);
	float y		= float.Parse(betweenArr[3]);

	_Touch.transform.eulerAngles = new Vector3(x, y , _Touch.transform.eulerAngles.z);
	
	BoxCollider collider = _Touch.gameObject.GetComponent<BoxCollider>() as BoxCollider;
	if (null != collider)
		UnityEngine.GameObject.Destroy(collider);

}

void		HideTouch(bool closeUI)
{
	// With closeUI false this only hides the marker. With true it also flags each recorded guide
	// window to close and forgets _Touch; guideWinIDList itself is left as it was.
	if ( null != _Touch && null != _Touch.gameObject )
		_Touch.gameObject.SetActive(false);
		
	if (!closeUI)
		return;

	// ui가이드가 열려있는 창들을 다 닫아줌 @since 2014-09-22
	// KnightsMsgBox는 기사단에서만 사용하므로 TOUCH를 해제해줄 UI는 TOUCH가 걸려있는 기사단만 닫아주면 댐
	if ( null == guideWinIDList )
		return;
		
	foreach(int winID in guideWinIDList)
	{		
		var gwnd = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)winID) as UI_UIGuide;
		if ( null == gwnd )
			continue;
			
		gwnd.CloseUI = true;
	}		
	 
	_Touch = null;
}
}
