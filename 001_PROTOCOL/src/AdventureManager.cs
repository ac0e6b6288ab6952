/*
 * Holds the client-side adventure tables for each mode (normal and hero) and answers lookups and
 * star and clear checks against them. The tables are dictionaries that Insert calls fill and Clear
 * calls empty. Quest uniques are read as decimal codes: dividing by 10000 gives the act, and the
 * remainder divided by 100 gives the chapter, so 50512 is act 5, chapter 5. RequestAdventureBattle
 * first runs GetRoomOpenState's ordered checks, then copies the room into the shared m_RoomInfo.
 * It builds the request packet from the plunder-mode formation and friend helpers, and records the
 * last hard quest in PlayerPrefs. Per-character preferences use a base key string with the
 * character's person ID appended.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

/// <summary>
/// Instances come only through the NrTSingleton base because the constructor is private; the class
/// reaches itself as NrTSingleton&lt;AdventureManager&gt;.Instance inside isPrevEpisodeClear and
/// GetRoomOpenState, which is the same object as this.
/// </summary>
public class AdventureManager : NrTSingleton<AdventureManager>
{
    /// <summary>
    /// Clear-star record for one quest group, stored per mode and keyed by i32QuestGroupUnique.
    /// IsAllClear and IsChapterClear count an entry as cleared only when i32ClearStar is above 0,
    /// while isPrevEpisodeClear accepts any entry.
    /// </summary>
    public class ADVENTURE_CLEARSTAR_INFO
    {
        public int i32QuestGroupUnique;
        public int i32ClearStar;
        public byte ui8Difficulty;
    }

    /// <summary>
    /// Holds the same star and difficulty pair as ADVENTURE_CLEARSTAR_INFO, but identified by act
    /// instead of by quest group.
    /// </summary>
    public class ADVENTURE_ACT_CLEARSTAR_INFO
    {
        public int i32Act;
        public int i32ClearStar;
        public byte ui8Difficulty;
    }

    // 모험위치저장
    private int m_i32NormalEcoUnique = 0;
    /// <summary>
    /// Both location fields are written only through the write-only NormalEcoUnique and
    /// NormalScenarioIndex setters and are read by UpdateNormalBattleDebug when it opens the board
    /// dialog.
    /// </summary>
    private int m_i32NormalScenarioIndex = 0;

    // ModeChange
    private float m_fModeChageDepth = 150.0f;

    /// <summary>
    /// The row is the mode index and the column is chapter minus one, so chapters 1 to 5 map to
    /// columns 0 to 4. GetAdventureStarReward treats a value of 0 or less as no sweep reward taken
    /// yet for that chapter.
    /// </summary>
    public int[,] m_i32LastRewardStarCount = new int[2, 5];    // 일반/영웅, 소탕 보상 받은 마지막 장별 별갯수

    /// <summary>
    /// The room most recently requested. RequestAdventureBattle overwrites it through Set, and
    /// IsRepeatBattle and CloseRepeatBattle read and change its battle type and count.
    /// </summary>
    private ADVENTURE_ROOM_INFO m_RoomInfo = new ADVENTURE_ROOM_INFO();

    // 모험.
    private Dictionary<int, ADVENTURE_MORALE> m_mapAdventureMoreale = new Dictionary<int, ADVENTURE_MORALE>();
    /// <summary>
    /// Keyed by reset count; the first row inserted for a count stays and later duplicates are
    /// dropped.
    /// </summary>
    private Dictionary<int, ADVENTURE_HARD_RESET_INFO> m_mapAdventureHardResetInfo = new Dictionary<int, ADVENTURE_HARD_RESET_INFO>();
    private Dictionary<string, ADVENTURE_REWARD_TEXTURE> m_mapAdventureRewardTexture = new Dictionary<string, ADVENTURE_REWARD_TEXTURE>();
    /// <summary>
    /// The per-mode arrays are sized by eADVENTURE_MODE_MAX and indexed by the mode value. The
    /// constructor creates only the normal and hero dictionaries, which are also the two the Clear
    /// methods empty.
    /// </summary>
    private Dictionary<int, ADVENTURE_INFO>[] m_mapAdventureInfo = new Dictionary<int, ADVENTURE_INFO>[(int)eADVENTURE_MODE.eADVENTURE_MODE_MAX];
    private Dictionary<int, ADVENTURE_STAR_REWARD>[] m_mapAdventureStarReward = new Dictionary<int, ADVENTURE_STAR_REWARD>[(int)eADVENTURE_MODE.eADVENTURE_MODE_MAX];
    private Dictionary<int, ADVENTURE_CLEARSTAR_INFO>[] m_mapAdventureClearStarInfo = new Dictionary<int, ADVENTURE_CLEARSTAR_INFO>[(int)eADVENTURE_MODE.eADVENTURE_MODE_MAX];

    /// <summary>
    /// Base PlayerPrefs keys. Each use appends the local character's person ID when character info
    /// exists, so different characters on one device keep separate values.
    /// </summary>
    private string m_strPlayUnique = "Adventure Repeat Play Unique";
    private string m_strAdventureMode = "Adventure Repeat Mode";
    private string m_strAdventureResetItem = "Adventure Repeat Reset Item";

    private AdventureManager()
    {
        m_mapAdventureInfo[(int)eADVENTURE_MODE.eADVENTURE_MODE_NORMAL] = new Dictionary<int, ADVENTURE_INFO>();
        m_mapAdventureInfo[(int)eADVENTURE_MODE.eADVENTURE_MODE_HERO] = new Dictionary<int, ADVENTURE_INFO>();

        m_mapAdventureStarReward[(int)eADVENTURE_MODE.eADVENTURE_MODE_NORMAL] = new Dictionary<int, ADVENTURE_STAR_REWARD>();
        m_mapAdventureStarReward[(int)eADVENTURE_MODE.eADVENTURE_MODE_HERO] = new Dictionary<int, ADVENTURE_STAR_REWARD>();

        m_mapAdventureClearStarInfo[(int)eADVENTURE_MODE.eADVENTURE_MODE_NORMAL] = new Dictionary<int, ADVENTURE_CLEARSTAR_INFO>();
        m_mapAdventureClearStarInfo[(int)eADVENTURE_MODE.eADVENTURE_MODE_HERO] = new Dictionary<int, ADVENTURE_CLEARSTAR_INFO>();
    }

    public int NormalEcoUnique
    {
        set
        {
            this.m_i32NormalEcoUnique = value;
        }
    }

    public int NormalScenarioIndex
    {
        set
        {
            this.m_i32NormalScenarioIndex = value;
        }
    }

    /// <summary>
    /// Read-only and fixed at 150; nothing in this class changes it.
    /// </summary>
    public float ModeChageDepth
    {
        get
        {
            return m_fModeChageDepth;
        }
    }

    /// <summary>
    /// Returns the live shared object, so a caller that modifies it changes the state that
    /// RequestAdventureBattle and IsRepeatBattle work from.
    /// </summary>
    public ADVENTURE_ROOM_INFO RoomInfo
    {
        get
        {
            return m_RoomInfo;
        }
    }

    // Morale Data ----------
    public void InsertAdventureMorale(ADVENTURE_MORALE _Data)
    {
        if (_Data != null)
        {
            // Keyed by i32AchivementLv. A later entry with the same level is ignored, and a null
            // argument is skipped.
            InsertAdventureData(m_mapAdventureMoreale, _Data.i32AchivementLv, _Data);
        }
    }

    // HardReset Data ----------
    public void InsertAdventureHardResetInfo(ADVENTURE_HARD_RESET_INFO _Data)
    {
        if (null == _Data)
        {
            return;
        }

        if (m_mapAdventureHardResetInfo.ContainsKey(_Data.i32ResetCount))
        {
            return;
        }

        m_mapAdventureHardResetInfo.Add(_Data.i32ResetCount, _Data);
    }
    // RewardTexture Data ----------
    public void InsertAdventureRewardTexture(ADVENTURE_REWARD_TEXTURE _Data)
    {
        if (null == _Data)
        {
            return;
        }

        // Keyed by strUnique, which GetSpecialReward looks up either as an item unique in text
        // form or as GOLD; duplicates keep the first row.
        if (m_mapAdventureRewardTexture.ContainsKey(_Data.strUnique))
        {
            return;
        }

        m_mapAdventureRewardTexture.Add(_Data.strUnique, _Data);
    }
    // Info Data ----------
    public void InsertAdventureInfo(eADVENTURE_MODE _eAdventureMode, ADVENTURE_INFO _Data)
    {
        // Modes below 0 or at or above eADVENTURE_MODE_MAX are rejected before the per-mode array
        // is indexed, and the method returns without storing anything.
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return;
        }

        if (null == _Data)
        {
            return;
        }

        // Keyed by i32QuestUnique, the value that GetAdventureInfo, IsMoraleShortage and
        // GetSpecialReward look up. i32Index is a separate ordering used only by the next/previous
        // lookups.
        InsertAdventureData(m_mapAdventureInfo[(int)_eAdventureMode], _Data.i32QuestUnique, _Data);
    }
    // StarReward Data ----------
    public void InsertAdventureStarReward(eADVENTURE_MODE _eAdventureMode, ADVENTURE_STAR_REWARD _Data)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return;
        }

        if (null == _Data)
        {
            return;
        }

        // Keyed by i32IDX, which GetNextAdventureStarReward returns. The other reward lookups scan
        // the values by chapter, episode or star count rather than using this key.
        InsertAdventureData(m_mapAdventureStarReward[(int)_eAdventureMode], _Data.i32IDX, _Data);
    }
    // ClearStarInfo Data ----------
    public void InsertAdventureClearStarInfo(eADVENTURE_MODE _eAdventureMode, ADVENTURE_CLEARSTAR_INFO _Data)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return;
        }

        if (null == _Data)
        {
            return;
        }

        // Keyed by i32QuestGroupUnique; GetAdventureClearStarCount and IsMaxStarCount pass a quest
        // unique as this key.
        InsertAdventureData(m_mapAdventureClearStarInfo[(int)_eAdventureMode], _Data.i32QuestGroupUnique, _Data);
    }
    /// <summary>
    /// The Clear methods empty only the normal and hero dictionaries and reuse them instead of
    /// reallocating.
    /// </summary>
    public void ClearAdventureInfo()
    {
        m_mapAdventureInfo[(int)eADVENTURE_MODE.eADVENTURE_MODE_NORMAL].Clear();
        m_mapAdventureInfo[(int)eADVENTURE_MODE.eADVENTURE_MODE_HERO].Clear();
    }

    public void ClearAdventureMorale()
    {
        m_mapAdventureMoreale.Clear();
    }

    public void ClearAdventureStarReward()
    {
        m_mapAdventureStarReward[(int)eADVENTURE_MODE.eADVENTURE_MODE_NORMAL].Clear();
        m_mapAdventureStarReward[(int)eADVENTURE_MODE.eADVENTURE_MODE_HERO].Clear();
    }

    public void ClearAdventureClearStarInfo()
    {
        m_mapAdventureClearStarInfo[(int)eADVENTURE_MODE.eADVENTURE_MODE_NORMAL].Clear();
        m_mapAdventureClearStarInfo[(int)eADVENTURE_MODE.eADVENTURE_MODE_HERO].Clear();
    }

    public void ClearAdventureHardResetInfo()
    {
        m_mapAdventureHardResetInfo.Clear();
    }

    public void ClearAdventureRewardTexture()
    {
        m_mapAdventureRewardTexture.Clear();
    }

    public ADVENTURE_MORALE GetAdventureMorale(int _i32Key)
    {
        // Returns null instead of throwing when the key is absent; the other single-key getters
        // follow the same pattern.
        return m_mapAdventureMoreale.ContainsKey(_i32Key) ? m_mapAdventureMoreale[_i32Key] : null;
    }

    public ADVENTURE_HARD_RESET_INFO GetAdventureHardResetInfo(int _i32ResetCount)
    {
        return m_mapAdventureHardResetInfo.ContainsKey(_i32ResetCount) ? m_mapAdventureHardResetInfo[_i32ResetCount] : null;
    }

    public ADVENTURE_REWARD_TEXTURE GetAdventureRewardTexture(string _strKey)
    {
        return m_mapAdventureRewardTexture.ContainsKey(_strKey) ? m_mapAdventureRewardTexture[_strKey] : null;
    }

    public ADVENTURE_INFO GetAdventureInfo(eADVENTURE_MODE _eAdventureMode, int _i32Key)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return null;
        }

        return m_mapAdventureInfo[(int)_eAdventureMode].ContainsKey(_i32Key) ? m_mapAdventureInfo[(int)_eAdventureMode][_i32Key] : null;
    }

    /// <summary>
    /// Looks up the entry by quest unique, then scans for the entry whose i32Index is one higher.
    /// It returns null if either step finds nothing, so the entry with the highest index has no
    /// next.
    /// </summary>
    public ADVENTURE_INFO GetNextAdventureInfo(eADVENTURE_MODE _eAdventureMode, int _i32Key)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return null;
        }

        if (m_mapAdventureInfo[(int)_eAdventureMode].ContainsKey(_i32Key) == false)
        {
            return null;
        }

        ADVENTURE_INFO info = m_mapAdventureInfo[(int)_eAdventureMode][_i32Key];
        if (info == null)
        {
            return null;
        }

        return GetAdventureInfoFromIndex(_eAdventureMode, info.i32Index + 1);
    }

    /// <summary>
    /// Mirror of GetNextAdventureInfo using index minus one. The entry with the lowest index gets
    /// null, which isPrevEpisodeClear treats as having no prerequisite.
    /// </summary>
    public ADVENTURE_INFO GetPrevAdventureInfo(eADVENTURE_MODE _eAdventureMode, int _i32Key)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return null;
        }

        if (m_mapAdventureInfo[(int)_eAdventureMode].ContainsKey(_i32Key) == false)
        {
            return null;
        }

        ADVENTURE_INFO info = m_mapAdventureInfo[(int)_eAdventureMode][_i32Key];
        if (info == null)
        {
            return null;
        }

        return GetAdventureInfoFromIndex(_eAdventureMode, info.i32Index - 1);
    }

    /// <summary>
    /// Picks the next sweep reward for a chapter; _i32Key is the chapter (1 to 5) and indexes
    /// m_i32LastRewardStarCount at _i32Key - 1. If no reward is recorded for that chapter, it
    /// returns the chapter's episode 1 entry. Otherwise it returns the entry whose star count
    /// equals the recorded count plus 24; for example, a recorded 24 matches an entry with
    /// i32StarCount 48. Returns null when nothing matches.
    /// </summary>
    public ADVENTURE_STAR_REWARD GetAdventureStarReward(eADVENTURE_MODE _eAdventureMode, int _i32Key)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return null;
        }

        // i32RewardEpisode stays 0 once a reward has been recorded, which switches the loop below
        // from matching episodes to matching star counts.
        int i32RewardEpisode = 0;
        // 보상을 처음 받으면
        if (m_i32LastRewardStarCount[(int)_eAdventureMode, _i32Key - 1] <= 0)
        {
            // 초기값은 해당 장의 1저 보상!
            i32RewardEpisode = 1;
        }

        // Values are scanned in dictionary enumeration order and the first match returns, so if
        // two entries fit, that order decides which one is returned.
        foreach (ADVENTURE_STAR_REWARD Data in m_mapAdventureStarReward[(int)_eAdventureMode].Values)
        {
            if (null == Data)
            {
                continue;
            }

            if (Data.i32Chapter != _i32Key)
            {
                continue;
            }

            if (i32RewardEpisode != 0)
            {
                if (Data.i32Episode == i32RewardEpisode)
                {
                    return Data;
                }
            }
            else if (m_i32LastRewardStarCount[(int)_eAdventureMode, _i32Key - 1] + 24 == Data.i32StarCount)
            {
                // 받아온 장과 받으려고 하는 보상 별의 갯수가 맞다면
                return Data;
            }
        }

        return null;
    }

    /// <summary>
    /// Linear scan for the entry with this chapter and episode; the first match wins, and null is
    /// returned if none fits.
    /// </summary>
    public ADVENTURE_STAR_REWARD GetAdventureStarRewardInfo(eADVENTURE_MODE _eAdventureMode, int _i32Key, int _i32Episode)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return null;
        }

        foreach (ADVENTURE_STAR_REWARD Data in m_mapAdventureStarReward[(int)_eAdventureMode].Values)
        {
            if (null == Data)
            {
                continue;
            }

            if (Data.i32Chapter != _i32Key)
            {
                continue;
            }

            if (Data.i32Episode == _i32Episode)
            {
                return Data;
            }

        }

        return null;
    }

    public ADVENTURE_CLEARSTAR_INFO GetAdventureClearStarInfo(eADVENTURE_MODE _eAdventureMode, int _i32Key)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return null;
        }

        return m_mapAdventureClearStarInfo[(int)_eAdventureMode].ContainsKey(_i32Key) ? m_mapAdventureClearStarInfo[(int)_eAdventureMode][_i32Key] : null;
    }

    /// <summary>
    /// Returns 0 both for an invalid mode and for a quest with no clear record, so callers such as
    /// IsMaxStarCount see an unplayed quest and a zero-star record the same way.
    /// </summary>
    public int GetAdventureClearStarCount(eADVENTURE_MODE _eAdventureMode, int _i32QuestUnique)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return 0;
        }

        if (m_mapAdventureClearStarInfo[(int)_eAdventureMode].ContainsKey(_i32QuestUnique))
        {
            return m_mapAdventureClearStarInfo[(int)_eAdventureMode][_i32QuestUnique].i32ClearStar;
        }

        return 0;
    }

    /// <summary>
    /// Here _i32Key is a star count, not a chapter. Returns the i32IDX of the first reward whose
    /// i32StarCount equals it, or -1 when none does.
    /// </summary>
    public int GetNextAdventureStarReward(eADVENTURE_MODE _eAdventureMode, int _i32Key)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return -1;
        }

        foreach (ADVENTURE_STAR_REWARD Data in m_mapAdventureStarReward[(int)_eAdventureMode].Values)
        {
            if (Data.i32StarCount == _i32Key)
            {
                return Data.i32IDX;
            }
        }

        return -1;
    }

    /// <summary>
    /// Reads the act from the leading decimal digit of each quest group unique's text; for example,
    /// 30104 gives act 3. It sums i32ClearStar over the records whose digit matches _i32Act.
    /// </summary>
    public int GetAdventure_ActClear_StarCount(eADVENTURE_MODE _eAdventureMode, int _i32Act)
    {
        int i32TotalStarCount = 0;

        foreach (ADVENTURE_CLEARSTAR_INFO Data in m_mapAdventureClearStarInfo[(int)_eAdventureMode].Values)
        {
            char[] arrQuestGroup = Data.i32QuestGroupUnique.ToString().ToCharArray();
            string strAct = arrQuestGroup[0].ToString();

            int i32Act = int.Parse(strAct);
            if (_i32Act == i32Act)
            {
                i32TotalStarCount += Data.i32ClearStar;
            }
        }

        return i32TotalStarCount;
    }

    /// <summary>
    /// Counts the reward rows of the mode whose i32Chapter equals the given value; returns 0 when
    /// nothing matches.
    /// </summary>
    public int GetAdventureStarRewardCount(eADVENTURE_MODE _eAdventureMode, int _i32Act)
    {
        int i32Count = 0;

        if (m_mapAdventureStarReward == null)
        {
            // 데이터가 없으면 0개!
            return i32Count;
        }

        foreach (ADVENTURE_STAR_REWARD Data in m_mapAdventureStarReward[(int)_eAdventureMode].Values)
        {
            if (null == Data)
            {
                continue;
            }

            if (Data.i32Chapter == _i32Act)
            {
                i32Count++;
            }
        }

        return i32Count;
    }

    // 디버그 전용 함수(특정 버튼 조작으로 랜덤 전투 실행 및 재개)
    public void UpdateNormalBattleDebug()
    {
        // Acts only on the frame B goes down while left Shift is held. Each such press toggles the
        // single board dialog: it closes the dialog if open, otherwise loads it and passes the
        // stored scenario index and eco unique.
        if (false == Input.GetKey(KeyCode.LeftShift))
        {
            return;
        }

        if (false == Input.GetKeyDown(KeyCode.B))
        {
            return;
        }

        DLG_Board kForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DLG_BOARD_SINGLE) as DLG_Board;
        if (kForm != null)
        {
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.DLG_BOARD_SINGLE);
        }
        else
        {
            // 모험에서 오픈 나머지 루틴은 DLG_Board 에서 구현
            kForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_BOARD_SINGLE) as DLG_Board;
            if (null == kForm)
            {
                return;
            }

            kForm.ShowScenarioData(m_i32NormalScenarioIndex, m_i32NormalEcoUnique);
            return;
        }
    }

    /// <summary>
    /// Acts only while IsRepeatBattle is true. Switching the type to REPEAT with a count of 1 makes
    /// IsRepeatBattle return false afterwards. Returns whether the room was changed.
    /// </summary>
    public bool CloseRepeatBattle()
    {
        if (false == IsRepeatBattle())
        {
            return false;
        }

        // 반복 전투를 중단 후 종료.
        m_RoomInfo.i32BattleCount = 1;
        m_RoomInfo.eBattleType = eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_REPEAT;

        return true;
    }

    /// <summary>
    /// Only the INIT and RANDOM battle types count as repeat battles; every other type, REPEAT
    /// included, gives false.
    /// </summary>
    public bool IsRepeatBattle()
    {
        if (null == m_RoomInfo)
        {
            return false;
        }

        bool bResult = false;
        switch (m_RoomInfo.eBattleType)
        {
            case eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_INIT:
            case eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_RANDOM:
                bResult = true;
                break;
        }

        return bResult;
    }

    public bool IsCanBattle(ADVENTURE_ROOM_INFO _RoomInfo)
    {
        return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_POSSIBLE == GetRoomOpenState(_RoomInfo);
    }

    /// <summary>
    /// Returns true when the number of clear records with at least one star reaches the number of
    /// quests for the mode. Missing character info gives false, and an empty quest table gives
    /// true.
    /// </summary>
    public bool IsAllClear(eADVENTURE_MODE _eAdventureMode)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return false;
        }

        NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == MyCharInfo)
        {
            return false;
        }

        int i32TotalCount = m_mapAdventureInfo[(int)_eAdventureMode].Count;

        if (0 == i32TotalCount)
        {
            return true;
        }

        // In normal mode, quests that decode to act 5 chapter 5 are removed from the required
        // total; for example, 50512 gives 50512 / 10000 = 5 and 512 / 100 = 5.
        int i32DecreaseChapter5Count = 0;
        if(_eAdventureMode == eADVENTURE_MODE.eADVENTURE_MODE_NORMAL)
        {
            foreach (ADVENTURE_INFO Data in m_mapAdventureInfo[(int)_eAdventureMode].Values)
            {
                int nAct = Data.i32QuestUnique / 10000;
                int nChapter = Data.i32QuestUnique % 10000 / 100;

                if (nAct == 5 && nChapter == 5)
                {
                    ++i32DecreaseChapter5Count;
                }
            }
        }

        i32TotalCount -= i32DecreaseChapter5Count;


        int i32ClearCount = 0;
        // Counts records across the whole mode, not only the quests counted above, so the
        // comparison is between totals only.
        foreach (ADVENTURE_CLEARSTAR_INFO ClearData in m_mapAdventureClearStarInfo[(int)_eAdventureMode].Values)
        {
            if (0 < ClearData.i32ClearStar)
            {
                ++i32ClearCount;
            }
        }


        return i32TotalCount <= i32ClearCount;
    }

    /// <summary>
    /// Finds the quest whose i32Index is one lower; if none exists, the check passes. Otherwise any
    /// clear record for that quest passes, whatever its star count.
    /// </summary>
    public bool isPrevEpisodeClear(eADVENTURE_MODE _eAdventureMode, int _i32QuestUnique)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return false;
        }

        NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == MyCharInfo)
        {
            return false;
        }

        ADVENTURE_INFO info = NrTSingleton<AdventureManager>.Instance.GetPrevAdventureInfo(_eAdventureMode, _i32QuestUnique);
        if (null == info)
        {
            // 이전 정보가 없으면 그냥 필터 해제
            return true;
        }

        foreach (ADVENTURE_CLEARSTAR_INFO Data in m_mapAdventureClearStarInfo[(int)_eAdventureMode].Values)
        {
            if (info.i32QuestUnique == Data.i32QuestGroupUnique)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only hero mode is handled. It requires every normal-mode quest in the same act and chapter
    /// to have a clear record with more than 0 stars; any other mode returns false.
    /// </summary>
    public bool IsChapterClear(eADVENTURE_MODE _eAdventureMode, int _i32QuestUnique)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return false;
        }

        int nQuestCount = 0;
        // For 10203 this gives chapter 10203 % 10000 / 100 = 2 and act 1.
        int i32Chapter = _i32QuestUnique % 10000 / 100;
        int i32Act = _i32QuestUnique / 10000;
        eADVENTURE_MODE eMode = eADVENTURE_MODE.eADVENTURE_MODE_MAX;

        switch (_eAdventureMode)
        {
            case eADVENTURE_MODE.eADVENTURE_MODE_HERO:
                {
                    eMode = eADVENTURE_MODE.eADVENTURE_MODE_NORMAL;
                }
                break;
            default:
                return false;
        }

        nQuestCount = GetQuestCount(eMode, i32Act, i32Chapter);

        // A chapter with no normal quests loaded returns false instead of counting as cleared.
        if (0 == nQuestCount)//각 챕터당 퀘스트 갯수
        {
            return false;
        }

        int i32ClearCount = 0;

        foreach (ADVENTURE_CLEARSTAR_INFO Data in m_mapAdventureClearStarInfo[(int)eMode].Values)
        {
            if (null == Data)
            {
                continue;
            }

            int i32CurAct = Data.i32QuestGroupUnique / 10000;
            if (i32Act != i32CurAct)
            {
                continue;
            }

            int i32CurChapter = Data.i32QuestGroupUnique % 10000 / 100;
            if (i32Chapter != i32CurChapter)
            {
                continue;
            }

            if (0 >= Data.i32ClearStar)
            {
                continue;
            }

            ++i32ClearCount;
        }

        return nQuestCount <= i32ClearCount;

    }

    /// <summary>
    /// Only hero mode is limited. The stored play count plus the battles about to run must not
    /// exceed the common constant. With 3 played, 2 requested and a limit of 5, the total of 5
    /// passes; 3 requested gives 6 and fails.
    /// </summary>
    public bool IsPlayCountOver(eADVENTURE_MODE _eAdventureMode, int _i32QuestUnique, int _i32BattleCount)
    {
        if (_eAdventureMode != eADVENTURE_MODE.eADVENTURE_MODE_HERO)
        {
            return false;
        }

        int nPlayCount = 0;
        int nPlayCountMaxLimit = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.eCOMMON_CONSTANT_ARVENTURE_QUEST_COUNT);

        USER_ADVENTURE_PLAY_INFO kAdventurePlayInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetPlayerAdventure_PlayInfo((byte)_eAdventureMode, _i32QuestUnique);
        if (kAdventurePlayInfo != null)
        {
            nPlayCount = kAdventurePlayInfo.ui8PlayCount;
        }

        nPlayCount += _i32BattleCount;

        if (nPlayCount > nPlayCountMaxLimit)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false without sending when the room is null or GetRoomOpenState reports anything but
    /// POSSIBLE; that state check may already have posted a system message.
    /// </summary>
    public bool RequestAdventureBattle(ADVENTURE_ROOM_INFO _RoomInfo)
    {
        if (null == _RoomInfo)
        {
            return false;
        }

        if (false == IsCanBattle(_RoomInfo))
        {
            return false;
        }

        SoldierGridSave_CurrentInfo FormationInfo = new SoldierGridSave_CurrentInfo();
        if (null == FormationInfo)
        {
            return false;
        }

        // While the patch level is below maximum, quest uniques whose first or third character is
        // below '1' are refused with a notify message. For example, 10003 is refused because its
        // third character is '0', while 10203 passes.
        if (false == NPatch.Launcher.Instance.IsPatchLevelMax())
        {
            // 부분 업뎃중일 때 전체영웅모집에 대한 예외처리
            char[] charQuestUnique = _RoomInfo.i32QuestUnique.ToString().ToCharArray();
            if (charQuestUnique[0] < '1')
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("761"));
                return false;
            }
            else if (charQuestUnique[2] < '1')
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("761"));
                return false;
            }
        }

        // The shared room is updated before the packet is built, because the request fields below
        // read from it through RoomInfo.
        m_RoomInfo.Set(_RoomInfo);

        // 배치 모드를 "모험" 으로 변경.
        SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_PLUNDER; // 일단 강제로 셀프 배치 모드로 바꿔준다.
        // The global batch mode is set to plunder before the formation is read, so the soldiers
        // taken from slot 0 of that mode are the ones sent.
        FormationInfo.SetClientBatchMode(eSOLDIER_BATCH_MODE.MODE_PLUNDER);

        FormationInfo.AddRangeCurSoldierList(SoldierBatch.SMART_MILITARY_BATCH.GetCurSoldierInfoListBySlot(eSOLDIER_BATCH_MODE.MODE_PLUNDER, 0));

        GS_CHARACTER_ADVENTURE_REQ req = new GS_CHARACTER_ADVENTURE_REQ();
        {
            req.i32QuestUnique = RoomInfo.i32QuestUnique;
            req.i32BattleCount = RoomInfo.i32BattleCount;
            req.ui8BattleType = (byte)RoomInfo.eBattleType;
            req.ui8Difficulty = RoomInfo.ui8Difficulty;
            int iCopyFormationTotalCount = 0;

            List<NkSoldierInfo> solInfo = FormationInfo.GetCurSolGridSaveList();
            // At most 6 soldiers are copied. Null soldiers and those with a negative battle
            // position are skipped without using a slot, so the loop index i and the copy index
            // can differ.
            for (int i = 0; i < solInfo.Count; ++i)
            {
                if (iCopyFormationTotalCount >= 6)
                {
                    continue;
                }

                if (solInfo[i] == null)
                {
                    continue;
                }

                int iGridPos = FormationInfo.GetCurSoldierBattlePos(solInfo[i].GetSolID());
                if (iGridPos < 0)
                {
                    continue;
                }
                req.arrSolID[iCopyFormationTotalCount] = solInfo[i].GetSolID();
                req.arrGridPos[iCopyFormationTotalCount] = (byte)iGridPos;
                iCopyFormationTotalCount++;
            }
            // Sends the combination unique from the most recent battle start in the plunder room
            // type, slot 0.
            req.i32CombinationUnique = NrTSingleton<SolCombination_RecentBattleStartInfoManager>.Instance.GetRecentBattleSolCombinationInfo(SoldierBatch.GetBatchModeRoomType(eSOLDIER_BATCH_MODE.MODE_PLUNDER), 0);
            // 전투 타입별로 세팅
            switch (m_RoomInfo.eBattleType)
            {
                // INIT, REPEAT and RANDOM all copy the speed flag. SWEEP instead sets the sweep
                // flag and forwards the force-close flag, and any other type leaves all three
                // unset.
                case eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_INIT:
                    req.bIsSpeedBattle = m_RoomInfo.bIsSpeedBattle;
                    break;
                case eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_REPEAT:
                    req.bIsSpeedBattle = m_RoomInfo.bIsSpeedBattle;
                    break;
                case eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_RANDOM:
                    req.bIsSpeedBattle = m_RoomInfo.bIsSpeedBattle;
                    break;
                case eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_SWEEP:
                    req.bIsSweepBattle = true;
                    req.bIsForceClose = RoomInfo.bIsForceClose;
                    break;
            }

            // 우정도우미 영웅 추가
            if (m_RoomInfo.bIsFriendBattle)
            {
                // Friend helpers are added only for INIT and RANDOM battles. A friend qualifies
                // with a help soldier ID above 0 and a use count of 0, and qualifiers are
                // collected in friend-list order.
                if (m_RoomInfo.eBattleType == eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_INIT || m_RoomInfo.eBattleType == eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_RANDOM)
                {
                    COMMON_CONSTANT_Manager ConstantData = COMMON_CONSTANT_Manager.GetInstance();
                    if (ConstantData != null)
                    {
                        // 우정도우미 영웅을 사용하지 않은 영웅의 경우 리스트를 만든다.
                        List<USER_FRIEND_INFO> friendSolInfo = new List<USER_FRIEND_INFO>();
                        foreach (USER_FRIEND_INFO Info in NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriendInfoValues())
                        {
                            if (Info.FriendHelpSolInfo.i64HelpSolID <= 0) // 우정도우미 영웅이 없으면 패스
                            {
                                continue;
                            }
                            if (Info.ui8UseFriendSolCount >= 1) // 이미 사용한 영웅이면 패스
                            {
                                continue;
                            }
                            // 여기까지 왔으면 사용할 수 있는 콤비네이션 이군요. 
                            friendSolInfo.Add(Info);
                        }

                        int maxFriendSol = ConstantData.GetValue(eCOMMON_CONSTANT.eCOMMON_CONSTANT_MAX_FRIEND_SOL_ADVENTURE_COUNT);
                        // Qualifiers at or beyond the constant limit are skipped; with 4
                        // qualifiers and a limit of 2, only indexes 0 and 1 are filled.
                        for (int i = 0; i < friendSolInfo.Count; i++)
                        {
                            if (i < maxFriendSol)
                            {
                                req.nFriendSolID[i] = friendSolInfo[i].FriendHelpSolInfo.i64HelpSolID;
                                req.nFriendPersonID[i] = friendSolInfo[i].nPersonID;
                            }
                        }
                    }
                }
            }
        }

        // After the send call, hard difficulty (value 1) saves the quest unique under the
        // per-character play key that GetLastPlayQuestUnique reads back. The method returns true
        // here without waiting for any server answer.
        PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_REQ, req);
        {
            // Last Check
            if (1 == _RoomInfo.ui8Difficulty)
            {
                string strSave = m_strPlayUnique;

                if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo() != null)
                {
                    strSave += NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID.ToString();
                }

                PlayerPrefs.SetInt(strSave, m_RoomInfo.i32QuestUnique);
            }
        }

        return true;
    }

    public byte GetMaxResetCount()
    {
        NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == MyCharInfo)
        {
            return 0;
        }

        // Reads the retry-count sub-data, turns it into a VIP level with GetLevelExp, and maps
        // that level to the allowed number of hard resets; returns 0 without character info.
        byte nVipLevel = NrTSingleton<NrTableVipManager>.Instance.GetLevelExp((int)MyCharInfo.GetCharSubData(eCHAR_SUBDATA.CHAR_SUBDATA_ADVENTURE_RETRY_COUNT));
        return NrTSingleton<NrTableVipManager>.Instance.GetAdventureHardResetCountByVipLevel(nVipLevel);
    }

    public int GetLastPlayQuestUnique()
    {
        string strPlayUnique = m_strPlayUnique;

        if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo() != null)
        {
            strPlayUnique += NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID.ToString();
        }
        // Returns 0 when nothing was stored, since PlayerPrefs.GetInt defaults to 0. Without
        // character info the key lacks the person ID suffix, so it differs from keys written while
        // character info existed.
        return PlayerPrefs.GetInt(strPlayUnique);
    }

    public eADVENTURE_MODE GetLastPlayAdventureMode()
    {
        string strAdventureMode = m_strAdventureMode;

        if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo() != null)
        {
            strAdventureMode += NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID.ToString();
        }
        // The mode is stored as an int and cast back, so an unset key yields mode value 0.
        return (eADVENTURE_MODE)PlayerPrefs.GetInt(strAdventureMode);
    }

    public void SetLastPlayAdventureMode(eADVENTURE_MODE _eAdventureMode)
    {
        string strAdventureMode = m_strAdventureMode;

        if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo() != null)
        {
            strAdventureMode += NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID.ToString();
        }

        PlayerPrefs.SetInt(strAdventureMode, (int)_eAdventureMode);
    }

    public bool GetUseResetItem()
    {
        string strResetItem = m_strAdventureResetItem;

        if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo() != null)
        {
            strResetItem += NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID.ToString();
        }

        // True only when the stored value is exactly 1; an unset key reads as 0 and gives false.
        return 1 == PlayerPrefs.GetInt(strResetItem) ? true : false;
    }

    public void SetUseResetItem(bool _bUseResetItem)
    {
        string strResetItem = m_strAdventureResetItem;

        if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo() != null)
        {
            strResetItem += NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID.ToString();
        }

        int nUse = _bUseResetItem ? 1 : 0;
        PlayerPrefs.SetInt(strResetItem, nUse);
    }




    /// <summary>
    /// Builds a reward with three item slots and one gold slot from the quest's info. An unknown
    /// quest returns an empty reward with m_nRewardUnique left unset.
    /// </summary>
    public BATTLE_SREWARD GetSpecialReward(eADVENTURE_MODE _eAdventureMode, int _QuestUnique, byte[] _arrRewardIndex)
    {
        BATTLE_SREWARD Info = new BATTLE_SREWARD();
        ADVENTURE_INFO Data = GetAdventureInfo(_eAdventureMode, _QuestUnique);
        if (null == Data)
        {
            return Info;
        }

        Info.m_nRewardUnique = _QuestUnique;
        ADVENTURE_REWARD_TEXTURE reward_texture = null;

        int i32Count = 3;
        for (byte i = 0; i < i32Count; ++i)
        {
            byte byRewardIndex = 0;
            // Entry i of _arrRewardIndex picks which reward item column fills slot i, and a
            // shorter array falls back to column 0. For example, {2} fills slots 0, 1 and 2 from
            // columns 2, 0 and 0.
            if (i < _arrRewardIndex.Length)
            {
                byRewardIndex = _arrRewardIndex[i];
            }
            Info.m_sRewardProduct[i].m_nRewardType = (int)eGIVE_ITEM_TYPE.eGIVE_ITEM_TYPE_ITEM;
            Info.m_sRewardProduct[i].m_nRewardValue1 = Data.arrRewardItemUnique[byRewardIndex];
            Info.m_sRewardProduct[i].m_nRewardValue2 = Data.arrRewardItemNum[byRewardIndex];
            // Icons are looked up by the item unique as text; a missing texture leaves that slot's
            // texture path unchanged.
            reward_texture = GetAdventureRewardTexture(Data.arrRewardItemUnique[byRewardIndex].ToString());
            if (null != reward_texture)
            {
                Info.m_sRewardProduct[i].m_stRewardTexture = reward_texture.strPath;
            }
        }

        // Slot index 3, right after the three item slots, holds gold, and its icon is looked up
        // under the key GOLD.
        Info.m_sRewardProduct[i32Count].m_nRewardType = (int)eGIVE_ITEM_TYPE.eGIVE_ITEM_TYPE_GOLD;
        Info.m_sRewardProduct[i32Count].m_nRewardValue1 = Data.i32RewardGold;

        reward_texture = GetAdventureRewardTexture("GOLD");
        if (null != reward_texture)
        {
            Info.m_sRewardProduct[i32Count].m_stRewardTexture = reward_texture.strPath;
        }

        return Info;
    }

    /// <summary>
    /// Runs the checks in a fixed order and returns the first failing state, so a room that fails
    /// several checks reports only the earliest. Most failures also post a system message, but a
    /// zero battle count and a NONE type fail without one.
    /// </summary>
    public eADVENTURE_ROOM_OPEN_STATE GetRoomOpenState(ADVENTURE_ROOM_INFO _RoomInfo)
    {
        if (0 >= _RoomInfo.i32BattleCount)
        {
            return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_BATTLE_COUNT_ZERO;
        }

        if (eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_NONE == _RoomInfo.eBattleType)
        {
            return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_BATTLE_TYPE_NONE;
        }

        if (false == IsQuestClear(_RoomInfo.i32QuestUnique))
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1147"));//원정을 클리어하지 않았습니다
            return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_NOT_CLEAR_QUEST;
        }

        // The difficulty byte is cast straight to eADVENTURE_MODE here and in the later checks.
        // The morale check weighs the need for all requested battles together.
        if (IsMoraleShortage((eADVENTURE_MODE)_RoomInfo.ui8Difficulty, _RoomInfo.i32QuestUnique, _RoomInfo.i32BattleCount))
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1146"));//사기가 모자랍니다, 회복 후 원정을 떠나십시오
            return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_SHAORT_MORALE;
        }

        // The inventory and soldier-level checks apply only when the room asks for force close,
        // and a full inventory is reported ahead of max-level soldiers.
        if (_RoomInfo.bIsForceClose)
        {
            if (NrTSingleton<AdventureManager>.Instance.IsInventoryFull())
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1048"));//인벤토리들이 가득찼습니다. 빈공간을 더 확보하고 시도해주세요.
                return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_INVEN_FULL;
            }
            else if (NrTSingleton<AdventureManager>.Instance.IsAllSoldierMaxLevel())
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1047"));//모든 병력이 최대 레벨인 경우
                return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_SOL_MAX_LEVEL;
            }
        }

        // A sweep needs 3 stars on the quest and every soldier slot filled with a valid soldier.
        if (eADVENTURE_BATTLE_TYPE.eADVENTURE_BATTLE_TYPE_SWEEP == _RoomInfo.eBattleType)
        {
            if (false == IsMaxStarCount((eADVENTURE_MODE)_RoomInfo.ui8Difficulty, _RoomInfo.i32QuestUnique))
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1150"));
                return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_SHORT_STAR;
            }
            else if (NrTSingleton<AdventureManager>.Instance.IsSoldierShortage())
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("163"));
                return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_SHORT_SOL;
            }
        }

        // Difficulty 1 adds the hard-mode gates in order: all normal quests and this chapter's
        // normal quests cleared, the previous quest cleared, the play limit not exceeded, and the
        // act not restricted by content limits.
        if (_RoomInfo.ui8Difficulty == 1)
        {
            if (false == IsAllClear(eADVENTURE_MODE.eADVENTURE_MODE_NORMAL) || false == IsChapterClear((eADVENTURE_MODE)_RoomInfo.ui8Difficulty, _RoomInfo.i32QuestUnique))
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5207"));
                return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_NOT_CLEAR_NORMAL;
            }

            if (false == isPrevEpisodeClear((eADVENTURE_MODE)_RoomInfo.ui8Difficulty, _RoomInfo.i32QuestUnique))
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5259"));
                return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_NOT_CLEAR_PREV_QUEST;
            }

            if (IsPlayCountOver((eADVENTURE_MODE)_RoomInfo.ui8Difficulty, _RoomInfo.i32QuestUnique, _RoomInfo.i32BattleCount))
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1177"));
                return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_PLAY_COUNT_OVER;
            }

            int nAct = _RoomInfo.i32QuestUnique / 10000;
            if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitAdventureRepeatHardAct(nAct))
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5274"));
                return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_LIMIT_ACT;
            }
        }

        return eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_POSSIBLE;
    }

    bool IsInventoryFull()
    {
        GAME.eITEM_POSTYPE[] arrType = new GAME.eITEM_POSTYPE[] {
            GAME.eITEM_POSTYPE.ITEM_POS_INVENTORY,
            GAME.eITEM_POSTYPE.ITEM_POS_EQUIP,
            GAME.eITEM_POSTYPE.ITEM_POS_EQUIPINVENTORY,
            GAME.eITEM_POSTYPE.ITEM_POS_MATERIAL,
            GAME.eITEM_POSTYPE.ITEM_POS_MATERIALINVENTORY,
            GAME.eITEM_POSTYPE.ITEM_POS_ACCOUNT
        };

        // Full means any one of the six positions reports a negative empty-slot result, not all of
        // them.
        for (int i = 0; i < arrType.Length; ++i)
        {
            if (0 > NkUserInventory.instance.GetEmptySlot((int)arrType[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Any soldier slot with ID 0 or failing IsValid counts as a shortage, and so does missing
    /// person info.
    /// </summary>
    bool IsSoldierShortage()
    {
        NrPersonInfoUser personInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
        if (null == personInfo)
        {
            return true;
        }

        NrSoldierList soldierList = personInfo.GetSoldierList();
        for (int i = 0; i < soldierList.m_kSolInfo.Length; ++i)
        {
            if (0 == soldierList.m_kSolInfo[i].GetSolID())
            {
                return true;
            }

            // 이념이 다르거나, 중립이 설정되어있거나
            if (false == soldierList.m_kSolInfo[i].IsValid())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when every slot holds a valid soldier at or above its max level. An empty or
    /// invalid slot is skipped, which leaves the count below the slot total and makes the result
    /// false. Missing person info returns true.
    /// </summary>
    bool IsAllSoldierMaxLevel()
    {
        NrPersonInfoUser personInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
        if (null == personInfo)
        {
            return true;
        }

        int i32Count = 0;
        NrSoldierList soldierList = personInfo.GetSoldierList();
        for (int i = 0; i < soldierList.m_kSolInfo.Length; ++i)
        {
            if (0 == soldierList.m_kSolInfo[i].GetSolID())
            {
                continue;
            }

            // 이념이 다르거나, 중립이 설정되어있거나
            if (false == soldierList.m_kSolInfo[i].IsValid())
            {
                continue;
            }

            if (soldierList.m_kSolInfo[i].GetLevel() >= soldierList.m_kSolInfo[i].GetSolMaxLevel())
            {
                ++i32Count;
            }
        }

        return i32Count == soldierList.m_kSolInfo.Length;
    }

    bool IsQuestClear(int _i32QuestUnique)
    {
        QUEST_CONST.E_QUEST_GROUP_STATE eQuestGroupState = NrTSingleton<NkQuestManager>.Instance.QuestGroupClearCheck(_i32QuestUnique);
        // A quest counts as clear when its group state is OPEN; every other state fails.
        return QUEST_CONST.E_QUEST_GROUP_STATE.E_QUEST_GROUP_STATE_OPEN == eQuestGroupState;
    }

    bool IsMaxStarCount(eADVENTURE_MODE _eAdventureMode, int _i32QuestUnique)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return false;
        }

        // Three stars is the value required; a quest with no record reads as 0 stars and fails.
        int i32MaxStar = 3;
        int i32CurStar = GetAdventureClearStarCount(_eAdventureMode, _i32QuestUnique);
        return i32MaxStar <= i32CurStar;
    }

    /// <summary>
    /// Anything it cannot evaluate counts as a shortage: an invalid mode, no character, morale of 0
    /// or less, an unknown quest, or a requirement of 0 or less. Otherwise morale must cover need
    /// times battle count. With 30 morale and a need of 6, five battles leave 0 and pass; six leave
    /// -6 and fail.
    /// </summary>
    bool IsMoraleShortage(eADVENTURE_MODE _eAdventureMode, int _i32QuestUnique, int _i32BattleCount)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return true;
        }

        NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == MyCharInfo)
        {
            return true;
        }

        int i32CurMorale = MyCharInfo.Adventure_RepeatPoint;
        if (0 >= i32CurMorale)
        {
            return true;
        }

        ADVENTURE_INFO info = GetAdventureInfo(_eAdventureMode, _i32QuestUnique);
        if (null == info)
        {
            return true;
        }

        if (0 >= info.i32NeedMoreale)
        {
            return true;
        }

        int i32MoraleResult = i32CurMorale - (info.i32NeedMoreale * _i32BattleCount);
        // 결과값이 모자라다면
        return 0 > i32MoraleResult;
    }

    /// <summary>
    /// Counts the mode's quests whose unique decodes to the given act and chapter; IsChapterClear
    /// uses this as the number of clears it requires.
    /// </summary>
    private int GetQuestCount(eADVENTURE_MODE _eAdventureMode, int _i32Act, int _i32Chapter)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return 0;
        }

        int i32TotalCount = 0;

        foreach (ADVENTURE_INFO info in m_mapAdventureInfo[(int)_eAdventureMode].Values)
        {
            if (null == info)
            {
                continue;
            }

            int i32ActTemp = info.i32QuestUnique / 10000;
            if (_i32Act != i32ActTemp)
            {
                continue;
            }

            int i32ChapterTemp = info.i32QuestUnique % 10000 / 100;
            if (_i32Chapter != i32ChapterTemp)
            {
                continue;
            }

            ++i32TotalCount;
        }

        return i32TotalCount;
    }

    public ADVENTURE_INFO GetAdventureInfoFromIndex(eADVENTURE_MODE _eAdventureMode, int _i32Index)
    {
        if (0 > (int)_eAdventureMode || (int)eADVENTURE_MODE.eADVENTURE_MODE_MAX <= (int)_eAdventureMode)
        {
            return null;
        }

        // Copies the values into a list and returns the first entry whose i32Index matches, or
        // null. Each call is linear in table size, and if two entries share an index, enumeration
        // order decides which is returned.
        List<ADVENTURE_INFO> InfoList = new List<ADVENTURE_INFO>(m_mapAdventureInfo[(int)_eAdventureMode].Values);
        return InfoList.Find(delegate(ADVENTURE_INFO Lhs)
        {
            return Lhs.i32Index == _i32Index;
        });
    }

    // private
    private static void InsertAdventureData<T, D>(T _Dic, int _i32Key, D _Data) where T : Dictionary<int, D>
    {
        // Adds the pair only if the key is absent, so the first value for a key is kept and later
        // ones are dropped without notice.
        if (!_Dic.ContainsKey(_i32Key))
        {
            _Dic.Add(_i32Key, _Data);
        }
    }


}
