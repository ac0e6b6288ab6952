/*
 * Data holder for one event label entry: its text or event type, color string, loop flags and
 * timing values, all read and written by EventLabelManager.
 */
using GAME;

public class MessageInfo
{
    public enum eEventMessageType
    {
        eEventMessageType_NONE,
        eEventMessageType_KINGSWAR_RESPECT,
        eEventMessageType_MAX,
    }

    #region Variables

    private eEventMessageType m_eEventMessageType;
    private string m_strMessageColor;
    private string m_strMessage;
    /// <summary>
    /// Sort key for EventLabelManager's queue; lower values sit nearer the head.
    /// </summary>
    private float m_fRoopTick;
    /// <summary>
    /// Set to Unity's realtime clock when a looping entry is queued again.
    /// </summary>
    private float m_fStartTime;
    /// <summary>
    /// When set, DeleteMessageInfoList drops the entry instead of queuing it again.
    /// </summary>
    private bool m_bEndRoop;
    /// <summary>
    /// Marks a looping entry; EndRoop is honoured only for these.
    /// </summary>
    private bool m_bRoop;

    #endregion Variables

    #region LifeCycle

    public MessageInfo()
    {

    }

    /// <summary>
    /// Text constructor; EventMessageType stays at its default, eEventMessageType_NONE.
    /// </summary>
    public MessageInfo(string strMsg, bool bRoop, float fRoopTick, string strMessageColor)
    {
        m_strMessage = strMsg;
        m_bRoop = bRoop;
        m_fRoopTick = fRoopTick;
        m_strMessageColor = strMessageColor;
    }

    /// <summary>
    /// Event constructor; Message stays null until something sets it.
    /// </summary>
    public MessageInfo(eEventMessageType eEventMessageType, bool bRoop, float fRoopTick, string strMessageColor)
    {
        m_eEventMessageType = eEventMessageType;
        m_strMessageColor = strMessageColor;
        m_bRoop = bRoop;
        m_fRoopTick = fRoopTick;
    }

    #endregion LifeCycle

    #region System

    public eEventMessageType EventMessageType
    {
        get { return m_eEventMessageType; }
        set { m_eEventMessageType = value; }
    }

    public string MessageColor
    {
        get { return m_strMessageColor; }
        set { m_strMessageColor = value; }
    }

    public string Message
    {
        get { return m_strMessage; }
        set { m_strMessage = value; }
    }

    public float RoopTick
    {
        get { return m_fRoopTick; }
        set { m_fRoopTick = value; }
    }

    public float StartTime
    {
        get { return m_fStartTime; }
        set { m_fStartTime = value; }
    }

    public bool EndRoop
    {
        get { return m_bEndRoop; }
        set { m_bEndRoop = value; }
    }

    public bool Roop
    {
        get { return m_bRoop; }
        set { m_bRoop = value; }
    }
    #endregion System
}
