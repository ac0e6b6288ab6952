using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

public partial class SoldierBatchDlg : Form
{
	/// <summary>
	/// Draws a soldier into one grid cell and records it in the batch data. A null soldier or an
	/// unknown index leaves the cell as it was.
	/// </summary>
	private void SetBatchBySolInfo(int _i32IDX, long _i64PersonID, NkSoldierInfo _SolInfo)
	{
		if (_SolInfo == null)
			return;

		GridControl gridControl = GetGridControlByIDX(_i32IDX);
		if (gridControl == null)
			return;

		gridControl.lbFightPower.Visible = true;
		gridControl.dtFightPower.Visible = true;
		gridControl.dtBackground.Visible = true;
		gridControl.dtFrame.Visible = true;
		gridControl.dtFace.Visible = true;

		string strPortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(_SolInfo);
		gridControl.dtFace.SetTexture(eCharImageType.ICON, _SolInfo.GetCharKind(), -1, strPortraitPath);

		string strFightPower = NkUtil.GetTextureKeyFromWeaponType(_SolInfo.GetWeaponType());
		gridControl.dtFightPower.SetTexture(strFightPower);

		if (IsMilitaryBatchMode(m_eCurBatchMode, true))
		{
			gridControl.lbFightPower.Text = NkUtil.GetFightPowerToString(_SolInfo.GetFightPower(), false);
		}
		else
		{
			gridControl.lbFightPower.Text = NkUtil.GetFightPowerToString(_SolInfo.GetTotalFightPower(), (0 < _SolInfo.GetDemiGodFightPower()));
		}

		// Clears the slot's data first. If ChangeBatchDataBySolInfo below rejects an invalid
		// soldier, the slot then stays empty instead of keeping the previous occupant.
		ChangeBatchDataByEmpty(_i32IDX);

		gridControl.dtFrame.Data = _SolInfo;
		gridControl.dtFrame.AddMouseDownDelegate(OnClickSoldier);

		// Party members' soldiers get a different frame, so they stand apart from the user's own.
		if (IsPartySolInfo(_SolInfo))
			gridControl.dtFrame.SetTexture("Win_I_SolGridFrame03");
		else
			gridControl.dtFrame.SetTexture("Win_I_SolGridFrame02");

		ChangeBatchDataBySolInfo(_i32IDX, _i64PersonID, _SolInfo);
	}

	/// <summary>
	/// Fills the grid from a preset combination. The grid is cleared first, then any of the user's
	/// soldiers whose char kind is in the queue are placed.
	/// </summary>
	private void SetBatchFromCombinationQueue(Queue<long> _queCharKind)
	{
		// Nothing is done without a selected slot or while a refresh request is pending.
		if (m_i32CurSlotIDX == -1)
			return;

		if (m_i32ReflashIDX != -1)
			return;

		// 파티 데이터 인 경우 파티의 최초 배치상태를 저장
		if (IsUsePartyInfo(m_eCurBatchMode))
			CopyBatchData(m_lstCopyBatchSolData, m_lstBatchSolData);

		ClearBatchData(m_eCurBatchMode);

		List<int> lstCharKind = new List<int>();
		// This drains the whole queue in dequeue order; the descending index only counts the
		// items. The queue is empty afterwards.
		for (int i = _queCharKind.Count - 1; i >= 0; --i)
		{
			lstCharKind.Add((int)_queCharKind.Dequeue());
		}

		List<NkSoldierInfo> lstSolInfo = new List<NkSoldierInfo>();
		List<NkSoldierInfo> lstUserSolInfo = GetUserSoldierList(m_eCurBatchMode);
		for (int i = 0; i < lstUserSolInfo.Count; ++i)
		{
			if (lstUserSolInfo[i] == null)
				continue;
			if (!lstCharKind.Contains(lstUserSolInfo[i].GetCharKind()))
				continue;

			lstSolInfo.Add(lstUserSolInfo[i]);
		}

		// Party modes are checked before and after the placement. Placing sends requests and also
		// writes m_lstBatchSolData directly. The copy taken above is written back afterwards, so
		// the grid keeps its old state until the server answers.
		SetBatchFromSolInfoList(lstSolInfo, false);

		// 파티 데이터 인 경우 배치된 데이터를 저장하고 최초 상태로 다시 재설정
		if (IsUsePartyInfo(m_eCurBatchMode))
		{
			CopyBatchData(m_lstBatchSolData, m_lstCopyBatchSolData);
		}

		// Party modes skip the local list and button refresh here; they update when the server
		// replies.
		if (!IsUsePartyInfo(m_eCurBatchMode))
		{
			UpdatetUserSoldierListItem();
			UpdateBatchSolderETC();
		}
	}

	/// <summary>
	/// Places soldiers into every enabled grid cell. With _IsSyncIDX, entry i goes to cell i, and
	/// the list must have at least GetMaxGridCount entries; null entries make the cell empty.
	/// Without it, the list is consumed from the front one soldier per cell. Soldiers that fail the
	/// condition are dropped, and the same cell is tried again.
	/// </summary>
	private void SetBatchFromSolInfoList(List<NkSoldierInfo> _lstBatchSolInfo, bool _IsSyncIDX)
	{
		if (_lstBatchSolInfo == null)
			return;

		List<BatchSolData> lstTempBatchData = new List<BatchSolData>();

		// 파티 데이터의 최초넣기 인 경우 서버와 통신하기전에 순서대로 넣기 위해 임시 리스트를 만든다.
		if (IsUsePartyInfo(m_eCurBatchMode))
		{
			for (int i = 0; i < m_lstBatchSolData.Count; ++i)
			{
				BatchSolData sData = new BatchSolData();
				sData.SolInfo = m_lstBatchSolData[i].SolInfo;
				sData.i32GridIDX = m_lstBatchSolData[i].i32GridIDX;
				sData.i64BatchPersonID = m_lstBatchSolData[i].i64BatchPersonID;
				lstTempBatchData.Add(sData);
			}
		}

		int i32GridCount = GetMaxGridCount(m_eCurBatchMode);
		long i64PesonID = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID;

		// i is advanced only inside the loop. A rejected soldier in non-sync mode is removed and
		// the loop continues on the same cell.
		for (int i = 0; i < i32GridCount; )
		{
			if (m_dicGridControl[i].IsDisable())
			{
				++i;
				continue;
			}

			// Indexing m_lstBatchSolData by i relies on ResetGrid keeping it one entry per cell,
			// sorted by grid index. Cells held by party members are never overwritten.
			if (IsPartySolInfo(m_lstBatchSolData[i].SolInfo))
			{
				++i;
				continue;
			}

			NkSoldierInfo pkSolInfo = null;
			
			if (_IsSyncIDX)
				pkSolInfo = _lstBatchSolInfo[i]; // IDX를 고려할 경우에 리스트의 IDX값과 소대배치IDX값을 같이 증가시킨다.
			else if (0 < _lstBatchSolInfo.Count)
				pkSolInfo = _lstBatchSolInfo[0]; // 최대값이 될때까지 솔리스트의 첫번째를 참조하며 배치한다.

			eCONDITION_RESULT eResultCondition = GetConditionResult(m_eCurBatchMode, m_lstBatchCondition, pkSolInfo);
			// A soldier already placed in another slot still counts as placeable.
			if (eResultCondition != eCONDITION_RESULT.eCONDITION_RESULT_SUCCESS && eResultCondition != eCONDITION_RESULT.eCONDITION_RESULT_DIFFERENT_SLOT_BATCH)
			{
				if (!_IsSyncIDX && 0 < _lstBatchSolInfo.Count)
				{
					_lstBatchSolInfo.RemoveAt(0);
					continue;
				}
				else
				{
					// Once the list is used up, or in sync mode, a rejected or missing soldier
					// empties the cell. Party modes also tell the server.
					if (IsUsePartyInfo(m_eCurBatchMode))
					{
						RequestBatchByEmpty(i);
						ChangeBatchDataByEmpty(i);
					}
					else
					{
						SetBatchByEmpty(i);
					}
				}
			}
			else
			{
				if (IsUsePartyInfo(m_eCurBatchMode))
				{
					RequestBatchBySolInfo(i, pkSolInfo);
					ChangeBatchDataBySolInfo(i, i64PesonID, pkSolInfo);
				}
				else
				{
					SetBatchBySolInfo(i, i64PesonID, pkSolInfo);
				}
			}

			++i;
			// The placed soldier is consumed so the next cell takes the next one.
			if (!_IsSyncIDX && 0 < _lstBatchSolInfo.Count)
				_lstBatchSolInfo.RemoveAt(0);
		}
	}

	/// <summary>
	/// Asks the server to clear a cell using whatever soldier the local data holds there. Nothing
	/// is sent if the cell holds no valid soldier.
	/// </summary>
	private void RequestBatchByEmpty(int _i32IDX)
	{
		BatchSolData sData = GetBatchSolData(_i32IDX);
		if (sData == null)
			return;
		RequestBatchByEmpty(_i32IDX, sData.SolInfo);
	}

	private void RequestBatchByEmpty(int _i32GridIDX, NkSoldierInfo _SolInfo)
	{
		if (_SolInfo == null)
			return;
		if (_SolInfo.IsValid() == false)
			return;

		// Only the two friend party types send anything; other modes ignore the request.
		ePARTY_INFO_TYPE eType = GetPartyInfoType(m_eCurBatchMode);
		switch(eType)
		{
		case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND:
			{
				GS_BABELTOWER_BATTLEPOS_SET_REQ packet = new GS_BABELTOWER_BATTLEPOS_SET_REQ();
				// The BATCH set type is what marks this as a removal, whereas placement sends
				// DEFAULT.
				packet.nType = (byte)eBABELTOWER_BATTLEPOS_SETTYPE.eBABELTOWER_BATTLEPOS_SET_TYPE_BATCH;
				packet.nBabelRoomIndex = m_PartyInfoData.i32RoomIndex;
				packet.nLeaderPersonID = m_PartyInfoData.i64LeaderPersonID;
				packet.nSolID = _SolInfo.GetSolID();
				packet.nCharKind = _SolInfo.GetCharKind();
				packet.nBattlePos = (byte)_i32GridIDX;
				packet.nFriendPersonID = _SolInfo.BatchDummy.i64FriendPID;
                packet.bRecommandFriend = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_kFriendInfo.Can_UseRecommandFriend(_SolInfo.BatchDummy.i64FriendPID);
				SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELTOWER_BATTLEPOS_SET_REQ, packet);
				break;
			}
		case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND_ANGEL:
			{
				GS_MYTHRAID_BATTLEPOS_SET_REQ packet = new GS_MYTHRAID_BATTLEPOS_SET_REQ();
				packet.nType = (byte)eBABELTOWER_BATTLEPOS_SETTYPE.eBABELTOWER_BATTLEPOS_SET_TYPE_BATCH;
				packet.nMythRaidRoomIndex = m_PartyInfoData.i32RoomIndex;
				packet.nLeaderPersonID = m_PartyInfoData.i64LeaderPersonID;
				packet.nSolID = _SolInfo.GetSolID();
				packet.nCharKind = _SolInfo.GetCharKind();
				packet.nBattlePos = (byte)_i32GridIDX;
				SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_MYTHRAID_BATTLEPOS_SET_REQ, packet);
				break;
			}
		}
	}

	private void RequestBatchBySolInfo(int _i32GridIDX, NkSoldierInfo _SolInfo)
	{
		if (_SolInfo == null)
			return;
		if (_SolInfo.IsValid() == false)
			return;

		// A member who is not the leader and has already marked ready cannot change placement.
		// They get a notice and nothing is sent.
		if (m_PartyInfoData.IsMyLeader() == false)
		{
			if (m_PartyInfoData.IsMyReady())
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("171"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				return;
			}
		}


		ePARTY_INFO_TYPE eType = GetPartyInfoType(m_eCurBatchMode);
		switch (eType)
		{
		case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND:
			{
				GS_BABELTOWER_BATTLEPOS_SET_REQ packet = new GS_BABELTOWER_BATTLEPOS_SET_REQ();
				packet.nType = (byte)eBABELTOWER_BATTLEPOS_SETTYPE.eBABELTOWER_BATTLEPOS_SET_TYPE_DEFAULT;
				packet.nBabelRoomIndex = m_PartyInfoData.i32RoomIndex;
				packet.nLeaderPersonID = m_PartyInfoData.i64LeaderPersonID;
				packet.nSolID = _SolInfo.GetSolID();
				packet.nCharKind = _SolInfo.GetCharKind();
				packet.nBattlePos = (byte)_i32GridIDX;
				packet.nFriendPersonID = _SolInfo.BatchDummy.i64FriendPID;
				packet.bRecommandFriend = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_kFriendInfo.Can_UseRecommandFriend(_SolInfo.BatchDummy.i64FriendPID);
				SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELTOWER_BATTLEPOS_SET_REQ, packet);
				break;
			}
		case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND_ANGEL:
			{
				GS_MYTHRAID_BATTLEPOS_SET_REQ packet = new GS_MYTHRAID_BATTLEPOS_SET_REQ();
				packet.nType = (byte)eBABELTOWER_BATTLEPOS_SETTYPE.eBABELTOWER_BATTLEPOS_SET_TYPE_DEFAULT;
				packet.nMythRaidRoomIndex = m_PartyInfoData.i32RoomIndex;
				packet.nLeaderPersonID = m_PartyInfoData.i64LeaderPersonID;
				packet.nSolID = _SolInfo.GetSolID();
				packet.nCharKind = _SolInfo.GetCharKind();
				packet.nBattlePos = (byte)_i32GridIDX;
				SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_MYTHRAID_BATTLEPOS_SET_REQ, packet);
				break;
			}
		}
	}

	/// <summary>
	/// Asks the server for a recommend-friend refresh. The refresh state is set only when a packet
	/// was actually sent, so other modes leave m_i32ReflashIDX untouched.
	/// </summary>
	private void RequestBatchReflash(int _DisableIDX)
	{
		ePARTY_INFO_TYPE eType = GetPartyInfoType(m_eCurBatchMode);
		switch (eType)
		{
		case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND:
			{
				GS_BABELTOWER_BATTLEPOS_SET_REQ packet = new GS_BABELTOWER_BATTLEPOS_SET_REQ();
				packet.nType = (byte)eBABELTOWER_BATTLEPOS_SETTYPE.eBABELTOWER_BATTLEPOS_SET_TYPE_RECOMMANDFRIEND;
				packet.nBabelRoomIndex = m_PartyInfoData.i32RoomIndex;
				packet.nLeaderPersonID = m_PartyInfoData.i64LeaderPersonID;
				SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELTOWER_BATTLEPOS_SET_REQ, packet);
				SetReflashState(_DisableIDX);
				break;
			}
		case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND_ANGEL:
			{
				GS_MYTHRAID_BATTLEPOS_SET_REQ packet = new GS_MYTHRAID_BATTLEPOS_SET_REQ();
				packet.nType = (byte)eBABELTOWER_BATTLEPOS_SETTYPE.eBABELTOWER_BATTLEPOS_SET_TYPE_RECOMMANDFRIEND;
				packet.nMythRaidRoomIndex = m_PartyInfoData.i32RoomIndex;
				packet.nLeaderPersonID = m_PartyInfoData.i64LeaderPersonID;
				SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_MYTHRAID_BATTLEPOS_SET_REQ, packet);
				SetReflashState(_DisableIDX);
				break;
			}
		}
	}

	/// <summary>
	/// Applies a server placement result to the grid.
	/// </summary>
	private void ReceiveBatchSolInfo(byte _ui8Type, BatchSolData _Origin, BatchSolData _Move)
	{
		switch ((eBABELTOWER_CHARSET)_ui8Type)
		{
		case eBABELTOWER_CHARSET.INSERT: // 타인 - 배치로 변경
			{
				// The grid the soldier currently occupies is cleared first, so it does not appear
				// in two cells after the insert.
				if (_Origin != null)
				{
					GridControl InsertGrid = GetGridControlBySoldier(_Origin.SolInfo);
					if (InsertGrid != null)
					{
						SetBatchByEmpty(InsertGrid.i32IDX);
					}

					SetBatchBySolInfo(_Origin.i32GridIDX, _Origin.i64BatchPersonID, _Origin.SolInfo);
				}
			}
			break;
		case eBABELTOWER_CHARSET.MOVE: // 타인 - 제자리, 타인 - 이동
			{
				if (_Origin != null)
				{
					SetBatchByEmpty(_Origin.i32GridIDX);
				}
			}
			break;
		case eBABELTOWER_CHARSET.CHANGE: // 틀린곳 - 타인
			{
				// The moved soldier is drawn before the origin soldier. If both name the same
				// cell, the origin soldier is the one left shown.
				if (_Move != null)
				{
					SetBatchBySolInfo(_Move.i32GridIDX, _Move.i64BatchPersonID, _Move.SolInfo);
				}

				if (_Origin != null)
				{
					SetBatchBySolInfo(_Origin.i32GridIDX, _Origin.i64BatchPersonID, _Origin.SolInfo);
				}
			}
			break;
		case eBABELTOWER_CHARSET.EMPTY: // 배치 - 틀린곳
			{
				if (_Move != null)
				{
					SetBatchByEmpty(_Move.i32GridIDX);
				}

				if (_Origin != null)
				{
					SetBatchBySolInfo(_Origin.i32GridIDX, _Origin.i64BatchPersonID, _Origin.SolInfo);
				}
			}
			break;
		}
	}

	/// <summary>
	/// An emptied slot keeps its grid index but holds a freshly initialised soldier and person ID
	/// 0. It is never null, so callers can read SolInfo without a null check.
	/// </summary>
	private void ChangeBatchDataByEmpty(int _i32GridIDX)
	{
		BatchSolData sData = GetBatchSolData(_i32GridIDX);
		if (sData == null)
			return;

		NkSoldierInfo temp = new NkSoldierInfo();
		temp.Init();
		sData.SolInfo = temp;
		sData.i64BatchPersonID = 0;
	}

	private void ChangeBatchDataBySolInfo(int _i32GridIDX, long _i64PersonID, NkSoldierInfo _SolInfo)
	{
		if (_SolInfo == null)
			return;
		if (_SolInfo.IsValid() == false)
			return;

		BatchSolData sData = GetBatchSolData(_i32GridIDX);
		if (sData == null)
			return;

		sData.SolInfo = _SolInfo;
		sData.i64BatchPersonID = _i64PersonID;
	}

	/// <summary>
	/// Appends a placeholder entry for a cell, in the same empty form that ChangeBatchDataByEmpty
	/// produces.
	/// </summary>
	private void InsertBatchDataByDummy(List<BatchSolData> _lstBatchData, int _i32GridIDX)
	{
		NkSoldierInfo pkSolInfo = new NkSoldierInfo();
		pkSolInfo.Init();

		BatchSolData sData = new BatchSolData();
		sData.i32GridIDX = _i32GridIDX;
		sData.SolInfo = pkSolInfo;
		sData.i64BatchPersonID = 0;
		_lstBatchData.Add(sData);
	}

	private void UpdateBatchSolderETC()
	{
		// 소대원 보유 숫자
		SetSoldierCount(m_eCurSolType);

		// 전투 조합
		SetCombinationDDL(m_eCurBatchMode, m_i32CurSlot_CombinationUnqiue);

		// 소대 공격력
		m_lbFightPower.Text = ANNUALIZED.Convert(GetTotalFightPower(m_eCurBatchMode));

		// 버튼 설정
		m_btnSave.controlIsEnabled = IsChanageBatchSolInfo();
	}

	/// ------ Method ------

	private long GetBatchSolIDFromPlayerPrefs(eSOLDIER_BATCH_MODE _eBatchMode, int _i32SlotIDX, int _i32GridIDX)
	{
		// A missing key yields "0". An unparsable value leaves the result at 0, and 0 is treated
		// as no saved soldier.
		string strSolID = PlayerPrefs.GetString(GetBatchSolIDKeyFromPlayerPrefs(_eBatchMode, _i32SlotIDX, _i32GridIDX), "0");
		long i64SolID = 0;
		long.TryParse(strSolID, out i64SolID);
		return i64SolID;
	}

	private string GetBatchSolIDKeyFromPlayerPrefs(eSOLDIER_BATCH_MODE _eBatchMode, int _i32SlotIDX, int _i32GridIDX)
	{
		// 같은 군대모드는 같은키값으로 참조한다.
		string strBatchMode = _eBatchMode.ToString();
		// All military modes share one key prefix, so their saved layouts are shared.
		if (IsMilitaryBatchMode(_eBatchMode, true))
			strBatchMode = "BATCHMODE_MILITARY";

		// The key is the mode, then slot, then grid, with no separator. For example, mode X, slot
		// 1, grid 12 gives "X112".
		return string.Format("{0}{1}{2}", strBatchMode, _i32SlotIDX.ToString(), _i32GridIDX.ToString());
	}

	/// <summary>
	/// Builds the soldier shown in a cell from placement data. The user's own soldier is returned
	/// as held by the character, ignoring the passed stats. Otherwise a new soldier is built and
	/// tagged with the party or friend person ID it belongs to.
	/// </summary>
	private NkSoldierInfo GetDummySolInfo(long _i64PersonID, long _i64SolID, int _i32CharKind, int _i32CostumeUnique, int _i32FlyLv, long _i64FightPower, long _i64DemiFightPower, bool _bIsCostumeOn)
	{
		// 사용자 정보
		NrPersonInfoUser pkPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (pkPersonInfo == null)
			return null;

		// 특수 조건 유무 플래그
		long i64PartyPersonID = 0;		// 파티정보
		long i64FriendPersonID = 0;		// 전역친구(길드원, 용병친구, 추천친구)

		// 사용자 솔정보
		NkSoldierInfo pkServerSolInfo = null;

		// 사용자 자신의 소대 인 경우
		if (pkPersonInfo.GetPersonID() == _i64PersonID)
		{
			pkServerSolInfo = pkPersonInfo.GetSoldierInfoFromSolID(_i64SolID);
		}
		else
		{
			// 파티원의 소대 인 경우
			for (int i = 0; i < m_PartyInfoData.GetMaxCount(); ++i)
			{
				PartyUserData pUserData = m_PartyInfoData.GetData(i);
				if (pUserData == null)
					continue;

				if (pkPersonInfo.GetPersonID() == _i64PersonID)
					continue;

				if (pUserData.i64PersonID == _i64PersonID)
				{
					i64PartyPersonID = _i64PersonID;
					break;
				}
			}

			// Friend lookup happens only when the person is not a party member. A matching
			// friend's help soldier overrides the passed fight power and costume.
			if (i64PartyPersonID == 0)
			{
				// 월드 리더 친구의 소대 인 경우
				List<USER_FRIEND_INFO> lstWorldSolData = SoldierBatch_SolList.GetAllTypeFriendSolList();
				USER_FRIEND_INFO refInfo = lstWorldSolData.Find(Lhs => (Lhs.FriendHelpSolInfo.i64HelpSolID == _i64SolID));
				if (refInfo != null)
				{
					i64FriendPersonID = refInfo.nPersonID;
					_i64FightPower = refInfo.FriendHelpSolInfo.i32SolFightPower;
					_i32CostumeUnique = refInfo.FriendHelpSolInfo.i32SolFaceCostumeUnique;
				}
			}
		}

		// 이미지 출력
		if (pkServerSolInfo != null)
			return pkServerSolInfo;

		// 배치정보를 받아 솔정보를 만든다
		NkSoldierInfo pkSolInfo = new NkSoldierInfo();
		pkSolInfo.Init();
		pkSolInfo.SetSolID(_i64SolID);
		pkSolInfo.SetCharKind(_i32CharKind);
		pkSolInfo.SetSolSubData(14, _i32CostumeUnique);
		pkSolInfo.SetSolSubData(6, _i64FightPower);
		pkSolInfo.SetSolSubData(19, _i64DemiFightPower);
		// Both terms use the same level. For example, level 3 stores 300003.
		pkSolInfo.SetSolSubData(16, (100000 * _i32FlyLv + _i32FlyLv));
		pkSolInfo.BatchDummy.i64PartyPID = i64PartyPersonID;
		pkSolInfo.BatchDummy.i64FriendPID = i64FriendPersonID;

		if (_bIsCostumeOn == false)
			pkSolInfo.SetSolSubData(13, 32L);

		return pkSolInfo;
	}

	private BatchSolData GetDummyBatchData(long _i64PersonID, int _i32GridIDX, NkSoldierInfo _SolInfo)
	{
		if (_SolInfo == null)
			return null;
		if (_SolInfo.IsValid() == false)
			return null;

		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
			return null;

		// 소대정보를 참조하여 IDX 번호를 참조한다.
		if (_i32GridIDX == 255)
		{
			GridControl pkGridControl = GetGridControlBySoldier(_SolInfo);
			if (pkGridControl == null)
				return null;

			_i32GridIDX = pkGridControl.i32IDX;
		}

		return new BatchSolData()
		{
			SolInfo = _SolInfo,
			i32GridIDX = _i32GridIDX,
			i64BatchPersonID = _i64PersonID
		};
	}

	private BatchSolData GetBatchSolData(int _i32GridIDX)
	{
		if (0 > _i32GridIDX || m_lstBatchSolData.Count <= _i32GridIDX)
			return null;

		return m_lstBatchSolData[_i32GridIDX];
	}

	private BatchSolData GetBatchSolData(NkSoldierInfo _SolInfo)
	{
		if (_SolInfo == null)
			return null;
		if (_SolInfo.IsValid() == false)
			return null;

		// Matches by SolID only, returning the first entry found.
		return m_lstBatchSolData.Find(Lhs => (Lhs.SolInfo.GetSolID() == _SolInfo.GetSolID()));
	}

	/// <summary>
	/// Works on a copy so m_lstBatchSolData keeps its empty placeholders. The list is walked
	/// backwards so RemoveAt does not shift unvisited entries.
	/// </summary>
	private List<BatchSolData> GetNonEmptyBatchSolDataList()
	{
		List<BatchSolData> lstNonEmptyData = new List<BatchSolData>();
		lstNonEmptyData.AddRange(m_lstBatchSolData);

		for (int i = lstNonEmptyData.Count - 1; i >= 0; --i)
		{
			if (!IsUserSolInfo(lstNonEmptyData[i].SolInfo) && !IsFriendSolInfo(lstNonEmptyData[i].SolInfo))
			{
				lstNonEmptyData.RemoveAt(i);
			}
		}

		return lstNonEmptyData;
	}
	
	/// <summary>
	/// Always returns exactly GetMaxGridCount entries, with null for unsaved or no longer owned
	/// soldiers. That fixed length is what the sync mode of SetBatchFromSolInfoList indexes into.
	/// </summary>
	private List<NkSoldierInfo> GetBatchSolInfoListFromPlayerPrefs(eSOLDIER_BATCH_MODE _eBatchMode, int _i32SlotIDX)
	{
		List<NkSoldierInfo> lstSolInfo = new List<NkSoldierInfo>();

		NrPersonInfoUser personInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (personInfo == null)
			return lstSolInfo;

		int i32GridMaxCount = GetMaxGridCount(_eBatchMode);
		for (int i = 0; i < i32GridMaxCount; ++i)
		{
			// 저장된 아이디값을 확인
			long i64SolID = GetBatchSolIDFromPlayerPrefs(_eBatchMode, _i32SlotIDX, i);
			if (i64SolID == 0)
			{
				lstSolInfo.Add(null);
				continue;
			}

			NkSoldierInfo SolInfo = personInfo.GetSoldierInfoFromSolID(i64SolID);
			if (SolInfo == null || SolInfo.IsValid() == false)
			{
				lstSolInfo.Add(null);
				continue;
			}

			lstSolInfo.Add(SolInfo);
		}

		return lstSolInfo;
	}

	/// <summary>
	/// The soldier's current cell and whether the target is occupied pick the state. Not on the
	/// grid gives INSERT_* and already on the grid gives CHANGE or MOVE. A null target means
	/// release.
	/// </summary>
	private eBATCH_SOL_STATE GetBatchState(GridControl _TargetGrid, NkSoldierInfo _SolInfo)
	{
		if (_TargetGrid == null)
			return eBATCH_SOL_STATE.eBATCH_SOL_STATE_RELEASE;

		GridControl originGrid = GetGridControlBySoldier(_SolInfo);
		if (originGrid == null)
		{
			if (_TargetGrid.IsBatch())
			{
				return eBATCH_SOL_STATE.eBATCH_SOL_STATE_INSERT_ORIGIN_SOLDIER;
			}
			else
			{
				return eBATCH_SOL_STATE.eBATCH_SOL_STATE_INSERT_ORIGIN_EMPTY;
			}
		}
		else
		{
			if (_TargetGrid.IsBatch())
			{
				return eBATCH_SOL_STATE.eBATCH_SOL_STATE_CHANGE;
			}
			else
			{
				return eBATCH_SOL_STATE.eBATCH_SOL_STATE_MOVE;
			}
		}
	}

	private bool MakeGrid(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		/// ------- Check -------

		// 그리드 사이즈 체크
		if (!m_dicGridSize.ContainsKey(_eBatchMode))
			return false;

		// 그리드 체크
		if (!SetGridRoot())
			return false;

		// 그리드 개수 체크
		KeyValuePair<int, int> size = m_dicGridSize[_eBatchMode];

		int i32Horizontal = size.Key;
		int i32Vertical = size.Value;

		int i32MaxControl = i32Horizontal * i32Vertical;

		/// ------ Make ------

		for (int i = 0; i < i32MaxControl; i++)
		{
			GameObject gridNode = new GameObject();
			// Each control is attached to its node before the node is named and positioned. The
			// control index equals the dictionary key, and later lookups rely on that.
			if (null == gridNode)
				continue;

			// 컨트롤 생성 및 초기화
			GridControl control = m_OriginGridControl.GetClone();
			control.SetVisible(true);
			control.Initialize(gridNode.transform, i);

			// 노드 생성 및 초기화
			gridNode.name = string.Format("GridNode_{0}", i);

			// 그리드 노드 배치
			gridNode.transform.parent = m_objGridRoot.transform;
			gridNode.transform.localPosition = Vector3.zero;

			// 그리드배치 번호
			Vector2 vPos = GetGridPositoin(size, control, i);

			// 배치
			gridNode.transform.localPosition = new Vector3(vPos.x, vPos.y, -0.001f);

			// 컨트롤 리스트 추가
			m_dicGridControl.Add(i, control);
		}

		return true;
	}

	/// <summary>
	/// Rebuilds the grid for a mode and fits both batch lists to the new cell count. Extra entries
	/// are dropped, missing ones are padded with placeholders, and both are sorted by grid index.
	/// The two lists are assumed to have the same length.
	/// </summary>
	private bool ResetGrid(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		// 그리드 리셋
		m_dicGridControl.Clear();

		// 그리드 생성
		if (!SetGridRoot())
			return false;

		if (!MakeGrid(_eBatchMode))
			return false;

		// Cells are disabled before the data is redrawn, so the later placement skips blocked
		// cells.
		SetGridDisable(_eBatchMode);	// 특수 가능 한 그리드를 참조하여 Disable 시킨다.

		int i32MaxCount = GetMaxGridCount(_eBatchMode);

		// 갱신전 데이터를 참조하여 그리드 수에 벋어나는 경우 제거
		for (int i = m_lstBatchSolData.Count - 1; i >= 0; --i)
		{
			if (i >= i32MaxCount)
			{
				m_lstBatchSolData.RemoveAt(i);
				m_lstCopyBatchSolData.RemoveAt(i);
			}
			else
			{
				if (m_lstBatchSolData[i].SolInfo.IsValid() == false)
				{
					continue;
				}

				SetBatchBySolInfo(m_lstBatchSolData[i].i32GridIDX, m_lstBatchSolData[i].i64BatchPersonID, m_lstBatchSolData[i].SolInfo);
			}
		}

		// 갱신후 비어있는 그리드 수만큼 더미 데이터를 채워준다
		for (int i = m_lstBatchSolData.Count; i < i32MaxCount; ++i)
		{
			// Both lists are padded together so they stay the same length as the grid.
			InsertBatchDataByDummy(m_lstBatchSolData, i);
			InsertBatchDataByDummy(m_lstCopyBatchSolData, i);
		}

		// IDX 기준으로 정렬한다
		m_lstBatchSolData.Sort(delegate(BatchSolData Lhs, BatchSolData Rhs)
		{
			return Lhs.i32GridIDX.CompareTo(Rhs.i32GridIDX);
		}
		);

		m_lstCopyBatchSolData.Sort(delegate(BatchSolData Lhs, BatchSolData Rhs)
		{
			return Lhs.i32GridIDX.CompareTo(Rhs.i32GridIDX);
		}
		);

		return true;
	}

	/// <summary>
	/// Only the two listed modes resize. Two or more party members give 4x5 = 20 cells, otherwise
	/// 4x4 = 16. Returns true only when the size actually changed.
	/// </summary>
	private bool ChangeGridSize(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		if (_eBatchMode != eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER && _eBatchMode != eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING)
			return false;

		// 체크
		if (!m_dicGridSize.ContainsKey(_eBatchMode))
			return false;

		// 참조용 개체
		KeyValuePair<int, int> pair4 = new KeyValuePair<int, int>(4, 4);
		KeyValuePair<int, int> pair5 = new KeyValuePair<int, int>(4, 5);

		KeyValuePair<int, int> itemKey;

		if (2 <= GetPartyCount(_eBatchMode))
			itemKey = pair5;
		else
			itemKey = pair4;

		// 사이즈 체인지
		if (m_dicGridSize[_eBatchMode].Equals(itemKey))
			return false;

		m_dicGridSize[_eBatchMode] = itemKey;

		return true;
	}

	private bool SetGridRoot()
	{
		// 기존 그리드 루트는 제거
		if (null != m_objGridRoot)
			UnityEngine.Object.DestroyImmediate(m_objGridRoot);

		// 그리드 루트 생성
		m_objGridRoot = new GameObject("GridRoot");
		if (null == m_objGridRoot)
			return false;

		// 폼에 배치
		m_objGridRoot.transform.parent = this.InteractivePanel.transform;
		m_objGridRoot.transform.localPosition = Vector3.zero;

		return true;
	}

	private void SetGridDisable(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		int i32MaxCount = GetMaxGridCount(_eBatchMode);

		switch (_eBatchMode)
		{
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD:
			for (int i = 0; i < i32MaxCount; i++)
			{
				if (NrTSingleton<MythRaidManager>.Instance.IsBlockGridForDemigodRaid(eBATTLE_ALLY.BATTLE_ALLY_MY, i) == false)
					continue;
				if (m_dicGridControl.ContainsKey(i) == false)
					continue;

				m_dicGridControl[i].SetDisable(true);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// An unknown mode yields 0 cells, so every loop sized by this count does nothing.
	/// </summary>
	private int GetMaxGridCount(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		if (!m_dicGridSize.ContainsKey(_eBatchMode))
			return 0;

		return m_dicGridSize[_eBatchMode].Key * m_dicGridSize[_eBatchMode].Value;
	}

	private GridControl GetGridControlByIDX(int _i32IDX)
	{
		if (!m_dicGridControl.ContainsKey(_i32IDX))
			return null;

		return m_dicGridControl[_i32IDX];
	}

	private GridControl GetGridControlBySolID(long _i64SolID)
	{
		foreach (var item in m_dicGridControl.Values)
		{
			// Only cells holding a soldier are compared.
			if (!item.IsBatch())
				continue;
			
			NkSoldierInfo SolInfo = item.GetSolInfo();
			if (SolInfo == null)
				continue;

			if (SolInfo.GetSolID() == _i64SolID)
			{
				return item;
			}
		}

		return null;
	}

	private GridControl GetGridControlBySoldier(NkSoldierInfo _SolInfo)
	{
		if (_SolInfo == null)
			return null;
		if (_SolInfo.IsValid() == false)
			return null;

		return GetGridControlBySolID(_SolInfo.GetSolID());
	}
}
