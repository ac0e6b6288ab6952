using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// A tournament lobby: the two players (the own one marked), the lobby step and whose turn it
/// is, the own soldiers to place, and the lobby chat.
/// </summary>
public class TournamentLobbyDlg : Form
{
	public int LobbyIndex;

	/// <summary>
	/// Set after a step change; the next Update redraws the step.
	/// </summary>
	public bool m_bUpdate;

	private Label m_lbPlayer1;

	private Label m_lbPlayer2;

	private Label m_lbStep;

	private Label m_lbTurn;

	private NewListBox m_nlbSol;

	private ChatLabel m_clChat;

	private string[] m_PlayerNames = new string[] { string.Empty, string.Empty };

	private int[] m_PlayerUniques = new int[2];

	private eTMLOBBY_STEP m_Step;

	private int m_ActiveAlly;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/DLG_TournamentLobby", G_ID.TOURNAMENT_LOBBY_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_lbPlayer1 = base.GetControl("LB_Player1") as Label;
		this.m_lbPlayer2 = base.GetControl("LB_Player2") as Label;
		this.m_lbStep = base.GetControl("LB_Step") as Label;
		this.m_lbTurn = base.GetControl("LB_Turn") as Label;
		this.m_nlbSol = base.GetControl("NLB_Sol") as NewListBox;
		this.m_clChat = base.GetControl("CL_Chat") as ChatLabel;
	}

	public override void Update()
	{
		if (this.m_bUpdate)
		{
			this.m_bUpdate = false;
			this.m_lbStep.Text = ((int)this.m_Step).ToString();
			this.m_lbTurn.Text = (this.m_ActiveAlly >= 1 && this.m_ActiveAlly <= 2) ? this.m_PlayerNames[this.m_ActiveAlly - 1] : string.Empty;
		}
	}

	public void SetUserName(string player1, string player2)
	{
		this.m_PlayerNames[0] = player1;
		this.m_PlayerNames[1] = player2;
		this.ShowPlayers();
	}

	public void SetCharUnqiue(int player1Unique, int player2Unique)
	{
		this.m_PlayerUniques[0] = player1Unique;
		this.m_PlayerUniques[1] = player2Unique;
		this.ShowPlayers();
	}

	/// <summary>
	/// The lobby step and the side (1 or 2) whose turn it is; drawn on the next Update.
	/// </summary>
	public void SetStep(eTMLOBBY_STEP step, int activeAlly)
	{
		this.m_Step = step;
		this.m_ActiveAlly = activeAlly;
	}

	/// <summary>
	/// The server took the placement: the soldier rows are read again.
	/// </summary>
	public void SetData(GS_TOURNAMENT_LOBBY_SET_ACK ack)
	{
		this.SetSolList();
	}

	/// <summary>
	/// The own soldiers, one row each.
	/// </summary>
	public void SetSolList()
	{
		this.m_nlbSol.Clear();
		List<NkSoldierInfo> sols = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList();
		for (int i = 0; i < sols.Count; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbSol.ColumnNum, true);
			item.SetListItemData(0, sols[i].GetName());
			item.SetListItemData(1, sols[i].GetLevel().ToString());
			this.m_nlbSol.Add(item);
		}
		this.m_nlbSol.RepositionItems();
	}

	/// <summary>
	/// The lobby has one chat, which takes the whole-server chat.
	/// </summary>
	public ChatLabel GetChatLable(CHAT_TYPE chatType)
	{
		return (chatType == CHAT_TYPE.ALL) ? this.m_clChat : null;
	}

	private void ShowPlayers()
	{
		this.m_lbPlayer1.Text = this.PlayerText(0);
		this.m_lbPlayer2.Text = this.PlayerText(1);
	}

	private string PlayerText(int index)
	{
		bool bMine = NrTSingleton<NkCharManager>.Instance.IsMySameCharUnique((short)this.m_PlayerUniques[index]);
		return bMine ? ("*" + this.m_PlayerNames[index]) : this.m_PlayerNames[index];
	}
}
