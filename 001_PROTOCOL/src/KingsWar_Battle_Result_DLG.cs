/*
 * Fills the kings war battle result screen from a server report and, on OK, claims the reward.
 * SetResult clears the item list, shows a win or lose banner or hides it when the report has no
 * winning guild, caches the reward fields, and builds one list row holding up to two reward items.
 * AddSolData and AddRank only append rows; RepositionItems runs separately through
 * SetSolListReposition and SetRankListReposition. AddRank depends on the flag SetResult sets, so
 * SetResult has to run first. OK sends the take request only when the report says the reward was
 * not yet given, then closes.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using PROTOCOL;

public class KingsWar_Battle_Result_DLG : Form 
{
	private NewListBox				m_nlbSolList = null;
	private NewListBox				m_nlbRankList = null;
	private NewListBox				m_nlbItemList = null;

	private Button					m_btOk = null;
	private Button					m_btReplay = null;

	private DrawTexture				m_DT_TotalBG = null;
	private DrawTexture				m_dtVictory = null;
	private Label					m_lbResultTitle = null;
	
	private long					m_i64LegionActionID;
	private byte					m_bMilitaryUnique = 0;
	/// <summary>
	/// Sized for two reward slots to match the fixed two-step loops in SetResult and OnClickOK;
	/// SetResult replaces both arrays with the report's own arrays.
	/// </summary>
	private int[]					m_i32MilitaryItemUnique = new int[ 2 ];
	private int[]					m_i32MilitaryItemNum = new int[ 2 ];
	/// <summary>
	/// Copied from the report; when true, OK just closes without sending a request.
	/// </summary>
	private bool					m_bGiveComplete = false;
	/// <summary>
	/// Set when the report's winning guild ID is 0; it hides the victory banner and makes AddRank
	/// skip every row.
	/// </summary>
	private bool					m_bIsMoveBack = false;

	public override void InitializeComponent()
	{
		Form form = this;
		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "kingsWar/DLG_kingswar_battle_result", G_ID.KINGSWA_BATTLE_RESULT_DLG, false, true );
		ShowBlackBG( 1.0f );
		SetScreenCenter();
	}

	public override void SetComponent()
	{
		m_nlbSolList = GetControl("NLB_kingswarSolinfo") as NewListBox;
		m_nlbRankList = GetControl("NLB_KingswarRank") as NewListBox;
		m_nlbItemList = GetControl("NLB_KingswarItemList") as NewListBox;
		m_btOk = GetControl("BT_OK") as Button;
		m_btOk.Click += OnClickOK;
		m_btReplay = GetControl("BT_Replay") as Button;
		m_btReplay.Click += OnClickReplay;
		m_dtVictory = GetControl("DT_Victory") as DrawTexture;
		m_lbResultTitle = GetControl("LB_Result") as Label;
		m_DT_TotalBG = GetControl("DT_TotalBG") as DrawTexture;
		// The background texture path is built from the UI data manager's file path and added
		// path, loaded through CResources and applied to DT_TotalBG.
		string txt = string.Format("{0}Texture/Loading/0{1}", NrTSingleton<UIDataManager>.Instance.FilePath, NrTSingleton<UIDataManager>.Instance.AddFilePath );
		Texture2D temp = (Texture2D)CResources.Load(txt);
		m_DT_TotalBG.SetTexture(temp);
	}
	

	public void SetResult( GS_KINGSWAR_BATTLE_RESULT_REPORT_ACK ACK )
	{
		m_nlbItemList.Clear();

		// The title is cleared before the branch so it stays empty when there is no winner.
		m_bIsMoveBack = ACK.i64WinGuildID == 0;
		m_dtVictory.Hide( m_bIsMoveBack );
		m_lbResultTitle.SetText( "" );
		if( m_bIsMoveBack == false )
		{
			if( ACK.bIsWin )
			{
				m_dtVictory.SetTexture( "Bat_I_ResultWin" );			
				m_lbResultTitle.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3825" ) );
			}
			else
			{
				m_dtVictory.SetTexture( "Bat_I_ResultLose" );
				m_lbResultTitle.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3824" ) );
			}
		}

		m_i64LegionActionID = ACK.i64LegionActionID;
		m_bMilitaryUnique = ACK.ui8MilitaryUnique;
		m_i32MilitaryItemUnique = ACK.i32MilitaryItemUnique;
		m_i32MilitaryItemNum = ACK.i32MilitaryItemNum;
		m_bGiveComplete = ACK.bGiveComplete;

		if ( ACK.i32MilitaryItemUnique != null && ACK.i32MilitaryItemNum != null )
		{
			int iCount = 0;
			NewListItem kNewItem = null;
			// Both rewards share one list item, three columns per shown reward: icon at iCount+1
			// and amount at iCount+2. With both uniques positive they fill columns 1, 2, 4 and 5;
			// if the first unique is 0 the second lands in columns 1 and 2, because iCount only
			// advances for rewards that are shown.
			for (int i = 0; i < 2; i++)
			{
				if ( ACK.i32MilitaryItemUnique[i] <= 0)
					continue;

				if ( kNewItem == null )
					kNewItem = new NewListItem(m_nlbItemList.ColumnNum, true);

				UIBaseInfoLoader kItemInfo = NrTSingleton<ItemManager>.Instance.GetItemTexture( ACK.i32MilitaryItemUnique[i] );
				kNewItem.SetListItemData(iCount+1, kItemInfo, null);

				// The amount goes through Money_Format and gets interface text 442 appended.
				string strMoney = Protocol_Item.Money_Format( ACK.i32MilitaryItemNum[i] ) + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("442");
				kNewItem.SetListItemData(iCount+2, strMoney,  null, null, null );

				iCount+=3;
			}

			// When no unique is positive, no row is added and the list stays empty after the Clear
			// above.
			if ( kNewItem != null )
			{
				m_nlbItemList.Add(kNewItem);
				m_nlbItemList.RepositionItems();
			}
		}
	}

	public void SetSolListReposition()
	{
		m_nlbSolList.RepositionItems();
	}

	public void AddSolData( GS_BATTLE_RESULT_SOLDIER soldierInfo )
	{
		// The item is created before the kind lookup, so a soldier with an unknown CharKind is
		// skipped and nothing is added.
		NewListItem kNewItem = new NewListItem(m_nlbSolList.ColumnNum, true);

		NrCharKindInfo kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo( soldierInfo.CharKind );
		if (kInfo == null)
			return;

		NkListSolInfo listInfo = new NkListSolInfo();
		listInfo.SolInjuryStatus = soldierInfo.bInjury;
		listInfo.ExPlusGrade = soldierInfo.ExPlusGrade;
		listInfo.SolCharKind = soldierInfo.CharKind;
		listInfo.SolGrade = soldierInfo.SolGrade;
		listInfo.SolLevel = soldierInfo.i16Level;
		listInfo.ShowLevel = true;

		// The costume portrait is used only when the costume belongs to this soldier's kind and
		// the costume is switched on.
		if( NrTSingleton<NrCharCostumeTableManager>.Instance.IsCostumeUniqueEqualSolKind(soldierInfo.i32CostumeUnique, soldierInfo.CharKind) && soldierInfo.bCostumeOn )
			listInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(soldierInfo.i32CostumeUnique);

		// 전설 카드 Frame
		UIBaseInfoLoader kLoader = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(listInfo.SolCharKind, listInfo.SolGrade);
		// Column 0 gets a legend frame only when the manager returns one for this kind and grade.
		if( kLoader != null )
			kNewItem.SetListItemData(0, kLoader, null);

		kNewItem.SetListItemData(1, listInfo );
		
		string strTemp = "";
		// Interface template 471 is filled with the soldier's name and level.
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strTemp,
														NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "471" ),
														"targetname",
														kInfo.GetName(),
														"count",
														soldierInfo.i16Level );

		kNewItem.SetListItemData(2, strTemp, null);

		m_nlbSolList.Add(kNewItem);
	}


	public void SetRankListReposition()
	{
		m_nlbRankList.RepositionItems();
	}

	public void AddRank(KINGSWAR_REPORT_CONTRANK_USER_INFO info)
	{
		if( m_bIsMoveBack )
			return;

		NewListItem kNewItem = new NewListItem(m_nlbSolList.ColumnNum, true);

		string strTemp = "";		
		// Interface template 3823 is filled with rank, contribution and character name, and the
		// result goes into column 0.
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strTemp,
														NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( "3823" ),
														"rank",
														info.ContributionRank,
														"count",
														info.Contribution,
														"targetname",
														info.szCharName.NEWString() );

		kNewItem.SetListItemData(0, strTemp, null);
		m_nlbRankList.Add( kNewItem );
	}

	void OnClickOK(IUIObject obj)
	{
		// 보상
		if ( m_bGiveComplete == false )
		{
			// The request sends back the cached action ID, military unique and both item slots
			// exactly as the report gave them.
			GS_KINGSWAR_BATTLE_RESULT_TAKE_REQ kSendInfo = new GS_KINGSWAR_BATTLE_RESULT_TAKE_REQ();
			kSendInfo.i64LegionActionID = m_i64LegionActionID;
			kSendInfo.bMilitaryUnique = m_bMilitaryUnique;
			for (int i = 0; i < 2; i++)
			{
				kSendInfo.i32ItemNum[i] = m_i32MilitaryItemNum[i];
				kSendInfo.i32ItemUnique[i] = m_i32MilitaryItemUnique[i];
			}

			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_KINGSWAR_BATTLE_RESULT_TAKE_REQ, kSendInfo);
		}

		// The form closes whether or not a request was sent.
		Close();
	}

    public void OnClickReplay(IUIObject obj)
    {
        // A replay is requested only when none is already playing and the action ID is positive;
        // otherwise the click does nothing.
        if (NrTSingleton<NkBattleReplayManager>.Instance.IsReplay == false &&
            m_i64LegionActionID > 0)
        {
            NrTSingleton<NkBattleReplayManager>.Instance.RequestReplayKingsWarHttp(m_i64LegionActionID);
        }
    }
}
