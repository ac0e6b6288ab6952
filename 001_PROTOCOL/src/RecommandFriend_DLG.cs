/*
 * Shows the recommended friends whose helper soldiers the player is using, and lets the player
 * pick some or all of them and send one friend-apply request to the server. A caller adds soldier
 * ids with Add_UseRecommandSoldier after SetComponent has run, sets the battle room type, and can
 * load arena grades through RequestArenaGrade and SetArenaGradeDic. Set_RecommandInfo then builds
 * one list row per soldier id by calling Set_FriendInfoItem. Checked friends are kept in a
 * dictionary keyed by person id, and each toggle rebuilds only the clicked row. Both add buttons
 * send GS_RECOMMAND_FRIEND_ALL_APPLY_REQ with the stored room type and then close the dialog.
 */
using System;
using System.Collections.Generic;
using UnityForms;
using UnityEngine;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

//===========================================
//추천친구 정보창
//===========================================
public class RecommandFriend_DLG : Form
{
	/// <summary>
	/// Stored by Set_BattleRoomType and copied into every apply request; if it is never set, the
	/// enum's default value is sent.
	/// </summary>
	private eBATTLE_ROOMTYPE m_eBattleRoomType;
	
	//UI구성요소
	private DrawTexture m_dtBG;
	private NewListBox m_nlbFriendList;
	private Button m_btnFriendAdd;
	private Button m_btnAllFriendAdd;
	private Button m_btnClose;

	//내가 사용하려는 아군들...
	private List<long> m_lsti64UseSolList = new List<long>();

	//추가하려고 이팩트준 타인들... 
	private Dictionary<long, USER_FRIEND_INFO> m_dicCheckFriendList = new Dictionary<long, USER_FRIEND_INFO>();

	/// <summary>
	/// Maps person id to arena grade and is filled only by SetArenaGradeDic; a person with no entry
	/// is shown with the table's base grade.
	/// </summary>
	private Dictionary<long, int> m_ArenaGradeDic = new Dictionary<long, int>();

	// DLG 초기 값 초기화 및 버튼 이벤트 세팅
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Community/DLG_RecommendFriend", G_ID.RECOMMANDFRIEND_DLG, true);

		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
		ChangeSceneDestory = false;
		Draggable = false;

		DonotDepthChange(UIPanelManager.TOPMOST_UI_DEPTH - 10.0f);

		SetScreenCenter();
	}

	//각 Contorl 초기화
	public override void SetComponent()
	{
		m_dtBG = GetControl("DT_BGBox") as DrawTexture;
		// The background texture comes from a bundle, so it is set in code rather than by the
		// layout file.
		m_dtBG.SetTextureFromBundle("ui/community/FriendBoxBG");

		//네임드 박스
		m_nlbFriendList = GetControl("NLB_FriendList") as NewListBox;

		//추가 버튼
		m_btnFriendAdd = GetControl("Btn_AddFriend") as Button;
		m_btnFriendAdd.AddValueChangedDelegate(Click_FriendAdd);
		
		//전부 추가 버튼
		m_btnAllFriendAdd = GetControl("Btn_AddAllFriend") as Button;
		m_btnAllFriendAdd.AddValueChangedDelegate(Click_AllFriendAdd);

		//닫기 버튼
		m_btnClose = GetControl("Button_cancel") as Button;
		m_btnClose.AddValueChangedDelegate(Click_Close);

		// Clears both collections, so soldier ids added before SetComponent runs are lost.
		Set_Init();
	}

	public void Set_Init()
	{
		// The order of this list sets the row order, and Click_CheckFriend finds rows by their
		// position in it.
		m_lsti64UseSolList.Clear();
		m_dicCheckFriendList.Clear();
	}

	public void Set_BattleRoomType(eBATTLE_ROOMTYPE eBattleRoomType)
	{
		m_eBattleRoomType = eBattleRoomType;
	}

	public void Add_UseRecommandSoldier(long i64SolID)
	{
		// Ids of zero or below are dropped, but duplicates are not filtered, so the same soldier
		// added twice gives two rows.
		if (i64SolID <= 0)
			return;

		m_lsti64UseSolList.Add(i64SolID);
	}

	//--------------------------------------------------------------------
	//추천친구 네임드 박스에 정보설정..
	public void Set_RecommandInfo()
	{
		// With no soldiers to show, the dialog closes instead of showing an empty list.
		if (m_lsti64UseSolList.Count <= 0)
		{
			Close();
			return;
		}

		// The whole list is rebuilt, and a row is added only when its soldier id resolves to
		// recommended-friend info.
		m_nlbFriendList.Clear();
		for (int i = 0; i < m_lsti64UseSolList.Count; i++)
		{
			NewListItem item = Set_FriendInfoItem(i);
			if (item != null)
			{
				m_nlbFriendList.Add(item);
			}
		}

		m_nlbFriendList.RepositionItems();
	}

	//--------------------------------------------------------------------
	//@친구 아이템 설정
	public NewListItem Set_FriendInfoItem(int nIndex)
	{
		if (m_lsti64UseSolList.Count <= 0)
			return null;

		// This also catches the -1 that FindIndex returns in Click_CheckFriend, so no row is
		// touched when the soldier is not found.
		if (nIndex < 0 || nIndex >= m_lsti64UseSolList.Count)
			return null;

		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyCharInfo == null)
		{
			// Without the player's own character info no friend data can be looked up, so the
			// dialog is closed.
			Close();
			return null;
		}

		// Friend info is looked up by the helper soldier id, not by person id.
		USER_FRIEND_INFO pFriendInfo = kMyCharInfo.m_kFriendInfo.Get_RecommandFriendInfoBySolID(m_lsti64UseSolList[nIndex]);
		if (pFriendInfo == null)
			return null;

		NewListItem newItem = new NewListItem(m_nlbFriendList.ColumnNum, true);

		NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(pFriendInfo.i32FaceCharKind);
		if (charKindInfo != null)
		{
			// 캐릭터 포트레잇
			NkListSolInfo newData = new NkListSolInfo();
			newData.SolCharKind = pFriendInfo.i32FaceCharKind;
			newData.SolGrade = -1;	// 성계일단 그레이드는 표시하지 않는다.
			newData.SolLevel = pFriendInfo.i16Level;
			newData.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(pFriendInfo.i32FaceCharCostumeUnique);
			// The portrait slot is set only when the face character kind exists in the kind table.
			newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_CHAR_PORTRAIT, pFriendInfo.i32FaceCharKind, null);
		}

		//-------------------------------- 추천친구 최고의 점수 컬로세움 등급에 대한 정보표현..
		//컬로세움 일때...
		string ColoResoure = string.Empty;
		// The colosseum grade texture is chosen first, and arena mode below can replace it.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsColosseumMode())
		{
			ColoResoure = NrTSingleton<NrTable_ColosseumRankReward_Manager>.Instance.GetGradeTexture(pFriendInfo.i16ColosseumGrade);
		}
		//아레나 일때...
		if (NrTSingleton<ContentsLimitManager>.Instance.IsArenaMode())
		{
			// Falls back to the base grade unless SetArenaGradeDic stored a grade for this person;
			// a rank row whose GRADE is 0 leaves the earlier texture, or an empty string, in
			// place.
			int ArenaGrade = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.BaseGrade();
			if (m_ArenaGradeDic.ContainsKey(pFriendInfo.nPersonID))
				ArenaGrade = m_ArenaGradeDic[pFriendInfo.nPersonID];

			ARENA_RANK_DATA rankData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(ArenaGrade);
			if (rankData.GRADE != 0)
				ColoResoure = rankData.RESOURCE;
		}
		// The grade image slot is filled only when one of the two modes produced a texture path.
		if (ColoResoure != string.Empty)
			newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_IMG, ColoResoure, null);
		//----------------------------------------------------------------------------------

		// 이름
		string sName = TKString.NEWString(pFriendInfo.szName);
		newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_LBL_TITLE, sName);

		// The helper soldier's name, power and level slots are filled only when its kind exists in
		// the table.
		NrCharKindInfo friendCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(pFriendInfo.FriendHelpSolInfo.i32SolKind);
		if (friendCharKindInfo != null)
		{
			NkListSolInfo newData = new NkListSolInfo();
			newData.SolCharKind = pFriendInfo.FriendHelpSolInfo.i32SolKind;
			newData.SolGrade = pFriendInfo.FriendHelpSolInfo.bySolGrade;
			newData.SolLevel = pFriendInfo.FriendHelpSolInfo.iSolLevel;
			newData.FightPower = pFriendInfo.FriendHelpSolInfo.i32SolFightPower;
			// The costume portrait path is looked up only when the soldier's costume flag is above
			// zero.
			if (pFriendInfo.FriendHelpSolInfo.bSolCostumeOn > 0)
				newData.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(pFriendInfo.FriendHelpSolInfo.i32SolFaceCostumeUnique);
			newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_HERO_SLOT, pFriendInfo.FriendHelpSolInfo.i32SolKind);

			string sSolName = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(pFriendInfo.FriendHelpSolInfo.i32SolKind, pFriendInfo.FriendHelpSolInfo.bySolGrade, friendCharKindInfo.GetName());
			newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_LBL_HERO_NAME, sSolName);

			// 전투력
			string sPower = string.Empty;
			// Fills the interface text "1659" by replacing its count parameter with the soldier's
			// fight power.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sPower, new string[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1659"), "count", pFriendInfo.FriendHelpSolInfo.i32SolFightPower.ToString() });
			newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_POWER, sPower);

			// 레벨
			short sLevel = pFriendInfo.FriendHelpSolInfo.iSolLevel;
			string sLevelText = string.Empty;
			// Fills the level text the same way, using the count1 parameter of interface text
			// "4295".
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sLevelText, new string[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4295"), "count1", sLevel.ToString() });
			newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_LEVEL, sLevelText);
		}

		// 이 친구 소환하기 버튼
		int bShow = 0;
		// A value of 1 shows the selected state for friends already checked, so a rebuilt row
		// keeps its check mark.
		if (m_dicCheckFriendList.ContainsKey(pFriendInfo.nPersonID))
			bShow = 1;
		newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_SELECT, bShow);

		// The friend info is attached as the control's data, and Click_CheckFriend reads it back
		// from there.
		newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_CHECK_UI, string.Empty, pFriendInfo, Click_CheckFriend);
		
		newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_BTN_TITLE, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3830"));
		
		
		// 인사말
		string sMent = TKString.NEWString(pFriendInfo.szIntroMsg);
		// An empty greeting is replaced by interface text "124" with the friend's name put into
		// its username parameter.
		if (string.IsNullOrEmpty(sMent))
		{
			string sFormat = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("124");
			string sOut = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sOut, new string[] { sFormat, "username", TKString.NEWString(pFriendInfo.szName) });
			sMent = sOut;
		}
		newItem.SetListItemData((int)eSLOTITEMTYPE.ITEM_INPUT, sMent);

		return newItem;
	}

	//--------------------------------------------------------------------
	//@친구를 추가할 타겟으로 체크하기
	private void Click_CheckFriend(IUIObject Obj)
	{
		if (Obj == null)
			return;

		// The data is the USER_FRIEND_INFO that Set_FriendInfoItem attached; any other type makes
		// the click do nothing.
		if (((IEZDragDrop)Obj).Data == null)
			return;

		USER_FRIEND_INFO pFriendInfo = ((IEZDragDrop)Obj).Data as USER_FRIEND_INFO;
		if (pFriendInfo == null)
			return;

		// Each click toggles the friend: a checked friend is removed and an unchecked one is
		// added.
		if (m_dicCheckFriendList.ContainsKey(pFriendInfo.nPersonID))
			m_dicCheckFriendList.Remove(pFriendInfo.nPersonID);
		else
			m_dicCheckFriendList.Add(pFriendInfo.nPersonID, pFriendInfo);

		//네임드 박스에서 체크 되어있는 녀석 체크 이펙트 보여주기...위해 갱신.........
		int nIndex = m_lsti64UseSolList.FindIndex(delegate (long value) {
			// Matches on the helper soldier id, the same key that placed the row in
			// m_lsti64UseSolList.
			return value == pFriendInfo.FriendHelpSolInfo.i64HelpSolID;
		});

		NewListItem item = Set_FriendInfoItem(nIndex);
		if (item != null)
		{
			// Only the clicked row is replaced, so the other rows keep their state.
			m_nlbFriendList.UpdateAdd(nIndex, item);
			m_nlbFriendList.RepositionItems();
		}
	}

	//--------------------------------------------------------------------
	//@친구추가하기
	private void Click_FriendAdd(IUIObject Obj)
	{
		// With nothing checked, a notice is shown and the dialog stays open.
		if (m_dicCheckFriendList.Count <= 0)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("973"), SYSTEM_MESSAGE_TYPE.ETC_MESSAGE);
			return;
		}

		Button btn = Obj as Button;
		// The button is disabled before sending so a second click cannot send the request again.
		if (btn != null)
			((UIButton)btn).SetEnabled(false);

		int nRecommandSolAdd = 0;

		GS_RECOMMAND_FRIEND_ALL_APPLY_REQ kApplyReq = new GS_RECOMMAND_FRIEND_ALL_APPLY_REQ();

		string text = string.Empty;
		USER_FRIEND_INFO pFriendInfo;
		foreach (var item in m_dicCheckFriendList.Values)
		{
			pFriendInfo = item;
			// Players who are already friends get an info message and are left out of the name
			// array.
			if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.IsFriend(pFriendInfo.nPersonID))
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new string[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("432"), "targetname", TKString.NEWString(pFriendInfo.szName) });
				Main_UI_SystemMessage.ADDMessage(text, SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
			}
			else
			{
				// Names are packed from slot 0 in the dictionary's order.
				kApplyReq.szRecommandFriendName[nRecommandSolAdd] = pFriendInfo.szName;
				++nRecommandSolAdd;
			}
		}

		kApplyReq.i8ApplyCount = (byte)m_dicCheckFriendList.Count;
		//추가 하러 간다싶으면.... 전투방룸 타입에 대한 정보 
		kApplyReq.i32BattleRoomType = ((int)m_eBattleRoomType);

		// The request is sent and the dialog closes without waiting for a reply.
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_RECOMMAND_FRIEND_ALL_APPLY_REQ, kApplyReq);
		Close();
	}

	//--------------------------------------------------------------------
	//@전체 추천친구 추가하기
	private void Click_AllFriendAdd(IUIObject Obj)
	{
		// With no soldiers listed, the click does nothing and the dialog stays open.
		if (m_lsti64UseSolList.Count <= 0)
		{
			return;
		}

		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyCharInfo == null)
		{
			return;
		}

		GS_RECOMMAND_FRIEND_ALL_APPLY_REQ kApplyReq = new GS_RECOMMAND_FRIEND_ALL_APPLY_REQ();

		USER_FRIEND_INFO pFriendInfo = null;
		string text = string.Empty;
		for (int i = 0; i < m_lsti64UseSolList.Count; i++)
		{
			// Soldiers whose friend info cannot be found are skipped.
			pFriendInfo = kMyCharInfo.m_kFriendInfo.Get_RecommandFriendInfoBySolID(m_lsti64UseSolList[i]);
			if (pFriendInfo == null)
				continue;
			if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.IsFriend(pFriendInfo.nPersonID))
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new string[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("432"), "targetname", TKString.NEWString(pFriendInfo.szName) });
				Main_UI_SystemMessage.ADDMessage(text, SYSTEM_MESSAGE_TYPE.INFO_MESSAGE);
			}
			else
			{
				// Each name goes in the slot that matches the soldier's list index, so skipped
				// entries leave their slots at the default.
				if (pFriendInfo != null)
					kApplyReq.szRecommandFriendName[i] = pFriendInfo.szName;
			}
		}

		kApplyReq.i8ApplyCount = (byte)m_lsti64UseSolList.Count;
		//추가 하러 간다싶으면.... 전투방룸 타입에 대한 정보 
		kApplyReq.i32BattleRoomType = ((int)m_eBattleRoomType);

		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_RECOMMAND_FRIEND_ALL_APPLY_REQ, kApplyReq);
		Close();
	}

	//--------------------------------------------------------------------
	//@닫기
	private void Click_Close(IUIObject Obj)
	{
		// Checked friends are kept on close; only Set_Init clears them.
		Close();
	}

	//Request
	public void RequestArenaGrade()
	{
		GS_ARENA_PERSON_GRADE_GET_REQ arenaPersonGradeReq = new GS_ARENA_PERSON_GRADE_GET_REQ();
		arenaPersonGradeReq.lastweek = true;
		arenaPersonGradeReq.param = 2;
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		for (int i = 0; i < m_lsti64UseSolList.Count; i++)
		{
			// Target ids are stored by list index; if the character info or friend info is
			// missing, that slot keeps its default value.
			USER_FRIEND_INFO pFriendInfo = (kMyCharInfo != null) ? kMyCharInfo.m_kFriendInfo.Get_RecommandFriendInfoBySolID(m_lsti64UseSolList[i]) : null;
			if (pFriendInfo != null)
				arenaPersonGradeReq.i32TagetPersonIDs[i] = pFriendInfo.nPersonID;
		}
		// Grades reach the rows only after SetArenaGradeDic stores them, so rows built before then
		// show the base grade.
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARENA_PERSON_GRADE_GET_REQ, arenaPersonGradeReq);
	}

	public void SetArenaGradeDic(Dictionary<long, int> ArenaGradeDic)
	{
		// The incoming entries are copied into the dialog's own dictionary, and the rows are not
		// rebuilt; call Set_RecommandInfo to show the new grades.
		m_ArenaGradeDic.Clear();
		foreach (var item in ArenaGradeDic)
			m_ArenaGradeDic.Add(item.Key, item.Value);
	}
}
