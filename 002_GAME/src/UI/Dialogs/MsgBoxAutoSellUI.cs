using UnityEngine;
using UnityForms;

/// <summary>
/// Before a fast repeat run (babel tower or adventure): the auto-sell grade and rank the run will
/// sell at; OK starts the run as its caller set it up.
/// </summary>
public class MsgBoxAutoSellUI : Form
{
	public enum eMODE
	{
		BABEL_TOWER,
		ADVENTURE
	}

	private Label m_lbSellGrade;

	private Label m_lbSellRank;

	private bool m_bRepeat;

	private bool m_bQuickBattle;

	private bool m_bFriendBattle;

	private MsgBoxAutoSellUI.eMODE m_eMode;

	private bool m_bContinueBattle;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Message/DLG_MsgBoxAutoSell", G_ID.MSGBOX_AUTO_SELL, false);
	}

	public override void SetComponent()
	{
		this.m_lbSellGrade = base.GetControl("LB_SellGrade") as Label;
		this.m_lbSellRank = base.GetControl("LB_SellRank") as Label;
		(base.GetControl("BT_OK") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOK));
		(base.GetControl("BT_Cancel") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// The tower run's repeat, quick and friend options, the content, and whether the tower run
	/// goes on from the last battle.
	/// </summary>
	public void SetLoadData(bool bRepeat, bool bQuickBattle, bool bFriendBattle, MsgBoxAutoSellUI.eMODE eMode, bool bContinueBattle)
	{
		this.m_bRepeat = bRepeat;
		this.m_bQuickBattle = bQuickBattle;
		this.m_bFriendBattle = bFriendBattle;
		this.m_eMode = eMode;
		this.m_bContinueBattle = bContinueBattle;
		this.m_lbSellGrade.SetText(PlayerPrefs.GetInt(NrPrefsKey.AUTOSELLGRADE, 0).ToString());
		this.m_lbSellRank.SetText(PlayerPrefs.GetInt(NrPrefsKey.AUTOSELLRANK, 0).ToString());
	}

	/// <summary>
	/// The adventure's room was filled in by the episode window before this box opened.
	/// </summary>
	private void OnClickOK(IUIObject obj)
	{
		if (this.m_eMode == MsgBoxAutoSellUI.eMODE.BABEL_TOWER)
		{
			NrTSingleton<NkBabelMacroManager>.Instance.IsContinueBattle = this.m_bContinueBattle;
			NrTSingleton<NkBabelMacroManager>.Instance.Start(this.m_bRepeat, this.m_bQuickBattle, this.m_bFriendBattle);
		}
		else
		{
			NrTSingleton<AdventureManager>.Instance.RequestAdventureBattle(NrTSingleton<AdventureManager>.Instance.RoomInfo);
		}
		this.Close();
	}
}
