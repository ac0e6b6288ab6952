/*
 * Arena reward dialog. SetComponent binds the controls, hooks the ranking button, sets control
 * depths and centers the form over a black backdrop. SetRewardInfo then fills in the player's
 * grade, point and last-week rank. It reads ACK.count reward records from the packet, corrects
 * their threshold points through GetTargetPointList, and adds one list row per record. It also
 * fills the player's own reward line when a row matches. SetComponent must run before
 * SetRewardInfo, because only it assigns m_MyInfo's controls and m_RewardNLB.
 */
using System.Collections.Generic;
using UnityForms;
using ArenaRewardInfo = PROTOCOL.GAME.GS_ARENA_GET_REWARDINFO_ACK;
using ArenaRewardData = PROTOCOL.ARENA_REWARD_DATA;
using ArenaUserRankData = PROTOCOL.GAME.ARENA_USER_RANK_DATA;

public class ArenaRewardDlg : Form
{
    /// <summary>
    /// Holds the controls for the player's own grade icon, point, reward and rank, assigned in
    /// InitMyInfo.
    /// </summary>
    internal class MyInfo
    {
        public DrawTexture	GradeDT;
        public Label		PointLB;	//아레나 포인트
        public Label		RewardLB;
        public Label		RankLB;
    };
    MyInfo		m_MyInfo			= new MyInfo();
	NewListBox	m_RewardNLB			= null;
	
    public ArenaRewardDlg()
	{
	}

    public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Arena/DLG_Arena_RewardInfo", G_ID.ARENA_REWARD_DLG);
	}
	
    public override void SetComponent()
	{
		InitMyInfo();
		InitButton();
		InitListBox();
		RepositionDLG();
		
        SetScreenCenter();
        ShowBlackBG( 1.0f );
	    if( null != BLACK_BG )
            BLACK_BG.SetValueChangedDelegate(null);
	}

	//보상정보 수신
	public void SetRewardInfo(ArenaRewardInfo ACK, PROTOCOL.NkDeserializePacket kDeserializePacket)
	{
		//나의 보상 정보 설정
		int nPoint = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Point);
		ARENA_RANK_DATA pData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade);
		// With no table row for the player's grade, nothing further is filled in: not rank, list
		// or reward.
		if(null == pData)
			return;
		m_MyInfo.GradeDT.SetTexture(pData.RESOURCE);
		string strText= string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"), "userpoint", nPoint);	
		m_MyInfo.PointLB.SetText(strText);
		
		NrMyCharInfo pCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if(null == pCharInfo)
			return;
		ArenaUserRankData pRewRank = pCharInfo.GET_ARENA_LAST_RANK_DATA();		//지난주 랭킹 정보
		if (null != pRewRank)
		{
			// RANK 0 shows text 2225. When LASTRANK is 0, strText keeps the point text set above,
			// and the division below is never reached.
			if(0 == pRewRank.RANK )
			{
				strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2225");
			}
			else if(0 == pRewRank.LASTRANK)
			{
				//지난주에 경쟁했던 세력이 없음
			}
			else
			{
				if(1 == pRewRank.GRADE)
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4253"), "count2", pRewRank.RANK);	//최강의 힘 순위
				}
				else
				{
					// Rank as a percentage of last week's field: RANK 30 of LASTRANK 200 gives
					// 30/200*100 = 15.
					int per = (int)((float)pRewRank.RANK / (float)pRewRank.LASTRANK * 100f);
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4252"), "count1", per);	//지난주 상위 몇%			
				}
			}
			m_MyInfo.RankLB.Text = strText;
		}

		//보상 정보 설정
		List<ArenaRewardData> RewardDataList = new List<ArenaRewardData>();
		// Records are read one after another from kDeserializePacket, so the stream must be
		// positioned at the first record and hold ACK.count of them.
		for (int i = 0; i < ACK.count; ++i)
		{
			ArenaRewardData _ArenaRewardData = kDeserializePacket.GetPacket<ArenaRewardData>();
			RewardDataList.Add(_ArenaRewardData);
		}

		//기준 포인트(포인트 정보가 이상하서 데이타 테이블에 등록된 포인트로 강제 수정 함)
		List<int> TargetPoitnList = GetTargetPointList(RewardDataList);
		// GetTargetPointList skips records whose grade has no table row, so a size mismatch means
		// the lists no longer align; the old list is then left in place.
		if(TargetPoitnList.Count != RewardDataList.Count)
		{
			return;
		}
		
		m_RewardNLB.Clear();
		for (int i = 0; i < RewardDataList.Count; ++i)
		{
			ArenaRewardData _ArenaRewardData = RewardDataList[i];
			
			ARENA_RANK_DATA _RANK = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade((int)_ArenaRewardData.RANK);
			if (null == _RANK)
				continue;
				//리스트에 아이템 추가
			NewListItem pListItem = new NewListItem(m_RewardNLB.ColumnNum, true);

			//등급
			string rankText = string.Empty;
			// RANK_TYPE 1 rows show a rate: MIN_RATE 1 uses text 4276, a single rate uses 4263, a
			// range uses 4277, each with a colour prefix. Other types show MAX_RATE through 4278
			// and leave rankText empty, so they get no colour.
			if(1 == _ArenaRewardData.RANK_TYPE)
			{
				if(1 == _ArenaRewardData.MIN_RATE)
				{
					strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4276");	//99% ~ 상위
					rankText = NrTSingleton<CTextParser>.Instance.GetTextColor("1403");
				}
				else
				{
					if (_ArenaRewardData.MIN_RATE == _ArenaRewardData.MAX_RATE)
					{
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4263"), "count", _ArenaRewardData.MIN_RATE);	//상위 몇% 포인트 보너스
					}
					else
					{
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4277"), "mincount", _ArenaRewardData.MIN_RATE, "maxcount", _ArenaRewardData.MAX_RATE);	//몇%~몇%
					}
					rankText = NrTSingleton<CTextParser>.Instance.GetTextColor("1107");
				}
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4278"), "count", _ArenaRewardData.MAX_RATE);	//최강의 힘 순위 이하
			}
			pListItem.SetListItemData(1, strText, null);

			string itemname = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(_ArenaRewardData.REWARD_UNIQUE_1);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4279"), "itemname", itemname, "count", _ArenaRewardData.REWARD_NUM_1);
			// rankText is the colour code from GetTextColor, prefixed so both reward columns share
			// the row's colour.
			strText = rankText + strText;
			pListItem.SetListItemData(2, strText, null);
			
			string itemname2 = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(_ArenaRewardData.REWARD_UNIQUE_2);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4279"), "itemname", itemname2, "count", _ArenaRewardData.REWARD_NUM_2);
			strText = rankText + strText;
			pListItem.SetListItemData(3, strText, null);
			
			pListItem.SetListItemData(6, _RANK.RESOURCE, null);

			//자신의 데이타에 적용될 기준 포인트
			int point = TargetPoitnList.Count - 1 - i;
			pListItem.SetListItemData(8, TargetPoitnList[point].ToString(), null);	//포인트

			m_RewardNLB.Add(pListItem);

			//현재 포인트 보상 설정
			if (null != pRewRank && _ArenaRewardData.RANK == pRewRank.GRADE)
			{
				int percent = -1;	//자신의 지난주 퍼센티지
				if (1 == pRewRank.GRADE)
				{
					percent = pRewRank.RANK;
				}
				else
				{
					if (0 != pRewRank.LASTRANK)
					{
						percent = (int)((float)pRewRank.RANK / (float)pRewRank.LASTRANK * 100f);
					}
				}

				// percent stays -1 when LASTRANK is 0, so the check fails unless MIN_RATE is
				// negative, and RewardLB keeps its previous text.
				if (percent >= _ArenaRewardData.MIN_RATE && percent <= _ArenaRewardData.MAX_RATE)
				{
					string sztext = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sztext, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4279"), "itemname", itemname, "count", _ArenaRewardData.REWARD_NUM_1);
					strText = sztext;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sztext, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4279"), "itemname", itemname2, "count", _ArenaRewardData.REWARD_NUM_2);
					strText += "+" + sztext;
					m_MyInfo.RewardLB.Text = strText;
				}
			}
		}
		// Runs after the loop, so the no-rank text 2225 replaces any reward text set above.
		if(null != pRewRank && 0 == pRewRank.RANK )
		{
			strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2225");
			m_MyInfo.RewardLB.Text = strText;
		}

		m_RewardNLB.RepositionItems();
	}
	
	/// <summary>
	/// Puts layer 3 at depth -1 and moves three controls by -1.1 on z from their current positions.
	/// Each control must exist, since the results of the casts are used without checks.
	/// </summary>
	void RepositionDLG()
	{
		float depth = -1.0f;
        SetLayerZ(3, depth);
		//SP 바 왼쪽 투명 DT
		DrawTexture DT_BottomLeft = GetControl("DT_BottomLeft") as DrawTexture;
		//아레나 랭킹 정보 확인 버튼
		Button Btn_Ranking = GetControl("Btn_Ranking") as Button;
		Label LB_Ranking = GetControl("LB_Ranking") as Label;
		
		depth -= 0.1f;
		Btn_Ranking.SetLocationZ(Btn_Ranking.GetLocation().z + depth);
		DT_BottomLeft.SetLocationZ(DT_BottomLeft.GetLocation().z + depth);
		LB_Ranking.SetLocationZ(LB_Ranking.GetLocation().z + depth);
	}

	/// <summary>
	/// Walks the records from last to first, skipping records with no grade row, and returns one
	/// point per kept record. A non-grade-1 record with MAX_RATE 100 takes the table point. A
	/// record below its table point takes the table point the first time its grade appears, and
	/// afterwards the largest point recorded for that grade. Example: grade table point 500,
	/// records 300 then 200 (reverse order) give 500 and 500.
	/// </summary>
	List<int> GetTargetPointList(List<ArenaRewardData> RewardDataList)
	{
		List<int> resultPointList = new List<int>();
		if(0 == RewardDataList.Count)
			return resultPointList;

		Dictionary<int, int> pDataCheck = new Dictionary<int, int>();

		for(int i = RewardDataList.Count - 1; i >=0; --i)
		{
			ARENA_RANK_DATA pGradeData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade((int)RewardDataList[i].RANK);
			if(null == pGradeData)
				continue;
			int resultData = RewardDataList[i].POINT; // 기준 포인트 정보가 넘어오는데 서버가 원하는 수치로 넘겨주지 않고 있어 클라에서 보정
			if(1 != RewardDataList[i].RANK && 100 == RewardDataList[i].MAX_RATE)		//1등을 제외하고 MAX_RATE가 100인 아이템은 최하위 보상임. 등급보호 때문에 3등백분율로 들어옴
			{
				resultData = pGradeData.POINT;	//기준 포인트로 강제 수정
			}
			else if(pGradeData.POINT > RewardDataList[i].POINT)
			{
				if(false == pDataCheck.ContainsKey(pGradeData.GRADE))
				{
					resultData = pGradeData.POINT;      //기준 포인트가 기대하는 값과 다를 경우 강제로 수정
				}
				else
				{
					resultData = pDataCheck[pGradeData.GRADE];
				}
			}

			if(false == pDataCheck.ContainsKey(pGradeData.GRADE))
			{
				pDataCheck.Add(pGradeData.GRADE, resultData);
			}
			else
			{
				// pDataCheck keeps the highest point seen per grade, which later under-table
				// records of that grade fall back to.
				if(resultData > pDataCheck[pGradeData.GRADE])
				{
					pDataCheck[pGradeData.GRADE] = resultData;
				}
			}
			resultPointList.Add(resultData);
		}
		return resultPointList;
	}

	//랭킹이동
	void OnClickRanking(IUIObject a_cObject)
    {
		NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		PROTOCOL.GAME.GS_ARENA_REWARDINFO_REQ pop = new PROTOCOL.GAME.GS_ARENA_REWARDINFO_REQ();
		pop.i64PersonID = pMyCharInfo.m_PersonID;
		// Sends the request with the player's person ID under message code 2061.
		PROTOCOL.SendPacket.GetInstance().SendObject(2061, pop);
	}

	void InitMyInfo()
	{
		// Controls are looked up by name; an "as" cast yields null if a control is missing or has
		// another type.
		m_MyInfo.GradeDT = GetControl("DT_CurrentGrade") as DrawTexture;
		m_MyInfo.RankLB = GetControl("LB_CurrentRank") as Label;
		m_MyInfo.PointLB = GetControl("LB_CurrentPoint") as Label;
		m_MyInfo.RewardLB = GetControl("LB_CurrentReward") as Label;
	}

	void InitButton()
	{
		//아레나 창이력 버튼
		Button Btn_Ranking = GetControl("Btn_Ranking") as Button;
		// OnClickRanking runs whenever the button's value-changed event fires.
		Btn_Ranking.AddValueChangedDelegate(OnClickRanking);
	}

	void InitListBox()
	{
		//보상 정보 리스트 박스
		m_RewardNLB = GetControl("NLB_ArenaRewardInfo") as NewListBox;
	}
}
