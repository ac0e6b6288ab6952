/*
 * Click handlers for a soldier formation dialog. They cover choosing a save slot, saving it,
 * picking soldiers, and sending the mode-specific battle start request. They also run the party
 * lobby actions (ready, kick, invite, slot type, chat) and the auto-place and reset buttons. Most
 * handlers first check shared state: `m_i32ReflashIDX` must be -1 for input to be accepted,
 * `m_i32CurSlotIDX` names the active slot, and `m_eCurBatchMode` picks the branch.
 * `m_BatchExData.objKey` carries the lobby packet or value that each battle mode needs. The
 * message box callbacks at the end rebuild a button carrying the slot index and call `OnClickSlot`
 * again, so switching slots after a prompt goes through the same checks.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public partial class SoldierBatchDlg : Form
{
	/// <summary>
	/// Converts a grid cell index into a local position. The row is the index modulo
	/// `_GridSize.Key` and the column is the index divided by it. X starts at 135 and moves left as
	/// the column grows; Y moves down as the row grows and is centred on `Key` cell heights.
	/// Example with Key=3, Value=3, cell 100x100 and index 4: row 1, column 1, so x = 135 + 2*100 -
	/// 50 = 285 and y = -panelHeight/2 - 100 - 50 + 150 = -panelHeight/2.
	/// </summary>
	private Vector2 GetGridPositoin(KeyValuePair<int, int> _GridSize, SoldierBatchDlg.GridControl _GridControl, int _i32IDX)
	{
		if (_GridControl == null)
		{
			// Vector3.zero converts implicitly to a zero Vector2.
			return Vector3.zero;
		}
		float value = (float)_GridSize.Value;
		float num = (float)_GridSize.Key;
		value *= _GridControl.GetWidth();
		num *= _GridControl.GetHeight();
		int num2 = _i32IDX % _GridSize.Key;
		int num3 = _i32IDX / _GridSize.Key;
		Vector2 zero = Vector2.zero;
		zero.x += 135f + ((float)_GridSize.Value - (float)num3) * _GridControl.GetWidth() - _GridControl.GetWidth() * 0.5f;
		zero.y += -base.InteractivePanel.height * 0.5f - _GridControl.GetHeight() * (float)num2 - _GridControl.GetHeight() * 0.5f + num * 0.5f;
		return zero;
	}

	private void OnClickSlot(IUIObject _Obj)
	{
		// A value other than -1 in m_i32ReflashIDX blocks slot changes, as it does in the soldier
		// and list handlers.
		if (this.m_i32ReflashIDX != -1)
		{
			return;
		}
		if (!(((IEZDragDrop)_Obj).Data is int))
		{
			return;
		}
		int num = (int)((IEZDragDrop)_Obj).Data;
		// The slot index must lie in [0, GetMaxSlotCount) for the current mode; anything else is
		// ignored.
		if (0 > num || this.GetMaxSlotCount(this.m_eCurBatchMode) <= num)
		{
			return;
		}
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		// The prompt appears only when the current slot has unsaved changes and no message box
		// form is already open. If one is open, the switch goes ahead without asking.
		if (msgBoxUI == null && this.IsChanageBatchSolInfo())
		{
			msgBoxUI = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI);
			string empty = string.Empty;
			// The "count" parameter is the one-based number of the slot being left, not the one
			// clicked.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("393"),
				"count",
				this.m_i32CurSlotIDX + 1
			});
			// Yes saves the current slot and then switches to slot num; No switches to num without
			// saving. Both callbacks receive num as their argument.
			msgBoxUI.SetMsg(new YesDelegate(this.OnClickSaveFromMsgBox), num, new NoDelegate(this.OnClickSlotFromMsgBox), num, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("382"), empty, eMsgType.MB_OK_CANCEL);
			msgBoxUI.Show();
			return;
		}
		// After the index changes, the three Init calls rebuild the difference data, the placed
		// soldiers and the combination info for the new slot, in that order.
		this.m_i32CurSlotIDX = num;
		this.InitDifferentBatchSolInfo(this.m_eCurBatchMode);
		this.InitBatchSolInfo(this.m_eCurBatchMode);
		this.InitCombinationInfo(this.m_eCurBatchMode);
	}

	private void OnClickSave(IUIObject _Obj)
	{
		if (!this.IsChanageBatchSolInfo())
		{
			return;
		}
		// The slot is recorded as the last one used before its contents are saved. The Save button
		// is then re-enabled only if changes remain after saving.
		this.SetLastBatchSlot(this.m_eCurBatchMode, this.m_i32CurSlotIDX);
		this.SaveBatchSolInfo(this.m_eCurBatchMode, this.m_i32CurSlotIDX);
		this.m_btnSave.controlIsEnabled = this.IsChanageBatchSolInfo();
	}

	private void OnClickSoldier(IUIObject _Obj)
	{
		if (!(((IEZDragDrop)_Obj).Data is NkSoldierInfo))
		{
			return;
		}
		NkSoldierInfo nkSoldierInfo = ((IEZDragDrop)_Obj).Data as NkSoldierInfo;
		if (nkSoldierInfo == null)
		{
			return;
		}
		// A soldier can only be picked once a slot is selected (-1 means none).
		if (this.m_i32CurSlotIDX == -1)
		{
			return;
		}
		if (this.m_i32ReflashIDX != -1)
		{
			return;
		}
		// In modes with two or more party members, soldiers already belonging to the party or to a
		// friend are rejected before the click texture is created.
		if (2 <= this.GetPartyCount(this.m_eCurBatchMode))
		{
			if (this.IsPartySolInfo(nkSoldierInfo))
			{
				return;
			}
			if (this.IsFriendSolInfo(nkSoldierInfo))
			{
				return;
			}
		}
		this.CreateClickTexture(nkSoldierInfo);
	}

	public void SetPartyRaidTexture()
	{
	}

	private void OnClickBattleStart(IUIObject _Obj)
	{
		// _Obj may be null when this is called directly; the button click event and touch hiding
		// then are skipped.
		if (_Obj != null)
		{
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)base.WindowID).ToString(), _Obj.gameObject.name);
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
			base.HideTouch(true);
		}
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		// Passing true to IsBattleReady belongs to the start path; the ready button passes false.
		if (!this.IsBattleReady(true))
		{
			return;
		}
		// Party modes need every member ready before the leader can start.
		if (this.IsUsePartyInfo(this.m_eCurBatchMode) && !this.m_PartyInfoData.IsAllReady())
		{
			return;
		}
		// Every branch that sends a soldier list uses only occupied grid cells, in list order, cut
		// off at the packet's fixed size (5, 9 or 6 entries depending on the mode).
		List<SoldierBatchDlg.BatchSolData> nonEmptyBatchSolDataList = this.GetNonEmptyBatchSolDataList();
		switch (this.m_eCurBatchMode)
		{
		case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
		{
			GS_BABELABYSS_GOLOBBY_ACK gS_BABELABYSS_GOLOBBY_ACK = this.m_BatchExData.objKey as GS_BABELABYSS_GOLOBBY_ACK;
			if (gS_BABELABYSS_GOLOBBY_ACK == null)
			{
				return;
			}
			GS_BABELABYSS_START_REQ gS_BABELABYSS_START_REQ = new GS_BABELABYSS_START_REQ();
			gS_BABELABYSS_START_REQ.i32RoomIndex = gS_BABELABYSS_GOLOBBY_ACK.i32RoomIndex;
			gS_BABELABYSS_START_REQ.i16Floor = gS_BABELABYSS_GOLOBBY_ACK.i16Floor;
			for (int i = 0; i < nonEmptyBatchSolDataList.Count; i++)
			{
				if (i >= 5)
				{
					break;
				}
				gS_BABELABYSS_START_REQ.i64SolID[i] = nonEmptyBatchSolDataList[i].SolInfo.GetSolID();
				// This mode sends one-based battle positions (grid index 0 becomes 1); the other
				// modes send the raw grid index.
				gS_BABELABYSS_START_REQ.i8BattlePos[i] = (byte)(nonEmptyBatchSolDataList[i].i32GridIDX + 1);
			}
			gS_BABELABYSS_START_REQ.i32CombinationUnique = this.GetCurrentCombinationUnique();
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELABYSS_START_REQ, gS_BABELABYSS_START_REQ);
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
		{
			if (!(this.m_BatchExData.objKey is short))
			{
				return;
			}
			short num = (short)this.m_BatchExData.objKey;
			GS_NEWGUILD_BOSS_STARTBATTLE_REQ gS_NEWGUILD_BOSS_STARTBATTLE_REQ = new GS_NEWGUILD_BOSS_STARTBATTLE_REQ();
			gS_NEWGUILD_BOSS_STARTBATTLE_REQ.i16Floor = num;
			gS_NEWGUILD_BOSS_STARTBATTLE_REQ.nCombinationUnique = this.GetCurrentCombinationUnique();
			for (int j = 0; j < nonEmptyBatchSolDataList.Count; j++)
			{
				if (j >= 9)
				{
					break;
				}
				gS_NEWGUILD_BOSS_STARTBATTLE_REQ.clSolBatchPosInfo[j].SolID = nonEmptyBatchSolDataList[j].SolInfo.GetSolID();
				gS_NEWGUILD_BOSS_STARTBATTLE_REQ.clSolBatchPosInfo[j].nBattlePos = (byte)nonEmptyBatchSolDataList[j].i32GridIDX;
			}
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_BOSS_STARTBATTLE_REQ, gS_NEWGUILD_BOSS_STARTBATTLE_REQ);
			// After the boss battle request is sent, the local room record for that floor has its
			// play state reset to 0.
			NEWGUILD_MY_BOSS_ROOMINFO guildBossMyRoomInfo = myCharInfo.GetGuildBossMyRoomInfo(num);
			if (guildBossMyRoomInfo != null)
			{
				guildBossMyRoomInfo.ui8PlayState = 0;
			}
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
		{
			if (!(this.m_BatchExData.objKey is int))
			{
				return;
			}
			int num2 = (int)this.m_BatchExData.objKey;
			GS_CHARACTER_DAILYDUNGEON_SET_REQ gS_CHARACTER_DAILYDUNGEON_SET_REQ = new GS_CHARACTER_DAILYDUNGEON_SET_REQ();
			gS_CHARACTER_DAILYDUNGEON_SET_REQ.i8Diff = (sbyte)num2;
			gS_CHARACTER_DAILYDUNGEON_SET_REQ.i32DayOfWeek = NrTSingleton<DailyDungeonManager>.Instance.GetDayOfWeek();
			gS_CHARACTER_DAILYDUNGEON_SET_REQ.i8IsReset = 0;
			gS_CHARACTER_DAILYDUNGEON_SET_REQ.nCombinationUnique = this.GetCurrentCombinationUnique();
			for (int k = 0; k < nonEmptyBatchSolDataList.Count; k++)
			{
				if (k >= 6)
				{
					break;
				}
				gS_CHARACTER_DAILYDUNGEON_SET_REQ.clSolBatchPosInfo[k].SolID = nonEmptyBatchSolDataList[k].SolInfo.GetSolID();
				gS_CHARACTER_DAILYDUNGEON_SET_REQ.clSolBatchPosInfo[k].nBattlePos = (byte)nonEmptyBatchSolDataList[k].i32GridIDX;
			}
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_SET_REQ, gS_CHARACTER_DAILYDUNGEON_SET_REQ);
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD:
		{
			// Every child under the audio root is destroyed before the raid start is sent.
			if (null != BugFixAudio.PlayOnceRoot)
			{
				int childCount = BugFixAudio.PlayOnceRoot.transform.childCount;
				for (int l = 0; l < childCount; l++)
				{
					Transform child = BugFixAudio.PlayOnceRoot.transform.GetChild(l);
					if (child != null)
					{
						UnityEngine.Object.Destroy(child.gameObject);
					}
				}
			}
			GS_MYTHRAID_GOLOBBY_ACK gS_MYTHRAID_GOLOBBY_ACK = this.m_BatchExData.objKey as GS_MYTHRAID_GOLOBBY_ACK;
			if (gS_MYTHRAID_GOLOBBY_ACK == null)
			{
				return;
			}
			GS_MYTHRAID_START_REQ gS_MYTHRAID_START_REQ = new GS_MYTHRAID_START_REQ();
			// Raid and tower starts send only the room, the caller's person ID and the
			// combination. No soldier list is sent from here.
			gS_MYTHRAID_START_REQ.nMythRaidRoomIndex = this.m_PartyInfoData.i32RoomIndex;
			gS_MYTHRAID_START_REQ.nPersonID = myCharInfo.m_PersonID;
			gS_MYTHRAID_START_REQ.nCombinationUnique = this.GetCurrentCombinationUnique();
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_MYTHRAID_START_REQ, gS_MYTHRAID_START_REQ);
			// Difficulty 2 or 3 also sends the challenge success packet, but only while that
			// challenge is not yet complete.
			if (gS_MYTHRAID_GOLOBBY_ACK.enumDifficulty == 2 || gS_MYTHRAID_GOLOBBY_ACK.enumDifficulty == 3)
			{
				if (!NrTSingleton<ChallengeManager>.Instance.IsChallengeQuestComplete(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_MYTHRAID_MYTH, ChallengeManager.TYPE.CHALLENGE_CONTINUE))
				{
					NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_MYTHRAID_MYTH);
				}
			}
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
		case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
		{
			GS_BABELTOWER_START_REQ gS_BABELTOWER_START_REQ = new GS_BABELTOWER_START_REQ();
			gS_BABELTOWER_START_REQ.nBabelRoomIndex = this.m_PartyInfoData.i32RoomIndex;
			gS_BABELTOWER_START_REQ.nPersonID = myCharInfo.m_PersonID;
			gS_BABELTOWER_START_REQ.nCombinationUnique = this.GetCurrentCombinationUnique();
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELTOWER_START_REQ, gS_BABELTOWER_START_REQ);
			NrTSingleton<FiveRocksEventManager>.Instance.BabelTowerParty(this.GetPartyCount(this.m_eCurBatchMode));
			string text = string.Empty;
			if (this.m_eCurBatchMode == eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER)
			{
				GS_BABELTOWER_GOLOBBY_ACK gS_BABELTOWER_GOLOBBY_ACK = this.m_BatchExData.objKey as GS_BABELTOWER_GOLOBBY_ACK;
				if (gS_BABELTOWER_GOLOBBY_ACK != null)
				{
					// Floor type 2 stores the hard floor keys and type 1 the normal ones. Type 3
					// stores only the type itself; any other type stores nothing.
					switch (gS_BABELTOWER_GOLOBBY_ACK.i16babel_floortype)
					{
					case 2:
						PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELFLOOR_HARD, (int)gS_BABELTOWER_GOLOBBY_ACK.babel_floor);
						PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR_HARD, (int)gS_BABELTOWER_GOLOBBY_ACK.babel_subfloor);
						break;
					case 1:
						PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELFLOOR, (int)gS_BABELTOWER_GOLOBBY_ACK.babel_floor);
						PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR, (int)gS_BABELTOWER_GOLOBBY_ACK.babel_subfloor);
						break;
					case 3:
						PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELTYPE, (int)gS_BABELTOWER_GOLOBBY_ACK.i16babel_floortype);
						break;
					}
				}
				text = "Babel JoinPlayer";
			}
			else
			{
				text = "BountyHunt JoinPlayer";
			}
			// Each other party member's person ID is saved under the prefix plus the slot index,
			// for example "Babel JoinPlayer2" for slot 2. Empty slots (ID 0 or less) and the local
			// player are skipped.
			for (int m = 0; m < this.m_PartyInfoData.GetMaxCount(); m++)
			{
				SoldierBatchDlg.PartyUserData data = this.m_PartyInfoData.GetData(m);
				if (data != null)
				{
					if (0L < data.i64PersonID)
					{
						if (myCharInfo.m_PersonID != data.i64PersonID)
						{
							PlayerPrefs.SetString(text + m, data.i64PersonID.ToString());
						}
					}
				}
			}
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
		{
			// The array is sized to the full occupied list, but at most the first five entries are
			// filled. The manager gets the positions first, auto battle is turned off, and then
			// the start request is sent.
			clTempBattlePos[] array = new clTempBattlePos[nonEmptyBatchSolDataList.Count];
			for (int n = 0; n < nonEmptyBatchSolDataList.Count; n++)
			{
				if (n >= 5)
				{
					break;
				}
				array[n] = new clTempBattlePos();
				array[n].m_nSolID = nonEmptyBatchSolDataList[n].SolInfo.GetSolID();
				array[n].m_nCharKind = nonEmptyBatchSolDataList[n].SolInfo.GetCharKind();
				array[n].m_nBattlePos = (byte)nonEmptyBatchSolDataList[n].i32GridIDX;
			}
			NrTSingleton<NewExplorationManager>.Instance.SetBattlePos(array);
			NrTSingleton<NewExplorationManager>.Instance.SetAutoBattle(false, false, false);
			NrTSingleton<NewExplorationManager>.Instance.Send_GS_NEWEXPLORATION_START_REQ(array, this.GetCurrentCombinationUnique());
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
		{
			GS_MINE_MILITARY_GET_ACK gS_MINE_MILITARY_GET_ACK = this.m_BatchExData.objKey as GS_MINE_MILITARY_GET_ACK;
			if (gS_MINE_MILITARY_GET_ACK == null)
			{
				return;
			}
			GS_SET_SOLDIER_MILITARY_REQ gS_SET_SOLDIER_MILITARY_REQ = new GS_SET_SOLDIER_MILITARY_REQ();
			// Mode 0 marks a mine deployment; the kings war branch reuses the same packet with
			// mode 1.
			gS_SET_SOLDIER_MILITARY_REQ.m_nMode = 0;
			gS_SET_SOLDIER_MILITARY_REQ.m_nGuildID = NrTSingleton<NewGuildManager>.Instance.GetGuildID();
			gS_SET_SOLDIER_MILITARY_REQ.m_nMineID = gS_MINE_MILITARY_GET_ACK.i64MineID;
			gS_SET_SOLDIER_MILITARY_REQ.m_nMineGrade = gS_MINE_MILITARY_GET_ACK.m_nMineGrade;
			gS_SET_SOLDIER_MILITARY_REQ.nCombinationUnique = this.GetCurrentCombinationUnique();
			for (int num3 = 0; num3 < nonEmptyBatchSolDataList.Count; num3++)
			{
				if (num3 >= 5)
				{
					break;
				}
				gS_SET_SOLDIER_MILITARY_REQ.MilitaryInfo[num3].SolID = nonEmptyBatchSolDataList[num3].SolInfo.GetSolID();
				gS_SET_SOLDIER_MILITARY_REQ.MilitaryInfo[num3].SolPosType = (byte)nonEmptyBatchSolDataList[num3].i32GridIDX;
				gS_SET_SOLDIER_MILITARY_REQ.MilitaryInfo[num3].MilitaryUnique = 0;
			}
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SET_SOLDIER_MILITARY_REQ, gS_SET_SOLDIER_MILITARY_REQ);
			// A scene change is reserved for this mine and guild using the last search mode, and
			// then the formation form is closed.
			NrTSingleton<MineManager>.Instance.SetReserveSceneChangePacket(gS_MINE_MILITARY_GET_ACK.m_nMineGrade, gS_MINE_MILITARY_GET_ACK.i64MineID, NrTSingleton<NewGuildManager>.Instance.GetGuildID(), NrTSingleton<MineManager>.Instance.m_eLastSearchMode, true);
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_MINE_FORMATION_DLG);
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
		{
			GS_KINGSWAR_CHALLENGE_ACK gS_KINGSWAR_CHALLENGE_ACK = this.m_BatchExData.objKey as GS_KINGSWAR_CHALLENGE_ACK;
			if (gS_KINGSWAR_CHALLENGE_ACK == null)
			{
				return;
			}
			KingsWarCastleInfo castleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(gS_KINGSWAR_CHALLENGE_ACK.i16CastleDataID);
			if (castleInfo == null)
			{
				return;
			}
			GS_SET_SOLDIER_MILITARY_REQ gS_SET_SOLDIER_MILITARY_REQ2 = new GS_SET_SOLDIER_MILITARY_REQ();
			gS_SET_SOLDIER_MILITARY_REQ2.m_nMode = 1;
			gS_SET_SOLDIER_MILITARY_REQ2.m_nGuildID = NrTSingleton<NewGuildManager>.Instance.GetGuildID();
			// The castle data ID and castle grade go into the mine ID and mine grade fields of the
			// shared packet.
			gS_SET_SOLDIER_MILITARY_REQ2.m_nMineID = gS_KINGSWAR_CHALLENGE_ACK.i16CastleDataID;
			gS_SET_SOLDIER_MILITARY_REQ2.m_nMineGrade = (byte)castleInfo.DetailData.m_CastleGrade;
			gS_SET_SOLDIER_MILITARY_REQ2.nCombinationUnique = this.GetCurrentCombinationUnique();
			KingsWar_Battle_PotionSlot_DLG kingsWar_Battle_PotionSlot_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_POTION_SLOT_DLG) as KingsWar_Battle_PotionSlot_DLG;
			if (kingsWar_Battle_PotionSlot_DLG != null)
			{
				// Potion slot 0 carries the attack potion and slot 1 the defense potion, each
				// filled only when its count is positive.
				if (0 < kingsWar_Battle_PotionSlot_DLG.m_AttackPotionNum)
				{
					gS_SET_SOLDIER_MILITARY_REQ2.i32ItemNum[0] = kingsWar_Battle_PotionSlot_DLG.m_AttackPotionNum;
					gS_SET_SOLDIER_MILITARY_REQ2.i32ItemUnique[0] = kingsWar_Battle_PotionSlot_DLG.m_AttackPotionUnique;
				}
				if (0 < kingsWar_Battle_PotionSlot_DLG.m_DefensePotionNum)
				{
					gS_SET_SOLDIER_MILITARY_REQ2.i32ItemNum[1] = kingsWar_Battle_PotionSlot_DLG.m_DefensePotionNum;
					gS_SET_SOLDIER_MILITARY_REQ2.i32ItemUnique[1] = kingsWar_Battle_PotionSlot_DLG.m_DefensePotionUnique;
				}
			}
			for (int num4 = 0; num4 < nonEmptyBatchSolDataList.Count; num4++)
			{
				if (num4 >= 5)
				{
					break;
				}
				gS_SET_SOLDIER_MILITARY_REQ2.MilitaryInfo[num4].SolID = nonEmptyBatchSolDataList[num4].SolInfo.GetSolID();
				gS_SET_SOLDIER_MILITARY_REQ2.MilitaryInfo[num4].SolPosType = (byte)nonEmptyBatchSolDataList[num4].i32GridIDX;
				gS_SET_SOLDIER_MILITARY_REQ2.MilitaryInfo[num4].MilitaryUnique = 0;
			}
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SET_SOLDIER_MILITARY_REQ, gS_SET_SOLDIER_MILITARY_REQ2);
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_MINE_FORMATION_DLG);
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
			// This mode sends nothing here but still reaches the common steps after the switch.
			break;
		case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
		{
			if (!(this.m_BatchExData.objKey is TIMEDUNGEON_ENTERINFO))
			{
				return;
			}
			TIMEDUNGEON_ENTERINFO tIMEDUNGEON_ENTERINFO = this.m_BatchExData.objKey as TIMEDUNGEON_ENTERINFO;
			if (tIMEDUNGEON_ENTERINFO == null)
			{
				return;
			}
			GS_TIMEDUNGEON_START_REQ gS_TIMEDUNGEON_START_REQ = new GS_TIMEDUNGEON_START_REQ();
			gS_TIMEDUNGEON_START_REQ.i8TimeDungeonUnique = tIMEDUNGEON_ENTERINFO.i8TimeDungeionUnique;
			gS_TIMEDUNGEON_START_REQ.i8TimeDungeonLevel = tIMEDUNGEON_ENTERINFO.i8TimeDungeionLevel;
			gS_TIMEDUNGEON_START_REQ.i32CombinationUnique = this.GetCurrentCombinationUnique();
			for (int num5 = 0; num5 < nonEmptyBatchSolDataList.Count; num5++)
			{
				if (num5 >= 6)
				{
					break;
				}
				gS_TIMEDUNGEON_START_REQ.arri64SolID[num5] = nonEmptyBatchSolDataList[num5].SolInfo.GetSolID();
				gS_TIMEDUNGEON_START_REQ.arri64BattlePos[num5] = (byte)nonEmptyBatchSolDataList[num5].i32GridIDX;
			}
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_TIMEDUNGEON_START_REQ, gS_TIMEDUNGEON_START_REQ);
			// The stage is told the battle runs in time dungeon mode after the request is sent.
			StageWorld.BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON;
			break;
		}
		}
		// Reached only when no branch returned early. It records the slot as last used, marks the
		// dialog as in battle and calls MuteSound(false).
		this.SetLastBatchSlot(this.m_eCurBatchMode, this.m_i32CurSlotIDX);
		this.m_bIsInBattle = true;
		UIDataManager.MuteSound(false);
	}

	private void OnClickBattleReady(IUIObject _Obj)
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		// The local player must have an entry in the party data before ready can be toggled.
		SoldierBatchDlg.PartyUserData dataByPersonID = this.m_PartyInfoData.GetDataByPersonID(myCharInfo.m_PersonID);
		if (dataByPersonID == null)
		{
			return;
		}
		if (!this.IsBattleReady(false))
		{
			return;
		}
		switch (this.m_eCurBatchMode)
		{
		case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
		case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
		{
			GS_BABELTOWER_READY_REQ gS_BABELTOWER_READY_REQ = new GS_BABELTOWER_READY_REQ();
			gS_BABELTOWER_READY_REQ.nBabelRoomIndex = this.m_PartyInfoData.i32RoomIndex;
			gS_BABELTOWER_READY_REQ.nPersonID = myCharInfo.m_PersonID;
			// The request asks for the opposite of the current local ready flag, so each click
			// toggles it.
			gS_BABELTOWER_READY_REQ.bReady = !this.m_PartyInfoData.IsMyReady();
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BABELTOWER_READY_REQ, gS_BABELTOWER_READY_REQ);
			break;
		}
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD:
		{
			GS_MYTHRAID_READY_REQ gS_MYTHRAID_READY_REQ = new GS_MYTHRAID_READY_REQ();
			gS_MYTHRAID_READY_REQ.nMythRaidRoomIndex = this.m_PartyInfoData.i32RoomIndex;
			gS_MYTHRAID_READY_REQ.nPersonID = myCharInfo.m_PersonID;
			gS_MYTHRAID_READY_REQ.bReady = !this.m_PartyInfoData.IsMyReady();
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_MYTHRAID_READY_REQ, gS_MYTHRAID_READY_REQ);
			break;
		}
		}
	}

	private void OnClickChangeSolList(IUIObject _Obj)
	{
		if (this.m_i32ReflashIDX != -1)
		{
			return;
		}
		// Toggles between the user's own soldiers and guest soldiers, then rebuilds the list and
		// its related display.
		this.m_eCurSolType = ((this.m_eCurSolType != SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER) ? SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_USER : SoldierBatchDlg.eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_GUEST);
		this.SetUserSoldierList(this.m_eCurBatchMode, this.m_eCurSolType);
		this.UpdateBatchSolderETC();
	}

	private void OnClickCombination(IUIObject _Obj)
	{
		// An already open combination form is left alone; a new one is opened only when none
		// exists.
		SolCombination_Dlg solCombination_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLCOMBINATION_DLG) as SolCombination_Dlg;
		if (solCombination_Dlg != null)
		{
			return;
		}
		solCombination_Dlg = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLCOMBINATION_DLG) as SolCombination_Dlg);
		if (solCombination_Dlg == null)
		{
			return;
		}
		// Picking a row in the combination form calls SetBatchFromCombinationQueue on this dialog.
		solCombination_Dlg._solCombinationRowItemMaker.SetOption(new SolCombination_Dlg.SoldierBatchCllback(this.SetBatchFromCombinationQueue), true);
		solCombination_Dlg.MakeCombinationSolUI(this.GetUserSolKindList(this.m_eCurBatchMode), -1);
		solCombination_Dlg.SetScreenCenter();
	}

	private void OnClickChangeCombination(IUIObject _Obj)
	{
		// The chosen combination is stored in the field, shown in the dropdown and recorded for
		// the current slot. The Save button then reflects whether the slot now differs from what
		// was saved.
		this.m_i32CurSlot_CombinationUnqiue = this.GetCurrentCombinationUnique();
		this.SetCombinationDDL(this.m_eCurBatchMode, this.m_i32CurSlot_CombinationUnqiue);
		this.SetSelectCombinationUnique(this.m_i32CurSlotIDX, this.m_i32CurSlot_CombinationUnqiue);
		this.m_btnSave.controlIsEnabled = this.IsChanageBatchSolInfo();
	}

	private void OnClickForcedOut(IUIObject _Obj)
	{
		if (!(((IEZDragDrop)_Obj).Data is int))
		{
			return;
		}
		int num = (int)((IEZDragDrop)_Obj).Data;
		// Kicks apply only to party slots 0 to 3.
		if (0 > num || 4 <= num)
		{
			return;
		}
		SoldierBatchDlg.PartyUserData data = this.m_PartyInfoData.GetData(num);
		if (data == null)
		{
			return;
		}
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBoxUI == null)
		{
			return;
		}
		string empty = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("82"),
			"targetname",
			TKString.NEWString(data.arrCharName)
		});
		// Confirming passes the slot index to OnClickForcedOutFromMsgBox; the prompt text names
		// the target character.
		msgBoxUI.SetMsg(new YesDelegate(this.OnClickForcedOutFromMsgBox), num, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("72"), empty, eMsgType.MB_OK_CANCEL, 2);
	}

	private void OnClickPartyUserSlot(IUIObject _Obj)
	{
		if (!(((IEZDragDrop)_Obj).Data is int))
		{
			return;
		}
		int index = (int)((IEZDragDrop)_Obj).Data;
		SoldierBatchDlg.PartyUserControl control = this.m_PartyInfoData.GetControl(index);
		if (control == null)
		{
			return;
		}
		// The new slot type comes from the key of the item selected in that slot's dropdown, which
		// must be a byte. It is cast straight to ePARTY_SLOT_TYPE.
		UnityForms.ListItem listItem = ((ControlBase)control.ddlSlot.SelectedItem).Data as UnityForms.ListItem;
		if (listItem == null)
		{
			return;
		}
		if (!(listItem.Key is byte))
		{
			return;
		}
		byte b = (byte)listItem.Key;
		this.RequestChangePartySlot(this.m_eCurBatchMode, (SoldierBatchDlg.ePARTY_SLOT_TYPE)b, index);
	}

	private void OnClickGuardianAngel(IUIObject _Obj)
	{
		if (!(((IEZDragDrop)_Obj).Data is int))
		{
			return;
		}
		int slotIDX = (int)((IEZDragDrop)_Obj).Data;
		SoldierBatchDlg.PartyUserData data = this.m_PartyInfoData.GetData(slotIDX);
		if (data == null)
		{
			return;
		}
		// Only the local player's own party slot reacts; clicks on other members' slots are
		// ignored.
		if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID != data.i64PersonID)
		{
			return;
		}
		this.RequestGuardianAngel(-1);
	}

	private void OnClickChat(IUIObject _Obj)
	{
		if (!this.IsUsePartyInfo(this.m_eCurBatchMode))
		{
			return;
		}
		// The friend list and memo forms are closed first, and then world chat is toggled. Opening
		// it also hides the chat notice.
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOCIAL_FRIENDLIST_DLG);
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOCIAL_MEMO_DLG);
		if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.WORLDCHAT_DLG))
		{
			this.m_bxChatNotify.Visible = false;
			NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.WORLDCHAT_DLG);
		}
		else
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.WORLDCHAT_DLG);
		}
	}

	private void OnClickInvite(IUIObject _Obj)
	{
		if (!this.IsUsePartyInfo(this.m_eCurBatchMode))
		{
			return;
		}
		// A full party shows a notice and sends nothing.
		if (this.m_PartyInfoData.IsFull())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("306"), SYSTEM_MESSAGE_TYPE.NORMAL_OK);
			return;
		}
		int maxCount = this.m_PartyInfoData.GetMaxCount();
		// The first non-leader slot whose type is 0 is switched to the friend type, and the loop
		// stops there. The guild info request is sent whether or not such a slot was found.
		for (int i = 0; i < maxCount; i++)
		{
			SoldierBatchDlg.PartyUserData data = this.m_PartyInfoData.GetData(i);
			if (data != null)
			{
				if (data.i64PersonID != this.m_PartyInfoData.i64LeaderPersonID)
				{
					if (data.i8SlotType == 0)
					{
						this.RequestChangePartySlot(this.m_eCurBatchMode, SoldierBatchDlg.ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_FRIEND, i);
						break;
					}
				}
			}
		}
		NrTSingleton<NewGuildManager>.Instance.Send_GS_NEWGUILD_INFO_REQ(0);
	}

	private void OnClickAutoBatch(IUIObject _Obj)
	{
		// Party modes copy between m_lstCopyBatchSolData and m_lstBatchSolData before clearing,
		// and copy back the other way after placing. This keeps the two lists in step around the
		// rebuild.
		if (this.IsUsePartyInfo(this.m_eCurBatchMode))
		{
			this.CopyBatchData(this.m_lstCopyBatchSolData, this.m_lstBatchSolData);
		}
		this.ClearBatchData(this.m_eCurBatchMode);
		this.SetBatchFromSolInfoList(this.GetUserSoldierList(this.m_eCurBatchMode), false);
		if (this.IsUsePartyInfo(this.m_eCurBatchMode))
		{
			this.CopyBatchData(this.m_lstBatchSolData, this.m_lstCopyBatchSolData);
		}
		// Only non-party modes refresh the soldier list and related display here.
		if (!this.IsUsePartyInfo(this.m_eCurBatchMode))
		{
			this.UpdatetUserSoldierListItem();
			this.UpdateBatchSolderETC();
		}
		// The click is reported to the event condition handler with this window's ID and the
		// button's object name.
		NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)base.WindowID).ToString(), _Obj.gameObject.name);
		NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
	}

	private void OnClickAutoBattle(IUIObject _Obj)
	{
		Battle.Send_GS_BATTLE_AUTO_REQ();
	}

	private void OnClickInitiative(IUIObject _Obj)
	{
		List<SoldierBatchDlg.BatchSolData> nonEmptyBatchSolDataList = this.GetNonEmptyBatchSolDataList();
		// With no soldier placed, a notice is shown and the initiative form is not opened.
		if (0 >= nonEmptyBatchSolDataList.Count)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("740"), SYSTEM_MESSAGE_TYPE.NORMAL_OK);
			return;
		}
		InitiativeSetDlg initiativeSetDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITIATIVESET_DLG) as InitiativeSetDlg;
		if (initiativeSetDlg == null)
		{
			initiativeSetDlg = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INITIATIVESET_DLG) as InitiativeSetDlg);
			if (initiativeSetDlg != null)
			{
				List<NkSoldierInfo> list = new List<NkSoldierInfo>();
				// Only soldiers that belong to the user are passed on; guest or party soldiers in
				// the formation are left out.
				for (int i = 0; i < nonEmptyBatchSolDataList.Count; i++)
				{
					if (this.IsUserSolInfo(nonEmptyBatchSolDataList[i].SolInfo))
					{
						list.Add(nonEmptyBatchSolDataList[i].SolInfo);
					}
				}
				initiativeSetDlg.SetBatchSolList(list);
				// The initiative form's Z is set to this dialog's Z minus 2.
				initiativeSetDlg.SetLocationZ(base.GetLocationZ() - 2f);
			}
		}
	}

	private void OnClickBatchReset(IUIObject _Obj)
	{
		// Uses the same copy-clear-copy order as OnClickAutoBatch, but without placing soldiers
		// between the copies.
		if (this.IsUsePartyInfo(this.m_eCurBatchMode))
		{
			this.CopyBatchData(this.m_lstCopyBatchSolData, this.m_lstBatchSolData);
		}
		this.ClearBatchData(this.m_eCurBatchMode);
		if (this.IsUsePartyInfo(this.m_eCurBatchMode))
		{
			this.CopyBatchData(this.m_lstBatchSolData, this.m_lstCopyBatchSolData);
		}
		if (!this.IsUsePartyInfo(this.m_eCurBatchMode))
		{
			this.UpdateBatchSolderETC();
			this.UpdatetUserSoldierListItem();
		}
	}

	private void MakeCompleteUserSolList(IUIObject _Obj)
	{
		this.UpdatetUserSoldierListItem();
	}

	private void OnClickSlotFromMsgBox(object _Obj)
	{
		if (!(_Obj is int))
		{
			return;
		}
		// The index is wrapped in a new button so OnClickSlot can read it through IEZDragDrop.Data
		// and run its usual checks.
		UnityForms.Button button = new UnityForms.Button();
		button.Data = (int)_Obj;
		this.OnClickSlot(button);
	}

	private void OnClickSaveFromMsgBox(object _Obj)
	{
		if (!(_Obj is int))
		{
			return;
		}
		// Saves the current slot first, with a null sender, and then switches to the slot chosen
		// before the prompt.
		this.OnClickSave(null);
		UnityForms.Button button = new UnityForms.Button();
		button.Data = (int)_Obj;
		this.OnClickSlot(button);
	}
}
