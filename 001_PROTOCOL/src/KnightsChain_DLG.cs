/*
 * Runs a modal dialog listing knight chain line-ups, each a main hero with up to four sub slots,
 * in one of two modes: table entries from the knights data manager, or the player's own soldiers
 * with their current knight slots. SetComponent wires the dropdowns, checkboxes and reusable list
 * box, resets the knights manager, sends a soldier-limit request and hides the form. Set_Init then
 * loads the season dictionary, fills both dropdowns, builds the list and shows it. Every filter
 * change goes through MakeAndSort_ChainList, which filters, sorts and hands the rows to the
 * matching builder, while Scroll_ChainList fills rows the reusing list box deferred. Clicking a
 * slot in owned-soldier mode stores the slot in NrKnightsManager and opens either a soldier picker
 * or a member popup.
 */
using UnityEngine;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

public class KnightsChain_DLG : UnityForms.Form
{
	const string EMPTY_SLOT_TEXTKEY		= "Win_T_ItemEmpty";

	/// <summary>
	/// Season key of the current filter; 0 is the first dropdown entry and 99 the myth entry, and
	/// it selects which list of m_dicKnightBase feeds the rows.
	/// </summary>
	private byte							m_i8CurSeasonOrder = 0;
	/// <summary>
	/// Char kind used by the selected-soldier filter; 0 disables it, so every row passes
	/// isKnightMemberHave and its _MAIN and _SUB variants.
	/// </summary>
	private int								m_i32SelectSolKind = 0;
	public int SelectSolKind
	{
		get { return m_i32SelectSolKind; }
		set { m_i32SelectSolKind = value; }
	}

	/// <summary>
	/// Soldier ID that, in owned-soldier mode with the member filter on, may match the selected
	/// kind as main or sub; every other soldier must match it in a sub slot.
	/// </summary>
	public long selectSolID = 0;

	private UnityForms.DropDownList		m_ddlHave = null;
	private UnityForms.DropDownList		m_ddlSeason = null;
	private UnityForms.DrawTexture		m_dtSeasonBG = null;
	private UnityForms.NewListBox		m_nlbChainList = null;
	private UnityForms.CheckBox			m_ckSelectSolShow = null;

	private UnityForms.Label m_LB_ChainFilter2 = null;
	private UnityForms.CheckBox m_CheckBox_Chain2 = null;

	/// <summary>
	/// Set by the two checkbox handlers so the next owned-soldier rebuild scrolls to the top
	/// instead of restoring the previous position; Set_NLBChainListReal clears it.
	/// </summary>
	private bool PosZero = false;
	private float localPosition = 0;

	/// <summary>
	/// Season key to knight base entries, replaced by the table manager's dictionary in Set_Init.
	/// </summary>
	private Dictionary<byte, List<KNIGHT_BASE_DATA>>	m_dicKnightBase = new Dictionary<byte, List<KNIGHT_BASE_DATA>>();
	/// <summary>
	/// Rows shown in table mode; in owned-soldier mode it holds the base entry of each listed
	/// soldier, possibly repeated, and Compare_SolSeasonDescend_Real searches it.
	/// </summary>
	private List<KNIGHT_BASE_DATA>						m_lstBaseData = new List<KNIGHT_BASE_DATA>();
	/// <summary>
	/// Entries of the current season; after a season lookup it is the same list object stored in
	/// m_dicKnightBase, and when the lookup is skipped or the key is missing the previous list
	/// stays.
	/// </summary>
	private List<KNIGHT_BASE_DATA>						m_lstTempBaseData = new List<KNIGHT_BASE_DATA>();
	/// <summary>
	/// Knight slot data of the listed owned soldiers, each stamped with its SolID before being
	/// added.
	/// </summary>
	private List<SOLDIER_KNIGHTS_INFO>					m_SOLDIER_KNIGHTS_INFO = new List<SOLDIER_KNIGHTS_INFO>();
	private eORDER_HAVE									m_eCurHaveOrder = eORDER_HAVE.TOTAL;
	/// <summary>
	/// Requests owned-soldier mode; MakeAndSort_ChainList only honours it when the ownership filter
	/// is HAVE, while Scroll_ChainList reads it alone.
	/// </summary>
	private bool										m_bRealKnight = true;

	public KnightsChain_DLG()
	{

	}

	/// <summary>
	/// Loads the layout for KNIGHT_CHAIN_DLG, fixes the form in place and centres it over a
	/// half-opaque black background.
	/// </summary>
	public override void InitializeComponent()
	{
		UnityForms.Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_KnightsChain", G_ID.KNIGHT_CHAIN_DLG, true);
		Draggable = false;

		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	/// <summary>
	/// Must run before Set_Init, which uses these controls. Both checkboxes are given check state 1
	/// here.
	/// </summary>
	public override void SetComponent()
	{
		m_ddlHave = GetControl("DDL_User") as UnityForms.DropDownList;
		m_ddlHave.AddValueChangedDelegate(SetChainList_OrderbyHave);
		m_ddlHave.Reserve = false;

		m_ddlSeason = GetControl("DDL_Season") as UnityForms.DropDownList;
		m_ddlSeason.AddValueChangedDelegate(SetChainList_OrderbySeason);
		m_ddlSeason.Reserve = false;
		m_dtSeasonBG = GetControl("DT_DDL_SetorderBG") as UnityForms.DrawTexture;
		// The season dropdown and its background are shown only when IsHeroSeasonUniteLimit is
		// true; the same condition makes row text show seasons.
		m_ddlSeason.SetVisible(NrTSingleton<ContentsLimitManager>.Instance.IsHeroSeasonUniteLimit());
		m_dtSeasonBG.gameObject.SetActive(NrTSingleton<ContentsLimitManager>.Instance.IsHeroSeasonUniteLimit());

		m_nlbChainList = GetControl("NLB_ChainList") as UnityForms.NewListBox;
		// With ReUse on, rows past the reuse limit are added empty and Scroll_ChainList fills them
		// by index when they come into view, so row order must match m_lstBaseData or
		// m_SOLDIER_KNIGHTS_INFO.
		m_nlbChainList.AddReUseScrollDelegate(Scroll_ChainList);
		m_nlbChainList.ReUse = true;
		m_nlbChainList.Reserve = false;

		m_ckSelectSolShow = GetControl("CheckBox_Chain") as UnityForms.CheckBox;
		m_ckSelectSolShow.SetValueChangedDelegate(SelectSolShowClick);
		m_ckSelectSolShow.SetCheckState(1);

		m_LB_ChainFilter2 = GetControl("LB_ChainFilter2") as UnityForms.Label;
		m_CheckBox_Chain2 = GetControl("CheckBox_Chain2") as UnityForms.CheckBox;
		m_CheckBox_Chain2.SetValueChangedDelegate(SelectUsingKnightClick);
		m_CheckBox_Chain2.SetCheckState(1);

		// The knights manager and its soldier list are reset before the limit request below; that
		// request also hides the form until Set_Init calls Show.
		NrTSingleton<NrKnightsManager>.Instance.Init();
		NrTSingleton<NrKnightsManager>.Instance.Clear_KnightsSoldierList();

		Request_SoldierLimitInfo();
	}

	/// <summary>
	/// Rebuilds everything from the table data and shows the form; on each call the ownership
	/// filter restarts at HAVE and the season at 0.
	/// </summary>
	public void Set_Init()
	{
		m_dicKnightBase.Clear();				//< 기사단 기본 정보.
		m_dicKnightBase = NrTSingleton<NrTableCharKnightsDataManager>.Instance.Get_KnightBaseList();				//< 기사단 기본 정보.

		m_lstBaseData.Clear();						//< 출력 기사단 리스트.
		m_lstTempBaseData.Clear();						//< 시즌 기준 기사단 리스트.

		m_SOLDIER_KNIGHTS_INFO.Clear();						//< 출력용 기사단 리스트(소환된)

		m_eCurHaveOrder = eORDER_HAVE.HAVE;				//< 소유 정렬
		m_i8CurSeasonOrder = 0;				//< 시즌 정렬

		Init_SeasonDropDownList();
		Init_HaveDropDownList();

		// Passing true loads the season 0 list into m_lstTempBaseData before filtering.
		MakeAndSort_ChainList(true);

		// The second filter, owned-soldier mode, is offered only under HAVE, which was just chosen
		// above.
		m_LB_ChainFilter2.Visible = m_eCurHaveOrder == eORDER_HAVE.HAVE ? true : false;
		m_CheckBox_Chain2.Visible = m_eCurHaveOrder == eORDER_HAVE.HAVE ? true : false;

		Show();
	}

	/// <summary>
	/// Fills the season dropdown: a fixed entry with key 0, one numbered entry per other key in
	/// dictionary enumeration order, and the myth entry with key 99 placed last. Nothing changes
	/// when the dictionary is null or empty.
	/// </summary>
	private void Init_SeasonDropDownList()
	{
		if (m_dicKnightBase == null || m_dicKnightBase.Count <= 0) return;

		// One extra row for the key 0 entry added first.
		m_ddlSeason.SetViewArea(m_dicKnightBase.Count + 1);
		m_ddlSeason.Clear();

		UnityForms.ListItem lstItem = new UnityForms.ListItem();
		lstItem.Key = (byte)0;
		lstItem.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1943"));
		m_ddlSeason.Add(lstItem);

		string strText = string.Empty;
		bool bMyth = false;

		foreach (byte bySeason in m_dicKnightBase.Keys)
		{
			// Key 99 is held back so the myth entry goes at the end; a key 0 list gets no entry of
			// its own, since the first entry already uses key 0.
			if (bySeason == 99)
			{
				bMyth = true;
			}
			else if (bySeason == 0)
			{
				continue;
			}
			else
			{
				lstItem = new UnityForms.ListItem();
				lstItem.Key = bySeason;
				// Fills the "count" parameter of the template with the season number, e.g. key 3
				// gives the template text with 3 in place.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, new object[3] {
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2302")
						, "count"
						, bySeason.ToString()});
				lstItem.SetColumnStr(0, strText);
				m_ddlSeason.Add(lstItem);
			}
		}

		if (bMyth == true)
		{
			lstItem = new UnityForms.ListItem();
			lstItem.Key = (byte)99;
			strText = string.Format("{0}{1}{2}"
											, NrTSingleton<NkCharManager>.Instance.GetMythSeasonText()
											, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1484")
											, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1490"));
			lstItem.SetColumnStr(0, strText);
			m_ddlSeason.Add(lstItem);
		}

		m_ddlSeason.RepositionItems();
		// Selects the key 0 entry, matching m_i8CurSeasonOrder set in Set_Init.
		m_ddlSeason.SetFirstItem();
	}

	private void Init_HaveDropDownList()
	{
		// eORDER_HAVE.MAX is 4, so the view area fits the three entries with one row to spare.
		m_ddlHave.SetViewArea((int)eORDER_HAVE.MAX);
		m_ddlHave.Clear();

		UnityForms.ListItem lstItem = new UnityForms.ListItem();
		lstItem.Key = eORDER_HAVE.TOTAL;
		lstItem.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("101"));
		m_ddlHave.Add(lstItem);

		lstItem = new UnityForms.ListItem();
		lstItem.Key = eORDER_HAVE.HAVE;
		lstItem.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3447"));
		m_ddlHave.Add(lstItem);

		lstItem = new UnityForms.ListItem();
		lstItem.Key = eORDER_HAVE.NOTHAVE;
		lstItem.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2774"));
		m_ddlHave.Add(lstItem);

		m_ddlHave.RepositionItems();
		// Dropdown indexes are enum values minus one: TOTAL 1 gives index 0, HAVE 2 gives 1,
		// NOTHAVE 3 gives 2.
		m_ddlHave.SetIndex((int)m_eCurHaveOrder - 1);
	}

	/// <summary>
	/// Rebuilds the list for the current filters. bSeasonChange true reloads m_lstTempBaseData for
	/// m_i8CurSeasonOrder; false reuses the list from the last load. Table mode keeps entries
	/// passing the limit, recruit, guide, ownership and member checks, sorts them by season
	/// descending then name and builds rows; owned-soldier mode turns qualifying soldiers into rows
	/// instead.
	/// </summary>
	private void MakeAndSort_ChainList(bool bSeasonChange)
	{
		if (m_dicKnightBase == null || m_dicKnightBase.Count <= 0) return;

		m_lstBaseData.Clear();
		m_SOLDIER_KNIGHTS_INFO.Clear();

		if (bSeasonChange == true)
		{
			// If the key is missing, m_lstTempBaseData keeps its previous contents, so the rows
			// come from the earlier season.
			if (m_dicKnightBase.ContainsKey(m_i8CurSeasonOrder) == true)
				m_dicKnightBase.TryGetValue(m_i8CurSeasonOrder, out m_lstTempBaseData);
		}

		bool bHave = false;
		bool FilterOnlytolist = m_ckSelectSolShow.IsChecked();
		bool bLegend = false;
		// Owned-soldier mode needs both the HAVE filter and m_bRealKnight; TOTAL or NOTHAVE always
		// give table rows.
		if (m_eCurHaveOrder != eORDER_HAVE.HAVE)
			bLegend = false;
		else
			bLegend = m_bRealKnight;
		int charKind = 0;

		if (bLegend == false)
		{
			for (int i = 0; i < m_lstTempBaseData.Count; ++i)
			{
				charKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(m_lstTempBaseData[i].m_strMainCharCode);
				// Each of these three checks drops the entry before ownership is looked at.
				if (NrTSingleton<NrKnightsManager>.Instance.Is_SoldierLimit(charKind))
					continue;
				if (NrTSingleton<ContentsLimitManager>.Instance.IsSoldierRecruit(charKind) == true)
					continue;
				//가이드 부대 제외
				if (NrTSingleton<ContentsLimitManager>.Instance.IsSolGuideCharKindInfo(charKind) == true)
					continue;

				// HAVE keeps only entries whose main kind the player owns as a legend soldier,
				// NOTHAVE only those not owned; TOTAL skips this test.
				if (m_eCurHaveOrder != eORDER_HAVE.TOTAL)
				{
					bHave = (m_eCurHaveOrder == eORDER_HAVE.HAVE) ? true : false;   //가지고있으면 true 소유X false;
					if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsExist_MyLegendSolKind(charKind) != bHave) continue;
				}

				// With the checkbox on and SelectSolKind set, the kind must be the main or one of
				// the four subs.
				if (FilterOnlytolist && !isKnightMemberHave(m_lstTempBaseData[i]))
					continue;

				m_lstBaseData.Add(m_lstTempBaseData[i]);
			}

			m_lstBaseData.Sort(new System.Comparison<KNIGHT_BASE_DATA>(Compare_SolSeasonDescend));

			Set_NLBChainList();
		}
		else
		{
			// When GetCharPersonInfo(1) returns null no soldier is added, and an empty list is
			// built.
			if (NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1) != null)
			{
				List<NkSoldierInfo> allSols = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetAllSolList();
				foreach (NkSoldierInfo solInfo in allSols)
				{

					if (solInfo == null) continue;

					if (solInfo.GetCharKindInfo() == null) continue;

					// Leaders pass at any grade; other soldiers need grade 6 or more, e.g. grade 5
					// is skipped and grade 6 kept.
					if (solInfo.IsLeader() == false)      //주장이 아니면
					{
						//등급제한
						if (solInfo.GetGrade() < 6)
							continue;
					}

					charKind = solInfo.GetCharKind();
					// Matched by main char code among the current season's entries, so a soldier
					// whose kind has no entry for that season is left out.
					KNIGHT_BASE_DATA itemData = m_lstTempBaseData.Find(x => x.m_strMainCharCode == solInfo.GetCharCode());
					if (null != itemData)
					{
						if (NrTSingleton<NrKnightsManager>.Instance.Is_SoldierLimit(charKind) == true)
							continue;
						if (NrTSingleton<ContentsLimitManager>.Instance.IsSoldierRecruit(charKind) == true)
							continue;
						//가이드 부대 제외
						if (NrTSingleton<ContentsLimitManager>.Instance.IsSolGuideCharKindInfo(charKind) == true)
							continue;

						// The soldier whose ID equals selectSolID may match the selected kind as
						// main or sub; other soldiers only count if the kind sits in a sub slot.
						if (FilterOnlytolist)
						{
							if (solInfo.GetSolID() == selectSolID)
							{
								if (!isKnightMemberHave(itemData))
									continue;
							}
							else if (!isKnightMemberHave_SUB(itemData))
								continue;
						}

						// The SolID lets rows, sorting and slot clicks find the soldier again. Two
						// soldiers of one kind give two rows and add the same base entry twice to
						// m_lstBaseData.
						solInfo.GetSoldierKnightsInfo().SolID = solInfo.GetSolID();
						m_SOLDIER_KNIGHTS_INFO.Add(solInfo.GetSoldierKnightsInfo());
						m_lstBaseData.Add(itemData);
					}
				}
			}



			// The comparer looks up each soldier's base entry in m_lstBaseData filled by the loop
			// above, so this sort must follow it.
			m_SOLDIER_KNIGHTS_INFO.Sort(new System.Comparison<SOLDIER_KNIGHTS_INFO>(Compare_SolSeasonDescend_Real));
			Set_NLBChainListReal();
		}
	}

	/// <summary>
	/// Builds one row per m_lstBaseData entry. Once the list box reports its reuse limit exceeded,
	/// further rows carry only Data and are filled later by Scroll_ChainList.
	/// </summary>
	private void Set_NLBChainList()
	{
		UnityForms.NewListItem nlItem = null;
		m_nlbChainList.Clear();

		for (int i = 0; i < m_lstBaseData.Count; ++i)
		{
			nlItem = new UnityForms.NewListItem(m_nlbChainList.ColumnNum, true);

			if (m_nlbChainList.IsReUseListItemsExcced() == false)
				Set_KnightsInfo(m_lstBaseData[i], ref nlItem);

			if (nlItem == null) continue;

			nlItem.Data = m_lstBaseData[i];
			m_nlbChainList.Add(nlItem);
		}

		m_nlbChainList.RepositionItems();
	}

	/// <summary>
	/// Fills a table-mode row. Columns: 1 main hero, 2 legend or event frame, 4 name, 5 season or
	/// grade text, 11 label; per sub slot i, icon 13+6i, name 14+6i, effect icons from 15+6i, flags
	/// 36+i, 40+i, 44+i, text 48+i, frame 52+i; 56 marks a main hero not owned. The row stays blank
	/// when the main code resolves to no kind.
	/// </summary>
	private void Set_KnightsInfo(KNIGHT_BASE_DATA pBaseData, ref UnityForms.NewListItem pListItem)
	{
		if (pBaseData == null || pListItem == null) return;

		int mainCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(pBaseData.m_strMainCharCode);

		if (mainCharKind <= 0) return;

		// 1. 주장 정보.
		NkListSolInfo mainSolInfo = new NkListSolInfo();
		mainSolInfo.SolCharKind = mainCharKind;
		mainSolInfo.SolGrade = pBaseData.m_i8Grade;
		pListItem.SetListItemData(1, mainSolInfo);

		// 2-1. 주장 레전드 위치 처리.
		EVENT_HERODATA eventData = NrTSingleton<NrTableEvnetHeroManager>.Instance.GetEventHeroCharCode(mainCharKind, pBaseData.m_i8Grade);
		// An event hero gets a fixed event frame in place of its legend frame; with neither,
		// column 2 is hidden.
		if (null != eventData)
		{
			pListItem.SetListItemData(2, true);
			pListItem.SetListItemData(2, "Win_I_EventSol");
		}
		else
		{
			UIBaseInfoLoader legend = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(mainCharKind, pBaseData.m_i8Grade);

			if (null != legend)
			{
				pListItem.SetListItemData(2, true);
				pListItem.SetListItemData(2, legend);
			}
			else
				pListItem.SetListItemData(2, false);
		}

		// 2-2. 주장 군사 이름.
		string strName = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(mainCharKind);
		pListItem.SetListItemData(4, strName);

		// 2-3. 주장 군사 레벨.
		string t = string.Empty;

		// With season unification on, the text names the season (99 uses the myth text);
		// otherwise, unless IsLimitHeroKinghts holds, the knight-specific grade text is used, and
		// failing that the generic one with 0 as its last argument.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsHeroSeasonUniteLimit())
		{
			if (pBaseData.m_i8Season == 99)
			{
				t = string.Format("{0}{1}"
										, NrTSingleton<NkCharManager>.Instance.GetMythSeasonText()
										, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1484"));
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t, new object[3] {
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1208")
					, "count"
					, pBaseData.m_i8Season.ToString()});
			}
		}
		else if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitHeroKinghts())
		{
			t = NrTSingleton<NrCharKindInfoManager>.Instance.GetHeroGradeTextByLegendTypeForKnight(mainSolInfo.SolCharKind, mainSolInfo.SolGrade);
		}
		else
		{
			t = NrTSingleton<NrCharKindInfoManager>.Instance.GetHeroGradeTextByLegendType(mainSolInfo.SolCharKind, mainSolInfo.SolGrade, 0);
		}
		pListItem.SetListItemData(5, t);

		// 2-4. 주장 군사 보유 수.
		pListItem.SetListItemData(11, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3745"));

		// 3-1 서브 군사 정보.
		int slotCharKind = 0;
		string subName = string.Empty;
		int effectIndex = 0;

		// Slot i uses columns 13+6i to 17+6i, e.g. slot 2 uses 25 to 29, plus 38, 42, 46, 50 and
		// 54.
		for (int i = 0; i < 4; i++)
		{
			slotCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(pBaseData.m_arrstrSubCharCode[i]);

			// A sub code with no kind shows an empty slot: icon, name and effects off, and flags
			// 36+i, 40+i and 44+i on.
			if (slotCharKind <= 0)
			{
				pListItem.SetListItemData((13 + 6 * i), false);
				pListItem.SetListItemData((14 + 6 * i), string.Empty);
				pListItem.SetListItemData((15 + 6 * i), false);
				pListItem.SetListItemData((16 + 6 * i), false);
				pListItem.SetListItemData((17 + 6 * i), false);
				pListItem.SetListItemData((36 + i), true);
				pListItem.SetListItemData((40 + i), true);
				pListItem.SetListItemData((44 + i), true);
				pListItem.SetListItemData((52 + i), false);
			}
			else
			{
				subName = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(slotCharKind);

				pListItem.SetListItemData((13 + 6 * i), true);
				pListItem.SetListItemData((13 + 6 * i), slotCharKind);
				pListItem.SetListItemData((14 + 6 * i), subName);
				pListItem.SetListItemData((15 + 6 * i), false);
				pListItem.SetListItemData((16 + 6 * i), false);
				pListItem.SetListItemData((17 + 6 * i), false);
				pListItem.SetListItemData((36 + i), false);
				pListItem.SetListItemData((40 + i), false);
				pListItem.SetListItemData((44 + i), false);
				pListItem.SetListItemData((48 + i), string.Empty);

				effectIndex = 0;
				// Walks the effect types from ATTACK to REFLECT and puts each effect the main and
				// sub share into the next icon column, e.g. attack and life give 15+6i and 16+6i.
				for (eKNIGHTS_SLOT_EFFECTTYPE effect = eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_ATTACK;
					effect <= eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_REFLECT;
					++effect)
				{
					if (NrTSingleton<NrTableCharKnightsDataManager>.Instance.Is_KnightsUnityEffect(mainCharKind, pBaseData.m_arrstrSubCharCode[i], effect) == false)
						continue;

					pListItem.SetListItemData((15 + effectIndex + 6 * i), true);
					pListItem.SetListItemData((15 + effectIndex + 6 * i), Get_BuffTypeTextureKey(effect));
					effectIndex++;
				}
			}
		}

		// 4. 보유 영웅.
		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsExist_MyLegendSolKind(mainCharKind))
		{
			// Column 56 is hidden when the player owns the main hero kind and shown when not.
			pListItem.SetListItemData(56, false);
		}
		else
		{
			pListItem.SetListItemData(56, true);
		}

		// Data.
		pListItem.Data = pBaseData;
	}


	/// <summary>
	/// Builds one row per entry of m_SOLDIER_KNIGHTS_INFO, skipping soldiers no longer found by
	/// SolID, and restores the scroll position read before clearing unless PosZero asked for the
	/// top.
	/// </summary>
	private void Set_NLBChainListReal()
	{
		// Read before Clear so that rebuilding after a slot change keeps the player's place.
		localPosition = m_nlbChainList.ScrollPosition;
		if (PosZero)
		{
			localPosition = 0;
			PosZero = false;
		}

		UnityForms.NewListItem nlItem = null;
		m_nlbChainList.Clear();

		for (int i = 0; i < m_SOLDIER_KNIGHTS_INFO.Count; ++i)
		{
			NkSoldierInfo curSoldier = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(m_SOLDIER_KNIGHTS_INFO[i].SolID);

			if (curSoldier == null)
				continue;

			nlItem = new UnityForms.NewListItem(m_nlbChainList.ColumnNum, true);

			if (m_nlbChainList.IsReUseListItemsExcced() == false)
				Set_KnightsInfoReal(m_SOLDIER_KNIGHTS_INFO[i], ref nlItem);

			if (nlItem == null) continue;

			nlItem.Data = m_SOLDIER_KNIGHTS_INFO[i];
			m_nlbChainList.Add(nlItem);
		}

		m_nlbChainList.RepositionItems();
		m_nlbChainList.ScrollListTo(localPosition);
	}

	/// <summary>
	/// Fills an owned-soldier row with the same column layout as Set_KnightsInfo but from live
	/// data: grade and season come from the soldier, subs from its KnightsData, and each slot's
	/// 40+i control is wired to OnClickKnightsSlot. soldierInfo may be passed in; otherwise it is
	/// looked up by SolID, and the row stays blank if none is found.
	/// </summary>
	private void Set_KnightsInfoReal(SOLDIER_KNIGHTS_INFO pBaseData, ref UnityForms.NewListItem pListItem, NkSoldierInfo soldierInfo = null)
	{
		if (pBaseData == null || pListItem == null) return;

		if (soldierInfo == null)
			soldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(pBaseData.SolID);

		if (soldierInfo == null)
			return;

		int mainCharKind = soldierInfo.GetCharKind();
		byte mainCharGrade = soldierInfo.GetGrade();

		// 1. 주장 정보
		NkListSolInfo mainSolInfo = new NkListSolInfo();
		mainSolInfo.SolCharKind = mainCharKind;
		mainSolInfo.SolGrade = mainCharGrade;
		pListItem.SetListItemData(1, mainSolInfo);

		// 2-1. 주장 레전드 위치 처리.
		EVENT_HERODATA eventData = NrTSingleton<NrTableEvnetHeroManager>.Instance.GetEventHeroCharCode(mainCharKind, mainCharGrade);
		if (null != eventData)
		{
			pListItem.SetListItemData(2, true);
			pListItem.SetListItemData(2, "Win_I_EventSol");
		}
		else
		{
			UIBaseInfoLoader legend = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(mainCharKind, mainCharGrade);

			if (null != legend)
			{
				pListItem.SetListItemData(2, true);
				pListItem.SetListItemData(2, legend);
			}
			else
				pListItem.SetListItemData(2, false);
		}

		string charName = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(mainCharKind);
		pListItem.SetListItemData(4, charName);

		// 2-3. 주장 군사 레벨.
		string t = string.Empty;

		if (NrTSingleton<ContentsLimitManager>.Instance.IsHeroSeasonUniteLimit())
		{
			if (soldierInfo.GetSeason() == 99)
			{
				t = string.Format("{0}{1}"
										, NrTSingleton<NkCharManager>.Instance.GetMythSeasonText()
										, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1484"));
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t, new object[3] {
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1208")
					, "count"
					, soldierInfo.GetSeason().ToString()});
			}
		}
		else if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitHeroKinghts())
		{
			t = NrTSingleton<NrCharKindInfoManager>.Instance.GetHeroGradeTextByLegendTypeForKnight(mainSolInfo.SolCharKind, mainSolInfo.SolGrade);
		}
		else
		{
			t = NrTSingleton<NrCharKindInfoManager>.Instance.GetHeroGradeTextByLegendType(mainSolInfo.SolCharKind, mainSolInfo.SolGrade, 0);
		}

		pListItem.SetListItemData(5, t);

		// 2-4. 주장 군사 보유 수.
		pListItem.SetListItemData(11, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3742"));

		// 2-5. 현재 병력 / 통솔력.
		string curTroopCnt = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1196");						//< 병력.
		string currentCMD = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3743");						//< 현재 통솔력.
		string allotCMD = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("252");						//< 할당 통솔력.

		// Columns 48 to 51 get the troop and command labels; the slot loop below writes 48+i again
		// for filled slots and for closed empty slots.
		pListItem.SetListItemData(48, curTroopCnt);
		pListItem.SetListItemData(49, currentCMD);
		pListItem.SetListItemData(50, allotCMD);


		string allotCMD2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("242");						//< 잉여 통솔력.
		pListItem.SetListItemData(51, allotCMD2);



		// 3-1. 서브 군사 정보.
		int slotCharKind = 0;
		string subName = string.Empty;

		int effectIndex = 0;

		for (int i = 0; i < 4; i++)
		{
			// 서브 슬롯 오픈 체크.
			bool openSlot = NrTSingleton<NrKnightsManager>.Instance.Is_OpenKnightsSlot(mainCharGrade, (byte)i);
			if (soldierInfo.IsLeader())      //주장이면 잠김해제 
				openSlot = true;

			// PacketData 셋팅.
			SOLDIER_KNIGHTS_INFO_INDEX copyKnightsData = new SOLDIER_KNIGHTS_INFO_INDEX();
			copyKnightsData.Set(pBaseData);
			copyKnightsData.index = i;

			slotCharKind = pBaseData.KnightsData[i].CharKind;

			// An empty slot shows the clickable 40+i control when open and the 44+i lock when
			// closed.
			if (slotCharKind <= 0)
			{ // 군사 없음.
				pListItem.SetListItemData((13 + 6 * i), false);
				pListItem.SetListItemData((14 + 6 * i), string.Empty);
				pListItem.SetListItemData((15 + 6 * i), false);
				pListItem.SetListItemData((16 + 6 * i), false);
				pListItem.SetListItemData((17 + 6 * i), false);
				pListItem.SetListItemData((36 + i), false);
				pListItem.SetListItemData((40 + i), openSlot);
				pListItem.SetListItemDataEvent((40 + i), copyKnightsData, OnClickKnightsSlot);
				pListItem.SetListItemData((44 + i), !openSlot);
				pListItem.SetListItemData((52 + i), false);

				if (openSlot == false)
					pListItem.SetListItemData((48 + i), string.Empty);
			}
			else
			{ // 군사 존재.
				subName = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(slotCharKind);

				pListItem.SetListItemData((13 + 6 * i), true);

				// Unlike table mode, the sub icon carries the sub's own grade.
				NkListSolInfo subSolInfo = new NkListSolInfo();
				subSolInfo.SolCharKind = slotCharKind;
				subSolInfo.SolGrade = pBaseData.KnightsData[i].Grade;
				pListItem.SetListItemData((13 + 6 * i), subSolInfo);

				pListItem.SetListItemData((14 + 6 * i), subName);


				pListItem.SetListItemData((15 + 6 * i), false);
				pListItem.SetListItemData((16 + 6 * i), false);
				pListItem.SetListItemData((17 + 6 * i), false);


				pListItem.SetListItemData((40 + i), openSlot);
				pListItem.SetListItemDataEvent((40 + i), copyKnightsData, OnClickKnightsSlot);
				pListItem.SetListItemData((44 + i), !openSlot);
				pListItem.SetListItemData((48 + i), string.Empty);

				// 효과 착용 아이콘.
				bool bExistEffect = false;
				effectIndex = 0;
				for (eKNIGHTS_SLOT_EFFECTTYPE effect = eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_ATTACK;
					effect <= eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_REFLECT;
					++effect)
				{
					// The effect check needs the sub's char code, so its kind is mapped back
					// through its kind info; a missing info skips every effect.
					NrCharKindInfo charInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo((int)pBaseData.KnightsData[i].CharKind);
					if (charInfo == null)
						continue;

					if (NrTSingleton<NrTableCharKnightsDataManager>.Instance.Is_KnightsUnityEffect(mainCharKind, charInfo.GetCode(), effect) == false)
						continue;

					pListItem.SetListItemData((15 + effectIndex + 6 * i), true);
					pListItem.SetListItemData((15 + effectIndex + 6 * i), Get_BuffTypeTextureKey(effect));
					bExistEffect = true;
					effectIndex++;
				}
				// Column 36+i is on only when at least one shared effect was found.
				pListItem.SetListItemData((36 + i), bExistEffect);

				// 효과 색상 프레임.
				UIBaseInfoLoader frame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(slotCharKind, (int)pBaseData.KnightsData[i].Grade);

				// Column 52+i shows the sub's legend frame for its grade and is hidden when there
				// is none.
				if (null != frame)
				{
					pListItem.SetListItemData((52 + i), true);
					pListItem.SetListItemData((52 + i), frame);
				}
				else
					pListItem.SetListItemData((52 + i), false);
			}
		}

		//보유 영웅
		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsExist_MyLegendSolKind(mainCharKind))
		{
			pListItem.SetListItemData(56, false);
		}
		else
		{
			pListItem.SetListItemData(56, true);
		}

		// Data.
		pListItem.Data = pBaseData;
	}
	/// <summary>
	/// Reloads the season list, rebuilds the rows and closes the member popup.
	/// </summary>
	public void UpdateKinghtInfo()
	{
		MakeAndSort_ChainList(true);
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.KNIGHTS_PPOPUP);
	}

	/// <summary>
	/// Handles a slot click in owned-soldier mode. The index must be 0 to 3; it and the main SolID
	/// are stored in NrKnightsManager. An empty slot (null or KnightSolID 0 or less) opens the
	/// soldier picker unless the main soldier is with a seller or trader or is a demigod, each of
	/// which posts a message instead; a filled slot opens the member popup.
	/// </summary>
	private void OnClickKnightsSlot(IUIObject Obj)
	{
		if (Obj == null) return;

		SOLDIER_KNIGHTS_INFO_INDEX pKinghtData = Obj.Data as SOLDIER_KNIGHTS_INFO_INDEX;
		NkSoldierInfo pSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(pKinghtData.SolID);
		if (pSoldierInfo == null) return;

		int slotIndex = pKinghtData.index;
		if (slotIndex < 0 || slotIndex >= 4) return;
		NrTSingleton<NrKnightsManager>.Instance.SlotIndex = slotIndex;
		NrTSingleton<NrKnightsManager>.Instance.MainSolID = pKinghtData.SolID;

		if (pKinghtData.KnightsData[pKinghtData.index] == null || pKinghtData.KnightsData[pKinghtData.index].KnightSolID <= 0)
		{
			if (pSoldierInfo.GetSolPosType() == (byte)UnitPositionType.UPT_SELLER)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1021"));
				return;
			}
			else if (pSoldierInfo.GetSolPosType() == (byte)UnitPositionType.UPT_TRADER)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1023"));
				return;
			}

			if(pSoldierInfo.IsDemiGod())
			{
				Main_UI_SystemMessage.ADDMessage(" Demigod Can't Have Knights ");
				return;
			}

			// The picker is set to knights mode, placed by this form and sorted for knights.
			SolMilitarySelectDlg solSelectDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
			if (solSelectDlg != null)
			{
				solSelectDlg.SetLoadType(SolMilitarySelectDlg.LoadType.KNIGHTS);
				solSelectDlg.SetLocationByForm(this);
				solSelectDlg.SetKnightsElement(pSoldierInfo, (byte)slotIndex);
				solSelectDlg.SetFocus();
				solSelectDlg.SolSortType = (int)SolMilitarySelectDlg.eSOL_SORT_TYPE.SOL_SORT_BY_KNIGHTS;
				solSelectDlg.SetSortList();
			}
		}
		else
		{
			KnightsMemberPopUp_DLG DLG = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.KNIGHTS_PPOPUP) as KnightsMemberPopUp_DLG;
			if (DLG != null)
			{
				DLG.Set_KnightsInfo(pKinghtData.KnightsData[pKinghtData.index], pSoldierInfo);
				DLG.SetScreenCenter();
			}
		}
	}

	/// <summary>
	/// Reads the chosen ownership order, ignoring values outside TOTAL to NOTHAVE. Owned-soldier
	/// mode follows the second checkbox only under HAVE. A changed order is stored in PlayerPrefs
	/// and rebuilds without reloading the season list.
	/// </summary>
	private void SetChainList_OrderbyHave(IUIObject Obj)
	{
		UnityForms.ListItem lstItem = ((ControlBase)m_ddlHave.SelectedItem).Data as UnityForms.ListItem;
		eORDER_HAVE eOrder = (eORDER_HAVE)lstItem.Key;

		if (eOrder < eORDER_HAVE.TOTAL || eOrder >= eORDER_HAVE.MAX) return;
		if (eOrder != eORDER_HAVE.HAVE)
			m_bRealKnight = false;
		else
			m_bRealKnight = m_CheckBox_Chain2.IsChecked();


		if (m_eCurHaveOrder != eOrder)
		{
			m_eCurHaveOrder = eOrder;
			PlayerPrefs.SetInt(NrPrefsKey.KNIGHTCHAINLIST_HAVE_SORT, (int)m_eCurHaveOrder);

			MakeAndSort_ChainList(false);
		}

		// Set on every call, even when the order did not change.
		m_LB_ChainFilter2.Visible = eOrder == eORDER_HAVE.HAVE ? true : false;
		m_CheckBox_Chain2.Visible = eOrder == eORDER_HAVE.HAVE ? true : false;
	}

	/// <summary>
	/// Rebuilds with a season reload only when the chosen key differs from the current one.
	/// </summary>
	private void SetChainList_OrderbySeason(IUIObject Obj)
	{
		UnityForms.ListItem lstItem = ((ControlBase)m_ddlSeason.SelectedItem).Data as UnityForms.ListItem;
		byte i8Order = (byte)lstItem.Key;

		if (i8Order < 0) return;

		if (m_i8CurSeasonOrder != i8Order)
		{
			m_i8CurSeasonOrder = i8Order;
			MakeAndSort_ChainList(true);
		}
	}

	/// <summary>
	/// Fills the deferred row at index from the active mode's list, choosing the mode from
	/// m_bRealKnight alone; an index beyond the list is ignored.
	/// </summary>
	private void Scroll_ChainList(IUIObject obj, int index)
	{
		if (m_bRealKnight)
		{
			if (m_SOLDIER_KNIGHTS_INFO == null || m_SOLDIER_KNIGHTS_INFO.Count <= index) return;

			UnityForms.NewListItem nlItem = new UnityForms.NewListItem(m_nlbChainList.ColumnNum, true);
			Set_KnightsInfoReal(m_SOLDIER_KNIGHTS_INFO[index], ref nlItem);

			if (nlItem == null) return;
			m_nlbChainList.UpdateContents(index, nlItem);
		}
		else
		{
			if (m_lstBaseData == null || m_lstBaseData.Count <= index) return;

			UnityForms.NewListItem nlItem = new UnityForms.NewListItem(m_nlbChainList.ColumnNum, true);
			Set_KnightsInfo(m_lstBaseData[index], ref nlItem);

			if (nlItem == null) return;
			m_nlbChainList.UpdateContents(index, nlItem);
		}
	}

	/// <summary>
	/// Member filter toggle: rebuild and start from the top of the list.
	/// </summary>
	private void SelectSolShowClick(IUIObject Obj)
	{
		PosZero = true;
		MakeAndSort_ChainList(true);
	}

	/// <summary>
	/// Owned-soldier toggle; MakeAndSort_ChainList still gives table rows unless the ownership
	/// filter is HAVE.
	/// </summary>
	private void SelectUsingKnightClick(IUIObject obj)
	{
		m_bRealKnight = m_CheckBox_Chain2.IsChecked();
		PosZero = true;
		MakeAndSort_ChainList(true);
	}

	/// <summary>
	/// Maps an effect type to its icon key; REFLECT shares the defence key and any other value
	/// gives an empty string.
	/// </summary>
	private string Get_BuffTypeTextureKey(eKNIGHTS_SLOT_EFFECTTYPE eEffectType)
	{
		string key = string.Empty;

		switch (eEffectType)
		{
			case eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_ATTACK:
				key = "Win_I_KnightAplus";// 공격 증감.
				break;
			case eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_DEFENCE:
				key = "Win_I_KnightDplus";// 방어 증감.
				break;
			case eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_LIFE:
				key = "Win_I_KnightHplus";// 생명 증감.
				break;
			case eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_CRITICAL:
				key = "Win_I_KnightCplus";// 치명타 증감.
				break;
			case eKNIGHTS_SLOT_EFFECTTYPE.KNIGHTS_SLOT_EFFECTTYPE_REFLECT:
				key = "Win_I_KnightDplus";// 반사 증감.
				break;
		}
		return key;
	}

	/// <summary>
	/// Asks the server for soldier limit info and hides the form until Set_Init shows it.
	/// </summary>
	private void Request_SoldierLimitInfo()
	{
		GS_SOLDIER_LIMIT_INFO_GET_REQ pg = new GS_SOLDIER_LIMIT_INFO_GET_REQ();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLDIER_LIMIT_INFO_GET_REQ, pg);
		Hide();
	}


	#region 비교연산.

	/// <summary>
	/// Sorts by season high to low, then by name, e.g. season 3 comes before season 2, and two
	/// season 3 entries order by name.
	/// </summary>
	private int Compare_SolSeasonDescend(KNIGHT_BASE_DATA a, KNIGHT_BASE_DATA b)
	{
		int nResult = b.m_i8Season.CompareTo(a.m_i8Season);
		if (nResult == 0)
			nResult = Compare_SolName(a.m_strMainCharCode, b.m_strMainCharCode);
		return nResult;
	}

	/// <summary>
	/// Compares display names found by char code, not the codes themselves.
	/// </summary>
	private int Compare_SolName(string strCharCodeA, string strCharCodeB)
	{
		string nameA = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(strCharCodeA);
		string nameB = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(strCharCodeB);

		return string.Compare(nameA, nameB);
	}

	/// <summary>
	/// Same order for owned soldiers via their base entries in m_lstBaseData; if the char info,
	/// either soldier or either base entry is missing, the pair counts as equal.
	/// </summary>
	private int Compare_SolSeasonDescend_Real(SOLDIER_KNIGHTS_INFO a, SOLDIER_KNIGHTS_INFO b)
	{
		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null) return 0;

		NkSoldierInfo solInfoA = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(a.SolID);
		NkSoldierInfo solInfoB = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(b.SolID);

		if (solInfoA == null || solInfoB == null) return 0;

		KNIGHT_BASE_DATA baseDataA = m_lstBaseData.Find(x => x.m_strMainCharCode == solInfoA.GetCharCode());
		KNIGHT_BASE_DATA baseDataB = m_lstBaseData.Find(x => x.m_strMainCharCode == solInfoB.GetCharCode());

		if (baseDataA == null || baseDataB == null) return 0;

		int nResult = baseDataB.m_i8Season.CompareTo(baseDataA.m_i8Season);

		if (nResult == 0)
			nResult = Compare_SolName(baseDataA.m_strMainCharCode, baseDataB.m_strMainCharCode);
		return nResult;
	}

	/// <summary>
	/// True when no kind is selected or the selected kind is the main or any of the four subs.
	/// </summary>
	private bool isKnightMemberHave(KNIGHT_BASE_DATA pKnightData)
	{
		if (m_i32SelectSolKind == 0)
		{
			return true;
		}


		int charKind = 0;
		charKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(pKnightData.m_strMainCharCode);
		if (m_i32SelectSolKind == charKind)
		{
			return true;
		}

		for (int i = 0; i < 4; ++i)
		{
			charKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(pKnightData.m_arrstrSubCharCode[i]);
			if (m_i32SelectSolKind == charKind)
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// True when no kind is selected or it equals the main kind.
	/// </summary>
	private bool isKnightMemberHave_MAIN(KNIGHT_BASE_DATA pKnightData)
	{
		if (m_i32SelectSolKind == 0)
		{
			return true;
		}


		int charKind = 0;
		charKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(pKnightData.m_strMainCharCode);
		if (m_i32SelectSolKind == charKind)
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// True when no kind is selected or it is in one of the four sub slots; the main kind is looked
	/// up but then overwritten and never compared.
	/// </summary>
	private bool isKnightMemberHave_SUB(KNIGHT_BASE_DATA pKnightData)
	{
		if (m_i32SelectSolKind == 0)
		{
			return true;
		}


		int charKind = 0;
		charKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(pKnightData.m_strMainCharCode);
		for (int i = 0; i < 4; ++i)
		{
			charKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(pKnightData.m_arrstrSubCharCode[i]);
			if (m_i32SelectSolKind == charKind)
			{
				return true;
			}
		}
		return false;
	}
	
	#endregion

	/// <summary>
	/// Ownership filter values; the dropdown index is the value minus one, and values outside TOTAL
	/// to NOTHAVE are rejected.
	/// </summary>
	private enum eORDER_HAVE
	{
		NONE = 0,
		TOTAL = 1,
		HAVE = 2,
		NOTHAVE = 3,
		MAX = 4,
	}
}
