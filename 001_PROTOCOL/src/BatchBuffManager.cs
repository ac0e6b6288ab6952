/*
 * Keeps the batch-buff skill table, the batch-buff constant table and the user's saved batch-buff
 * slots, and answers lookups against them for UI and battle code. The two tables must be filled
 * through the Insert methods before any lookup finds data. The slot list comes from the server:
 * the GET ack replaces the whole list, and the SET ack adds or updates one slot. The slot picked
 * most recently is kept in PlayerPrefs under a key for each character, and IsUserBatchSolKInd
 * reads it. GetBattleBatchBuffInfoList groups a battle's active buffs by table group, sums their
 * skill-detail values, and builds the name, icon and text through the other helpers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System.Linq;

public class BatchBuffManager : NrTSingleton<BatchBuffManager>
{
	/// <summary>
	/// Keyed by i32SkillUnique and holds only positive keys. When a key arrives twice, the first
	/// entry inserted stays.
	/// </summary>
	private			Dictionary<int, BATCH_BUFF_SKILL_DATA>			m_dicBatchBuffSkill			= new Dictionary<int, BATCH_BUFF_SKILL_DATA>();				//! 일괄 버프 스킬 테이블
	private			Dictionary<eBATCH_BUFF_CONSTANT, int>			m_dicBatchBuffConstant		= new Dictionary<eBATCH_BUFF_CONSTANT, int>();				//! 일괄 버프 상수 테이블
	/// <summary>
	/// Lookups by slot go through GetUserBatchBuffInfo, which returns the first entry whose
	/// i8SlotID matches.
	/// </summary>
	private			List<BATCH_BUFF_INFO>							m_lstUserBatchBuffInfo		= new List<BATCH_BUFF_INFO>();								//! 유저 저장형 일괄 버프 정보

	// 최근 선택 슬롯 ID
	private string			BATCH_BUFF_RECENT_SLOT_KEY	= "BATCH_BUFF_RECENT_SLOT_KEY_";

	/// <summary>
	/// Private so that the only instance is the one reached through
	/// NrTSingleton&lt;BatchBuffManager&gt;.Instance.
	/// </summary>
	private			BatchBuffManager()
	{
	}

	/////////////////////////////
	// 서버 연동
	public void SEND_GS_BATCH_BUFF_SET_REQ(BATCH_BUFF_INFO _BatchBuffInfo)
	{
		GS_BATCH_BUFF_SET_REQ kReq				= new GS_BATCH_BUFF_SET_REQ();
		kReq.BatchBuffInfo						= _BatchBuffInfo;
		// Only sends the request; the local slot list changes when RECEIVE_GS_BATCH_BUFF_SET_ACK
		// handles the reply.
		PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BATCH_BUFF_SET_REQ, kReq);
	}

	public void SEND_GS_BATCH_BUFF_GET_REQ(eBATCH_BUFF_REQUEST_TYPE _eRequestType)
	{
		GS_BATCH_BUFF_GET_REQ kReq				= new GS_BATCH_BUFF_GET_REQ();
		kReq.i8Type								= (byte)_eRequestType;
		PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BATCH_BUFF_GET_REQ, kReq);
	}

	public void RECEIVE_GS_BATCH_BUFF_SET_ACK(GS_BATCH_BUFF_SET_ACK _Ack)
	{
		// A nonzero result leaves the local slot list unchanged.
		if(0 != _Ack.i32Result)
			return;

		if(null == _Ack.BatchBuffInfo)
			return;

		// Adds or updates by slot ID, so each SET ack leaves at most one entry for that slot.
		BATCH_BUFF_INFO kBatchBuffInfo				= GetUserBatchBuffInfo(_Ack.BatchBuffInfo.i8SlotID);
		// 데이터가 없을 경우 추가, 있으면 업데이트
		if(null == kBatchBuffInfo)
		{
			// A new BATCH_BUFF_INFO is filled through Set from the ack's data, rather than the
			// ack's own instance being stored.
			kBatchBuffInfo							= new BATCH_BUFF_INFO();
			kBatchBuffInfo.Set(_Ack.BatchBuffInfo);
			m_lstUserBatchBuffInfo.Add(kBatchBuffInfo);
		}
		else
		{
			kBatchBuffInfo.Set(_Ack.BatchBuffInfo);
		}
	}

	public void RECEIVE_GS_BATCH_BUFF_GET_ACK(NkDeserializePacket _DeserializePacket, GS_BATCH_BUFF_GET_ACK _Ack)
	{
		// Clearing first makes this ack a full replacement. The i32SubCount entries are then read
		// one after another from the deserializer, so the count must match what the packet
		// carries.
		m_lstUserBatchBuffInfo.Clear();
		for (int i = 0; i < _Ack.i32SubCount; ++i)
		{
			BATCH_BUFF_INFO kBatchBuffInfo = _DeserializePacket.GetPacket<BATCH_BUFF_INFO>();
			m_lstUserBatchBuffInfo.Add(kBatchBuffInfo);
		}
	}

	/// <summary>
	/// 일괄 버프 스킬 테이블 초기화
	/// </summary>
	public void ClearBatchBuffSkillData()
	{
		m_dicBatchBuffSkill.Clear();
	}
	/// <summary>
	/// 일괄 버프 상수 테이블 초기화
	/// </summary>
	public void ClearBatchBuffConstantData()
	{
		m_dicBatchBuffConstant.Clear();
	}

	/// <summary>
	/// 일괄 버프 스킬 정보 삽입
	/// </summary>
	public void InsertBatchBuffSkillData(BATCH_BUFF_SKILL_DATA _BatchBuffSkillData)
	{
		if (null == _BatchBuffSkillData)
			return;

		// Non-positive skill uniques are rejected here, matching the check in
		// GetBatchBuffSkillData.
		if (0 >= _BatchBuffSkillData.i32SkillUnique)
			return;

		// Duplicates are ignored, so reloading the table needs ClearBatchBuffSkillData first, or
		// the old rows stay.
		if(true == m_dicBatchBuffSkill.ContainsKey(_BatchBuffSkillData.i32SkillUnique))
			return;

		m_dicBatchBuffSkill.Add(_BatchBuffSkillData.i32SkillUnique, _BatchBuffSkillData);
	}

	/// <summary>
	/// 일괄 버프 상수 정보 삽입
	/// </summary>
	public void InsertBatchBuffConstantData(eBATCH_BUFF_CONSTANT _eBatchBuffConstant, int _i32Value)
	{
		// Only values strictly between NONE and MAX are stored, and the first value for a key
		// stays.
		if (eBATCH_BUFF_CONSTANT.eBATCH_BUFF_CONSTANT_MAX <= _eBatchBuffConstant || eBATCH_BUFF_CONSTANT.eBATCH_BUFF_CONSTANT_NONE >= _eBatchBuffConstant)
			return;

		if(true == m_dicBatchBuffConstant.ContainsKey(_eBatchBuffConstant))
			return;

		m_dicBatchBuffConstant.Add(_eBatchBuffConstant, _i32Value);
	}

	/// <summary>
	/// 상수 값을 가져온다.
	/// </summary>
	public int GetBatchBuffConstantValue(eBATCH_BUFF_CONSTANT _eBatchBuffConstant)
	{
		// Returns -1 both for an out-of-range key and for a key that was never inserted.
		if (eBATCH_BUFF_CONSTANT.eBATCH_BUFF_CONSTANT_MAX <= _eBatchBuffConstant || eBATCH_BUFF_CONSTANT.eBATCH_BUFF_CONSTANT_NONE >= _eBatchBuffConstant)
			return -1;

		if(false == m_dicBatchBuffConstant.ContainsKey(_eBatchBuffConstant))
			return -1;

		return m_dicBatchBuffConstant[_eBatchBuffConstant];
	}


	/// <summary>
	/// 일괄 버프 스킬 정보를 가져온다.
	/// </summary>
	public BATCH_BUFF_SKILL_DATA GetBatchBuffSkillData(int _i32SkillUnique)
	{
		if (0 >= _i32SkillUnique)
			return null;

		if(false == m_dicBatchBuffSkill.ContainsKey(_i32SkillUnique))
			return null;

		return m_dicBatchBuffSkill[_i32SkillUnique];
	}

	public List<BATCH_BUFF_SKILL_DATA> GetBatchBuffSkillList(eBATCH_BUFF_GROUP _eBatchBuffGroup)
	{
		List<BATCH_BUFF_SKILL_DATA> lstBatchBuffSkillData = new List<BATCH_BUFF_SKILL_DATA>();
		// An invalid group gives an empty list, not null.
		if (eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_MAX <= _eBatchBuffGroup || eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_NONE >= _eBatchBuffGroup)
			return lstBatchBuffSkillData;

		foreach(BATCH_BUFF_SKILL_DATA kBatchBuffSkillData in m_dicBatchBuffSkill.Values)
		{
			// Entries are matched by comparing the group cast to byte with the table's ui8Group.
			if((byte)_eBatchBuffGroup != kBatchBuffSkillData.ui8Group)
				continue;

			lstBatchBuffSkillData.Add(kBatchBuffSkillData);
		}

		return lstBatchBuffSkillData;
	}

	/// <summary>
	/// 일괄 버프를 사용하는 캐릭터인가?
	/// </summary>
	public bool IsUserBatchSolKInd(NkSoldierInfo _SolInfo)
	{
		if(null == _SolInfo)
			return false;

		if(false == _SolInfo.IsValid())
			return false;

		// Checks only the slot last picked on this device. If no slot was ever saved,
		// GetRecentSlotIDX yields 0, and that slot must exist in the list.
		BATCH_BUFF_INFO kBatchBuffInfo = GetUserBatchBuffInfo(GetRecentSlotIDX());
		if(null == kBatchBuffInfo)
			return false;

		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(eCharInfoPosType.INFOPOS_USER);
		if(null == kPersonInfo)
			return false;

		// Walks a fixed 12 entries of i64BatchSolID. A non-positive ID marks an empty entry.
		for (int i = 0; i < 12; ++i)
		{
			long i64SolID = kBatchBuffInfo.i64BatchSolID[i];
			if (0 >= i64SolID)
				continue;

			NkSoldierInfo kSolInfo = kPersonInfo.m_kSoldierList.GetSoldierInfoBySolID(i64SolID);
			// A soldier missing from the person's soldier list is looked up in the ready list as
			// well.
			if(null == kSolInfo)
				kSolInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().GetSolInfo(i64SolID);
			if(null == kSolInfo)
				continue;

			// Compares character kind, not soldier ID, so any soldier of the same kind counts as a
			// match.
			if(kSolInfo.GetCharKind() == _SolInfo.GetCharKind())
				return true;
		}

		return false;
	}

	/// <summary>
	/// 일괄 버프를 사용하는 캐릭터인가?
	/// </summary>
	public bool IsPartyBatchSolKInd(int _i32CharKind)
	{
			return false;
	}
	public bool IsPartyBatchSolKInd(NkSoldierInfo _SolInfo)
	{
		if(null == _SolInfo)
			return false;

		if(false == _SolInfo.IsValid())
			return false;

		return IsPartyBatchSolKInd(_SolInfo.GetCharKind());
	}

	/// <summary>
	/// 일괄 버프를 사용하는 캐릭터인가
	/// </summary>
	public bool IsBatchBuffSoldier(List<BATTLE_BATCH_BUFF> _lstBattleBatchBuff, NkSoldierInfo _SolInfo)
	{
		if(null == _SolInfo)
			return false;

		if(false == _SolInfo.IsValid())
			return false;

		if(null == _lstBattleBatchBuff)
			return false;

		// An entry matches either on character kind or on the unique of the soldier's myth skill,
		// taken from GetMythSkillData.
		for (int i = 0; i < _lstBattleBatchBuff.Count; ++i)
		{
			if (_SolInfo.GetCharKind() == _lstBattleBatchBuff[i].i32CharKind)
				return true;

			BATTLESKILL_DATA kBattleSkillData = GetMythSkillData(_SolInfo);
			if(null == kBattleSkillData)
				continue;

			if(_lstBattleBatchBuff[i].i32SkillUnique == kBattleSkillData.BattleSkillUnique)
				return true;
		}

		return false;
	}

	/// <summary>
	/// 유저의 일괄 버프 정보를 가져온다
	/// </summary>
	public BATCH_BUFF_INFO GetUserBatchBuffInfo(byte _ui8SlotIDX)
	{
		// Returns null when no entry has this slot ID.
		return m_lstUserBatchBuffInfo.Find(Lhs=> Lhs.i8SlotID == _ui8SlotIDX);
	}

	/// <summary>
	/// 스킬 이름을 가져온다
	/// </summary>
	public string GetBatchBuffSkillName(eBATCH_BUFF_GROUP _eBatchBuffGroup)
	{
		if (eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_MAX <= _eBatchBuffGroup || eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_NONE >= _eBatchBuffGroup)
			return string.Empty;

		// The name comes from the first matching entry whose skill base exists. Entries without a
		// base are skipped.
		foreach(BATCH_BUFF_SKILL_DATA kBatchBuffSkillData in m_dicBatchBuffSkill.Values)
		{
			if((byte)_eBatchBuffGroup != kBatchBuffSkillData.ui8Group)
				continue;

			BATTLESKILL_BASE kBattleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(kBatchBuffSkillData.i32SkillUnique);
			if(null == kBattleSkillBase)
				continue;

			string		strName	= string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strName, StringMgr.GetTextWithReplace("1293", "skillname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kBattleSkillBase.m_strTextKey)));
			return strName;
		}

		return string.Empty;
	}

	public string GetBatchBuffSkillContentText(eBATCH_BUFF_GROUP _eBatchBuffGroup, int _i32Turn, int _i32Value, string _strKey)
	{
		// A non-positive value or turn gives an empty string, so the caller's concatenation drops
		// that line.
		if (0 >= _i32Value || 0 >= _i32Turn)
			return string.Empty;
		string strContent = string.Empty;
		// With a turn of 999 the EMPTY_VALUE3 turn placeholder is not filled. In both branches the
		// value is divided by 100 using integer division, e.g. 1550 becomes 15.
		if (_i32Turn == 999)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strContent, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_strKey)
				, "TARGETWEAPONTYPE", GetBatchBuffSkillWeaponName(_eBatchBuffGroup)
				, "EMPTY_P", _i32Value / 100);			
		}
        else
        {
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strContent, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(_strKey)
				, "EMPTY_VALUE3", _i32Turn
				, "TARGETWEAPONTYPE", GetBatchBuffSkillWeaponName(_eBatchBuffGroup)
				, "EMPTY_P", _i32Value / 100);			
		}
		// The trailing newline lets the three content parts built by GetBattleBatchBuffInfoList
		// stack one per line.
		return strContent +"\n";
	}

	public string GetBatchBuffSkillWeaponName(eBATCH_BUFF_GROUP _eBatchBuffGroup)
	{
		// Groups not listed here, including NONE and MAX, fall through to an empty string.
		// MAGIC_ACTIVE and MAGIC_POWER use the same interface text key.
		switch (_eBatchBuffGroup)
		{
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_SWORD_ACTIVE:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromItem("1");
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_SPEAR_ACTIVE:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromItem("2");
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_AXE_ACTIVE:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromItem("3");
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_BOW_ACTIVE:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromItem("4");//궁
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_GUN_ACTIVE:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromItem("5");//총
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_CANNON_ACTIVE:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromItem("6");//대포
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_MAGIC_ACTIVE:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5629");//매직업
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_SHORT_DISTANCE_POWER:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5627");//근
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_LONG_DISTANCE_POWER:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5628");//원
		case eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_MAGIC_POWER:
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5629");//매직업
		}

		return String.Empty;
	}
	/// <summary>
	/// 스킬 아이콘을 가져온다.
	/// </summary>
	public UIBaseInfoLoader GetBatchBuffSkillIcon(eBATCH_BUFF_GROUP _eBatchBuffGroup)
	{
		if (eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_MAX <= _eBatchBuffGroup || eBATCH_BUFF_GROUP.eBATCH_BUFF_GROUP_NONE >= _eBatchBuffGroup)
			return null;

		foreach(BATCH_BUFF_SKILL_DATA kBatchBuffSkillData in m_dicBatchBuffSkill.Values)
		{
			if((byte)_eBatchBuffGroup != kBatchBuffSkillData.ui8Group)
				continue;

			// Takes the icon from the first entry in the group, without the skill-base check that
			// GetBatchBuffSkillName makes.
			return NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIconTexture(kBatchBuffSkillData.i32SkillUnique);
		}

		return null;
	}

	/// <summary>
	/// 유저의 인벤토리에 보여줄 일괄 버프 정보
	/// </summary>
	public List<BattleBatchBuffInfo> GetBattleBatchBuffInfoList(List<BATTLE_BATCH_BUFF> _lstBattleBatchBuff, int _i32TurnCount)
	{
		// A null input gives null, which differs from the empty list returned when no group has a
		// live buff.
		if(null == _lstBattleBatchBuff)
			return null;

		// 그룹별로 나누기
		Dictionary<eBATCH_BUFF_GROUP, List<BATTLE_BATCH_BUFF>> dicBatchBuffGroupList = new Dictionary<eBATCH_BUFF_GROUP, List<BATTLE_BATCH_BUFF>>();
		for (int i = 0; i < _lstBattleBatchBuff.Count; ++i)
		{
			// Buffs whose skill unique is not in the skill table are dropped, and the rest are
			// grouped by the table's ui8Group.
			BATCH_BUFF_SKILL_DATA kBatchBuffSkillData = GetBatchBuffSkillData(_lstBattleBatchBuff[i].i32SkillUnique);
			if(null == kBatchBuffSkillData)
				continue;

			eBATCH_BUFF_GROUP	eGroup	= (eBATCH_BUFF_GROUP)kBatchBuffSkillData.ui8Group;
			if(dicBatchBuffGroupList.ContainsKey(eGroup))
			{
				dicBatchBuffGroupList[eGroup].Add(_lstBattleBatchBuff[i]);
			}
			else
			{
				List<BATTLE_BATCH_BUFF> lstBatchBuff = new List<BATTLE_BATCH_BUFF>();
				lstBatchBuff.Add(_lstBattleBatchBuff[i]);
				dicBatchBuffGroupList.Add(eGroup, lstBatchBuff);
			}
		}

		// 그룹별 일괄 버프 정보 얻기
		List<BattleBatchBuffInfo> lstInvenBatchBuffInfo	= new List<BattleBatchBuffInfo>();
		// Each group yields at most one BattleBatchBuffInfo, holding the sums over all of that
		// group's buffs.
		foreach(KeyValuePair<eBATCH_BUFF_GROUP, List<BATTLE_BATCH_BUFF>> kGroupPair in dicBatchBuffGroupList)
		{
			BattleBatchBuffInfo	kBattleBatchBuffInfo	= new BattleBatchBuffInfo();
			for (int i = 0; i < kGroupPair.Value.Count; ++i)
			{
				BATTLE_BATCH_BUFF	kBattleBatchBuff	= kGroupPair.Value[i];
				if(null == kBattleBatchBuff)
					continue;

				// If any single buff has no skill detail, the whole call returns null instead of a
				// partial list.
				BATTLESKILL_DETAIL kBattleSkillDetail = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail(kBattleBatchBuff.i32SkillUnique, kBattleBatchBuff.i32SkillLevel);
				if(null == kBattleSkillDetail)
					return null;

				// Only three detail codes add to the totals. A slot with any other positive code
				// still counts toward the duration below.
				for (int j = 0; j < (int)BATTLESKILL_DETAIL.SKILL_DETAIL_VALUE.MAX; ++j)
				{
					if(0 >= kBattleSkillDetail.m_nSkillDetalParamType[j])
						continue;

					switch(kBattleSkillDetail.m_nSkillDetalParamType[j])
					{
					case (int)eBATTLESKILL_DETAIL_CODE.BSDT_BATTLESKILL_DAMAGE:
						kBattleBatchBuffInfo.i32Damage			+= kBattleSkillDetail.m_nSkillDetalParamValue[j];
						break;
					case (int)eBATTLESKILL_DETAIL_CODE.BSDT_BATTLESKILL_ADD_WEAPONACTIVE:
						kBattleBatchBuffInfo.i32WeaponActive	+= kBattleSkillDetail.m_nSkillDetalParamValue[j];
						break;
					case (int)eBATTLESKILL_DETAIL_CODE.BSDT_BATTLESKILL_ADD_CRITICAL_DAMAGE:
						kBattleBatchBuffInfo.i32CriticalDamage	+= kBattleSkillDetail.m_nSkillDetalParamValue[j];
						break;
					}
					// The group's duration is the longest among its buffs. Example: durations of 3
					// and 5 give 5.
					kBattleBatchBuffInfo.i32Turn				= Math.Max(kBattleBatchBuffInfo.i32Turn, kBattleSkillDetail.m_nSkillDurationTurn);
				}
			}
			
			// 버프가 없으면 넘어감
			if(true == kBattleBatchBuffInfo.IsEmpty())
				continue;

			// 스킬 기간이 끝난 버프는 넘어감
			int i32TurnLeft = kBattleBatchBuffInfo.i32Turn - _i32TurnCount;
			// Example: i32Turn 5 with _i32TurnCount 3 leaves 2 turns, so the buff is shown. With
			// _i32TurnCount 5 it is skipped.
			if(0 >= i32TurnLeft)
				continue;

			// 버프 정보 세팅
			kBattleBatchBuffInfo.BuffIcon						= GetBatchBuffSkillIcon(kGroupPair.Key);
			kBattleBatchBuffInfo.strBuffName					= GetBatchBuffSkillName(kGroupPair.Key);
			// Joins damage, critical-damage and weapon-active lines, each from its own text key,
			// using the remaining turn count. A total of zero or less adds nothing.
			kBattleBatchBuffInfo.strBuffContent					= GetBatchBuffSkillContentText(kGroupPair.Key, kBattleBatchBuffInfo.i32Turn - _i32TurnCount, kBattleBatchBuffInfo.i32Damage,"5720")
				+ GetBatchBuffSkillContentText(kGroupPair.Key, kBattleBatchBuffInfo.i32Turn - _i32TurnCount, kBattleBatchBuffInfo.i32CriticalDamage,"5719")+ GetBatchBuffSkillContentText(kGroupPair.Key, kBattleBatchBuffInfo.i32Turn - _i32TurnCount, kBattleBatchBuffInfo.i32WeaponActive,"5718");

			// 리스트 추가
			lstInvenBatchBuffInfo.Add(kBattleBatchBuffInfo);
		}

		return lstInvenBatchBuffInfo;
	}

	/// <summary>
	/// 캐릭터 신화 스킬 정보 반환
	/// </summary>
	private BATTLESKILL_DATA GetMythSkillData(NkSoldierInfo _SolInfo)
	{
		if(null == _SolInfo)
			return null;

		if(false == _SolInfo.IsValid())
			return null;

		// Scans the first six battle-skill indexes. It returns the BattleSkillData at the first
		// index whose level and unique are positive, whose base and detail both exist, and whose
		// base is marked MYTH.
		for (int i = 0; i < 6; ++i)
		{
			int i32Level	= _SolInfo.GetBattleSkillLevelByIndex(i);
			int i32Unique	= _SolInfo.GetBattleSkillUnique(i);
			if (0 >= i32Level || 0 >= i32Unique)
				continue;

			BATTLESKILL_BASE kBaseData		= NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(i32Unique);
			BATTLESKILL_DETAIL kDetailData	= NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail(i32Unique, i32Level);
			if(null == kBaseData || null == kDetailData)
				continue;

			if((int)BATTLESKILL_BASE.MYTH != kBaseData.m_nMythSkillType)
				continue;

			return _SolInfo.m_kBattleSkill.BattleSkillData[i];
		}

		return null;
	}

	/// <summary>
	/// 최근 선택 정보 관리
	/// </summary>
	public void SetRecentSlotIDX(byte ui8SlotIDX)
	{
		// Stored as text under a per-character key, so characters on the same device keep separate
		// choices.
		PlayerPrefs.SetString(GetRecentSlotKey(), ui8SlotIDX.ToString());
	}
	public byte GetRecentSlotIDX()
	{
		string	strRecentSlotIDX	= PlayerPrefs.GetString(GetRecentSlotKey());
		long	i64RecentSlotIDX	= 0;
		// A missing or unparsable value leaves 0. The byte cast keeps only the low 8 bits, e.g.
		// 300 becomes 44.
		long.TryParse(strRecentSlotIDX, out i64RecentSlotIDX);

		return (byte)i64RecentSlotIDX;
	}

	/// <summary>
	/// 최근 선택 정보 키 반환 (게임 작업자 접속시 만든캐릭 수가 많으면 모든 캐릭이 패킷보내는 부하 상황이 온다. 그래서 캐릭 고유 아이디로 별개 관리)
	/// </summary>
	public string GetRecentSlotKey()
	{
		// Example: a PersonID of 1234 gives the key "BATCH_BUFF_RECENT_SLOT_KEY_1234".
		return BATCH_BUFF_RECENT_SLOT_KEY + NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID.ToString();
	}
}
