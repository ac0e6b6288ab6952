/*
 * Partial of the soldier deployment form that fills the dragged-soldier info labels and the
 * combination drop-down, lays out the function buttons, and builds the monster panel, the party
 * panel and the slot selection. The chosen combination is saved to PlayerPrefs as a sort number
 * from NrSolCombinationSkillInfoManager, not as the unique key, and is turned back into a key when
 * read. The party panel has three steps: InitPartyInfo binds the per-member controls,
 * UpdatePartyUserControl redraws them from m_PartyInfoData, and CheckPartyReflashState starts
 * reloads whose spinner SetReflashState and UpdatePartyLoading drive. The methods share
 * m_eCurBatchMode, m_i32CurSlotIDX, m_PartyInfoData and m_i32ReflashIDX.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

/// <summary>
/// 캐릭터 출격 폼
/// </summary>
public partial class SoldierBatchDlg : Form
{
	/// <summary>
	/// With no clicked soldier, only the help text shows and the three detail labels are hidden.
	/// With one, it shows name and level, type and one skill. Each early return below comes after
	/// the labels were blanked and made visible, so a failed lookup leaves them visible but empty.
	/// </summary>
	private void SetDragSolInfo(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		bool bIsDragSol = (null != m_dtClickSoldier);

		m_lbBatchHelp.Visible = !bIsDragSol;
		m_lbBatchSolName.Visible = bIsDragSol;
		m_lbBatchSolType.Visible = bIsDragSol;
		m_lbBatchSolSkill.Visible = bIsDragSol;

		m_lbBatchHelp.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("991");
		m_lbBatchSolName.Text = string.Empty;
		m_lbBatchSolType.Text = string.Empty;
		m_lbBatchSolSkill.Text = string.Empty;

		if (bIsDragSol)
		{
			if (false == m_dtClickSoldier.Data is NkSoldierInfo)
				return;

			NkSoldierInfo kInfo = m_dtClickSoldier.Data as NkSoldierInfo;
			if (null == kInfo)
				return;

			if (null == kInfo.GetCharKindInfo())
				return;

			List<BATTLESKILL_TRAINING> battleSkillList = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillTrainingGroup(kInfo);
			if (null == battleSkillList)
				return;

			// For a soldier not yet deployed, the fight power label previews the total with this
			// soldier added. Military modes add GetFightPower and other modes add
			// GetTotalFightPower. Example: a current total of 1000 plus a soldier of 250 shows
			// ANNUALIZED.Convert(1250).
			if (false == IsBatchSolInfo(kInfo))
			{
				long i64TotalFightPower = GetTotalFightPower(_eBatchMode);
				if (IsMilitaryBatchMode(_eBatchMode, true))
				{
					i64TotalFightPower += (long)kInfo.GetFightPower();
				}
				else
				{
					i64TotalFightPower += (long)kInfo.GetTotalFightPower();
				}
				m_lbFightPower.Text = ANNUALIZED.Convert(i64TotalFightPower);
			}

			// Level 정보
			string sText = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("567"), "targetname", kInfo.GetName(), "count", kInfo.GetLevel() });
			m_lbBatchSolName.Text = sText;

			sText = string.Empty;
			// The kind's default attack type picks SoldierSpec1, and any other type picks
			// SoldierSpec2. The spec text goes into the parameter array before ReplaceParam
			// overwrites sText with the filled "992" template.
			if (kInfo.GetCharKindInfo().GetCHARKIND_ATTACKINFO().ATTACKTYPE == kInfo.GetAttackInfo().ATTACKTYPE)
				sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kInfo.GetCharKindInfo().GetCHARKIND_INFO().SoldierSpec1);
			else
				sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kInfo.GetCharKindInfo().GetCHARKIND_INFO().SoldierSpec2);

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("992"), "type", sText });
			m_lbBatchSolType.Text = sText;

			m_lbBatchSolSkill.Text = string.Empty;

			// Only the first qualifying skill is shown, then the loop breaks. When a costume is
			// equipped, a skill qualifies only if it equals the costume's m_SkillUnique. A costume
			// unique of 0 or less, or missing costume data, skips every skill, so the label stays
			// empty.
			for (int j = 0; j < battleSkillList.Count; j++)
			{
				int nSkillUnique = battleSkillList[j].m_nSkillUnique;
				BATTLESKILL_BASE skillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(nSkillUnique);
				if (null == skillBase)
				{
					continue;
				}

				if (kInfo.IsCostumeEquip())
				{
					int nCostumeUnique = (int)kInfo.GetSolSubData(GAME.eSOL_SUBDATA.COSTUME);
					if (0 >= nCostumeUnique)
					{
						continue;
					}

					CharCostumeInfo_Data costumeData = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(nCostumeUnique);
					if (null == costumeData)
					{
						continue;
					}

					if (costumeData.m_SkillUnique != nSkillUnique)
					{
						continue;
					}
				}

				sText = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1292"), "skillname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey), "skilllevel", kInfo.GetBattleSkillLevel(skillBase.m_nSkillUnique) });
				m_lbBatchSolSkill.Text = sText;
				break;
			}
		}
	}

	/// <summary>
	/// Rebuilds the drop-down from the combinations that are serviceable for the kinds deployed
	/// now. Each row's Key is the combination unique, and its text is the state colour prefix
	/// followed by the title text.
	/// </summary>
	private void SetCombinationDDL(eSOLDIER_BATCH_MODE _eBatchMode, int _i32CombinationUnique)
	{
		Dictionary<int, GAME.eSOLCOMBINATION_STATE> dicServiceable = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetServiceableCombinationDic(GetBatchSolKindList());

		m_ddlCombination.SetViewArea(dicServiceable.Count);
		m_ddlCombination.Clear();

		foreach (var Servicelist in dicServiceable)
		{
			// 1. 리스트아이템 데이터 정보를 세팅
			ListItem item = new ListItem();
			item.Key = Servicelist.Key;

			// 2. 리스트아이템에 내용 텍스트 세팅
			string strTitle = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetTitleColorByState(Servicelist.Value);
			string Combname = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetTextTitleKeyByUniqeKey(Servicelist.Key);
			item.SetColumnStr(0, strTitle + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(Combname));

			m_ddlCombination.Add(item);
		}

		m_ddlCombination.RepositionItems();
		m_ddlCombination.SetFirstItem();

		// Takes the first int key as i32FirstUnique and moves the selection to the row whose key
		// equals _i32CombinationUnique. Example: keys 5, 8, 12 and a request for 8 give
		// i32FirstUnique 5 and SetIndex(1). If no row matches, the row set by SetFirstItem stays
		// selected.
		int i32FirstUnique = -1;
		for (int j = 0; j < m_ddlCombination.Count; ++j)
		{
			UIListItemContainer cont = m_ddlCombination.GetItem(j);
			if (null == cont)
			{
				continue;
			}

			ListItem listItem = cont.Data as ListItem;
			if (null == listItem)
			{
				continue;
			}

			if (false == listItem.Key is int)
			{
				continue;
			}

			if (i32FirstUnique == -1)
			{
				i32FirstUnique = (int)listItem.Key;
			}

			if (_i32CombinationUnique != (int)listItem.Key)
			{
				continue;
			}

			m_ddlCombination.SetIndex(j);
			break;
		}

		// The value stored is i32FirstUnique, so it is the key of the first row, or -1 when the
		// list is empty, whatever row was matched above.
		SetSelectCombinationUnique(m_i32CurSlotIDX, i32FirstUnique);
	}

	/// <summary>
	/// Stores the sort number, not the unique key. The PlayerPrefs key is built from
	/// m_eCurBatchMode, while GetRecentCombinationUnique builds it from the mode it is given, so
	/// the two agree only when those modes match.
	/// </summary>
	private void SetRecentCombinationUnique(int _i32SlotIDX, int _i32Unique)
	{
		int i32Num = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetSortNumByUniqeKey(_i32Unique);
		PlayerPrefs.SetString(GetRecentCombinationUniqueKey(m_eCurBatchMode, _i32SlotIDX), i32Num.ToString());
	}

	/// <summary>
	/// The PlayerPrefs key is built from m_i32CurSlotIDX. As with the recent entry, the saved value
	/// is the sort number.
	/// </summary>
	private void SetSelectCombinationUnique(int _i32SlotIDX, int _i32Unique)
	{
		int i32Num = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetSortNumByUniqeKey(_i32Unique);
		PlayerPrefs.SetString(GetSelectCombinationUniqueKey(m_i32CurSlotIDX), i32Num.ToString());
	}

	/// <summary>
	/// Returns the selected row's key. It returns -1 when the list is empty, nothing is selected,
	/// or the row data is not a ListItem with an int key.
	/// </summary>
	private int GetCurrentCombinationUnique()
	{
		int i32Unique = MAGIC_NUM.MAGIC_NUM_NEGATIVE_ONE;

		if (0 >= m_ddlCombination.Count)
		{
			return i32Unique;
		}

		if (null == m_ddlCombination.SelectedItem)
		{
			return i32Unique;
		}

		ListItem listItem = m_ddlCombination.SelectedItem.Data as ListItem;
		if (null == listItem)
		{
			return i32Unique;
		}

		if (false == listItem.Key is int)
		{
			return i32Unique;
		}

		return (int)listItem.Key;
	}

	/// <summary>
	/// A missing or empty entry gives -1. A stored string that does not parse makes TryParse write
	/// 0 over the -1 start value, and that 0 is passed to GetUniqeKeyBySortNum.
	/// </summary>
	private int GetRecentCombinationUnique(eSOLDIER_BATCH_MODE _eBatchMode, int _i32SlotIDX)
	{
		string sNum = PlayerPrefs.GetString(GetRecentCombinationUniqueKey(_eBatchMode, _i32SlotIDX));
		if (false == string.IsNullOrEmpty(sNum))
		{
			int i32Num = MAGIC_NUM.MAGIC_NUM_NEGATIVE_ONE;
			int.TryParse(sNum, out i32Num);
			return NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetUniqeKeyBySortNum(i32Num);
		}

		return MAGIC_NUM.MAGIC_NUM_NEGATIVE_ONE;
	}

	/// <summary>
	/// Example: slot 2 gives the room type name followed by "_RECENT_SOL_COMBINATION_2", so each
	/// room type and slot keeps its own entry.
	/// </summary>
	private string GetRecentCombinationUniqueKey(eSOLDIER_BATCH_MODE _eBatchMode, int _i32SlotIDX)
	{
		return GetBattleRoomType(_eBatchMode).ToString() + "_RECENT_SOL_COMBINATION_" + _i32SlotIDX.ToString();
	}

	/// <summary>
	/// No mode is part of this key, so every batch mode shares the entry for a given slot index.
	/// </summary>
	private string GetSelectCombinationUniqueKey(int _i32SlotIDX)
	{
		return "BATCH_SOLCOMBINATION_UNIQUEKEY" + _i32SlotIDX.ToString();
	}

	/// <summary>
	/// Collects the char kind of every deployed entry whose SolInfo is valid. Repeated kinds are
	/// kept, and the list is the input for the serviceable combination lookup.
	/// </summary>
	private List<int> GetBatchSolKindList()
	{
		List<int> lstKind = new List<int>();
		for (int i = 0; i < m_lstBatchSolData.Count; ++i)
		{
			if (false == m_lstBatchSolData[i].SolInfo.IsValid())
				continue;

			lstKind.Add(m_lstBatchSolData[i].SolInfo.GetCharKind());
		}
		return lstKind;
	}

	/// <summary>
	/// A user soldier counts only if GetConditionResult returns RT_OK for the dialog's own
	/// conditions followed by the five extra filters added here. Null and invalid soldiers are
	/// skipped before the filters run.
	/// </summary>
	private List<int> GetUserSolKindList(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		List<int> lstKind = new List<int>();

		List<Conditaion> lstFilter = new List<Conditaion>();
		lstFilter.AddRange(m_lstUserListCondition);
		lstFilter.Add(GetConditionResultByBanKind);
		lstFilter.Add(GetConditionResultByWeaponType);
		lstFilter.Add(GetConditionResultByJoinMonsterWar);
		lstFilter.Add(GetConditionResultByMilitarySoldier);
		lstFilter.Add(GetConditionResultByNewExplorationDie);

		List<NkSoldierInfo> lstUser = GetUserSoldierList(_eBatchMode);
		for (int i = 0; i < lstUser.Count; ++i)
		{
			if (null == lstUser[i])
				continue;

			if (false == lstUser[i].IsValid())
				continue;

			if (eCONDITION_RESULT.RT_OK != GetConditionResult(_eBatchMode, lstFilter, lstUser[i]))
				continue;

			lstKind.Add(lstUser[i].GetCharKind());
		}
		return lstKind;
	}
		
	/// <summary>
	/// Modes without party info hide chat and invite and shift auto-batch and reset left by their
	/// own widths to close the gap. The four modes listed below also hide auto-battle and shift
	/// their buttons. A control hit by both blocks moves twice its width.
	/// </summary>
	private void InitFunctionButton(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		if (false == IsUsePartyInfo(_eBatchMode))
		{
			m_lbChat.Visible = m_lbInvite.Visible = m_btnChat.Visible = m_btnInvite.Visible = false;
			PushControl(m_lbAutoBatch, m_lbAutoBatch.width);
			PushControl(m_btnAutoBatch, m_btnAutoBatch.width);
			PushControl(m_lbBatchReset, m_lbBatchReset.width);
			PushControl(m_btnBatchReset, m_btnBatchReset.width);
		}

		switch(_eBatchMode)
		{
		case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
		case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
		case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
		case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
		{
			m_lbAutoBattle.Visible = m_btnAutoBattle.Visible = false;

			PushControl(m_lbChat, m_lbChat.width);
			PushControl(m_lbInvite, m_lbInvite.width);
			PushControl(m_lbAutoBatch, m_lbAutoBatch.width);
			PushControl(m_lbInitiative, m_lbInitiative.width);
			PushControl(m_lbBatchReset, m_lbBatchReset.width);

			PushControl(m_btnChat, m_btnChat.width);
			PushControl(m_btnInvite, m_btnInvite.width);
			PushControl(m_btnAutoBatch, m_btnAutoBatch.width);
			PushControl(m_btnInitiative, m_btnInitiative.width);
			PushControl(m_btnBatchReset, m_btnBatchReset.width);
		}
		break;
		}
	}

	/// <summary>
	/// Shifts the control left along local x by the given width, for example x 200 and width 50
	/// give 150. Each call moves it again, so running the layout twice doubles the shift.
	/// </summary>
	private void PushControl(AutoSpriteControlBase _Obj, float _fWidth)
	{
		Vector3 kLocation = _Obj.transform.localPosition;
		kLocation.x -= _fWidth;
		_Obj.transform.localPosition = kLocation;
	}

	/// <summary>
	/// The texture key is chosen by the auto-battle flag; the two keys are used as they stand.
	/// </summary>
	private void SetAutoBattle(bool _bIsAutoBattle)
	{
		string texturekey = _bIsAutoBattle ? "Win_B_Aouto1" : "Win_B_Aouto2";
		m_btnAutoBattle.SetTexture(texturekey);
	}

	/// <summary>
	/// Runs only for modes that use monster info. It hides the main start button and wires the
	/// panel's own ready button to the same OnClickBattleStart handler.
	/// </summary>
	private void InitMonsterInfo(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		if (false == IsUseMonsterInfo(_eBatchMode))
			return;

		m_btnStart.Visible = false;

		NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_MonsterInfoData.i32CharKind);
		if (null != charKindInfo)
		{
			DrawTexture drawTexture = GetControl("DrawTexture_character") as DrawTexture;
			drawTexture.SetTexture(eCharImageType.LARGE, charKindInfo.GetCharKind(), -1, string.Empty);

			Label lbName = GetControl("Label_BossName") as Label;
			lbName.Text = charKindInfo.GetName();
		}

		Label lbTip = GetControl("Label_Tip") as Label;
		lbTip.Text = m_MonsterInfoData.strTip;

		Label lbPostScript = GetControl("LB_ItemLimit") as Label;
		lbPostScript.Text = m_MonsterInfoData.strPostScript;

		Button btnBTNStart = GetControl("button_Mon_Ready") as Button;
		btnBTNStart.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2095");
		btnBTNStart.AddValueChangedDelegate(OnClickBattleStart);

		Label lbHP = GetControl("Label_BossHp") as Label;

		DrawTexture dtBG2 = GetControl("DrawTexture_BG2") as DrawTexture;
		DrawTexture dtBG1 = GetControl("DrawTexture_BG1") as DrawTexture;
		DrawTexture dtHPBG = GetControl("DT_HPBG") as DrawTexture;
		// The HP ratio is computed in double and capped at 1, so current HP above max never widens
		// the bar. Example: 300 of 1200 gives 0.25, and the bar becomes a quarter of its present
		// width. A max of 0 or less hides the bar and skips the division.
		if (0L < m_MonsterInfoData.i64MaxHP)
		{
			string strHP = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strHP, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1808"), "count1", ANNUALIZED.Convert(m_MonsterInfoData.i64CurHP), "count2", ANNUALIZED.Convert(m_MonsterInfoData.i64MaxHP) });
			lbHP.Text = strHP;

			float fRatio = (float)((double)m_MonsterInfoData.i64CurHP / (double)m_MonsterInfoData.i64MaxHP);
			fRatio = Math.Min(1, fRatio);

			dtBG2.SetSize(dtBG2.width * fRatio, dtBG2.height);
		}
		else
		{
			lbHP.Text = string.Empty;
			dtBG2.Visible = dtBG1.Visible = dtHPBG.Visible = false;
		}

		// Puts the save button at the same depth as the monster panel's ready button.
		m_btnSave.SetLocationZ(btnBTNStart.GetLocation().z);
	}

	/// <summary>
	/// Binds each member row's controls by names that end in the row index. The user background
	/// instead uses the index plus one after a "0", so row 0 maps to "DT_UserBG01". Guardian
	/// buttons and slot drop-downs keep the index in Data so the shared handlers know which row
	/// raised them. Rows start hidden until UpdatePartyUserControl shows them.
	/// </summary>
	private void InitPartyInfo(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		if (false == IsUsePartyInfo(_eBatchMode))
			return;

		m_btnStart.Visible = false;

		m_PartyInfoData.m_btnStart = GetControl("Button_Start") as Button;
		m_PartyInfoData.m_btnStart.AddValueChangedDelegate(OnClickBattleStart);

		m_PartyInfoData.m_btnReady = GetControl("Button_Par_Ready") as Button;
		m_PartyInfoData.m_btnReady.AddValueChangedDelegate(OnClickBattleReady);

		ePARTY_INFO_TYPE ePartyInfoType = GetPartyInfoType(_eBatchMode);
		for (int i = 0; i < m_PartyInfoData.GetMaxCount(); ++i)
		{
			PartyUserControl kPartyInfoUIData = m_PartyInfoData.GetControl(i);
			if (null == kPartyInfoUIData)
				continue;

			kPartyInfoUIData.lbReady = GetControl(string.Format("LB_Ready{0}", i)) as Label;
			kPartyInfoUIData.lbUserName = GetControl(string.Format("Label_User{0}", i)) as Label;
			kPartyInfoUIData.lbSolCount = GetControl(string.Format("Label_Solnum{0}", i)) as Label;
			kPartyInfoUIData.lbStatus = GetControl(string.Format("LB_Status{0}", i)) as Label;

			kPartyInfoUIData.dtReady = GetControl(string.Format("DT_Ready{0}", i)) as DrawTexture;
			kPartyInfoUIData.dtLoading = GetControl(string.Format("DrawTexture_Loading{0}", i)) as DrawTexture;
			kPartyInfoUIData.dtUserBG = GetControl(string.Format("DT_UserBG0{0}", i + 1)) as DrawTexture;
			kPartyInfoUIData.dtLevelBG = GetControl(string.Format("DT_LevelBG{0}", i)) as DrawTexture;
			kPartyInfoUIData.dtGuardianFace = GetControl(string.Format("DT_GuardianImg{0}", i)) as DrawTexture;

			kPartyInfoUIData.ddlSlot = GetControl(string.Format("DropDownList_Par_{0}", i)) as DropDownList;
			kPartyInfoUIData.btnForcedOut = GetControl(string.Format("Button_Kick{0}", i)) as Button;
			kPartyInfoUIData.btnGuardianSelect = GetControl(string.Format("BTN_Guardian_Select{0}", i)) as Button;

			kPartyInfoUIData.i32Index = i;
			kPartyInfoUIData.SetVisible(false);
			kPartyInfoUIData.SetRevision(ePartyInfoType);

			kPartyInfoUIData.dtGuardianFace.SetTextureKey("Win_I_NotSelSol");
			kPartyInfoUIData.btnGuardianSelect.AddValueChangedDelegate(OnClickGuardianAngel);
			kPartyInfoUIData.btnGuardianSelect.Data = i;

			if (null != kPartyInfoUIData.ddlSlot)
			{
				kPartyInfoUIData.ddlSlot.SetViewArea(0);
				kPartyInfoUIData.ddlSlot.Clear();

				// Walks the enum from CLOSE up to, but not including, END. Only ALLUSER, FRIEND
				// and CLOSE get rows, each carrying its enum value as a byte.
				// UpdatePartyUserControl later picks a row by i8SlotType, so it relies on this row
				// order.
				for (ePARTY_SLOT_TYPE eSlotType = ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_CLOSE; eSlotType < ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_END; ++eSlotType)
				{
					switch (eSlotType)
					{
						case ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_ALLUSER:
							kPartyInfoUIData.ddlSlot.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("907"), (byte)eSlotType);
							break;
						case ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_FRIEND:
							kPartyInfoUIData.ddlSlot.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("899"), (byte)eSlotType);
							break;
						case ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_CLOSE:
							kPartyInfoUIData.ddlSlot.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("908"), (byte)eSlotType);
							break;
					}
				}

				kPartyInfoUIData.ddlSlot.AddValueChangedDelegate(OnClickPartyUserSlot);
				kPartyInfoUIData.ddlSlot.RepositionItems();
				kPartyInfoUIData.ddlSlot.SetFirstItem();
				kPartyInfoUIData.ddlSlot.Data = i;
			}
		}

		// Layer 6 is shown for the friend-angel type and hidden for the friend type. Other types
		// leave it as it is.
		switch(ePartyInfoType)
		{
			case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND:
				SetShowLayer(6, false);
				break;
			case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND_ANGEL:
				SetShowLayer(6, true);
				break;
		}
	}

	/// <summary>
	/// Does anything only while bIsOnlyLeader is set and the party has more than one member, then
	/// clears the flag so it runs once. The leader's deployment is copied into
	/// m_lstCopyBatchSolData, cleared, and copied back, so it survives the reset. Among the
	/// occupied rows, the entering person gets a reload request and every other row goes through
	/// SetReflashState, which keeps only the last index given.
	/// </summary>
	private void CheckPartyReflashState(long _i64EnterPersonID)
	{
		if (m_PartyInfoData.bIsOnlyLeader == false)
			return;

		// 혼자인 여부
		if (1 >= GetPartyCount(m_eCurBatchMode))
			return;

		if (true == m_PartyInfoData.IsMyLeader())
		{
			CopyBatchData(m_lstCopyBatchSolData, m_lstBatchSolData);
			ClearBatchData(m_eCurBatchMode);
			CopyBatchData(m_lstBatchSolData, m_lstCopyBatchSolData);

			if (true == ChangeGridSize(m_eCurBatchMode))
			{
				ResetGrid(m_eCurBatchMode);
			}
		}

		for (int i = 0; i < m_PartyInfoData.GetMaxCount(); ++i)
		{
			PartyUserData kData = m_PartyInfoData.GetData(i);
			if (null == kData)
				continue;

			if (0L >= kData.i64PersonID)
				continue;

			if (_i64EnterPersonID == kData.i64PersonID)
			{
				RequestBatchReflash(kData.i32Index);
			}
			else
			{
				SetReflashState(kData.i32Index);
			}
		}

		m_PartyInfoData.bIsOnlyLeader = false;
	}

	/// <summary>
	/// Only the row at _i32IDX shows its loading icon. Passing -1 matches no row and hides them
	/// all.
	/// </summary>
	private void SetReflashState(int _i32IDX)
	{
		m_i32ReflashIDX = _i32IDX;
		for (int i = 0; i < m_PartyInfoData.GetMaxCount(); ++i)
		{
			PartyUserControl kPartyInfoUIData = m_PartyInfoData.GetControl(i);
			if (null == kPartyInfoUIData)
				continue;

			kPartyInfoUIData.dtLoading.Visible = (i == _i32IDX);
		}
	}

	/// <summary>
	/// Each call turns the loading icon of m_i32ReflashIDX by 70. A value of -1 means no reload is
	/// in progress.
	/// </summary>
	private void UpdatePartyLoading()
	{
		if (m_i32ReflashIDX == -1)
			return;

		PartyUserControl kPartyInfoUIData = m_PartyInfoData.GetControl(m_i32ReflashIDX);
		if (null == kPartyInfoUIData)
			return;

		kPartyInfoUIData.dtLoading.Rotate(70f);
	}

	/// <summary>
	/// The start button is enabled only when everyone is ready and is shown only to the leader.
	/// Other members get the ready button, whose text follows their own ready state.
	/// </summary>
	private void UpdatePartyUserControl()
	{
		if (false == IsUsePartyInfo(m_eCurBatchMode))
			return;

		bool bIsMyLeader = m_PartyInfoData.IsMyLeader();
		m_PartyInfoData.m_btnStart.controlIsEnabled = m_PartyInfoData.IsAllReady();
		m_PartyInfoData.m_btnStart.Visible = bIsMyLeader;
		m_PartyInfoData.m_btnReady.Visible = !bIsMyLeader;
		m_PartyInfoData.m_btnReady.Text = false == m_PartyInfoData.IsMyReady() ? NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("662") : NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("685");

		for (int i = 0; i < m_PartyInfoData.GetMaxCount(); ++i)
		{
			PartyUserData kData = m_PartyInfoData.GetData(i);
			if (null == kData)
				continue;

			PartyUserControl kPartyInfoUIData = m_PartyInfoData.GetControl(i);
			if (null == kPartyInfoUIData)
				continue;

			kPartyInfoUIData.dtUserBG.Visible = true;
			kPartyInfoUIData.dtLevelBG.Visible = false;

			// An occupied row shows level and name. Non-leader rows also get the ready text, and
			// for the leader a kick button that carries the row index. The count reads current
			// over max, and a party of one adds the friend allowance. Example: party max 4, friend
			// max 2 and 3 deployed while alone give "3/6".
			if (false == kData.IsEmpty())
			{
				string strText = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1639"), "count", kData.i32Level, "targetname", TKString.NEWString(kData.arrCharName) });

				kPartyInfoUIData.lbUserName.Visible = true;
				kPartyInfoUIData.lbUserName.Text = strText;

				if (false == kPartyInfoUIData.IsLeaderControl())
				{
					kPartyInfoUIData.btnForcedOut.Visible = bIsMyLeader;
					if (bIsMyLeader)
					{
						kPartyInfoUIData.btnForcedOut.Data = i;
						// This runs on every refresh, unlike the one-time Add calls in
						// InitPartyInfo.
						kPartyInfoUIData.btnForcedOut.SetValueChangedDelegate(OnClickForcedOut);
					}

					kPartyInfoUIData.lbReady.Visible = true;
					kPartyInfoUIData.lbReady.Text = false == kData.bIsReady ? NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2374") : NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("662");
					kPartyInfoUIData.lbStatus.Visible = false;
					kPartyInfoUIData.ddlSlot.SetVisible(false);
				}

				kPartyInfoUIData.dtReady.Visible = kData.bIsReady;

				int i32CurBatch = GetCurBatchCountByPeronsID(kData.i64PersonID);
				int i32MaxBatch = GetMaxBatchCount(m_eCurBatchMode, eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_PARTY);
				if (1 >= GetPartyCount(m_eCurBatchMode))
				{
					i32MaxBatch += GetMaxBatchCount(m_eCurBatchMode, eBATCH_SOL_TYPE.eBATCH_SOL_TYPE_FRIEND);
				}

				kPartyInfoUIData.lbSolCount.Visible = true;
				kPartyInfoUIData.lbSolCount.SetText(i32CurBatch.ToString() + "/" + i32MaxBatch.ToString());
			}
			else
			{
				// An empty non-leader row shows the slot-type drop-down, set to the stored type,
				// when the viewer leads, and otherwise the status label. The guardian face is
				// reset only when arrETC[0] is -1.
				if (false == kPartyInfoUIData.IsLeaderControl())
				{
					kPartyInfoUIData.lbReady.Visible = false;
					kPartyInfoUIData.btnForcedOut.Visible = false;
					kPartyInfoUIData.lbStatus.Visible = !bIsMyLeader;
					kPartyInfoUIData.ddlSlot.SetVisible(bIsMyLeader);
                    if (bIsMyLeader)
                    {
                        kPartyInfoUIData.ddlSlot.SetIndex(kData.i8SlotType);
                    }

					kPartyInfoUIData.SetSlotStatus((ePARTY_SLOT_TYPE)kData.i8SlotType);
				}

				kPartyInfoUIData.dtReady.Visible = false;
				kPartyInfoUIData.lbSolCount.Visible = false;
				kPartyInfoUIData.lbUserName.Visible = false;

				if (kData.arrETC[0] == -1)
					kPartyInfoUIData.dtGuardianFace.SetTextureKey("Win_I_NotSelSol");
			}
		}
	}

	/// <summary>
	/// Sends the chosen guardian unique to the server and changes no local state.
	/// </summary>
	private void RequestGuardianAngel(Int16 _i16Unique)
	{
		var pakGuardianSelect = new PROTOCOL.GAME.GS_MYTHRAID_GUARDIANSELECT_REQ();
		pakGuardianSelect.i16SelectedGuardianUnique = _i16Unique;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_GUARDIANSELECT_REQ, pakGuardianSelect);
	}

	/// <summary>
	/// Sends the new slot type for the room in m_PartyInfoData, using pos for the row index. Babel
	/// tower and bounty hunting use the Babel packet, the two myth raid modes use the myth raid
	/// packet, and any other mode sends nothing.
	/// </summary>
	private void RequestChangePartySlot(eSOLDIER_BATCH_MODE _eBatchMode, ePARTY_SLOT_TYPE _eSlotType, int _i32Index)
	{
		switch (_eBatchMode)
		{
			case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
			case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
				{
					var pakBabelSlot = new PROTOCOL.GAME.GS_BABELTOWER_CHANGE_SLOTTYPE_REQ();
					pakBabelSlot.nBabelRoomIndex = m_PartyInfoData.i32RoomIndex;
					pakBabelSlot.pos = _i32Index;
					pakBabelSlot.change_type = (byte)_eSlotType;

					PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_CHANGE_SLOTTYPE_REQ, pakBabelSlot);
				}
				break;
			case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
			case eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD:
				{
					var pakMythRaidSlot = new PROTOCOL.GAME.GS_MYTHRAID_CHANGE_SLOTTYPE_REQ();
					pakMythRaidSlot.nMythRaidRoomIndex = m_PartyInfoData.i32RoomIndex;
					pakMythRaidSlot.pos = _i32Index;
					pakMythRaidSlot.change_type = (byte)_eSlotType;

					PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_CHANGE_SLOTTYPE_REQ, pakMythRaidSlot);
				}
				break;
		}
	}

	/// <summary>
	/// Starts from the last used slot, clamped to at least 0 and at most the max slot count. In
	/// military modes, any slot whose saved deployment has a soldier failing the military or
	/// monster war check gets Data -1 and is disabled. The first slot whose Data is an int other
	/// than -1 then supplies the index. If none is found, the method returns and m_i32CurSlotIDX
	/// keeps its old value.
	/// </summary>
	private void InitSlotInfo(eSOLDIER_BATCH_MODE _eBatchMode)
	{
		RepositionSlot(_eBatchMode);

		int i32Index = GetLastBatchSlot(m_eCurBatchMode);
		i32Index = Math.Max(i32Index, 0);
		i32Index = Math.Min(i32Index, GetMaxSlotCount(m_eCurBatchMode));

		if (IsMilitaryBatchMode(_eBatchMode, false))
		{
			i32Index = MAGIC_NUM.MAGIC_NUM_NEGATIVE_ONE;

			int i32Count = GetMaxSlotCount(_eBatchMode);
			for (int j = 0; j < i32Count; ++j)
			{
				List<NkSoldierInfo> lstSol = GetBatchSolInfoListFromPlayerPrefs(_eBatchMode, j);
				for (int k = 0; k < lstSol.Count; ++k)
				{
					if (null == lstSol[k])
						continue;

					if (false == lstSol[k].IsValid())
						continue;

					if (GetConditionResultByMilitarySoldier(_eBatchMode, lstSol[k]) != eCONDITION_RESULT.RT_OK || GetConditionResultByJoinMonsterWar(_eBatchMode, lstSol[k]) != eCONDITION_RESULT.RT_OK)
					{
						m_arrSlot[j].Data = -1;
						m_arrSlot[j].SetControlState(UIButton.CONTROL_STATE.DISABLED);
						break;
					}
				}
			}

			for (int l = 0; l < i32Count; ++l)
			{
				if (false == m_arrSlot[l].Data is int)
					continue;

				int i32SlotIDX = (int)m_arrSlot[l].Data;
				if (i32SlotIDX != MAGIC_NUM.MAGIC_NUM_NEGATIVE_ONE)
				{
					i32Index = i32SlotIDX;
					break;
				}
			}
		}

		if (i32Index == MAGIC_NUM.MAGIC_NUM_NEGATIVE_ONE)
			return;

		m_i32CurSlotIDX = i32Index;

		m_arrSlot[m_i32CurSlotIDX].SetControlState(UIButton.CONTROL_STATE.OVER);
	}
}
