/// <summary>
/// Holds one match's data: two player name slots, each with a matching state and win count, plus an
/// observer name.
/// </summary>
public class TOURNAMENT_MATCH_LIST
{

    public int nIndex;
    public int m_nStartTurnAlly;
    public eTOURNAMENT_PLAYER_STATE eMatchState;
    public bool bUseLoddy;
    public string[] m_szPlayer = new string[2];
    public string m_szObserver = string.Empty;
    public eTOURNAMENT_PLAYER_STATE[] ePlayerState = new eTOURNAMENT_PLAYER_STATE[2];
    public int[] m_nWinCount = new int[2];
}
