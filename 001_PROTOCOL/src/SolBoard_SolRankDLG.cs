/*
 * Lists character rankings page by page in a scrolling list. Loading the form sends the first
 * request with row number 0. Each reply appends one row per record and keeps the last record's row
 * number as the cursor, and scrolling to the end asks for the next page at most about once a
 * second. Picking a row opens the board dialog for that character kind and closes this one.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class SolBoard_SolRankDLG : Form
{
	private NewListBox m_nlbSolRank;
	private float m_lastRequestListTime;
	/// <summary>
	/// Row number of the last record received, sent as the paging cursor; 0 before the first reply.
	/// </summary>
	private int m_i32LastRowNum;
	public SolBoard_SolRankDLG()
	{
	}
	/// <summary>
	/// The first page is requested on load, with the cursor still 0.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/SolBoard/DLG_SolBoard_SolRank", G_ID.SOL_BOARD_SOL_DLG, true);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		this.Send_GS_SOLBOARD_SOLRANK_GET_REQ();
	}
	public override void SetComponent()
	{
		this.m_nlbSolRank = (base.GetControl("nlb_StarRankList") as NewListBox);
		this.m_nlbSolRank.Reserve = false;
		this.m_nlbSolRank.SlidePosChangeDelegate += new EZValueChangedDelegate(this.OnScrollDelegate);
	}
	/// <summary>
	/// Same throttle as the comment list: only at scroll position 1 and more than one second after
	/// the last request.
	/// </summary>
	public void OnScrollDelegate(IUIObject obj)
	{
		if (this.m_nlbSolRank.ScrollPosition < 1f)
		{
			return;
		}
		if (this.m_lastRequestListTime + 1f >= Time.realtimeSinceStartup)
		{
			return;
		}
		this.Send_GS_SOLBOARD_SOLRANK_GET_REQ();
	}
	public void OnClickSolBoard(IUIObject obj)
	{
		SOLBOARD_SOLRANK_LIST rankInfo = ((IEZDragDrop)obj).Data as SOLBOARD_SOLRANK_LIST;
		if (rankInfo == null)
		{
			return;
		}
		SolBoardDLG solBoardDLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLBOARD_DLG) as SolBoardDLG;
		if (solBoardDLG != null)
		{
			solBoardDLG.SetInfo(rankInfo.i32CharKind);
		}
		base.Close();
	}
	private void AddListItem(SOLBOARD_SOLRANK_LIST info)
	{
		// Records whose character kind has no kind info add no row; the portrait and name use the
		// last costume in the table for that character, or costume 0 when it has none.
		NewListItem newListItem = new NewListItem(this.m_nlbSolRank.ColumnNum, true, string.Empty);
		NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(info.i32CharKind);
		if (charKindInfo == null)
		{
			return;
		}
		int costumeUnique = 0;
		CharCostumeInfo_Data lastCostumeData = this.GetLastCostumeData(charKindInfo.GetCode());
		if (lastCostumeData != null)
		{
			costumeUnique = lastCostumeData.m_costumeUnique;
		}
		// Grade is the guide table grade minus one and feeds both the portrait and the name label.
		int grade = NrTSingleton<NrTableSolGuideManager>.Instance.GetCharKindGrade(info.i32CharKind) - 1;
		CostumeDrawTextureInfo costumeDrawTextureInfo = new CostumeDrawTextureInfo();
		costumeDrawTextureInfo.imageType = eCharImageType.SLOT;
		costumeDrawTextureInfo.charKind = info.i32CharKind;
		costumeDrawTextureInfo.grade = grade;
		costumeDrawTextureInfo.costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(costumeUnique);
		string replaceText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref replaceText, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186"),
			"count",
			info.i32Rank
		});
		string replaceText2 = string.Empty;
		// The average is stored in tenths, so 43 is shown as 4.3.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref replaceText2, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1041"),
			"count",
			string.Format("{0:F1}", info.i16Average / 10f)
		});
		string replaceText3 = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref replaceText3, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2441"),
			"count",
			ANNUALIZED.Convert(info.i32TotalUserCount)
		});
		newListItem.SetListItemData(0, replaceText3, null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(2, replaceText, null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(5, costumeDrawTextureInfo, null, null, null);
		newListItem.SetListItemData(6, SolBoardDLG.GetSolNameWithCostume(charKindInfo, grade, costumeUnique), null, null, null, true, default(SpriteText.Font_Effect));
		newListItem.SetListItemData(7, string.Format("{0:F1}", replaceText2), null, null, null, true, default(SpriteText.Font_Effect));
		// Column 8 is the clickable cell; it carries the rank record that OnClickSolBoard reads
		// back.
		newListItem.SetListItemData(8, string.Empty, info, new EZValueChangedDelegate(this.OnClickSolBoard), null, true, default(SpriteText.Font_Effect));
		this.m_nlbSolRank.Add(newListItem);
	}
	/// <summary>
	/// Returns the last costume listed for the character code, or null when the table has no costume
	/// for it.
	/// </summary>
	private CharCostumeInfo_Data GetLastCostumeData(string CharCode)
	{
		List<CharCostumeInfo_Data> costumeDataList = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeDataList(CharCode);
		if (costumeDataList == null)
		{
			return null;
		}
		return costumeDataList[costumeDataList.Count - 1];
	}
	public void Send_GS_SOLBOARD_SOLRANK_GET_REQ()
	{
		GS_SOLBOARD_SOLRANK_GET_REQ request = new GS_SOLBOARD_SOLRANK_GET_REQ();
		request.i32LastRowNum = this.m_i32LastRowNum;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SOLBOARD_SOLRANK_GET_REQ, request);
		this.m_lastRequestListTime = Time.realtimeSinceStartup;
	}
	/// <summary>
	/// The cursor is set for each record, including ones AddListItem skips, so after the loop it
	/// holds the last record's row number; a reply with no records leaves it unchanged.
	/// </summary>
	public void Set_GS_SOLBOARD_SOLRANK_GET_ACK(GS_SOLBOARD_SOLRANK_GET_ACK ACK, NkDeserializePacket kDeserializePacket)
	{
		for (int i = 0; i < ACK.i8ListCount; i++)
		{
			SOLBOARD_SOLRANK_LIST info = kDeserializePacket.GetPacket<SOLBOARD_SOLRANK_LIST>();
			this.AddListItem(info);
			this.m_i32LastRowNum = info.i32RowNum;
		}
		this.m_nlbSolRank.RepositionItems();
	}
}
