using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// A searched mine in detail: the mine, the guild holding it and its troops, a row per troop as the
/// server sent them (the user, level, soldier count and fight power); starting from here lines up
/// the player's troops for that mine.
/// </summary>
public class MineSearchDetailInfoDlg : Form
{
	private Label m_lbMineName;

	private Label m_lbGuildName;

	private Label m_lbMode;

	private NewListBox m_nlbMilitary;

	private long m_i64GuildID;

	private MINE_MILITARY_USER_SOLINFO[] m_kMilitarySolInfo = new MINE_MILITARY_USER_SOLINFO[0];

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineSearchDetailInfo", G_ID.MINE_SEARCH_DETAIL_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbMineName = base.GetControl("LB_MineName") as Label;
		this.m_lbGuildName = base.GetControl("LB_GuildName") as Label;
		this.m_lbMode = base.GetControl("LB_Mode") as Label;
		this.m_nlbMilitary = base.GetControl("NLB_Military") as NewListBox;
		(base.GetControl("BT_Start") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnBtnClickStart));
		(base.GetControl("BT_SaveSolList") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSaveSolList));
		base.SetScreenCenter();
	}

	public void SetMineIninfo(MINE_INFO kMineInfo, long i64GuildID, string strGuildName, MINE_MILITARY_USER_SOLINFO[] kMilitarySolInfo, eMineSearchDetailInfo_Mode eMode)
	{
		this.m_i64GuildID = i64GuildID;
		this.m_kMilitarySolInfo = kMilitarySolInfo;
		this.m_lbMineName.SetText(BASE_MINE_DATA.GetMineName(kMineInfo.ui8MineGrade, kMineInfo.i16MineDataID));
		this.m_lbGuildName.SetText(strGuildName);
		this.m_lbMode.SetText(eMode.ToString());
		this.RollBackBattlePos();
	}

	/// <summary>
	/// A position change the server refused: the troops are shown again as it sent them.
	/// </summary>
	public void RollBackBattlePos()
	{
		this.m_nlbMilitary.Clear();
		foreach (MINE_MILITARY_USER_SOLINFO kInfo in this.m_kMilitarySolInfo)
		{
			int nSolCount = 0;
			long i64FightPower = 0L;
			foreach (MINE_BATCH_SOLINFO kSol in kInfo.SolInfo)
			{
				if (kSol != null && kSol.i32Kind > 0)
				{
					nSolCount++;
					i64FightPower += kSol.nFightPower;
				}
			}
			NewListItem item = new NewListItem(this.m_nlbMilitary.ColumnNum, true, string.Empty);
			item.SetListItemData(0, TKString.NEWString(kInfo.szCharName));
			item.SetListItemData(1, kInfo.i16CharLevel.ToString());
			item.SetListItemData(2, nSolCount.ToString());
			item.SetListItemData(3, ANNUALIZED.Convert(i64FightPower));
			item.Data = kInfo;
			this.m_nlbMilitary.Add(item);
		}
		this.m_nlbMilitary.RepositionItems();
	}

	/// <summary>
	/// The saved mine line-ups, to send one to this guild's mine at once.
	/// </summary>
	private void OnClickSaveSolList(IUIObject obj)
	{
		SoldierBatch.MINE_INFO.m_lastSearchGuildID = this.m_i64GuildID;
		SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP;
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_SAVESOLLIST_DLG);
	}

	/// <summary>
	/// Also run by the saved line-up list's batch button: the mine line-up starts for the guild
	/// searched, and both windows close.
	/// </summary>
	public void OnBtnClickStart(IUIObject obj)
	{
		SoldierBatch.MINE_INFO.m_lastSearchGuildID = this.m_i64GuildID;
		SoldierBatch.MINE_INFO.m_eLastSearchMode = NrTSingleton<MineManager>.Instance.m_eLastSearchMode;
		SoldierBatch.SoldierBathProgressByGoMilitaryType(eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP, eGO_MILITARY_TYPE.MANUAL);
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_SAVESOLLIST_DLG);
		this.Close();
	}
}
