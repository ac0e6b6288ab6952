/*
 * Keeps event attendance rows in two lookups, each keyed first by event type and then by row
 * index, and split by reward type. AddData fills them. The query methods pick a lookup from the
 * eBUNNING_EVENT value and take the event type from the current character's attendance info. When
 * that event type has no entries, they fall back to the LEVEL type's list. IsAttendPossible builds
 * on GetLastEventAttendance, comparing the player's sequence with the list's row count.
 */
using UnityEngine;
using System.Collections.Generic;
using PROTOCOL;
using GAME;

public class NrEventAttendanceManager : NrTSingleton<NrEventAttendanceManager>
{
    /// <summary>
    /// Normal lookup: event type to (index to row), filled only with EAR_LAST rows.
    /// </summary>
    Dictionary<byte, Dictionary<int, EventAttendance>>	m_DicNormalEventData = new Dictionary<byte, Dictionary<int, EventAttendance>>();
    /// <summary>
    /// Same layout as the normal lookup, filled only with EAR_LATE_SPECIAL_ONE rows.
    /// </summary>
    Dictionary<byte, Dictionary<int, EventAttendance>> m_DicSpecialOneEventData = new Dictionary<byte, Dictionary<int, EventAttendance>>(); // 특별 1회 출석

    /// <summary>
    /// Prefix for the messages IsNullptr logs.
    /// </summary>
    private string m_ClassPath = "NrEventAttendanceManager : ";
    private NrEventAttendanceManager() { }

    /// <summary>
    /// Returns false for null data, for a reward type other than the two handled, or for an index
    /// already present under the same event type; on a duplicate the first row stays.
    /// </summary>
    public bool AddData(EventAttendance Data)
    {
        if (IsNullptr(m_ClassPath + "AddData()", Data))
            return false;

        Dictionary<byte, Dictionary<int, EventAttendance>> TempData = null;
        switch((eEVENT_ATTENDANCE_REWARD_TYPE)Data.RewardType)
        {
            case eEVENT_ATTENDANCE_REWARD_TYPE.EAR_LAST: TempData = m_DicNormalEventData; break;           
            case eEVENT_ATTENDANCE_REWARD_TYPE.EAR_LATE_SPECIAL_ONE: TempData = m_DicSpecialOneEventData; break;            
        }
        // Any other reward type leaves TempData null here and is rejected.
        if (TempData == null)
            return false;  

        if (TempData.ContainsKey(Data.EventType))
        {
            Dictionary<int, EventAttendance> EventList = TempData[Data.EventType];
            if (EventList.ContainsKey(Data.Index) == true)
            {
                Debug.Log("Error : NrEventAttendanceManager - AddData()");
                return false;
            }
            EventList.Add(Data.Index, Data);
            TempData[Data.EventType] = EventList;
        }
        else
        {
            // The first row for an event type creates its inner dictionary.
            Dictionary<int, EventAttendance> EventList = new Dictionary<int, EventAttendance>();
            EventList.Add(Data.Index, Data);
            TempData[Data.EventType] = EventList;
        }

        return true;
    }

    /// <summary>
    /// True only when a character exists, the content limit allows attendance, the player's i8Seq
    /// is below the row count, and the current time is past i64RegData. For example, i8Seq 3 with 7
    /// rows and a later time gives true; i8Seq 7 gives false. Any other event value leaves Att null
    /// and returns false.
    /// </summary>
    public bool IsAttendPossible(eBUNNING_EVENT _eEvent)
    {
        NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (MyInfo == null) return false;

        if (!NrTSingleton<ContentsLimitManager>.Instance.IsEventAttendance()) return false;

        EVENT_ATTENDANCE Att = null;

        if(_eEvent == eBUNNING_EVENT.BNE_Event_Attendance)
        {
            // The normal event also needs LastEventAttendanceInfo, which IsEnableLastEventAttend
            // checks and logs when missing.
            if (!IsEnableLastEventAttend())
                return false;
            Att = MyInfo.LastEventAttendanceInfo;
        }
        else if(_eEvent == eBUNNING_EVENT.BNE_Spacial_Event_Attendance)
        {
            Att = MyInfo.GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.EAR_LATE_SPECIAL_ONE);
        }  

        if (Att != null)
        {
            if (Att.i8Seq < GetLastEventAttendance(_eEvent))
            {
                long CurTime = PublicMethod.GetCurTime();
                long RegTime = Att.i64RegData;
                if (CurTime > RegTime)
                    return true;
            }
        }

        return false;        
    }

    public bool IsEnableLastEventAttend()
    {
        NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        // A missing character returns false before IsNullptr runs, so only a missing
        // LastEventAttendanceInfo gets logged.
        if (MyInfo == null) return false;

        if(!IsNullptr(m_ClassPath + "IsEnableLastEventAttend()", MyInfo) &&
            !IsNullptr(m_ClassPath + "IsEnableLastEventAttend()", MyInfo.LastEventAttendanceInfo))
        {
            return true;
        }
        return false;
    }    

    /// <summary>
    /// Logs an error naming CheckPath and returns true when Obj is null.
    /// </summary>
    public bool IsNullptr(string CheckPath, object Obj)
    {
        if (Obj == null) { Debug.LogError("Find Nullptr - " + CheckPath); return true; }
        return false;
    }
    
    /// <summary>
    /// Zero-based index of the last page when i32ItemCount rows are shown per page; returns 0 when
    /// there is no character or no list.
    /// </summary>
    public byte GetLastPageEventAttendance(eBUNNING_EVENT _eEvent, int i32ItemCount)
    {
        NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (MyInfo == null) return 0;

        Dictionary<int, EventAttendance> AttList = null;
        if (_eEvent == eBUNNING_EVENT.BNE_Event_Attendance)
        {
            AttList = GetAttendanceType(_eEvent, MyInfo.LastEventAttendanceInfo.i8EventType);
        }
        else if(_eEvent == eBUNNING_EVENT.BNE_Spacial_Event_Attendance)
        {
            EVENT_ATTENDANCE SpecialInfo = MyInfo.GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.EAR_LATE_SPECIAL_ONE);
            if(SpecialInfo != null)
                AttList = GetAttendanceType(_eEvent, SpecialInfo.i8EventType);
        }
        if (AttList == null) return 0;
        
        byte LastPage = 0;

        // Full pages minus one, then one more for a partial page: 10 rows at 4 per page give
        // 10/4-1 = 1, plus 1 for the remainder, so 2 (pages 0 to 2); 8 rows give 1. With 3 rows,
        // -1 casts to 255 and adding 1 wraps the byte back to 0.
        LastPage = (byte)(AttList.Count / i32ItemCount - 1);
        LastPage += (byte)((AttList.Count % i32ItemCount) > 0 ? 1 : 0);

        return LastPage;
    }

    /// <summary>
    /// Number of rows in the chosen list, used as the last attendable sequence; returns 0 when
    /// there is no character, no special info, or no list.
    /// </summary>
    public int GetLastEventAttendance(eBUNNING_EVENT _eEvent)
    {
        NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (MyInfo == null) return 0;

        Dictionary<int, EventAttendance> AttList = null;
        if (_eEvent == eBUNNING_EVENT.BNE_Event_Attendance)
        {
            AttList = GetAttendanceType(_eEvent, MyInfo.LastEventAttendanceInfo.i8EventType);
        }
        else if (_eEvent == eBUNNING_EVENT.BNE_Spacial_Event_Attendance)
        {
            EVENT_ATTENDANCE SpacialInfo = MyInfo.GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.EAR_LATE_SPECIAL_ONE);
            if(SpacialInfo != null)
                AttList = GetAttendanceType(_eEvent, SpacialInfo.i8EventType);
        }

        if (AttList != null)
            return AttList.Count;
        else
            return 0;
    }

    /// <summary>
    /// Returns GetClone() of the row at _i32Index, or null with a log when the index is absent.
    /// </summary>
    public EventAttendance GetEventAttendance(eBUNNING_EVENT _eEvent, int _i32Index)
    {
        NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (MyInfo == null) return null;

        Dictionary<int, EventAttendance> AttList = null;
        if (_eEvent == eBUNNING_EVENT.BNE_Event_Attendance)
        {
            AttList = GetAttendanceType(_eEvent, MyInfo.LastEventAttendanceInfo.i8EventType);
        }
        else if (_eEvent == eBUNNING_EVENT.BNE_Spacial_Event_Attendance)
        {
            EVENT_ATTENDANCE SpecialInfo = MyInfo.GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.EAR_LATE_SPECIAL_ONE);
            if (SpecialInfo != null)
                AttList = GetAttendanceType(_eEvent, SpecialInfo.i8EventType);
            else
                AttList = GetAttendanceType(_eEvent, (byte)eEVENT_ATTENDANCE_TYPE.LEVEL);
        }

        if (AttList == null) return null;

        if (AttList.ContainsKey(_i32Index))
        {
            return AttList[_i32Index].GetClone();
        }

        Debug.Log("Error : NrEventAttendanceManager - GetEventAttendance()");
        return null;
    }

    /// <summary>
    /// Picks the lookup by event value. Returns the list for _ui8UserType, else the LEVEL list,
    /// else null. For example, a type missing from the lookup while LEVEL is present yields the
    /// LEVEL list.
    /// </summary>
    Dictionary<int, EventAttendance> GetAttendanceType(eBUNNING_EVENT _eEvent, byte _ui8UserType)
    {
        Dictionary<byte, Dictionary<int, EventAttendance>> DataList = null;
        switch (_eEvent)
        {
            case eBUNNING_EVENT.BNE_Event_Attendance: DataList = m_DicNormalEventData; break;
            case eBUNNING_EVENT.BNE_Spacial_Event_Attendance: DataList = m_DicSpecialOneEventData; break;
        }
        if (DataList == null) return null;
        if (DataList.ContainsKey(_ui8UserType))
            return DataList[_ui8UserType];
        else if (DataList.ContainsKey((byte)eEVENT_ATTENDANCE_TYPE.LEVEL))
            return DataList[(byte)eEVENT_ATTENDANCE_TYPE.LEVEL];

        return null;
    }
}
