/*
 * Lets the player pick one potion of a given type, and how many of it to place, from the potions
 * in the inventory. SetPotionData stores the type and a preselected potion and count, then builds
 * one row per held potion, each with a slider, plus and minus buttons and a count label. Using a
 * row's controls makes it the selected row and sets every other row to zero. Update turns each
 * slider position into a displayed count every frame and copies the selected row's count into
 * m_SelectPotionNum. After confirmation, the choice goes either to the potion slot dialog in batch
 * mode or to the search detail dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// Per-row state kept in m_HashPotionInfo: the item unique, the count given at build time and the
/// slider position.
/// </summary>
public struct PostionInfo
{
	public float mSliderValue;
	public int mPotionUnique;			
	public int mPotionNum;
	public PostionInfo(int postionUnique, int postionNum, float SliderVlaue)
	{
		mPotionUnique = postionUnique;
		mPotionNum = postionNum;
		mSliderValue = SliderVlaue;
	}

	public void	SetSliderValue(float SliderVlaue)
	{
		mSliderValue = SliderVlaue;
	}
}
public class KingsWar_Battle_PotionList_DLG : Form
{
	/// <summary>
	/// Upper limit for a single selection; rows holding fewer potions scale their slider to the
	/// held count instead.
	/// </summary>
	const int MAXPOTIONNUM = 99;

	NewListBox						m_Kingswar_PosionList;
	Button							m_BT_OK;
	Button							m_BT_Market;
	Button							m_BT_Close;
	Label							m_LB_PotionInfo;

	/// <summary>
	/// Keyed by row index 0..n-1 in the order rows are added, matching the list positions read with
	/// GetItem.
	/// </summary>
	Dictionary<int , PostionInfo>	m_HashPotionInfo = new Dictionary<int , PostionInfo>();

	GAME.eKINGSWAR_POTION_TYPE		m_PotionType = GAME.eKINGSWAR_POTION_TYPE.NONE;

	int								m_SelectPotionUnique = 0;
	int								m_SelectPotionNum = 0;
    
	/// <summary>
	/// True when a potion slot dialog existed as the form was built, or when set through
	/// SetBatechMode; it decides where the result goes after OK.
	/// </summary>
	bool							isBatchMode = false;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "KingsWar/dlg_kingswar_PotionList", G_ID.KINGSWAR_POTION_LIST_DLG, false);

		this.SetScreenCenter();
        ShowBlackBG(0.5f);
	}

	public override void SetComponent()
	{
		m_Kingswar_PosionList				= GetControl("NLB_KingswarPotionList")		as NewListBox;

		m_BT_OK								= GetControl("BT_OK")						as Button;
        m_BT_OK.AddValueChangedDelegate(OnClickOK);

        m_BT_Market							= GetControl("BT_Market")					as Button;
        m_BT_Market.AddValueChangedDelegate(OnClickBuyItem);

		m_BT_Close							= GetControl("BT_Close")					as Button;
        m_BT_Close.AddValueChangedDelegate(OnClickClose);

		m_LB_PotionInfo						= GetControl("LB_PotionInfo")				as Label;

		InitComponent();
	}

	public override void Update()
	{
		if (null == m_HashPotionInfo)
			return;

		for (int i = 0 ; i < m_HashPotionInfo.Count ; i++)
		{
			// A missing key or list item ends the whole pass for this frame, not just that row.
			if (m_HashPotionInfo.ContainsKey(i) == false)
				return;

			UIListItemContainer itemContainer = m_Kingswar_PosionList.GetItem(i);
			if (null == itemContainer)
				return;

			UnityForms.Label posinNumText =  itemContainer.GetElement((int)KingsWarPotion.POTION_NUMTEXT) as UnityForms.Label;
			UnityForms.HorizontalSlider posionNumSlider =  itemContainer.GetElement((int)KingsWarPotion.POTION_NUMSLIDER) as UnityForms.HorizontalSlider;

			// Count from the slider is 99 * value, or held * value when 99 or fewer are held,
			// rounded up. Example: 40 held at 0.51 gives 20.4, shown as 21; 150 held at 0.5 gives
			// 49.5, shown as 50.
			float tempNum = MAXPOTIONNUM * posionNumSlider.Value;
			int potionCount = NkUserInventory.GetInstance().Get_First_ItemCnt(m_HashPotionInfo[i].mPotionUnique);
			if (MAXPOTIONNUM >= potionCount)
			{
				tempNum = potionCount * posionNumSlider.Value;
			}

			if (null != posinNumText)
			{
				int potionNum = (int)System.Math.Ceiling(tempNum);
				posinNumText.SetText(potionNum.ToString());

				// The selected row's displayed count becomes the count that the OK path uses.
				if (m_SelectPotionUnique == m_HashPotionInfo[i].mPotionUnique)
						m_SelectPotionNum = potionNum;
			}
		}
	}

	void InitComponent()
	{
        // The presence of the slot dialog is what turns on batch mode here.
        KingsWar_Battle_PotionSlot_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_POTION_SLOT_DLG) as KingsWar_Battle_PotionSlot_DLG;
		if (null != form)
		{
			isBatchMode = true;
		}

		string strText = string.Empty;
		// The info label uses text 3970 with its count parameter set to 1.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3970"),
												"count", 1);
		
		m_LB_PotionInfo.SetText(strText);
	}

	void SetPotionListData(GAME.eKINGSWAR_POTION_TYPE potionType)
	{
		// Keys restart at 0, so m_HashPotionInfo must not already hold them, because Add throws on
		// a duplicate key.
		m_Kingswar_PosionList.Clear();
		Dictionary<int , KINGSWAR_POTION_DATA> potionDataList = NrTSingleton<KingsWarManager>.Instance.GetPotionDataList();
		if( null == potionDataList )
			return;

		using( Dictionary<int , KINGSWAR_POTION_DATA>.Enumerator dataInfo = potionDataList.GetEnumerator())
		{
			int iIndex = 0;
			while( dataInfo.MoveNext() )
			{
				KINGSWAR_POTION_DATA potionData = dataInfo.Current.Value;
				// Rows are built only for potions of the requested type that the player holds at
				// least one of.
				if (potionData.ePotionType != potionType)
				{
					continue;
				}

				int iMax = UnityEngine.Mathf.Abs(MAXPOTIONNUM);
				int potionCount = NkUserInventory.GetInstance().Get_First_ItemCnt(potionData.m_i32ItemUnique);
				if (0 >= potionCount)
				{
					continue;
				}
				// iMax is the held count, capped at 99.
				if (MAXPOTIONNUM > potionCount)
				{
					iMax = potionCount;
				}

				UnityForms.NewListItem item = new UnityForms.NewListItem( m_Kingswar_PosionList.ColumnNum, true, string.Empty);

				GAME.ITEM iconItem = new GAME.ITEM();
				iconItem.m_nItemUnique = potionData.m_i32ItemUnique;
				iconItem.m_nItemNum = potionCount;
				item.SetListItemData((int)KingsWarPotion.POTION_ICON, iconItem );
				item.SetListItemData((int)KingsWarPotion.POTION_NAME, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(potionData.m_i32ItemUnique) );
					
				item.SetListItemData((int)KingsWarPotion.POTION_SELECTIMAGE, false);
				float sliderValue = 0.0f;

                // The preselected potion starts with its slider at count / iMax and its select
                // image shown. For example, 10 chosen of 40 held gives 0.25; other rows start at
                // 0.
                if (potionData.m_i32ItemUnique == m_SelectPotionUnique)
                {
					sliderValue = (float)m_SelectPotionNum  / (float)iMax;
					item.SetListItemData((int)KingsWarPotion.POTION_SELECTIMAGE, true);
                }

				// Every row's label starts with the preselected count; Update overwrites it from
				// the slider on the next frame, so unselected rows show 0.
				item.SetListItemData((int)KingsWarPotion.POTION_NUMTEXT , m_SelectPotionNum.ToString());
				m_HashPotionInfo.Add(iIndex, new PostionInfo(potionData.m_i32ItemUnique ,m_SelectPotionNum, sliderValue));

				// The row index passed here comes back as obj.Data in the slider and button
				// handlers.
				item.SetFloatListItemData((int)KingsWarPotion.POTION_NUMSLIDER , sliderValue , iIndex , OnMoveSlider);
				item.SetListItemData((int)KingsWarPotion.POTION_MINUSBUTTON, string.Empty , iIndex , OnClickMinus );
				item.SetListItemData((int)KingsWarPotion.POTION_PLUSBUTTON , string.Empty , iIndex , OnClickPlus );

				// The index advances only for added rows, which keeps dictionary keys and list
				// positions aligned.
				iIndex++;
				m_Kingswar_PosionList.Add(item);
			}
		}
		m_Kingswar_PosionList.RepositionItems();
	}

	void OnMoveSlider(IUIObject obj)
	{
		UnityForms.HorizontalSlider addSlider = obj as UnityForms.HorizontalSlider;
		if (null == addSlider)
			return;
		
		int index = -1;

		// Data holds the row index; without it the index stays -1 and the range check rejects the
		// event.
		if( null != obj.Data )
			index = (int)obj.Data;

		if (index > -1 && index < m_Kingswar_PosionList.Count)
		{
			// Only a slider whose position differs from the stored value changes the selection.
			// That row shows its select image and becomes m_SelectPotionUnique, and every other
			// row is set to 0 and unmarked.
			if (m_HashPotionInfo[index].mSliderValue != addSlider.Value)
			{
				m_HashPotionInfo[index].SetSliderValue(addSlider.Value);
				for (int i = 0 ; i < m_HashPotionInfo.Count ; i++)
				{
					UIListItemContainer itemContainer = m_Kingswar_PosionList.GetItem(i);
					UnityForms.Label posinNumText =  itemContainer.GetElement((int)KingsWarPotion.POTION_NUMTEXT) as UnityForms.Label;
					UnityForms.HorizontalSlider posionNumSlider =  itemContainer.GetElement((int)KingsWarPotion.POTION_NUMSLIDER) as UnityForms.HorizontalSlider;
					UnityForms.DrawTexture	selectImage =  itemContainer.GetElement((int)KingsWarPotion.POTION_SELECTIMAGE) as UnityForms.DrawTexture;

					if (i == index)
					{
						m_SelectPotionUnique = m_HashPotionInfo[index].mPotionUnique;
						selectImage.Visible = true;
					}
					else
					{
						if (null != posionNumSlider)
							posionNumSlider.Value = 0.0f;
						if (null != posinNumText)
							posinNumText.SetText("0");

						selectImage.Visible = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Fails when the chosen count exceeds what the inventory now holds of the selected potion.
	/// </summary>
	bool CheckPotionData()
	{
		int potionCount = NkUserInventory.GetInstance().Get_First_ItemCnt(m_SelectPotionUnique);
		if (m_SelectPotionNum > potionCount)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Raises the clicked row's count by one and resets all other rows, leaving a row unchanged if
	/// its potion is no longer held. The count is read from the label and capped at 99, and the
	/// slider is set to count / iMax; for example, 9 with 40 held becomes 10 at 0.25.
	/// </summary>
	void OnClickPlus(IUIObject obj)
	{
		UIButton thisButton = obj as UIButton;
		if (null == thisButton )
			return;
		
		int index = -1;

		if( null != obj.Data )
			index = (int)obj.Data;
		
		for (int i = 0 ; i < m_HashPotionInfo.Count ; i++)
		{
			UIListItemContainer itemContainer = m_Kingswar_PosionList.GetItem(i);
			UnityForms.Label posinNumText =  itemContainer.GetElement((int)KingsWarPotion.POTION_NUMTEXT) as UnityForms.Label;
			UnityForms.HorizontalSlider posionNumSlider =  itemContainer.GetElement((int)KingsWarPotion.POTION_NUMSLIDER) as UnityForms.HorizontalSlider;
			UnityForms.DrawTexture	selectImage =  itemContainer.GetElement((int)KingsWarPotion.POTION_SELECTIMAGE) as UnityForms.DrawTexture;

			if (i == index)
			{
				int iMax = 99;
				int potionCount = NkUserInventory.GetInstance().Get_First_ItemCnt(m_HashPotionInfo[index].mPotionUnique);
				if (0 >= potionCount)
				{
					continue;
				}
				if (99 > potionCount)
				{
					iMax = potionCount;
				}
				m_SelectPotionUnique = m_HashPotionInfo[index].mPotionUnique;

				int potionNum = int.Parse(posinNumText.Text);
				potionNum += 1;
                if (potionNum >= 99)
			    {
				    potionNum = 99;
			    }
				m_SelectPotionNum	= potionNum;
				float potionSliderValue = (float)m_SelectPotionNum / (float)iMax;
				m_HashPotionInfo[index].SetSliderValue(potionSliderValue);
				posionNumSlider.Value = potionSliderValue;
				selectImage.Visible = true;
			}
			else
			{
				if (null != posionNumSlider)
					posionNumSlider.Value = 0.0f;
				if (null != posinNumText)
				posinNumText.SetText("0");
				selectImage.Visible = false;
			}
		}
	}

	/// <summary>
	/// Works like OnClickPlus but lowers the count by one, stopping at 0.
	/// </summary>
	void OnClickMinus(IUIObject obj)
	{
		UIButton thisButton = obj as UIButton;
		if (null == thisButton )
			return;
		
		int index = -1;

		if( null != obj.Data )
			index = (int)obj.Data;
		
		for (int i = 0 ; i < m_HashPotionInfo.Count ; i++)
		{
			UIListItemContainer itemContainer = m_Kingswar_PosionList.GetItem(i);
			UnityForms.Label posinNumText =  itemContainer.GetElement((int)KingsWarPotion.POTION_NUMTEXT) as UnityForms.Label;
			UnityForms.HorizontalSlider posionNumSlider =  itemContainer.GetElement((int)KingsWarPotion.POTION_NUMSLIDER) as UnityForms.HorizontalSlider;
			UnityForms.DrawTexture	selectImage =  itemContainer.GetElement((int)KingsWarPotion.POTION_SELECTIMAGE) as UnityForms.DrawTexture;

			if (i == index)
			{
				int iMax = 99;
				int potionCount = NkUserInventory.GetInstance().Get_First_ItemCnt(m_HashPotionInfo[index].mPotionUnique);
				if (0 >= potionCount)
				{
					continue;
				}
				if (99 > potionCount)
				{
					iMax = potionCount;
				}
				m_SelectPotionUnique = m_HashPotionInfo[index].mPotionUnique;

				int potionNum = int.Parse(posinNumText.Text);
				potionNum -= 1;
                if (0 >= potionNum)
			    {
				    potionNum = 0;
			    }
				m_SelectPotionNum	= potionNum;
				float potionSliderValue = (float)m_SelectPotionNum / (float)iMax;
				m_HashPotionInfo[index].SetSliderValue(potionSliderValue);
				posionNumSlider.Value = potionSliderValue;
				selectImage.Visible = true;
			}
			else
			{
				if (null != posionNumSlider)
					posionNumSlider.Value = 0.0f;
				if (null != posinNumText)
				posinNumText.SetText("0");
				selectImage.Visible = false;
			}
		}
	}

	/// <summary>
	/// Only asks for confirmation; the selection is applied in MsgBoxOKEvent when Yes is pressed.
	/// </summary>
	void OnClickOK(IUIObject obj)
	{
		MsgBoxUI msgBox = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm( G_ID.MSGBOX_DLG ) as MsgBoxUI;
		msgBox.SetMsg( new YesDelegate(MsgBoxOKEvent), null,
			null, null,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3768"),
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("395"), eMsgType.MB_OK_CANCEL);

		msgBox.Show();
	}

	void MsgBoxOKEvent(object EventObject)
	{
		// If the inventory check fails, nothing is sent and the dialog stays open.
		if (CheckPotionData())
		{
			// 한번에 설치하기 창에서 요청
			if (isBatchMode)
			{
                // In batch mode the form closes even when no slot dialog is found; in the other
                // path it closes only after the search detail dialog has received the data.
                KingsWar_Battle_PotionSlot_DLG potionSlotForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_POTION_SLOT_DLG) as KingsWar_Battle_PotionSlot_DLG;
				if (null != potionSlotForm)
				{
					potionSlotForm.SetPotionItem(m_PotionType, m_SelectPotionUnique, m_SelectPotionNum);
				}
				Close();
			}
			// 각 슬롯하나에 요청
			else
			{
                KingsWar_SearchDetailInfo_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_SEARCHDETAIL_DLG) as KingsWar_SearchDetailInfo_DLG;
				if (null != form)
				{
					form.SendPotionData(m_PotionType, m_SelectPotionUnique, m_SelectPotionNum);
					Close();
				}
			}
		}
	}

	void OnClickBuyItem(IUIObject obj)
	{
		Close();
	}

	void OnClickClose(IUIObject obj)
	{
        Close();
	}

	/// <summary>
	/// Fills the list; the m_PotionType set here is the type MsgBoxOKEvent passes on.
	/// </summary>
	public void SetPotionData(GAME.eKINGSWAR_POTION_TYPE potionType, int potionUnique, int potionNum)
	{
		m_PotionType = potionType;
		m_SelectPotionUnique = potionUnique;
		m_SelectPotionNum = potionNum;

		SetPotionListData(potionType);
	}

	/// <summary>
	/// Replaces the value InitComponent worked out, so whichever of the two runs later decides the
	/// mode.
	/// </summary>
	public void SetBatechMode(bool batchmode)
	{
		isBatchMode = batchmode;
	}
}
