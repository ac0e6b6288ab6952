using System.Collections.Generic;
using PROTOCOL;

/// <summary>
/// 오늘의 이벤트 리스팅을 위한 매니저
/// </summary>

public class NewEventManager : NrTSingleton<NewEventManager>
{

    #region private Field
    private Dictionary<byte, NEW_EVENTINFO_DATA> m_dicNewEventInfo = new Dictionary<byte,NEW_EVENTINFO_DATA>();
    #endregion


    #region Constructor
    private NewEventManager()
    {

    }
    #endregion


    #region Method
    #region NewEventInfo
    /// <summary>
    /// 이벤트 정보를 추가한다.
    /// </summary>
    public void Add_NewEventInfo(NEW_EVENTINFO_DATA _pData)
    {
        // Null entries are ignored rather than stored.
        if (null == _pData)
        {
            return;
        }

        // Keyed by sort order; a second entry with the same i8Sort is dropped, so clear before
        // reloading.
        if (false == m_dicNewEventInfo.ContainsKey(_pData.i8Sort))
        {
            m_dicNewEventInfo.Add(_pData.i8Sort, _pData);
        }
    }

    /// <summary>
    /// 클리어
    /// </summary>
    public void Clear_NewEventInfo()
    {
        m_dicNewEventInfo.Clear();
    }

    /// <summary>
    /// 지정한 이벤트 정보 얻기
    /// </summary>
    public NEW_EVENTINFO_DATA Get_NewEventInfo(byte _index)
    {
        // Null for any sort value not loaded; the index is the sort key, not a position, so values
        // from 0 to count-1 may be absent.
        if (false == m_dicNewEventInfo.ContainsKey(_index))
        {
            return null;
        }

        return m_dicNewEventInfo[_index];
    }

    /// <summary>
    /// 이벤트 갯수
    /// </summary>
    public int Get_NewEventCount()
    {
        return m_dicNewEventInfo.Count;
    }
    #endregion 
    #endregion
}
