/*
 * Shows one soldier's nature slot at its current and next level, with the upgrade cost and the
 * gold and material the player holds, and sends a request to raise that slot. InitializeComponent
 * loads the layout, SetComponent binds the buttons and labels, and SetData fills the rest for a
 * given soldier and slot. SetData uses fields that SetComponent assigns, so SetComponent must run
 * first. Each lookup helper builds the same table key: the soldier's character kind, or its
 * immortal slot when the soldier is immortal. The displayed values change only when SetData is
 * called again.
 */
using UnityEngine;
using System;
using UnityForms;

public class SolNatureUpdateDlg : Form
{
	// Member Val
	private NkSoldierInfo m_SoldierInfo;
	/// <summary>
	/// Nature slot index inside the soldier, used with the kind key in every table lookup.
	/// </summary>
	private Int32 m_i32SlotID;

	// Member Var Func
	private UnityForms.Button m_BtnSoldierNatureUpdateSkillUp;

	/// <summary>
	/// Shows the gold the player holds, filled by SetNeedItemInfo; the upgrade cost goes to the
	/// separate "Label_gold_num" control instead.
	/// </summary>
	private UnityForms.Label m_lbGoldNum;
	private UnityForms.Label m_lbItemNum;


	public SolNatureUpdateDlg()
	{

	}

	// Override Func
	public override void InitializeComponent()
	{
		Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NatureUpdate/DLG_NatureUpdate");
		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	/// <summary>
	/// Stores the skill-up button and the two held-resource labels in fields; SetData,
	/// SetNeedItemInfo and SetNatureUpdateEnable dereference them without a null check.
	/// </summary>
	public override void SetComponent()
	{
		UnityForms.Button SoldierNatureUpdateIDExitButton = GetControl("Button_Exit") as UnityForms.Button;
		SoldierNatureUpdateIDExitButton.Click += new EZValueChangedDelegate(OnClickClose);

		m_BtnSoldierNatureUpdateSkillUp = GetControl("Button_NatureSkillup") as UnityForms.Button;
		m_BtnSoldierNatureUpdateSkillUp.Click += new EZValueChangedDelegate(OnClickNatureUpdateUp);

		m_lbGoldNum = GetControl("Label_gold_num_A") as UnityForms.Label;
		m_lbItemNum = GetControl("Label_demiCost_num_A") as UnityForms.Label;
	}

	public override void InitData()
	{
		
	}

	/// <summary>
	/// Sets controlIsEnabled directly; a later SetData call sets the button state again through
	/// SetEnabled.
	/// </summary>
	public void SetNatureUpdateEnable(bool bIsEnable)
	{
		m_BtnSoldierNatureUpdateSkillUp.controlIsEnabled = bIsEnable;
	}

	// Func
	public void SetData(NkSoldierInfo SoldierInfo, Int32 iSlotID)
	{
		// Both fields are stored before the null check, so passing a null soldier clears the state
		// and later clicks send nothing.
		m_SoldierInfo = SoldierInfo;
		m_i32SlotID = iSlotID;

		if(m_SoldierInfo == null)
			return;

		// Stays 0 when the soldier has no info for this slot, which makes the next level 1.
		Int32 i32CurNatureUpdateLevel = 0;

		GAME.SOLDIER_NATUREUPDATE_INFO NatureUpdateInfo = m_SoldierInfo.GetNatureUpdateInfo(iSlotID);
		if(NatureUpdateInfo != null)
		{
			i32CurNatureUpdateLevel = NatureUpdateInfo.i32NatureLevel;
		}

        // The level the upgrade would reach, for example current 3 gives 4; it drives the second
        // column, the explanation and the cost lookup.
        Int32 i32UpNatureUpdateLevel = i32CurNatureUpdateLevel + 1;
        
		// 네이쳐 명
		UnityForms.Label pLable = GetControl("Label_naturename") as UnityForms.Label;
		pLable.SetText(GetNatureName());

		string naturelevel = string.Empty;
		string naturelevelstr = string.Empty;

		// Interface text "4586" is a template whose {naturelevel} parameter is replaced with the
		// current level; the result goes to two labels.
		naturelevelstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4586");
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref naturelevel, naturelevelstr, "naturelevel", i32CurNatureUpdateLevel);

		pLable = GetControl("Label_level") as UnityForms.Label;
		pLable.SetText(naturelevel);

		pLable = GetControl("Label_t_level01") as UnityForms.Label;
		pLable.SetText(naturelevel);

		pLable = GetControl("Label_t_level02") as UnityForms.Label;

		// Table key: character kind, or the immortal slot when the soldier is immortal.
		Int32 i32KindSlot = m_SoldierInfo.GetCharKind();

		if( m_SoldierInfo.IsImmortal() == true )
			i32KindSlot = m_SoldierInfo.GetCharKindInfo().GetImmortalSlot();

		// When the next level is above the slot's maximum, text "1373" replaces the level, for
		// example max 10 and current 10 gives next 11 > 10.
		if(i32UpNatureUpdateLevel > NrTSingleton<CSoldierNatureUpdateData>.Instance.GetMaxLevel(i32KindSlot, m_i32SlotID))
		{
			naturelevel = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1373");
		}
		else
		{
			naturelevelstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4587");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref naturelevel, naturelevelstr, "naturelevel", i32UpNatureUpdateLevel);
		}

		pLable.SetText(naturelevel);

		ScrollLabel ScrollLable  = GetControl("ScrollLabel_Explanation01") as ScrollLabel;
		// GetExplainText returns an empty string for level 0, so a slot that has no level yet
		// shows a blank current explanation.
		ScrollLable.SetScrollLabel(GetExplainText(i32CurNatureUpdateLevel));

		ScrollLable  = GetControl("ScrollLabel_Explanation02") as ScrollLabel;
		ScrollLable.SetScrollLabel(GetExplainText(i32UpNatureUpdateLevel));

		SOLDIER_NATUREUPDATE_SLOT_DATA SlotData = NrTSingleton<CSoldierNatureUpdateSlotData>.Instance.GetData(i32KindSlot, m_i32SlotID);
		if(SlotData != null)
		{
			DrawTexture Icon = GetControl("DrawTexture_icon") as UnityForms.DrawTexture;
			Icon.SetTexture(SlotData.m_strIconTexture);
		}

		// Cost data for the next level; null leaves both cost labels empty and disables the button
		// below.
		SOLDIER_NATUREUPDATE_DATA SolNatureupdateData = NrTSingleton<CSoldierNatureUpdateData>.Instance.GetData(i32KindSlot, m_i32SlotID, i32UpNatureUpdateLevel);

		// A positive proportion is read as a percent of the cost: 80 gives 0.8, so a cost of 1000
		// gold shows as 800; zero or a negative value keeps the full cost.
		float fEventScale = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion( GAME.eEVENTLIMIT.SILVERWARE_COUNT_DECREASE );
		if( fEventScale > 0f )
		{
			fEventScale = 0.01f * fEventScale;
		}
		else
		{
			fEventScale = 1f;
		}

		string strGold = "";
		string strItemCount = "";

		if(SolNatureupdateData != null)
		{
			// Scaled cost is rounded to a whole number and formatted with thousands separators.
			strGold = Mathf.Round(SolNatureupdateData.m_i32NeedGold * fEventScale).ToString("n0");
			strItemCount = Mathf.Round(SolNatureupdateData.m_i32NeedItemNum * fEventScale).ToString("n0");
		}

		pLable = GetControl("Label_gold_num") as UnityForms.Label;
		pLable.SetText(strGold);

		pLable = GetControl("Label_demiCost_num") as UnityForms.Label;
		pLable.SetText(strItemCount);

		// The button is enabled exactly when a data row exists for the next level.
		m_BtnSoldierNatureUpdateSkillUp.SetEnabled((SolNatureupdateData == null) ? false : true);

		SetNeedItemInfo();
	}

	/// <summary>
	/// Builds the explanation for a given level: returns empty for level 0 or below, a fixed text
	/// above the maximum, otherwise the nature's template with its value.
	/// </summary>
	private string GetExplainText(Int32 i32NatureLevel)
	{
		if(m_SoldierInfo == null || i32NatureLevel <= 0 )
			return string.Empty;

		SOLDIER_NATUREUPDATE_SLOT_DATA SlotData;

		Int32 i32KindSlot = m_SoldierInfo.GetCharKind();
		if( m_SoldierInfo.IsImmortal() == true )
			i32KindSlot = m_SoldierInfo.GetCharKindInfo().GetImmortalSlot();

		// Above the maximum, text "1299" is returned before any slot data is read.
		if(i32NatureLevel > NrTSingleton<CSoldierNatureUpdateData>.Instance.GetMaxLevel(i32KindSlot, m_i32SlotID))
		{
			return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1299");
		}

		SlotData = NrTSingleton<CSoldierNatureUpdateSlotData>.Instance.GetData(i32KindSlot, m_i32SlotID);
		if(SlotData == null)
			return string.Empty;

		string strExplain = string.Empty;
		string strRst = string.Empty;
		// Raw integer value for this level; percent natures treat it as a fixed-point number with
		// two decimal digits.
		Int32 i32DataValue = NrTSingleton<CSoldierNatureUpdateData>.Instance.GetDataValue(i32KindSlot, m_i32SlotID, i32NatureLevel);
		bool bIsPercent = false;
		switch (((GAME.eSOLDIER_NATUREUPDATE_NATUREID)SlotData.m_i32NatureID))
		{
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_HP_INCREASE:
				strExplain = "4604";
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTDMGRATIO_INCREASE:
				strExplain = "4714";
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTRATIO_INCREASE:
				strExplain = "4715";
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTDMGRATIO_DECREASE:
				strExplain = "4716";
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTRATIO_DECREASE:
				strExplain = "4717";
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_BUFF_INCREASE:
				strExplain = "4606";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTDMG_INCREASE:
				strExplain = "4607";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRT_INCREASE:
				strExplain = "4608";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_STUN_DEBUFF_DECREASE:
				strExplain = "4668";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_DARKNESS_DEBUFF_DECREASE:
				strExplain = "4669";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_FREEZE_DEBUFF_DECREASE:
				strExplain = "4670";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_SKILLRANGE_INCREASE:
				strExplain = "4605";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_FLAME_INCREASE:
				// Several nature IDs map to an empty key, so an empty string is passed to the text
				// lookup below.
				strExplain = "";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_POISON_INCREASE:
				strExplain = "";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_ACIDITY_DEBUFF_DURATION:
				strExplain = "";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_POISON_DEBUFF_DURATION:
				strExplain = "";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_FROZEN_DEBUFF_DURATION:
				strExplain = "";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_DARK_DEBUFF_DURATION:
				strExplain = "";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_STUN_DEBUFF_DURATION:
				strExplain = "";
				bIsPercent = true;
				break;
			case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_ELECTRIC_DEBUFF_DURATION:
				strExplain = "";
				bIsPercent = true;
				break;
		}

		strExplain = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strExplain);
		// Percent values go through GetStringByFloatingPoint, for example 1250 becomes "12.5";
		// other values print as plain integers into {count}.
		string strValue = bIsPercent ? GetStringByFloatingPoint(i32DataValue, 2) : i32DataValue.ToString();
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRst, strExplain, "count", strValue);

		return strRst;
	}


	/// <summary>
	/// Maps the slot's nature ID to its name text key and returns the looked-up text, or empty when
	/// there is no soldier or slot data.
	/// </summary>
	string GetNatureName()
	{
		if(m_SoldierInfo == null)
			return string.Empty;

		string NameString = string.Empty;

		Int32 i32KindSlot = m_SoldierInfo.GetCharKind();
		if( m_SoldierInfo.IsImmortal() == true )
			i32KindSlot = m_SoldierInfo.GetCharKindInfo().GetImmortalSlot();

		SOLDIER_NATUREUPDATE_SLOT_DATA SlotData = NrTSingleton<CSoldierNatureUpdateSlotData>.Instance.GetData(i32KindSlot, m_i32SlotID);
		if(SlotData == null)
			return string.Empty;

		switch (((GAME.eSOLDIER_NATUREUPDATE_NATUREID)SlotData.m_i32NatureID))
		{
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_HP_INCREASE:
			NameString = "4614";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTDMGRATIO_INCREASE:
			NameString = "1209";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTRATIO_INCREASE:
			NameString = "1210";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTDMGRATIO_DECREASE:
			NameString = "1211";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTRATIO_DECREASE:
			NameString = "1212";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_BUFF_INCREASE:
			NameString = "4615";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRTDMG_INCREASE:
			NameString = "4618";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_CRT_INCREASE:
			NameString = "4616";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_STUN_DEBUFF_DECREASE:
			NameString = "4665";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_DARKNESS_DEBUFF_DECREASE:
			NameString = "4666";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_FREEZE_DEBUFF_DECREASE:
			NameString = "4667";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_SKILLRANGE_INCREASE:
			NameString = "1263";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_FLAME_INCREASE:
			NameString = "";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_POISON_INCREASE:
			NameString = "";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_ACIDITY_DEBUFF_DURATION:
			NameString = "";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_POISON_DEBUFF_DURATION:
			NameString = "";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_FROZEN_DEBUFF_DURATION:
			NameString = "";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_DARK_DEBUFF_DURATION:
			NameString = "";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_STUN_DEBUFF_DURATION:
			NameString = "";
			break;
		case GAME.eSOLDIER_NATUREUPDATE_NATUREID.NATURE_ELECTRIC_DEBUFF_DURATION:
			NameString = "";
			break;
		}

		NameString = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(NameString);

		return NameString;
	}


	void OnClickClose(IUIObject obj)
	{
		Close();
	}

	/// <summary>
	/// The request carries only the soldier ID and the slot ID; level and cost are not sent from
	/// here.
	/// </summary>
	void OnClickNatureUpdateUp(IUIObject obj)
	{
		if(m_SoldierInfo == null)
			return;

		PROTOCOL.GAME.GS_SOLDIER_NATUREUPDATE_SET_REQ Packet = new PROTOCOL.GAME.GS_SOLDIER_NATUREUPDATE_SET_REQ();
		Packet.i64SolID = m_SoldierInfo.GetSolID();
		Packet.i32SlotID = m_i32SlotID;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLDIER_NATUREUPDATE_SET_REQ, Packet);
	}

	/// <summary>
	/// Divides the value by 10^length and prints only as many decimals as needed to keep the last
	/// nonzero fractional digit; returns empty when length is 0 or less.
	/// </summary>
	private string GetStringByFloatingPoint(Int32 i32Value, Int32 i32Length)
	{
		if( i32Length <= 0 )
			return string.Empty;

		Int32 i32Index = 0;
		Int32 i32CheckCount = 0;
		// Start at the highest fractional digit's place value, 10 for length 2.
		Int32 i32CheckValue = (int)Mathf.Pow(10, i32Length -1);
		// Keeps only the fractional digits, for example 1250 % 100 = 50.
		Int32 i32CalValues = i32Value % (int)Mathf.Pow(10, i32Length);

		while (true)
		{
			i32CheckCount += 1;

			// Walks the digits from high to low; i32Index records the position of the last nonzero
			// one. For 50: first digit 5 gives index 1, next digit 0 leaves it, giving F1; 1205
			// gives F2 and 1200 gives F0.
			Int32 i32Cal = i32CalValues / i32CheckValue;
			if( 0 < i32Cal )
			{
				i32Index = i32CheckCount;
				i32CalValues -= i32CheckValue * i32Cal;
			}

			i32CheckValue = i32CheckValue / 10;
			if( i32CheckValue <= 0 )
				break;
		}

		string strFormat = "{0:F" + i32Index.ToString() + "}" ;

		// For 1250 with length 2, 1250 * 0.01 with format F1 yields "12.5".
		return string.Format(strFormat, i32Value * (1f / Mathf.Pow(10, i32Length)));
	}

    /// <summary>
    /// Fills the held-gold and held-material labels. The required item ID is taken from slot 1,
    /// level 1 of the kind's table, whatever slot is shown.
    /// </summary>
    private void SetNeedItemInfo()
    {
        if (null == m_SoldierInfo)
        {
            return;
        }

        NrMyCharInfo myInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == myInfo)
        {
            return;
        }

        int char_kind = m_SoldierInfo.GetCharKind();
        if (m_SoldierInfo.IsImmortal())
        {
            char_kind = m_SoldierInfo.GetCharKindInfo().GetImmortalSlot();
        }

        SOLDIER_NATUREUPDATE_DATA soldierData = NrTSingleton<CSoldierNatureUpdateData>.Instance.GetData(char_kind, 1, 1);
        if (null == soldierData)
        {
            return;
        }

        string strText = string.Empty;

        // The player's money passes through ANNUALIZED.Convert before replacing {goldcount}.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4779"), // 보유 골드 : {goldcount}
            "goldcount", ANNUALIZED.Convert(myInfo.m_Money));

        m_lbGoldNum.Text = strText;

        // Count of the first inventory stack found for the required item.
        int iItemCnt = NkUserInventory.instance.Get_First_ItemCnt(soldierData.m_i32NeedItem);

        // strText is passed again as the output of the second replacement.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4780"), // 보유 재료 : {itemcount}
            "itemcount", ANNUALIZED.Convert(iItemCnt));

        m_lbItemNum.Text = strText;
    }
}
