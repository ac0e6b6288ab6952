/*
 * Shows a modal picker that lists alchemy target characters in pages of 27 slots. Set_Init builds
 * the list from one of two sources. The SOLDIER type reads the main soldier list of the open
 * SoldierAlchemy_DLG, and the DEMIGOD type reads DemigodManager's alchemy entries. Set_Init then
 * starts on page 1 and fills the slots. Each slot button carries its SolInfo as Data. A click
 * passes that character kind to SoldierAlchemy_DLG, shows it and closes the picker. SetComponent
 * binds the controls and must run before Set_Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class SoldierAlchemySelect_DLG : Form
{
	private enum eALCHEMY_SELECT_LAYER
	{
		BASIC,
		SOLSLOT,
		DARKICON,
		SOLLISTBG = 4
	}

	public enum eALCHEMY_SELECT_TYPE
	{
		SOLDIER,
		DEMIGOD,
		MAX
	}

	/// <summary>
	/// A character kind and grade pair; one is attached to each filled slot button as its Data.
	/// </summary>
	public class SolInfo
	{
		private int m_i32CharKind;

		private byte m_i8Grade;

		public SolInfo()
		{
			m_i32CharKind = 0;
			m_i8Grade = 0;
		}

		public SolInfo(int i32CharKind, byte i8Grade)
		{
			m_i32CharKind = i32CharKind;
			m_i8Grade = i8Grade;
		}

		public int GetCharKind()
		{
			return m_i32CharKind;
		}

		public byte GetGrade()
		{
			return m_i8Grade;
		}
	}

	/// <summary>
	/// Groups the controls of one grid cell and remembers the kind and grade it last displayed.
	/// </summary>
	public class SolSlot
	{
		public ItemTexture m_itSolIMG;

		public DrawTexture m_dtSolGrade;

		public Button m_btnSolSlot;

		public DrawTexture m_DT_Solclose;

		private int m_i32CharKind;

		private byte m_i8Grade;

		public SolSlot()
		{
			m_itSolIMG = null;
			m_btnSolSlot = null;
			m_i32CharKind = 0;
			m_i8Grade = 0;
		}

		/// <summary>
		/// Slots are reused on every page turn, so this resets the cell before drawing it. A null
		/// entry or a kind of zero or less leaves the cell empty with its closed overlay hidden.
		/// </summary>
		public void SetSolInfo(SolInfo kSolInfo)
		{
			m_btnSolSlot.Data = kSolInfo;
			// Any effect left from the previous page is destroyed first so effects don't pile up
			// or linger on a different character.
			Transform effect = m_itSolIMG.transform.FindChild(NrTSingleton<UIDataManager>.Instance.AttachEffectKeyName);
			if (null != effect)
			{
				UnityEngine.Object.DestroyImmediate(effect.gameObject);
			}
			if (kSolInfo == null || kSolInfo.GetCharKind() <= 0)
			{
				m_itSolIMG.SetTexture("Win_T_ItemEmpty");
				m_dtSolGrade.SetTexture("Win_T_ItemEmpty");
				m_DT_Solclose.Visible = false;
				return;
			}

			m_i32CharKind = kSolInfo.GetCharKind();
			m_i8Grade = kSolInfo.GetGrade();
			m_itSolIMG.SetSolImageTexure(eCharImageType.SMALL, m_i32CharKind, m_i8Grade);
			UIBaseInfoLoader legendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(m_i32CharKind, m_i8Grade);
			if (legendFrame != null)
			{
				m_dtSolGrade.SetTexture(legendFrame);
			}
			else
			{
				m_dtSolGrade.SetTexture("Win_T_ItemEmpty");
			}

			// The closed overlay is shown by default and is hidden below once a table entry for
			// this base kind has at least one available element soldier.
			m_DT_Solclose.Visible = true;
			ICollection collection = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col(NrTableData.eResourceType.SOLDIER);
			if (collection == null)
			{
				return;
			}

			// Scans the whole soldier table, so several entries sharing this base kind can each
			// hide the overlay or attach the effect.
			foreach (CHARKIND_SOLDIERINFO item in collection)
			{
				if (item.i32BaseCharKind == kSolInfo.GetCharKind())
				{
					int checkSolCount = GetCheckSolCount(item);
					if (checkSolCount > 0)
					{
						m_DT_Solclose.Visible = false;
					}

					// Four or five available elements out of five add the green legend effect, but
					// only if none is already attached.
					if (checkSolCount >= 4)
					{
						Transform transform = m_itSolIMG.transform.FindChild(NrTSingleton<UIDataManager>.Instance.AttachEffectKeyName);
						if (null == transform)
						{
							NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("Effect/Instant/fx_legendhero_ui_green" + NrTSingleton<UIDataManager>.Instance.AddFilePath, m_itSolIMG, m_itSolIMG.GetSize(), null);
							m_itSolIMG.AddGameObjectDelegate(NrTSingleton<UIDataManager>.Instance.ResizeEffect);
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts how many of the five element requirements, at indices 0 to 4, Check_ElementEnable
		/// can fill with an owned soldier. Each uses rank minus one and level 0. The result ranges
		/// from 0 to 5.
		/// </summary>
		private int GetCheckSolCount(CHARKIND_SOLDIERINFO solInfo)
		{
			int num = 0;
			NkSoldierInfo nkSoldierInfo = NrTSingleton<DemigodManager>.Instance.Check_ElementEnable(eALCHEMY_TYPE.eALCHEMY_TYPE_NORAML, solInfo.kElement_CharData[0].GetCharCharKind(), (byte)(solInfo.kElement_CharData[0].GetCharCharRank() - 1), 0);
			if (nkSoldierInfo != null)
			{
				num++;
			}

			nkSoldierInfo = NrTSingleton<DemigodManager>.Instance.Check_ElementEnable(eALCHEMY_TYPE.eALCHEMY_TYPE_NORAML, solInfo.kElement_CharData[1].GetCharCharKind(), (byte)(solInfo.kElement_CharData[1].GetCharCharRank() - 1), 0);
			if (nkSoldierInfo != null)
			{
				num++;
			}

			nkSoldierInfo = NrTSingleton<DemigodManager>.Instance.Check_ElementEnable(eALCHEMY_TYPE.eALCHEMY_TYPE_NORAML, solInfo.kElement_CharData[2].GetCharCharKind(), (byte)(solInfo.kElement_CharData[2].GetCharCharRank() - 1), 0);
			if (nkSoldierInfo != null)
			{
				num++;
			}

			nkSoldierInfo = NrTSingleton<DemigodManager>.Instance.Check_ElementEnable(eALCHEMY_TYPE.eALCHEMY_TYPE_NORAML, solInfo.kElement_CharData[3].GetCharCharKind(), (byte)(solInfo.kElement_CharData[3].GetCharCharRank() - 1), 0);
			if (nkSoldierInfo != null)
			{
				num++;
			}

			nkSoldierInfo = NrTSingleton<DemigodManager>.Instance.Check_ElementEnable(eALCHEMY_TYPE.eALCHEMY_TYPE_NORAML, solInfo.kElement_CharData[4].GetCharCharKind(), (byte)(solInfo.kElement_CharData[4].GetCharCharRank() - 1), 0);
			if (nkSoldierInfo != null)
			{
				num++;
			}

			return num;
		}
	}

	/// <summary>
	/// Matches the numbered controls IT_SOL1 to IT_SOL27 bound in SetComponent; the loops and page
	/// arithmetic use the literal 27 as well.
	/// </summary>
	private const byte MAX_CHARSLOT_COUNT = 27;

	private const byte INIT_PAGE_NUM = 1;

	/// <summary>
	/// Filled by the Make_ methods, which only append entries; the page and slot code read from it
	/// by index.
	/// </summary>
	private List<SolInfo> m_lstSoldierInfo = new List<SolInfo>();

	private SolSlot[] m_arrSolSlot = new SolSlot[27];

	private int m_nCurPage;

	private int m_nMaxPage;

	private eALCHEMY_SELECT_TYPE m_eType;

	private Button m_btnPrev;

	private Button m_btnNext;

	private Box m_bxPage;

	public SoldierAlchemySelect_DLG()
	{
	}

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Demigod/soldier_alchemy_select", G_ID.SOLDIER_ALCHEMY_SELECT_DLG, true);
		ShowBlackBG(1f);
		SetScreenCenter();
	}

	public override void SetComponent()
	{
		for (int i = 0; i < 27; i++)
		{
			m_arrSolSlot[i] = new SolSlot();
			// Control names are 1-based while the array is 0-based, so slot i binds the controls
			// numbered i + 1.
			m_arrSolSlot[i].m_itSolIMG = GetControl(string.Format("IT_SOL{0}", i + 1)) as ItemTexture;
			m_arrSolSlot[i].m_btnSolSlot = GetControl(string.Format("BT_Slot{0}", i + 1)) as Button;
			m_arrSolSlot[i].m_dtSolGrade = GetControl(string.Format("DT_SlotBg{0}", i + 1)) as DrawTexture;
			m_arrSolSlot[i].m_DT_Solclose = GetControl(string.Format("DT_Solclose_{0}", i + 1)) as DrawTexture;
			m_arrSolSlot[i].m_btnSolSlot.AddValueChangedDelegate(Click_SolSlot);
		}

		m_btnPrev = GetControl("Bt_LeftArr") as Button;
		m_btnPrev.AddValueChangedDelegate(Click_Prev);
		m_btnNext = GetControl("BT_RightArr") as Button;
		m_btnNext.AddValueChangedDelegate(Click_Next);
		m_bxPage = GetControl("Box_Box19") as Box;
		SetShowLayer(2, false);
	}

	public void Set_Init(eALCHEMY_SELECT_TYPE eType)
	{
		m_eType = eType;
		Set_SoldierInfoList();
		// The page count rounds up. For example, 28 entries give (27 / 27) + 1 = 2 pages, 27
		// entries give (26 / 27) + 1 = 1, and 0 entries give 1 because -1 / 27 truncates to 0.
		Set_PageInfo(1, (m_lstSoldierInfo.Count - 1) / 27 + 1);
		Set_Slot();
	}

	private void Set_SoldierInfoList()
	{
		switch (m_eType)
		{
		case eALCHEMY_SELECT_TYPE.SOLDIER:
			Make_SolAlchemyList();
			break;
		case eALCHEMY_SELECT_TYPE.DEMIGOD:
			Make_NewSolAlchemyList();
			break;
		}
	}

	/// <summary>
	/// Closes the picker when the alchemy form is not open or its list is empty. Each entry's grade
	/// is stored as the base rank minus one.
	/// </summary>
	private void Make_SolAlchemyList()
	{
		SoldierAlchemy_DLG soldierAlchemy_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_ALCHEMY_DLG) as SoldierAlchemy_DLG;
		if (null == soldierAlchemy_DLG)
		{
			Close();
			return;
		}

		List<CHARKIND_SOLDIERINFO> list = soldierAlchemy_DLG.Get_MainSoldierList();
		if (list == null || list.Count <= 0)
		{
			Close();
			return;
		}

		for (int i = 0; i < list.Count; i++)
		{
			SolInfo item = new SolInfo(list[i].i32BaseCharKind, (byte)(list[i].bBaseRank - 1));
			m_lstSoldierInfo.Add(item);
		}
	}

	/// <summary>
	/// Closes when the demigod alchemy form is missing or DemigodManager has no entries. Null
	/// entries are skipped, and every listed demigod gets the fixed grade 14.
	/// </summary>
	private void Make_NewSolAlchemyList()
	{
		DemigodAlchemy_DLG demigodAlchemy_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DEMIGOD_ALCHEMY_DLG) as DemigodAlchemy_DLG;
		if (null == demigodAlchemy_DLG)
		{
			Close();
			return;
		}

		int num = NrTSingleton<DemigodManager>.Instance.Get_Demigod_AlchemyInfoCount();
		if (num <= 0)
		{
			Close();
			return;
		}

		DEMIGOD_ALCHEMYINFO_DATA dEMIGOD_ALCHEMYINFO_DATA = null;
		for (int i = 0; i < num; i++)
		{
			dEMIGOD_ALCHEMYINFO_DATA = NrTSingleton<DemigodManager>.Instance.Get_Demigod_AlchemyInfoDataByIndex(i);
			if (dEMIGOD_ALCHEMYINFO_DATA != null)
			{
				SolInfo item = new SolInfo(dEMIGOD_ALCHEMYINFO_DATA.i32Demigod_CharKind, 14);
				m_lstSoldierInfo.Add(item);
			}
		}
	}

	private void Set_Slot()
	{
		int num = 0;
		for (int i = 0; i < 27; i++)
		{
			// Maps a cell to a list index; for example, page 2, cell 0 gives 0 + 1 * 27 = 27.
			num = i + (m_nCurPage - 1) * 27;
			if (num < m_lstSoldierInfo.Count)
			{
				m_arrSolSlot[i].SetSolInfo(m_lstSoldierInfo[num]);
			}
			else
			{
				// Cells past the end of the list get null, so their button Data is null and
				// Click_SolSlot ignores clicks on them.
				m_arrSolSlot[i].SetSolInfo(null);
			}
		}
	}

	private void Set_PageInfo(int nCurPage, int nMaxPage)
	{
		m_nCurPage = nCurPage;
		m_nMaxPage = nMaxPage;
		m_bxPage.SetText(string.Format("{0} / {1}", m_nCurPage, m_nMaxPage));
	}

	/// <summary>
	/// Does nothing on the first page, so the page number never drops below 1.
	/// </summary>
	private void Click_Prev(IUIObject obj)
	{
		if (m_nCurPage <= 1)
		{
			return;
		}

		Set_PageInfo(m_nCurPage - 1, m_nMaxPage);
		Set_Slot();
	}

	/// <summary>
	/// Does nothing on the last page, so the page number never passes the count computed in
	/// Set_Init.
	/// </summary>
	private void Click_Next(IUIObject obj)
	{
		if (m_nCurPage >= m_nMaxPage)
		{
			return;
		}

		Set_PageInfo(m_nCurPage + 1, m_nMaxPage);
		Set_Slot();
	}

	/// <summary>
	/// The selected kind always goes to SoldierAlchemy_DLG, and the picker closes whether or not
	/// that form was found.
	/// </summary>
	private void Click_SolSlot(IUIObject obj)
	{
		if (obj == null || obj.Data == null)
		{
			return;
		}

		SolInfo solInfo = (SolInfo)obj.Data;
		if (solInfo == null)
		{
			return;
		}

		SoldierAlchemy_DLG soldierAlchemy_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_ALCHEMY_DLG) as SoldierAlchemy_DLG;
		if (soldierAlchemy_DLG != null)
		{
			soldierAlchemy_DLG.Select_MainSolInfo(solInfo.GetCharKind());
			soldierAlchemy_DLG.Show();
		}

		Close();
	}
}
