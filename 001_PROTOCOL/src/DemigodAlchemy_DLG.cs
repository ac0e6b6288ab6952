/*
 * Drives the dialog for turning element soldiers into a demigod. It pages through the demigod
 * alchemy table, shows each entry's portrait, skills and cost, and fills up to four element slots.
 * Slots are prefilled from `DemigodManager` or filled one at a time through the soldier selection
 * dialog. `Click_ElementSlot` records which slot is being chosen, and `Set_ElementSoldier` later
 * fills that slot. `m_nCurSpecialSoldierCount` caps how many slots may hold a special soldier.
 * When every required slot holds a valid soldier, the alchemy button is enabled, and confirming
 * sends request 3013 with the demigod kind and the four soldier IDs.
 */
using System.Text;
using UnityEngine;
using System;
using GAME;
using System.Collections.Generic;
using UnityForms;

public class DemigodAlchemy_DLG : Form
{
	/// <summary>
	/// Four element slots; index i lines up with index i of the current entry's element arrays and
	/// with the request's `i64ElementSolID`.
	/// </summary>
	AlchemyElementSol[] m_arrElementSolInfo = new AlchemyElementSol[4];

	/// <summary>
	/// `m_nCurIndex` is the table position shown and `m_nMaxIndex` is the last valid position.
	/// `m_nCurElementCount` counts the slots the entry needs, and `m_nCurSelectElementIndex` is the
	/// slot awaiting a selection, or -1 for none.
	/// </summary>
	int m_nCurIndex;
	int m_nMaxIndex;
	int m_nCurElementCount;
	int m_nCurSelectElementIndex;

	/// <summary>
	/// Number of slots currently holding a special soldier, kept by the two Add_ methods and
	/// compared with the `ALCHEMY_ELEMENT_COUNT` constant.
	/// </summary>
	int m_nCurSpecialSoldierCount;

	/// <summary>
	/// Character kinds that `Set_AlchemyInfo` refuses to show; duplicates are never stored.
	/// </summary>
	List<int>				m_lstLimitCharKind		=	new List<int>();

	DEMIGOD_ALCHEMYINFO_DATA m_kCurAlchemyInfo;

	DrawTexture m_dtDemigodIMG;
	DrawTexture m_dtDemigodWeaponType;
	DrawTexture m_dtDemigodWeaponTypeMain;
    DrawTexture m_dtDemigodFrame;

	Label m_lbDemigodName;

	DrawTexture[] m_dtSkillIcon = new DrawTexture[2];
	Label[] m_lbSkillName = new Label[2];

	ScrollLabel m_slDemigodDESC;

	Label m_lbNeedGold;

	DrawTexture m_dtNeedItem;
	Label m_lbNeedItemNum;

	Button m_btnNeedItem;
	Button m_btnNextNewSol;
	Button m_btnPrevNewSol;
	Button m_btnAlchemy;
	Button m_btnBack;
	Button m_btnHelp;

	DrawTexture m_dtBackground;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Demigod/demigod_alchemy", G_ID.DEMIGOD_ALCHEMY_DLG, true);

		ShowBlackBG (1.0f);

		SetScreenCenter ();
	}
	
	public override void SetComponent()
	{
		int nIndex = 0;

		m_dtDemigodIMG			= GetControl("BT_DrawTexture01") as DrawTexture;
		m_dtDemigodWeaponType   = GetControl("DT_Weapon") as DrawTexture;
		m_dtDemigodWeaponTypeMain = GetControl("DT_WeaponMain") as DrawTexture;

		m_lbDemigodName			= GetControl("LB_SOLNAME") as Label;

		m_slDemigodDESC			= GetControl("LB_TEXT") as ScrollLabel;

		// Each skill icon stores its slot number 0 or 1 in `Data`, which `Click_SkillIcon` casts
		// back to index the entry's skill array.
		for (nIndex = 0; nIndex < 2; nIndex++)
		{
			m_dtSkillIcon[nIndex]	= GetControl(string.Format("DT_SkillIcon0{0}", nIndex + 1)) as DrawTexture;
			m_dtSkillIcon[nIndex].AddValueChangedDelegate(Click_SkillIcon);
			m_dtSkillIcon[nIndex].Data = nIndex;

			m_lbSkillName[nIndex]	= GetControl(string.Format("LB_SkillName0{0}", nIndex + 1)) as Label;
		}

		m_lbNeedGold			= GetControl("LB_Gold") as Label;

		m_dtNeedItem			= GetControl("DT_Item3") as DrawTexture;
		m_lbNeedItemNum			= GetControl("LB_Item1") as Label;

		m_btnNeedItem			= GetControl("BT_iteminfo") as Button;
		m_btnNeedItem.AddValueChangedDelegate(Click_ItemIcon);

		m_btnNextNewSol			= GetControl("BT_Next") as Button;
		m_btnNextNewSol.AddValueChangedDelegate(Click_Next);

		m_btnPrevNewSol			= GetControl("BT_Back") as Button;
		m_btnPrevNewSol.AddValueChangedDelegate(Click_Prev);

		m_btnAlchemy			= GetControl("BT_Change") as Button;
		m_btnAlchemy.AddValueChangedDelegate(Click_Alchemy);

		m_btnBack				= GetControl("Button_BACK") as Button;
		m_btnBack.AddValueChangedDelegate(Click_Back);
		
		m_btnHelp		= GetControl("BT_Help") as Button;
		m_btnHelp.AddValueChangedDelegate(Click_Help);

		// Slot images carry their index in `Data`, so `Click_ElementSlot` knows which requirement
		// to open the selector with.
		for (nIndex = 0; nIndex < 4; nIndex++)
		{
			m_arrElementSolInfo[nIndex]	= new AlchemyElementSol();

			m_arrElementSolInfo[nIndex].m_dtElementSoldierIMG		= GetControl(string.Format("DT_Solimage_{0}", nIndex + 1)) as DrawTexture;
			m_arrElementSolInfo[nIndex].m_dtElementSoldierIMG.AddValueChangedDelegate(Click_ElementSlot);
			m_arrElementSolInfo[nIndex].m_dtElementSoldierIMG.Data	= nIndex;

			m_arrElementSolInfo[nIndex].m_lbElementSoldierName		= GetControl(string.Format("LB_SolName_{0}", nIndex + 1)) as Label;
			
			m_arrElementSolInfo[nIndex].m_dtFrame					= GetControl(string.Format("DT_SolFrame{0:D2}", nIndex + 1 )) as DrawTexture;

			m_arrElementSolInfo[nIndex].m_dtElementSolNameBG1		= GetControl(string.Format("DT_StoneTitle{0}_1", nIndex + 1)) as DrawTexture;
			m_arrElementSolInfo[nIndex].m_dtElementSolNameBG2		= GetControl(string.Format("DT_StoneTitle{0}_2", nIndex + 1)) as DrawTexture;
		}

		m_dtBackground			= GetControl("DrawTexture_DrawTexture26") as DrawTexture;
		m_dtBackground.SetTextureFromBundle("UI/alchemy/BG_demigodalchemy");

        m_dtDemigodFrame = GetControl("DT_Demigod_Frame") as DrawTexture;
        if(m_dtDemigodFrame != null)
        {
            m_dtDemigodFrame.SetTextureFromBundle("ui/soldier/demigod/demigod_frame");
        }
	}

	public void Set_Init()
	{
		// Closes at once when the content is restricted, leaving all state untouched.
		if(NrTSingleton<ContentsLimitManager>.Instance.IsDemigodAlchemyLimit() == true)
		{
			Close();
			return;
		}

		m_nCurIndex = 0;
		// For a table of 3 entries this is 2; for an empty table it is -1, so the loop below does
		// not run and no entry is shown.
		m_nMaxIndex = NrTSingleton<DemigodManager>.Instance.Get_Demigod_AlchemyInfoCount() -1;

		m_nCurSelectElementIndex = -1;
		m_kCurAlchemyInfo = null;

		// Advances to the first entry `Set_AlchemyInfo` accepts. For example, if entry 0 is
		// rejected and entry 1 accepted, `m_nCurIndex` ends at 1. If all are rejected, it ends one
		// past `m_nMaxIndex` with `m_kCurAlchemyInfo` null.
		for(int i = 0; i <= m_nMaxIndex; ++i)
		{
			if(Set_AlchemyInfo() == true)
				break;
				
			++m_nCurIndex;
		}
	}

	public void Refresh()
	{
		m_nCurSelectElementIndex = -1;
		Set_AlchemyInfo();
	}
    
   /// <summary>
   /// Clearing the count first matters when the entry can no longer be loaded, because
   /// `Set_AlchemyInfo` then returns before resetting it itself.
   /// </summary>
   public void Reset()
    {
        m_nCurSpecialSoldierCount = 0;
        Refresh();
    }

	/// <summary>
	/// Loads the entry at `m_nCurIndex` into the view and slots and returns true. It returns false
	/// without touching the view or `m_kCurAlchemyInfo` when the entry is missing, has an unknown
	/// character code, is restricted, or is in the limit list, which lets callers roll the index
	/// back.
	/// </summary>
	bool Set_AlchemyInfo()
	{
		DEMIGOD_ALCHEMYINFO_DATA kAlchemyInfo = NrTSingleton<DemigodManager>.Instance.Get_Demigod_AlchemyInfoDataByIndex(m_nCurIndex);
		if(kAlchemyInfo == null)
			return false;

		NrCharKindInfo kCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfoFromCode(kAlchemyInfo.strDemigod_CharCode);
		if(kCharKindInfo == null)
			return false;

		if(NrTSingleton<ContentsLimitManager>.Instance.IsSolGuideCharKindInfo(kCharKindInfo.GetCharKind()) == true)
			return false;

		if(IsLimitSoldier(kCharKindInfo.GetCharKind()) == true)
			return false;

		m_kCurAlchemyInfo = kAlchemyInfo;

		m_dtDemigodIMG.SetTextureFromBundle(string.Format("ui/soldier/demigod/{0}", m_kCurAlchemyInfo.strDemigod_Portrait));
		m_dtDemigodWeaponType.SetTextureKey(kCharKindInfo.GetWeaponTextureKey());

        UIBaseInfoLoader kLoader = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(kCharKindInfo.GetCharKind());
        if (kLoader != null)
            m_dtDemigodWeaponTypeMain.SetTexture(kLoader);

		m_lbDemigodName.SetText(kCharKindInfo.GetName());
		m_slDemigodDESC.SetScrollLabel(kCharKindInfo.GetDesc());

		int nIndex = 0;
		BATTLESKILL_BASE kSkillInfo = null;
		UIBaseInfoLoader kIconLoader = null;

		// A missing skill shows the empty-item texture and a blank name, so stale data from the
		// previous entry does not remain.
		for(nIndex = 0; nIndex < 2; nIndex++)
		{
			kSkillInfo = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(m_kCurAlchemyInfo.i32Demigod_SkillUnique[nIndex]);
			if(kSkillInfo != null)
			{
				kIconLoader = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIconTexture(kSkillInfo.m_nSkillUnique);
				m_dtSkillIcon[nIndex].SetTexture(kIconLoader);
				m_lbSkillName[nIndex].SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kSkillInfo.m_strTextKey));
			}
			else
			{
				m_dtSkillIcon[nIndex].SetTexture("Win_T_ItemEmpty");
				m_lbSkillName[nIndex].SetText(string.Empty);
			}
		}

		m_lbNeedGold.SetText(ANNUALIZED.Convert(m_kCurAlchemyInfo.i64NeedMoney));

		m_btnNeedItem.Data = m_kCurAlchemyInfo.i32NeedItemUnique;

		// A need-item unique of zero or less means no item is needed: a transparent icon and a
		// blank count are shown.
		if(m_kCurAlchemyInfo.i32NeedItemUnique <= 0)
		{
			m_dtNeedItem.SetTexture("Com_I_Transparent");
			m_lbNeedItemNum.SetText(string.Empty);
		}
		else
		{
			m_dtNeedItem.SetTexture(NrTSingleton<ItemManager>.Instance.GetItemTexture(m_kCurAlchemyInfo.i32NeedItemUnique));
			m_lbNeedItemNum.SetText(m_kCurAlchemyInfo.i32NeedItemNum.ToString());
		}

		// Every slot is re-initialized below, so no special soldier from the previous entry
		// remains counted.
		m_nCurSpecialSoldierCount = 0;

		Init_ElementInfo();

		return true;
	}

	/// <summary>
	/// Rebuilds the four slots from the current entry's requirements. It counts how many are
	/// required, then prefills each slot for which `Check_ElementEnable` returns a soldier.
	/// </summary>
	void Init_ElementInfo()
	{
		m_nCurSelectElementIndex = -1;

		m_nCurElementCount = 0;

		if(m_kCurAlchemyInfo == null)
			return;

		int nSpecialSoldierCount = NrTSingleton<DemigodManager>.Instance.Get_DemigodConstant(eDEMIGOD_CONSTANT.eDEMIGOD_CONSTANT_ALCHEMY_ELEMENT_COUNT);

		for(int i = 0; i < 4; ++i)
		{
			// Only positive character kinds count as required; for kinds {101, 0, 205, 0} the
			// count is 2.
			if(m_kCurAlchemyInfo.i32Element_CharKind[i] > 0)
				m_nCurElementCount++;

			m_arrElementSolInfo[i].SetInit(m_kCurAlchemyInfo.i32Element_CharKind[i], m_kCurAlchemyInfo.i8Element_Grade[i], m_kCurAlchemyInfo.i16Element_Level[i], null);

			NkSoldierInfo kElementSolInfo = NrTSingleton<DemigodManager>.Instance.Check_ElementEnable(eALCHEMY_TYPE.eALCHEMY_TYPE_DEMIGOD, m_kCurAlchemyInfo.i32Element_CharKind[i], m_kCurAlchemyInfo.i8Element_Grade[i], m_kCurAlchemyInfo.i16Element_Level[i]);
			if(kElementSolInfo != null)
			{
				Add_ElementSoldier(i, kElementSolInfo);
			}
			else
			{
				if(nSpecialSoldierCount <= m_nCurSpecialSoldierCount)
					continue;
			}
		}

		Check_AlchemyEnable();
	}

	/// <summary>
	/// Fills the slot chosen in `Click_ElementSlot`. If no slot is selected (-1), the Add_ methods
	/// reject the out-of-range index and nothing changes.
	/// </summary>
	public void Set_ElementSoldier(NkSoldierInfo kElementSolInfo, bool bIsSpecialSoldier)
	{
		if(kElementSolInfo == null)
			return;

		if(bIsSpecialSoldier == false)
			Add_ElementSoldier(m_nCurSelectElementIndex, kElementSolInfo);
		else	
			Add_ElementSpecialSoldier(m_nCurSelectElementIndex, kElementSolInfo);
	}

	public void Add_LimitSoldier(int _i32CharKind)
	{
		if(m_lstLimitCharKind.Contains(_i32CharKind) == true)
			return;

		m_lstLimitCharKind.Add(_i32CharKind);
	}

	/// <summary>
	/// Places an ordinary soldier in a slot, keeping the special count correct when it replaces a
	/// special soldier.
	/// </summary>
	void Add_ElementSoldier(int nIndex, NkSoldierInfo kElementSolInfo)
	{
		if(kElementSolInfo == null)
			return;

		if(nIndex < 0 || nIndex >= 4)
			return;

		// 기존에 슬롯레벨 용병이 채워져 있다면, 슬롯레벨 용병갯수 1개 감소
		if(m_arrElementSolInfo[nIndex].IsSpecialSoldier() == true)
			m_nCurSpecialSoldierCount--;

		m_arrElementSolInfo[nIndex].SetElementSolInfo(eALCHEMY_TYPE.eALCHEMY_TYPE_DEMIGOD, kElementSolInfo);
		
		Check_AlchemyEnable();

	}

	/// <summary>
	/// Places a special soldier in a slot, adjusting the special count so it matches the slot's
	/// final state.
	/// </summary>
	void Add_ElementSpecialSoldier(int nIndex, NkSoldierInfo kElementSolInfo)
	{
		if(kElementSolInfo == null)
			return;

		if(nIndex < 0 || nIndex >= 4)
			return;

		// 기존에 셀렉트용병 이 아니라면 셀렉트용병 갯수 1개 증가
		if(m_arrElementSolInfo[nIndex].IsSpecialSoldier() == false)
			m_nCurSpecialSoldierCount++;

		m_arrElementSolInfo[nIndex].SetElementSpecialSolInfo(eALCHEMY_TYPE.eALCHEMY_TYPE_DEMIGOD, kElementSolInfo);

		// A refused soldier leaves the slot empty and not special, so it is not counted.
		if(m_arrElementSolInfo[nIndex].IsSpecialSoldier() == false)
			m_nCurSpecialSoldierCount--;

		Check_AlchemyEnable();
	}

	bool IsLimitSoldier(int _i32CharKind)
	{
		return m_lstLimitCharKind.Contains(_i32CharKind);
	}

	/// <summary>
	/// Counts filled slots whose `ElementOK` is set and enables alchemy only when that equals the
	/// required count. With 3 required and 2 filled OK, the button stays disabled.
	/// </summary>
	public void Check_AlchemyEnable()
	{
		bool bEnable = true;

		int nOK_Count = 0;

		for(int i = 0; i < 4; ++i)
		{
			if(m_arrElementSolInfo[i].GetElementSolInfo() == null)
				continue;

			if(m_arrElementSolInfo[i].ElementOK == true)
				nOK_Count++;
		}

		bEnable = (nOK_Count == m_nCurElementCount);

		m_btnAlchemy.SetEnabled(bEnable);
	}

	/// <summary>
	/// Asks for a yes/no confirmation; only Yes reaches `OnOK_Alchemy`.
	/// </summary>
	void Click_Alchemy(IUIObject obj)
	{
		if(m_kCurAlchemyInfo == null)
			return;

		if(NrTSingleton<ContentsLimitManager>.Instance.IsDemigodAlchemyLimit() == true)
			return;

		string strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4692") ;
		string strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "4691" );

		MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		msgBox.SetMsg(new YesDelegate(OnOK_Alchemy), null, strTitle, strMsg, eMsgType.YESNO, 2);
	}

	/// <summary>
	/// Rechecks the needed item, then sends request 3013 with the demigod kind and one soldier ID
	/// per slot, in slot order.
	/// </summary>
	void OnOK_Alchemy(object obj)
	{
		if(m_kCurAlchemyInfo == null)
			return;

		if(NrTSingleton<DemigodManager>.Instance.Check_DemigodAlchemy_NeedItem(m_kCurAlchemyInfo) == false)
			return;

		//GS_DEMIGOD_ALCHEMY_REQ 3013
		PROTOCOL.GAME.GS_DEMIGOD_ALCHEMY_REQ kGS_DEMIGOD_ALCHEMY_REQ = new PROTOCOL.GAME.GS_DEMIGOD_ALCHEMY_REQ();
		kGS_DEMIGOD_ALCHEMY_REQ.i32Demigod_CharKind = m_kCurAlchemyInfo.i32Demigod_CharKind;

		for(int i = 0; i < 4; ++i)
		{
			kGS_DEMIGOD_ALCHEMY_REQ.i64ElementSolID[i] = m_arrElementSolInfo[i].GetElementSolID(); 
		}

		PROTOCOL.SendPacket.GetInstance().SendObject(3013, kGS_DEMIGOD_ALCHEMY_REQ);
	}

	/// <summary>
	/// Moves back one entry; if that entry is rejected, the index is restored and the current view
	/// stays.
	/// </summary>
	void Click_Prev(IUIObject obj)
	{
		if(m_nCurIndex == 0)
			return;

		m_nCurIndex--;

		if(Set_AlchemyInfo() == false)
			m_nCurIndex++;
	}

	/// <summary>
	/// Moves forward one entry, up to `m_nMaxIndex`, restoring the index if `Set_AlchemyInfo`
	/// rejects the new entry.
	/// </summary>
	void Click_Next(IUIObject obj)
	{
		if(m_nCurIndex >= m_nMaxIndex)
			return;

		m_nCurIndex++;

		if(Set_AlchemyInfo() == false)
			m_nCurIndex--;
	}

	/// <summary>
	/// Unless alchemy-select mode is on, the NPC talk dialog for this form's character is reopened
	/// before closing.
	/// </summary>
	void Click_Back(IUIObject obj)
	{
		if(NrTSingleton<ContentsLimitManager>.Instance.IsAlchemySelect() == false)
		{
			NpcTalkUI_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NPC_TALK_DLG) as NpcTalkUI_DLG;
			dlg.SetNpcID(base.p_nCharKind, 0);
			dlg.Show();
		}

		Close();
	}

	void Click_SkillIcon(IUIObject obj)
	{
		if(obj == null || obj.Data == null)
			return;

		if(m_kCurAlchemyInfo == null)
			return;

		int nIndex = (int)obj.Data;

		BATTLESKILL_BASE kSkillInfo = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(m_kCurAlchemyInfo.i32Demigod_SkillUnique[nIndex]);
		if(kSkillInfo == null)
			return;

		SolDetail_Skill_Dlg kSolSkill = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDETAIL_SKILL_DLG) as SolDetail_Skill_Dlg;
		if (kSolSkill != null)
		{		
			kSolSkill.SetSkillData(kSkillInfo.m_nSkillUnique, kSkillInfo.m_nSkillUnique, kSkillInfo.IsMythSkillType(), false, 1);
		}
	}

	/// <summary>
	/// Opens the soldier selector for this slot. It passes the slot's current soldier and
	/// requirements, and allows special soldiers while the special count is below the constant.
	/// </summary>
	void Click_ElementSlot(IUIObject obj)
	{
		if(obj == null || obj.Data == null)
			return;

		if(m_kCurAlchemyInfo == null)
			return;

		int nIndex = (int)obj.Data;

		SolMilitarySelectDlg kSolMilitarySelectDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
		if( kSolMilitarySelectDlg != null )
		{
			bool bIsSpecialSol = false;
			if(m_nCurSpecialSoldierCount < NrTSingleton<DemigodManager>.Instance.Get_DemigodConstant(eDEMIGOD_CONSTANT.eDEMIGOD_CONSTANT_ALCHEMY_ELEMENT_COUNT))
			{
				bIsSpecialSol = true;
			}

			kSolMilitarySelectDlg.SetLoadType(SolMilitarySelectDlg.LoadType.ALCHEMY_ELEMENT);
			kSolMilitarySelectDlg.SetLocationByForm(this);

			kSolMilitarySelectDlg.SetAlchemyElement(eALCHEMY_TYPE.eALCHEMY_TYPE_DEMIGOD, m_arrElementSolInfo[nIndex].GetElementSolInfo(), m_kCurAlchemyInfo.i32Element_CharKind[nIndex], m_kCurAlchemyInfo.i8Element_Grade[nIndex], m_kCurAlchemyInfo.i16Element_Level[nIndex], bIsSpecialSol);
			kSolMilitarySelectDlg.SetFocus();
			kSolMilitarySelectDlg.SolSortType = (int)COMPARE_TYPE.COMPARE_SORt_BY_LEVEL;
			kSolMilitarySelectDlg.SetSortList();
		}

		// Recorded so that the later `Set_ElementSoldier` call fills this slot.
		m_nCurSelectElementIndex = nIndex;
	}

	/// <summary>
	/// `Data` holds the need-item unique set in `Set_AlchemyInfo`; the tooltip is built from the
	/// entry's item unique and count.
	/// </summary>
	void Click_ItemIcon(IUIObject obj)
	{
		if(obj == null || obj.Data == null)
			return;

		if(m_kCurAlchemyInfo == null)
			return;

		ITEM kNeedItem = new ITEM();
		kNeedItem.m_nItemUnique = m_kCurAlchemyInfo.i32NeedItemUnique;
		kNeedItem.m_nItemNum = m_kCurAlchemyInfo.i32NeedItemNum;

		ItemTooltipDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		dlg.Set_Tooltip((G_ID)WindowID, kNeedItem, null, false);
	}
	
	/// <summary>
	/// Opens the help list on the demigod alchemy view.
	/// </summary>
	void Click_Help(IUIObject obj)
	{
		GameHelpList_Dlg kSolGuide = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GAMEHELP_LIST_DLG) as GameHelpList_Dlg;
		if( kSolGuide == null )
			return;

		kSolGuide.SetViewType(eHELP_LIST.DEMIGOD_ALCHEMY.ToString()); 
	}
}
