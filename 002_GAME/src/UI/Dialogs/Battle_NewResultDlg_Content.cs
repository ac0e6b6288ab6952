using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The details panel under the battle result: the soldiers with the exp they gained, the items
/// won, the babel abyss clear gold, the bounty clear rank and the special (S) reward to take.
/// </summary>
public class Battle_NewResultDlg_Content : Form
{
	private NewListBox m_nlbSoldier;

	private NewListBox m_nlbItem;

	private Label m_lbResult;

	private Label m_lbAbyssGold;

	private Label m_lbBountyRank;

	private Label m_lbSReward;

	private Button m_btSReward;

	private List<GS_BATTLE_NEWRESULT_SOLDIER> m_kSolData = new List<GS_BATTLE_NEWRESULT_SOLDIER>();

	private List<GS_BATTLE_RESULT_ITEM> m_kItemData = new List<GS_BATTLE_RESULT_ITEM>();

	private int m_nSRewardUnique;

	public bool m_bWin;

	public bool RankEffectSet;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/RESULT/DLG_Battle_NewResult_Content", G_ID.BATTLE_RESULTSCONTENTS_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbSoldier = base.GetControl("NLB_Soldier") as NewListBox;
		this.m_nlbItem = base.GetControl("NLB_Item") as NewListBox;
		this.m_lbResult = base.GetControl("LB_Result") as Label;
		this.m_lbAbyssGold = base.GetControl("LB_AbyssGold") as Label;
		this.m_lbBountyRank = base.GetControl("LB_BountyRank") as Label;
		this.m_lbSReward = base.GetControl("LB_SReward") as Label;
		this.m_btSReward = base.GetControl("BT_SReward") as Button;
		this.m_btSReward.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSReward));
		this.m_lbSReward.Visible = false;
		this.m_btSReward.Visible = false;
	}

	public void AddSolData(GS_BATTLE_NEWRESULT_SOLDIER kSolData)
	{
		this.m_kSolData.Add(kSolData);
	}

	public void AddItemData(GS_BATTLE_RESULT_ITEM kItemData)
	{
		this.m_kItemData.Add(kItemData);
	}

	public void ClearSolData()
	{
		this.m_kSolData.Clear();
	}

	public void ClearItemData()
	{
		this.m_kItemData.Clear();
	}

	/// <summary>
	/// A new result, won when the own side (ally 0) won; no rank effect is pending until one is set for it.
	/// </summary>
	public void SetBasicData(GS_BATTLE_NEWRESULT_NFY kBasicData)
	{
		this.m_bWin = (kBasicData.ui8WinAlly == 0);
		this.RankEffectSet = false;
	}

	/// <summary>
	/// An abyss result, won when the own side (ally 0) won: its clear gold shows once the clear reward arrives.
	/// </summary>
	public void SetBabelAbyssData(GS_BABELABYSS_RESULT_NFY kAbyssData)
	{
		this.m_bWin = (kAbyssData.ui8WinAlly == 0);
		this.m_lbAbyssGold.SetText("0");
	}

	/// <summary>
	/// A clear reward comes only for a cleared floor, so the battle was won.
	/// </summary>
	public void SetBabelAbyssReward(GS_BABELABYSS_CLEAR_REWARD_NFY kReward)
	{
		this.m_bWin = true;
		this.m_lbAbyssGold.SetText(kReward.i64ClearGold.ToString());
		this._LinkBasicData();
	}

	public void SetNewBountyReward(GS_NEWBOUNTYHUNT_REWARD_NFY kReward)
	{
		this.m_lbBountyRank.SetText(((eBATTLE_RANK)kReward.i8ClearRank).ToString());
	}

	/// <summary>
	/// Shows whether the battle was won.
	/// </summary>
	public void _LinkBasicData()
	{
		this.m_lbResult.SetText(this.m_bWin ? "WIN" : "LOSE");
	}

	/// <summary>
	/// Fills the soldier and item lists from the data added.
	/// </summary>
	public void LinkData()
	{
		this.m_nlbSoldier.Clear();
		foreach (GS_BATTLE_NEWRESULT_SOLDIER kSol in this.m_kSolData)
		{
			NewListItem item = MakeSolExpItem(this.m_nlbSoldier.ColumnNum, kSol.CharKind, kSol.i16Level, kSol.i32AddExp);
			item.Data = kSol;
			this.m_nlbSoldier.Add(item);
		}
		this.m_nlbSoldier.RepositionItems();
		this.m_nlbItem.Clear();
		foreach (GS_BATTLE_RESULT_ITEM kItem in this.m_kItemData)
		{
			NewListItem item = new NewListItem(this.m_nlbItem.ColumnNum, true, string.Empty);
			item.SetListItemData(0, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_sItem.m_nItemUnique));
			item.SetListItemData(1, kItem.ItemNum.ToString());
			item.Data = kItem;
			this.m_nlbItem.Add(item);
		}
		this.m_nlbItem.RepositionItems();
	}

	/// <summary>
	/// A soldier's row in a battle result list (here and in the mine and infinity battle results):
	/// its name (its kind when unknown), level and the exp gained.
	/// </summary>
	public static NewListItem MakeSolExpItem(int nColumnNum, int nCharKind, short i16Level, int nAddExp)
	{
		NrCharKindInfo kKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(nCharKind);
		NewListItem item = new NewListItem(nColumnNum, true, string.Empty);
		item.SetListItemData(0, (kKindInfo != null) ? kKindInfo.GetName() : nCharKind.ToString());
		item.SetListItemData(1, i16Level.ToString());
		item.SetListItemData(2, "+" + nAddExp.ToString());
		return item;
	}

	/// <summary>
	/// Keeps the panel as wide as the screen, under the result banner.
	/// </summary>
	public void ResizeDlg()
	{
		base.SetLocation(0f, base.GetLocationY());
	}

	/// <summary>
	/// Offers the special reward, named with its count (the tower's special reward row); taking it
	/// asks the server for it and brings the result back.
	/// </summary>
	public void ShowSRewardDlg(int nSRewardUnique)
	{
		this.m_nSRewardUnique = nSRewardUnique;
		this.m_lbSReward.SetText(GetSRewardText(NrTSingleton<NrBaseTableManager>.Instance.GetResource<BATTLE_BABEL_SREWARD_DATA>(nSRewardUnique.ToString())));
		this.m_lbSReward.Visible = true;
		this.m_btSReward.Visible = true;
		this.Show();
	}

	/// <summary>The row's products, each as the adventure's special reward names it.</summary>
	private static string GetSRewardText(BATTLE_SREWARD_DATA kReward)
	{
		List<string> kTexts = new List<string>();
		for (int i = 0; kReward != null && i < BATTLE_SREWARD_DATA.MAX_PRODUCT; i++)
		{
			if (kReward.m_nRewardValue1[i] <= 0)
			{
				continue;
			}
			string strText = string.Empty;
			switch ((eBATTLE_SREWARD_TYPE)kReward.m_nRewardType[i])
			{
			case eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_ITEM:
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1827"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kReward.m_nRewardValue1[i]), "num", kReward.m_nRewardValue2[i]);
				break;
			case eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_MONEY:
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1826"), "count", kReward.m_nRewardValue1[i]);
				break;
			default:
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1911"), "money", kReward.m_nRewardValue1[i]);
				break;
			}
			kTexts.Add(strText);
		}
		return string.Join(" / ", kTexts.ToArray());
	}

	private void OnClickSReward(IUIObject obj)
	{
		GS_BATTLE_SREWARD_REQ kReq = new GS_BATTLE_SREWARD_REQ();
		kReq.m_nRewardUnique = this.m_nSRewardUnique;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_SREWARD_REQ, kReq);
		this.m_lbSReward.Visible = false;
		this.m_btSReward.Visible = false;
		Battle_NewResultDlg kResultDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_RESULT) as Battle_NewResultDlg;
		if (kResultDlg != null)
		{
			kResultDlg.LinkData(-1);
		}
	}
}
