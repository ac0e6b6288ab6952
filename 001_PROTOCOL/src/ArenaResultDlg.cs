/*
 * Shows the arena battle result screen: win or loss, points, target rank and per-soldier
 * experience. SetResultInfo drives the start by filling the controls, playing the victory or
 * defeat animation and sending a reward-info request that Update resends every 3 seconds until
 * SetTargetPointControl delivers the reply. Update waits for the animation to finish before
 * showing the layers and closing the battle stage, then enables the close button once the stage
 * prework has ended. ShowBattleSol fills the soldier list separately, and OnClose refuses to close
 * until that prework has ended.
 */
using System;
using System.Collections.Generic;
using Teldetec.Framework.Stage;
using UnityForms;
using UnityEngine;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

public class ArenaResultDlg : Form
{
	/// <summary>
	/// Stays null until SetResultInfo; the Init methods read it directly, so they must only run
	/// after it is set.
	/// </summary>
	GS_ARENA_RESULT_ACK m_ResultInfo = null;

	EffectInfo m_EffectInfo = new EffectInfo();
	
	List<GS_BATTLE_RESULT_SOLDIER> m_BattleSolList = new List<GS_BATTLE_RESULT_SOLDIER>();
	
	Button m_BTN_Close = null;
	NewListBox m_NLB_SolBox = null;
	DrawTexture m_DT_ResultBG = null;
	Label m_LB_Close = null;
	Label m_LB_Loading = null;
	
	/// <summary>
	/// Set only when the result animation is found; until then Update skips all its work, including
	/// the reward-request retry.
	/// </summary>
	bool m_IsInitSuccess = false;
	
	/// <summary>
	/// Stays 0 in a replay or when no own character info exists, which makes SetTargetPointControl
	/// skip the target display.
	/// </summary>
	int m_ResultPoint = 0;
	
	bool m_IsReplay = false;
	
	/// <summary>
	/// Time of the last reward-info request; 0 means no request is pending and stops the 3-second
	/// retry in Update.
	/// </summary>
	float m_fRequestTime = 0f;
	
	public ArenaResultDlg() 
	{
	}
	
	public override void InitializeComponent()
	{
		Scale = true;

		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Arena/DLG_Arena_Result", G_ID.DLG_PVP_BATTLE_RESULT, true);

        ShowSceneType = FormsManager.FORM_TYPE_MAIN;
        ChangeSceneDestory = false;

		Draggable = false;

		DonotDepthChange(UIPanelManager.DIRECT_UI_DEPTH - 4f);

		m_IsReplay = Battle.Replay;
		
		return;
	}
	
	public override void SetComponent()
	{
		// Clearing the background's delegate keeps clicks on the black backdrop from triggering
		// any handler.
		SetScreenCenter();
		
		ShowBlackBG(1f);
		
		if(null != BLACK_BG)
		{
			BLACK_BG.SetValueChangedDelegate(null);	
		}
		
		return;
	}
	
	public override void Update()
	{
		if(false == m_IsInitSuccess)
		{
			return;
		}
		
		if(null != m_EffectInfo.Effect)
        {
			// Once the animation stops, the effect is destroyed and nulled, so this branch runs
			// once; later frames fall to the prework check.
			if(false == m_EffectInfo.AniComp.isPlaying)
			{
				GameObject.Destroy(m_EffectInfo.Effect);
				m_EffectInfo.Effect = null;
				
				SetLayerState(true);
				SetReplayState();
				// Shows the loading label until the prework check in a later frame swaps it for
				// the close button.
				SetCloseEnable(false);
				
				CloseBattleStage();
			}
		}
		else if(true == StageHelper.CommonTasks.IsEndOfPrework)
		{
			SetCloseEnable(true);
		}
		
		if(0f != m_fRequestTime)
		{
			// Resends when more than 3 seconds have passed, e.g. a request at 10.0 is repeated on
			// the first frame after 13.0, and the stamp moves to that frame's time.
			float fDiff = m_fRequestTime + 3f;
			if(fDiff < Time.realtimeSinceStartup)
			{
				m_fRequestTime = Time.realtimeSinceStartup;
				
				RequestRewardInfo();
			}
		}
		
		base.Update();
		
		return;
	}
	
	public override void OnClose()
	{
        // Closing is ignored while the prework has not ended, so base.OnClose is not reached and
        // the form stays open.
        if (false == StageHelper.CommonTasks.IsEndOfPrework)
        {
            return;
        }

		if(null != m_EffectInfo.Effect)
		{
			GameObject.Destroy(m_EffectInfo.Effect);
		}
		// A character that cannot move is sent a village warp request on close.
		if(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_bNoMove == true)
		{
			GS_WARP_REQ kGS_WARP_REQ = new GS_WARP_REQ();
			kGS_WARP_REQ.nMode = (byte)eWARP_REQ.VILLAGE_WARP;
			PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_WARP_REQ, kGS_WARP_REQ);
		}
		base.OnClose();
		
		return;
	}
	
	public void SetResultInfo(GS_ARENA_RESULT_ACK ACK)
	{
		m_ResultInfo = ACK;
		
		if(null == m_ResultInfo)
		{
			return;
		}
		
		// InitResultInfo must come first: it fills m_ResultPoint and the close and loading labels
		// that later steps and Update rely on.
		InitResultInfo();
		StartResultEffect();
		RequestRewardInfo();
		
		return;
	}
	
	public void SetTargetPointControl(List< ARENA_REWARD_DATA > RewardDataList)
	{
		// Any reply ends the retry loop in Update, even when the method returns early below.
		m_fRequestTime = 0f;
		
		if(0 == m_ResultPoint)
		{
			return;
		}
		
		if(true == m_IsReplay)
		{
			return;
		}
		
		// Rewrites the POINT values of RewardDataList in place before they are read below.
		SetTargetPoint(RewardDataList);
		
		Label LB_TargetPoint = GetControl("LB_TargetPoint") as Label;
		Label LB_TargetPointInfo = GetControl("LB_TargetPointInfo") as Label;
		
		int Score = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(m_ResultPoint);
		
		ARENA_RANK_DATA RankData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByPoint(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade == 1, Score);
		
		int CurGrade = RankData.GRADE;
		
		string KindPoint = string.Empty;
		string KindPointInfo = string.Empty;
		
		int Point = 0;
		
		// For grade 1 the grade itself is used; otherwise the data of the grade numbered one
		// lower.
		ARENA_RANK_DATA PrevGradeData = CurGrade == 1 ? NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(CurGrade) : NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(CurGrade-1);
		
		if(1 == PrevGradeData.GRADE)
		{
			// Walks the leading run of rank-1 entries and keeps the last POINT still above the
			// player's points, e.g. POINTs 3000, 2500, 2000 with 2200 points give 2500 and a
			// shortfall of 300.
			for(int i = 0; i < RewardDataList.Count; ++i)
			{
				if(1 != RewardDataList[i].RANK)
				{
					break;
				}
				
				if(m_ResultPoint >= RewardDataList[i].POINT)
				{
					break;
				}
				
				Point = RewardDataList[i].POINT;
			}
		}
		else
		{
			Point = PrevGradeData.POINT;
		}
		
		if(0 != Point)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref KindPoint, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4330"), "point", Point);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref KindPointInfo, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4329"), "point", Point - m_ResultPoint);
			
			DrawTexture DT_TargetGrade = GetControl("DT_TargetGrade") as DrawTexture;
			DT_TargetGrade.SetTexture(PrevGradeData.RESOURCE);
		}
		else
		{
			// With no target found, only the alternate message 4331 is shown and the target point
			// label stays empty.
			KindPointInfo = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4331");
		}
		
		LB_TargetPoint.SetText(KindPoint);
		LB_TargetPointInfo.SetText(KindPointInfo);
		
		return;
	}
	
	public void ShowBattleSol(List<GS_BATTLE_RESULT_SOLDIER> BattleSolList)
	{
		if(null == BattleSolList)
		{
			return;
		}
		
		// Lists of more than 10 soldiers are ignored, so the box holds at most 5 rows.
		if(10 < BattleSolList.Count)
		{
			return;
		}
		
		if(null == m_NLB_SolBox)
		{
			return;
		}
		
		m_NLB_SolBox.Clear();
		
		m_BattleSolList.Clear();
		
		if(false == m_IsReplay)
		{
			m_BattleSolList.AddRange(GetSortBattleSolList(BattleSolList));
		}
		else
		{
			m_BattleSolList.AddRange(BattleSolList);
		}
		
		int nColCount = 2;
		
		// Rounds up to whole rows of two, e.g. 5 soldiers give 3 rows; with 0 soldiers -1/2
		// truncates to 0, giving one row with both halves hidden.
		int nMaxRowCount = ((m_BattleSolList.Count - 1) / nColCount) + 1;
		
		long ExpSum = 0;
		
		for(int i = 0; i < nMaxRowCount; ++i)
		{
			NewListItem listItem = new NewListItem(m_NLB_SolBox.ColumnNum, true);
			
			for(int j = 0; j < nColCount; ++j)
			{
				int nSolArrayIndex = nColCount * i + j;
				// Each soldier takes a 9-column block: the left one starts at column 1, the right
				// one at column 10.
				int nSetItemIndex = 1 + (j * 9);
				
				if(nSolArrayIndex >= m_BattleSolList.Count)
				{
					// Hides this half from its first column (0 or 9) to the end of the row.
					for(int k = nSetItemIndex - 1; k < listItem.m_nMaxCoulmnNum; ++k)
					{
						listItem.SetListItemData(k, false);
					}
					
					continue;
				}
				
				// 전설급 프레임
				UIBaseInfoLoader LegendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(m_BattleSolList[nSolArrayIndex].CharKind, m_BattleSolList[nSolArrayIndex].SolGrade);
				
				if(null == LegendFrame)
				{
					LegendFrame = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary("Win_T_ItemEmpty");
				}
				
				listItem.SetListItemData(nSetItemIndex, LegendFrame);
				++nSetItemIndex;
				
				// 캐릭터 아이콘
				NkListSolInfo kListSolInfo = new NkListSolInfo();
				kListSolInfo.ExPlusGrade = m_BattleSolList[nSolArrayIndex].ExPlusGrade;
				kListSolInfo.SolCharKind = m_BattleSolList[nSolArrayIndex].CharKind;
				kListSolInfo.SolGrade = m_BattleSolList[nSolArrayIndex].SolGrade;
				kListSolInfo.ShowLevel = false;
				kListSolInfo.ShowGrade = true;
				if(m_BattleSolList[nSolArrayIndex].bCostumeOn == true)
				{
					kListSolInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(m_BattleSolList[nSolArrayIndex].i32CostumeUnique);
				}
				
				listItem.SetListItemData(nSetItemIndex, kListSolInfo);
				++nSetItemIndex;
				
				// 캐릭터 이름
				string CharName = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(m_BattleSolList[nSolArrayIndex].CharKind);
				
				string CharLegendName = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(m_BattleSolList[nSolArrayIndex].CharKind, m_BattleSolList[nSolArrayIndex].SolGrade, CharName);
				
				listItem.SetListItemData(nSetItemIndex, CharLegendName, null, null, null, true);
				
				// In a replay the gauge, gained-experience and level columns (block offsets 3, 5
				// and 6) are hidden.
				if(true == m_IsReplay)
				{
					nSetItemIndex += 2;
					listItem.SetListItemData(nSetItemIndex, false);
					nSetItemIndex += 2;
					listItem.SetListItemData(nSetItemIndex, false);
					++nSetItemIndex;
					listItem.SetListItemData(nSetItemIndex, false);
					
					continue;
				}
				
				// 장착지휘관 정보가 없거나 리플레이 결과에서 경험치 게이지는 그리지 않음
				NkSoldierInfo kSoldierInfo = GetSoldierInfo(m_BattleSolList[nSolArrayIndex].SolID);
				
				if(null == kSoldierInfo)
				{
					// Without soldier info the gauge, experience and level columns are left as the
					// new item set them and the soldier adds nothing to the sum.
					continue;
				}
				
				// 경험치 게이지
				nSetItemIndex += 2;
				
				float fExpRatio = kSoldierInfo.GetExpPercent();
				
				if(0f > fExpRatio)
				{
					fExpRatio = 0f;
				}
				
				// The gauge width is 163 times the ratio, e.g. 0.5 draws 81.5; negative ratios are
				// drawn as empty.
				listItem.SetListItemData(nSetItemIndex, "Com_T_GauWaPr4", 163f * fExpRatio, null, null, true);
				
				// 획득 경험치
				nSetItemIndex += 2;
				
				if(true == kSoldierInfo.IsMaxLevel())
				{
					listItem.SetListItemData(nSetItemIndex, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("286"), null, null, null, true);
				}
				else
				{
					// Only soldiers below max level count toward the total shown in
					// LB_GetEXPCount.
					ExpSum += m_BattleSolList[nSolArrayIndex].i32AddExp;
					
					string ExpText = string.Empty;
					
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref ExpText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1801"), "exp", m_BattleSolList[nSolArrayIndex].i32AddExp.ToString());
					
					listItem.SetListItemData(nSetItemIndex, ExpText, null, null, null, true);
				}
				
				++nSetItemIndex;
				
				// 레벨
				string CharLevel = string.Empty;
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref CharLevel, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("167"), "count1", m_BattleSolList[nSolArrayIndex].i16Level.ToString(), "count2", kSoldierInfo.GetSolMaxLevel().ToString());
				listItem.SetListItemData(nSetItemIndex, CharLevel, null, null, null, true);
			}
			
			m_NLB_SolBox.Add(listItem);
		}
		
		Label LB_GetExp = GetControl("LB_GetEXPCount") as Label;
		
		LB_GetExp.SetText(ExpSum.ToString());
		
		return;
	}
	
	void InitResultInfo()
	{
		InitLabel();
		InitButton();
		InitDrawTexture();
		InitNewListBox();
		
		// Layers stay hidden while the result effect plays; Update shows them again when the
		// animation stops.
		SetLayerState(false);
		
		return;
	}
	
	bool InitResultEffect()
	{
        if (null != Battle.BATTLE &&
            null != Battle.BATTLE.ResultEffect)
		{
            m_EffectInfo.Effect = GameObject.Instantiate(Battle.BATTLE.ResultEffect, Vector3.zero, Quaternion.identity) as GameObject;
			
			// Uses Unity's object-to-bool conversion, which is true only while the instance
			// exists.
			if(true == m_EffectInfo.Effect)
			{
				m_EffectInfo.Effect.SetActive(true);
				
				m_EffectInfo.Effect.transform.parent = InteractivePanel.transform;
				
				// Places the effect at the screen centre converted to UI space.
				Vector2 ParticlePos = new Vector2(Screen.width / 2, Screen.height / 2);
				
				m_EffectInfo.Effect.transform.position = GetEffectUIPos(ParticlePos);
				
				Transform TrResult = NkUtil.GetChild(m_EffectInfo.Effect.transform, "result");
				
				if(null != TrResult)
				{
					m_EffectInfo.AniComp = TrResult.GetComponent< Animation >();
				
					// Resets every state to the start so the clip plays from its beginning.
					foreach(AnimationState iter in m_EffectInfo.AniComp)
					{
						iter.normalizedTime = 0f;
					}
					
					if(0 == m_ResultInfo.i8WinAlly)// 승리
					{
						m_EffectInfo.AniName = "victory";
					}
					else// 패배
					{
						m_EffectInfo.AniName = "defeat";
					}
					
					m_EffectInfo.AniClip = m_EffectInfo.AniComp.GetClip(m_EffectInfo.AniName);

					m_IsInitSuccess = true;
					
					return true;
				}
			}
		}
		
		// On any failure the battle stage and this form are closed, and m_IsInitSuccess stays
		// false.
		CloseBattleStage();
		CloseForm(InteractivePanel);

		Debug.Log("Nullptr : ArenaResultDlg(InitResultEffect");
		
		return false;
	}
	
	Texture2D GetPortraitLeaderSol(int CharKind)
	{
		NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		
		if(null != MyCharInfo &&
		   	true == MyCharInfo.UserPortrait)
		{
			// Compares against the character with id 1; a match returns the custom portrait
			// texture.
			NrCharUser Leader = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
			
			if(Leader.GetCharKind() == CharKind)
			{
				return MyCharInfo.UserPortraitTexture;
			}
		}
		
		return null;
	}
	
	List< GS_BATTLE_RESULT_SOLDIER > GetSortBattleSolList(List< GS_BATTLE_RESULT_SOLDIER > BattleSolList)
	{
		List< GS_BATTLE_RESULT_SOLDIER > SolList = new List< GS_BATTLE_RESULT_SOLDIER >();
		List< GS_BATTLE_RESULT_SOLDIER > MaxLevelSolList = new List< GS_BATTLE_RESULT_SOLDIER >();
		List< GS_BATTLE_RESULT_SOLDIER > LeaderSolList = new List< GS_BATTLE_RESULT_SOLDIER >();
		
		// Soldiers without info are dropped from the result, so the sorted list can be shorter
		// than the input.
		for(int i = 0; i < BattleSolList.Count; ++i)
		{
			NkSoldierInfo Info = GetSoldierInfo(BattleSolList[i].SolID);
			
			if(null == Info)
			{
				continue;
			}
			
			if(true == Info.IsLeader())
			{
				LeaderSolList.Add(BattleSolList[i]);
			}
			else if(true == Info.IsMaxLevel())
			{
				MaxLevelSolList.Add(BattleSolList[i]);
			}
			else
			{
				SolList.Add(BattleSolList[i]);
			}
		}
		
		// Orders regular soldiers by gained experience, smallest first; the final order is
		// leaders, regular soldiers, then max-level ones.
		SolList.Sort(delegate (GS_BATTLE_RESULT_SOLDIER Lhs, GS_BATTLE_RESULT_SOLDIER Rhs)
		{ 
			return Lhs.i32AddExp.CompareTo(Rhs.i32AddExp);
		});
		
		LeaderSolList.AddRange(SolList);
		LeaderSolList.AddRange(MaxLevelSolList);
		
		return LeaderSolList;
	}
	
	NkSoldierInfo GetSoldierInfo(long SolID)
	{
		NrPersonInfoUser PersonInfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo((int)CHAR_INFO.USER);
		if (null == PersonInfoUser)
		{
			return null;
		}
		
		NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == MyCharInfo)
		{
			return null;
		}
		
		NrSoldierList SldierList = PersonInfoUser.GetSoldierList();
		
		// Searches the slot list first and the ready list second, skipping null and invalid
		// entries; returns null if neither holds the id.
		for(int i = 0; i < (int)SLOT_INFO.MAX_COUNT; ++i)
		{
			NkSoldierInfo SolInfo = SldierList.GetSoldierInfo(i);
			
			if(null == SolInfo)
			{
				continue;
			}
			
			if(false == SolInfo.IsValid())
			{
				continue;
			}
			
			if(SolID == SolInfo.GetSolID())
			{
				return SolInfo;
			}
		}
		
		// 리더가 아니라면 준비슬롯을 체크한다
		NkReadySolList ReadySolList = MyCharInfo.GetReadySolList();
		
		foreach(NkSoldierInfo ReadySolInfo in ReadySolList.GetList().Values)
		{
			if(null == ReadySolInfo)
			{
				continue;
			}
			
			if(false == ReadySolInfo.IsValid())
			{
				continue;
			}
			
			if(SolID == ReadySolInfo.GetSolID())
			{
				return ReadySolInfo;
			}
		}
		
		return null;
	}
	
	void SetLayerState(bool State)
	{
		// 다른 레이어 뒤에있는 버튼, listbox등 컨트롤이 이미터,파티클에 반응하여 그대로 킀어지는것을 방지
		for(int i = 0; i < 4; ++i)
		{
			SetShowLayer(i, State);
		}
		
		// The result background stays visible whichever state the layers take.
		m_DT_ResultBG.Visible = true;
	}
	
	void SetTargetPoint(List< ARENA_REWARD_DATA > RewardDataList)
	{
		Dictionary< int, int > MaxPointDic = new Dictionary< int, int >();
		
		// Walks the list from the end, tracking the highest point assigned per grade, and writes
		// each adjusted POINT back.
		for(int i = RewardDataList.Count - 1 ; i >= 0 ; --i)
		{
			ARENA_RANK_DATA RankData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(RewardDataList[i].RANK);
			if(null == RankData)
				continue;
			
			int ArenaPoint = RewardDataList[i].POINT;
			
			// A non-rank-1 entry with MAX_RATE 100 takes its grade's base POINT.
			if(1 != RewardDataList[i].RANK && 100 == RewardDataList[i].MAX_RATE)
			{
				ArenaPoint = RankData.POINT;
			}
			else if(RankData.POINT > RewardDataList[i].POINT)
			{
				if(false == MaxPointDic.ContainsKey(RankData.GRADE))
				{
					ArenaPoint = RankData.POINT;
				}
				else
				{
					ArenaPoint = MaxPointDic[RankData.GRADE];
				}
			}
			
			if(false == MaxPointDic.ContainsKey(RankData.GRADE))
			{
				MaxPointDic.Add(RankData.GRADE, ArenaPoint);
			}
			else if(ArenaPoint > MaxPointDic[RankData.GRADE])
			{
				MaxPointDic[RankData.GRADE] = ArenaPoint;
			}

			RewardDataList[i].POINT = ArenaPoint;
		}
		
		return;
	}
	
	void SetReplayState()
	{
		if(true == m_IsReplay)
		{
			// In a replay, every point and grade control is hidden because InitLabel and
			// InitDrawTexture left them unfilled.
			Label LB_UserPoint = GetControl("LB_UserPoint") as Label;
			Label LB_GetPoint = GetControl("LB_GetPoint") as Label;
			Label LB_WinningPoint = GetControl("LB_WinningPoint") as Label;
			Label LB_TargetPoint = GetControl("LB_TargetPoint") as Label;
			Label LB_TargetPointInfo = GetControl("LB_TargetPointInfo") as Label;
			
			DrawTexture DT_UserGrade = GetControl("DT_UserGrade") as DrawTexture;
			
			LB_UserPoint.Visible = false;
			LB_GetPoint.Visible = false;
			LB_WinningPoint.Visible = false;
			LB_TargetPoint.Visible = false;
			LB_TargetPointInfo.Visible = false;
			
			DT_UserGrade.Visible = false;
		}
	}
	
	void SetCloseEnable(bool bIsEnable)
	{
		m_BTN_Close.Visible = bIsEnable;
		m_LB_Close.Visible = bIsEnable;
		
		// The loading label is always shown opposite the close button and its label.
		m_LB_Loading.Visible = !bIsEnable;
	}
	
	void UpdateBG()
	{
		// 캡쳐한 결과 이미지의 스케일 보정
		// 가로세로에 4픽셀정도 크게 만들어서 가운데 정렬
		float SCALE = 4.0f;
		
		// Enlarges the captured image by 4 units each way and shifts it by 2, e.g. a 1280 wide
		// camera gives 1284 starting at -2, so it stays centred.
		float fWidth = GUICamera.width + SCALE;
		float fHeight = GUICamera.height + SCALE;
		
		m_DT_ResultBG.SetSize(fWidth, fHeight);
		
		m_DT_ResultBG.SetLocation(-(SCALE * 0.5f), -(SCALE * 0.5f));
	}
	
	bool StartResultEffect()
	{
		// Playing only happens when the effect and its animation were found.
		if(true == InitResultEffect())
		{
			if(true == m_EffectInfo.AniComp.isPlaying)
			{
				// 사운드 핸들링을 위해.
				m_EffectInfo.AniComp.Stop();
			}
			
			m_EffectInfo.AniComp.Play(m_EffectInfo.AniName);
			
			return true;
		}

		Debug.Log("Nullptr : ArenaResultDlg(StartResultEffect)");
		
		return false;
	}
	
	void RequestRewardInfo()
	{
		Label LB_TargetPoint = GetControl("LB_TargetPoint") as Label;
		Label LB_TargetPointInfo = GetControl("LB_TargetPointInfo") as Label;
		
		// Clears the target labels until the reply reaches SetTargetPointControl.
		LB_TargetPoint.SetText(string.Empty);
		LB_TargetPointInfo.SetText(string.Empty);
		
		// Stamped even when no character info exists, so the retry in Update keeps running.
		m_fRequestTime = Time.realtimeSinceStartup;
		
		NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		
		if(null != MyCharInfo)
		{
			GS_ARENA_GET_REWARDINFO_REQ ReqData = new GS_ARENA_GET_REWARDINFO_REQ();
			ReqData.i64PersonID = MyCharInfo.m_PersonID;
			ReqData.param = (byte)eArenaParam.Arena;
			
			PROTOCOL.SendPacket.GetInstance().SendObject(2063, ReqData);
		}
	}
	
	void CloseBattleStage()
	{
        // Only acts once the prework has ended and the battle scene is current; otherwise the call
        // does nothing.
        if (StageHelper.CommonTasks.IsEndOfPrework &&
            Teldetec.Framework.Stage.Scene.CurScene == Teldetec.Framework.Stage.Scene.Type.BATTLE)
        {
            NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
        }
	}
	
	void InitLabel()
	{
		// 전투시간
		Label LB_BattleTime = GetControl("LB_BattleTime") as Label;
		
		float fBattleTime = m_ResultInfo.fBattleTime;
		// Splits seconds into parts, e.g. 3725.5 gives 1 hour, 2 minutes and 5 seconds, shown as
		// 01, 02 and 05.
		ushort usHour = (ushort)(fBattleTime / 3600f);
		fBattleTime = fBattleTime - (usHour*3600);
		ushort usMin = (ushort)(fBattleTime / 60f);
		fBattleTime = fBattleTime - (usMin*60);
		ushort usSec = (ushort)fBattleTime;

		string strBattleTime = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strBattleTime, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("976"), "hour", String.Format("{0:D2}", usHour), "min", String.Format("{0:D2}", usMin), "sec", String.Format("{0:D2}", usSec));
		
		((UIButton)LB_BattleTime).Text = strBattleTime;
		
		LB_BattleTime.Visible = false;
		
		Label LB_UserPoint = GetControl("LB_UserPoint") as Label;
		Label LB_GetPoint = GetControl("LB_GetPoint") as Label;
		Label LB_WinningPoint = GetControl("LB_WinningPoint") as Label;
		
		if(false == m_IsReplay)
		{
			// 획득 점수
			int GetPoint = m_ResultInfo.i32WinPoint;
			
			string GetPointText = string.Empty;
			
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref GetPointText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4254"), "getpoint", GetPoint);
			
			LB_GetPoint.SetText(GetPointText);
			
			// 연승 보정점수
			int WinCount = m_ResultInfo.i32StraightWinCount;
			int BonusPoint = m_ResultInfo.i32BonusPoint;
			
			GetPointText = string.Empty;
			
			// The streak bonus line is only filled for two or more straight wins; otherwise it is
			// blank.
			if(1 < WinCount)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref GetPointText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4268"), "count", BonusPoint);
			}
			
			LB_WinningPoint.SetText(GetPointText);
			
			// 점수
			NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			
			if(null != MyCharInfo)
			{
				// Must be set here before InitDrawTexture, which reads m_ResultPoint to choose the
				// grade icon.
				m_ResultPoint = m_ResultInfo.i32Point;
				
				string LeagePoint = string.Empty;
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref LeagePoint, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"), "userpoint", m_ResultPoint);
				
				LB_UserPoint.SetText(LeagePoint);
			}
		}
		
		// Stored for SetCloseEnable, which Update calls once the effect finishes.
		m_LB_Close = GetControl("LB_OK") as Label;
		m_LB_Loading = GetControl("LB_Loading") as Label;
		
		return;
	}
	
	void InitDrawTexture()
	{
		m_DT_ResultBG = GetControl("DT_Result_BG") as DrawTexture;

        Texture texture = (Texture)CResources.Load(NrTSingleton<UIDataManager>.Instance.FilePath + "Texture/Loading/0_mobile");
		
		if(null != texture)
		{
			m_DT_ResultBG.SetTexture(texture);
		}
		
		DrawTexture DT_Result = GetControl("DT_Result") as DrawTexture;
		
		// Win or loss uses the same i8WinAlly test as the animation choice: 0 means victory.
		string sFileName = ( 0 == m_ResultInfo.i8WinAlly ) ? "Bat_I_ResultWin" : "Bat_I_ResultLose";
		
		DT_Result.SetTexture(sFileName);

		DrawTexture DT_UserGrade = GetControl("DT_UserGrade") as DrawTexture;
		
		if(false == m_IsReplay)
		{
			int Score = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(m_ResultPoint);
			
			ARENA_RANK_DATA RankData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByPoint(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade == 1, Score);
			
			DT_UserGrade.SetTexture(RankData.RESOURCE);
		}
		
		return;
	}
	
	void InitButton()
	{
		m_BTN_Close = GetControl("Btn_OK") as Button;
		// The handler only sends a request and does not close the form itself.
		m_BTN_Close.AddValueChangedDelegate(OnClickClose);
		
		return;
	}
	
	void InitNewListBox()
	{
		m_NLB_SolBox = GetControl("NLB_HeroInfo") as NewListBox;
		
		return;
	}
	
	void OnClickClose(IUIObject Obj)
	{
		// 아레나->메인 창 열기 전,
		// ArenaMainDlg가 열려있는지 체크
		ArenaMainDlg PvpMainForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DLG_ARENA_MAIN) as ArenaMainDlg;
		
		// The arena rank request is sent only when the arena main form is not already open.
		if(null == PvpMainForm)
		{
			GS_ARENA_RANK_GET_REQ ReqData = new GS_ARENA_RANK_GET_REQ();

			PROTOCOL.SendPacket.GetInstance().SendObject(2067, ReqData);
		}
		
		return;
	}
	
	/// <summary>
	/// Holds the spawned result effect and the animation state used to detect when playback ends.
	/// </summary>
	internal class EffectInfo
	{
		public GameObject	Effect;
		public Animation 	AniComp;
		public AnimationClip	AniClip;
		public string			AniName = string.Empty;
	}
}
