/*
 * Builds and queries the list of soldier entries that can be arranged for the colosseum, each
 * tagged READY, WAIT, BATTLE or DUPLI. The constructor collects the main character's eligible
 * soldiers, orders them by fight power with the leader first, and appends help soldiers built from
 * the character's help data. UpdateNewColosseumSoldier resets every entry and applies a batch
 * received from the server, and UpdateDuplicateBatchType marks other soldiers of the same
 * character kind whenever one is placed. The remaining methods filter the one shared list by batch
 * type or by the sign of the SolID, check capacity limits, and renumber attack orders after a
 * removal.
 */
using System;
using System.Collections.Generic;

public class NewColosseumSolGridSave_SoldierManager
{
    /// <summary>
    /// Limits used when filtering the BATTLE and WAIT lists; the wait count also sets how many
    /// entries of the server's wait array are read.
    /// </summary>
    const int MAX_BATTLE_SOLDIER_COUNT = 9;
    const int MAX_WAIT_SOLDIER_COUNT = 10;


    /// <summary>
    /// Every entry lives here for the manager's lifetime; the filtered lists hold the same objects,
    /// so changes made through them show up here.
    /// </summary>
    List<NewColosseumSoldierInfo> m_NewColoSolList = new List<NewColosseumSoldierInfo>();

    public NewColosseumSolGridSave_SoldierManager()
    {
        Initialize();
    }

    #region _CONTROL_FUNCTION_

    /// <summary>
    /// Resets each valid entry to READY with position and attack order 0; the soldiers stay in the
    /// list.
    /// </summary>
    public void Clear()
    {
        List<NewColosseumSoldierInfo> SolList = GetSolList();
        for (int i = 0; i < SolList.Count; ++i)
        {
            if (!SolList[i].IsValid())
            {
                continue;
            }
            SolList[i].Clear();
        }
    }

    /// <summary>
    /// Linear search by SolID over valid entries; returns null when none matches.
    /// </summary>
    public NewColosseumSoldierInfo GetSoldierInfo(long i64SolID)
    {
        for (int i = 0; i < m_NewColoSolList.Count; ++i)
        {
            if (!m_NewColoSolList[i].IsValid())
            {
                continue;
            }

            if (i64SolID == m_NewColoSolList[i].SoldierInfo.GetSolID())
            {
                return m_NewColoSolList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Entries not yet in the grid (READY or WAIT), in list order; DUPLI and BATTLE entries are
    /// left out.
    /// </summary>
    public List<NewColosseumSoldierInfo> GetBatchSolList()
    {
        List<NewColosseumSoldierInfo> PriorityList = new List<NewColosseumSoldierInfo>();

        for (int i = 0; i < m_NewColoSolList.Count; ++i)
        {
            if (!m_NewColoSolList[i].IsValid())
            {
                continue;
            }

            if (eNEWCOLOSSEUM_BATCH_TYPE.READY == m_NewColoSolList[i].BatchType ||
                eNEWCOLOSSEUM_BATCH_TYPE.WAIT == m_NewColoSolList[i].BatchType)
            {
                PriorityList.Add(m_NewColoSolList[i]);
            }
        }
        return PriorityList;
    }

    /// <summary>
    /// BATTLE entries sorted by ascending AttackOrder, so index 0 is the first attacker.
    /// </summary>
    public List<NewColosseumSoldierInfo> GetBattleBatchSolList()
    {
        List<NewColosseumSoldierInfo> SolList = new List<NewColosseumSoldierInfo>();

        int i32Count = MAX_BATTLE_SOLDIER_COUNT;
        for (int i = 0; i < m_NewColoSolList.Count; ++i)
        {
            if (!m_NewColoSolList[i].IsValid())
            {
                continue;
            }

            if (SolList.Count > MAX_BATTLE_SOLDIER_COUNT)
            {
                continue;
            }

            // Placed (BATTLE) soldiers only; positions above 9 are excluded, the grid uses 1 to 9.
            if (eNEWCOLOSSEUM_BATCH_TYPE.BATTLE == m_NewColoSolList[i].BatchType &&
                i32Count >= m_NewColoSolList[i].Position)
            {
                SolList.Add(m_NewColoSolList[i]);
            }
        }

        if (0 < SolList.Count)
        {
            SolList.Sort(
                delegate(NewColosseumSoldierInfo Lhs, NewColosseumSoldierInfo Rhs)
                {
                    return Lhs.AttackOrder.CompareTo(Rhs.AttackOrder);
                }
            );
        }
        
        return SolList;
    }

    /// <summary>
    /// WAIT entries sorted by ascending Position, which the server batch sets to 1 through 10.
    /// </summary>
    public List<NewColosseumSoldierInfo> GetWaitBatchSolList()
    {
        List<NewColosseumSoldierInfo> SolList = new List<NewColosseumSoldierInfo>();

        for (int i = 0; i < m_NewColoSolList.Count; ++i)
        {
            if (!m_NewColoSolList[i].IsValid())
            {
                continue;
            }

            if (SolList.Count > MAX_WAIT_SOLDIER_COUNT)
            {
                continue;
            }

            if (eNEWCOLOSSEUM_BATCH_TYPE.WAIT == m_NewColoSolList[i].BatchType)
            {
                SolList.Add(m_NewColoSolList[i]);
            }
        }

        if (0 < SolList.Count)
        {
            SolList.Sort(
                delegate(NewColosseumSoldierInfo Lhs, NewColosseumSoldierInfo Rhs)
                {
                    return Lhs.Position.CompareTo(Rhs.Position);
                }
            );
        }
        return SolList;
    }

    /// <summary>
    /// Entries whose SolID is positive. Together with GetHelpSoldierList this splits the list by
    /// the sign of the ID, and an ID of 0 falls in neither.
    /// </summary>
    public List<NewColosseumSoldierInfo> GetUserSoldierList()
    {
        List<NewColosseumSoldierInfo> SolList = new List<NewColosseumSoldierInfo>();
        for (int i = 0; i < m_NewColoSolList.Count; ++i)
        {
            if (null == m_NewColoSolList[i].SoldierInfo)
            {
                continue;
            }

            if (0 < m_NewColoSolList[i].SoldierInfo.GetSolID())
            {
                SolList.Add(m_NewColoSolList[i]);
            }
        }
        return SolList;
    }

    public List<NewColosseumSoldierInfo> GetHelpSoldierList()
    {
        List<NewColosseumSoldierInfo> SolList = new List<NewColosseumSoldierInfo>();
        for (int i = 0; i < m_NewColoSolList.Count; ++i)
        {
            if (null == m_NewColoSolList[i].SoldierInfo)
            {
                continue;
            }

            if (0 > m_NewColoSolList[i].SoldierInfo.GetSolID())
            {
                SolList.Add(m_NewColoSolList[i]);
            }
        }

        return SolList;
    }

    public List<NewColosseumSoldierInfo> GetSolList(eNEWCOLOSSEUM_BATCH_TYPE eBatchType)
    {
        List<NewColosseumSoldierInfo> SolList = new List<NewColosseumSoldierInfo>();
        for (int i = 0; i < m_NewColoSolList.Count; ++i)
        {
            if (!m_NewColoSolList[i].IsValid())
            {
                continue;
            }

            if (eBatchType == m_NewColoSolList[i].BatchType)
            {
                SolList.Add(m_NewColoSolList[i]);
            }
        }
        return SolList;
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers can change it.
    /// </summary>
    public List<NewColosseumSoldierInfo> GetSolList()
    {
        return m_NewColoSolList;
    }

    public int GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE eBatchType)
    {
        return GetSolList(eBatchType).Count;
    }

    public int GetUserSolCount()
    {
        List<NewColosseumSoldierInfo> UserSolList = GetUserSoldierList();
        return UserSolList.Count;
    }

    /// <summary>
    /// Counts every entry that is not a user soldier, including those with no soldier data or an ID
    /// of 0: 12 entries with 9 positive IDs give 3.
    /// </summary>
    public int GetHelpSolCount()
    {
        return m_NewColoSolList.Count - GetUserSolCount();
    }

    /// <summary>
    /// Counts help soldiers still open for placement (READY or WAIT); BATTLE and DUPLI ones are not
    /// counted.
    /// </summary>
    public int GetInsertHelpSolCount()
    {
        int i32Count = 0;
        List<NewColosseumSoldierInfo> HelpSolList = GetHelpSoldierList();
        for (int i = 0; i < HelpSolList.Count; ++i)
        {
            if (eNEWCOLOSSEUM_BATCH_TYPE.READY == HelpSolList[i].BatchType ||
                eNEWCOLOSSEUM_BATCH_TYPE.WAIT == HelpSolList[i].BatchType)
            {
                ++i32Count;
            }
        }
        return i32Count;
    }

    /// <summary>
    /// The BATTLE count plus one, as a byte: with 2 entries in BATTLE it returns 3.
    /// </summary>
    public byte GetNextAttackOrder()
    {
        return (byte)(GetSolCount(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE) + 1);
    }

    /// <summary>
    /// Applies a batch received from the server. Clear runs first, so any entry the batch does not
    /// name ends up READY with position and order 0.
    /// </summary>
    public void UpdateNewColosseumSoldier(PROTOCOL.GAME.NEWCOLOSSEUM_BATCH_DATA BatchData)
    {
        Clear();

        // Keyed by SolID; Dictionary.Add throws if two valid entries share an ID.
        Dictionary<long, NewColosseumSoldierInfo> TempSolMap = new Dictionary<long, NewColosseumSoldierInfo>();

        List<NewColosseumSoldierInfo> SolList = GetSolList();
        for (int i = 0; i < SolList.Count; ++i)
        {
            if (null == SolList[i])
            {
                continue;
            }

            if (!SolList[i].IsValid())
            {
                continue;
            }

            TempSolMap.Add(SolList[i].SoldierInfo.GetSolID(), SolList[i]);
        }

        // Reads three battle slots, matching the BATTLE limit in IsCanInsert. IDs not found among
        // the entries, including unused slots, are skipped.
        for (int i = 0; i < 3; ++i)
        {
            long i64SolID = BatchData.i64BattleSolID[i];
            if (!TempSolMap.ContainsKey(i64SolID))
            {
                continue;
            }

            TempSolMap[i64SolID].BatchType = eNEWCOLOSSEUM_BATCH_TYPE.BATTLE;
            TempSolMap[i64SolID].Position = BatchData.ui8BattleSolPosition[i];
            TempSolMap[i64SolID].AttackOrder = BatchData.ui8BattleSolAttackOrder[i];
            // Each placement marks other entries of the same character kind as DUPLI.
            UpdateDuplicateBatchType(TempSolMap[i64SolID]);
        }

        for (int i = 0; i < MAX_WAIT_SOLDIER_COUNT; ++i)
        {
            long i64SolID = BatchData.i64WaitSolID[i];
            if (!TempSolMap.ContainsKey(i64SolID))
            {
                continue;
            }

            TempSolMap[i64SolID].BatchType = eNEWCOLOSSEUM_BATCH_TYPE.WAIT;
            // Wait positions come from the array index, so slot 0 becomes position 1.
            TempSolMap[i64SolID].Position = (byte)(i +1);
            UpdateDuplicateBatchType(TempSolMap[i64SolID]);
        }
    }

    /// <summary>
    /// Acts on every other valid entry with the same character kind but a different SolID. If the
    /// given entry is BATTLE or WAIT, those entries become DUPLI and drop out of GetBatchSolList;
    /// if it is READY, they go back to READY. Any other batch type leaves them unchanged.
    /// </summary>
    public void UpdateDuplicateBatchType(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (AvaliableManager.IsNullptr(NewColoSolInfo))
        {
            return;
        }

        if (!NewColoSolInfo.IsValid())
        {
            return;
        }

        for (int i = 0; i < m_NewColoSolList.Count; ++i)
        {
            if (!m_NewColoSolList[i].IsValid())
            {
                continue;
            }

            if (NewColoSolInfo.SoldierInfo.GetSolID() == m_NewColoSolList[i].SoldierInfo.GetSolID())
            {
                continue;
            }

            if (NewColoSolInfo.SoldierInfo.GetCharKind() != m_NewColoSolList[i].SoldierInfo.GetCharKind())
            {
                continue;
            }

            switch (NewColoSolInfo.BatchType)
            {
                case eNEWCOLOSSEUM_BATCH_TYPE.BATTLE:
                case eNEWCOLOSSEUM_BATCH_TYPE.WAIT:                    
                    m_NewColoSolList[i].BatchType = eNEWCOLOSSEUM_BATCH_TYPE.DUPLI;
                    break;
                case eNEWCOLOSSEUM_BATCH_TYPE.READY:
                    m_NewColoSolList[i].BatchType = eNEWCOLOSSEUM_BATCH_TYPE.READY;
                    break;
            }
        }
    }

    /// <summary>
    /// Closes the gap left when a soldier leaves BATTLE: every BATTLE entry with a higher attack
    /// order moves down by one. Removing order 2 from orders 1, 2, 3 leaves 1 and 2. Entries with
    /// an equal or lower order, including the given one if it is still BATTLE, are unchanged.
    /// </summary>
    public void ReparrangeAttckOrder(NewColosseumSoldierInfo NewColoSolInfo)
    {
        if (AvaliableManager.IsNullptr(NewColoSolInfo))
        {
            return;
        }

        List<NewColosseumSoldierInfo> BattleSolList = GetSolList(eNEWCOLOSSEUM_BATCH_TYPE.BATTLE);
        for (int i = 0; i < BattleSolList.Count; ++i)
        {
            if (NewColoSolInfo.AttackOrder >= BattleSolList[i].AttackOrder)
            {
                continue;
            }

            --BattleSolList[i].AttackOrder;
        }
    }

    /// <summary>
    /// True when an entry of that batch type has the given SolID.
    /// </summary>
    public bool IsContain(eNEWCOLOSSEUM_BATCH_TYPE eBatchType, long i64SolID)
    {

        List<NewColosseumSoldierInfo> SolList = GetSolList(eBatchType);
        for (int i = 0; i < SolList.Count; ++i)
        {
            if (!SolList[i].IsValid())
            {
                continue;
            }

            if (i64SolID == SolList[i].SoldierInfo.GetSolID())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// BATTLE allows 3 entries and WAIT reads its limit from the colosseum constants. Any other
    /// batch type gets 0 and returns false, as does a constant of -1. With 2 BATTLE entries the
    /// result is true; with 3 it is false.
    /// </summary>
    public bool IsCanInsert(eNEWCOLOSSEUM_BATCH_TYPE eBatchType)
    {
        List<NewColosseumSoldierInfo> Sollist = GetSolList(eBatchType);
        int i32MaxCount = 0;
        switch (eBatchType)
        {
            case eNEWCOLOSSEUM_BATCH_TYPE.BATTLE:
                i32MaxCount = 3;
                break;
            case eNEWCOLOSSEUM_BATCH_TYPE.WAIT:
                i32MaxCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.NEWCOLOSSEUM_CONST_WAITGRIDMAX);
                break;
        }

        if (i32MaxCount == -1)
            return false;

        return i32MaxCount > Sollist.Count;
    }

    /// <summary>
    /// The same check for help soldiers: those in READY or WAIT are counted against the
    /// help-soldier constant, and a constant of -1 means none may be added.
    /// </summary>
    public bool IsCanInsertHelpSol()
    {
        int i32Count = 0;
        List<NewColosseumSoldierInfo> HelpSolList = GetHelpSoldierList();
        for (int i = 0; i < HelpSolList.Count; ++i)
        {
            if (eNEWCOLOSSEUM_BATCH_TYPE.READY == HelpSolList[i].BatchType ||
                eNEWCOLOSSEUM_BATCH_TYPE.WAIT == HelpSolList[i].BatchType)
            {
                ++i32Count;
            }
        }

        int i32MaxCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.NEWCOLOSSEUM_CONST_HELPSOLDIERMAX);                
        if (i32MaxCount == -1)
            return false;

        if (i32MaxCount <= i32Count)
        {
            return false;
        }
        return true;
    }
    #endregion

    /// <summary>
    /// Collects candidates from the main character's soldier list and ready list. If the character
    /// is missing or the level constant is -1, it returns early, leaving the list empty and adding
    /// no help soldiers either.
    /// </summary>
    void Initialize()
    {
        NrPersonInfoUser kPersonInfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo((int)NiPersonInfo.ePERSON_INDEX.eMainChar);
        if (AvaliableManager.IsNullptr(kPersonInfoUser))
        {
            return;
        }

        NrSoldierList kSoldierList = kPersonInfoUser.GetSoldierList();
        NkReadySolList kReadyList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
        List<NkSoldierInfo> kTempList = new List<NkSoldierInfo>();

        kTempList.AddRange(kSoldierList.m_kSolInfo);
        kTempList.AddRange(kReadyList.GetList().Values);

        // Soldiers below this grade or below the level constant are left out.
        byte ui8FilterLargeGrade = (byte)SOLGRADE.CHAMPION;
        int i32FilterLargeLevel = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.NEWCOLOSSEUM_CONST_CHECKLEVELUP);
        if (-1 == i32FilterLargeLevel)
            return;

        NkSoldierInfo kLeader = null;
        for (int i = 0; i < kTempList.Count; ++i)
        {
            if (AvaliableManager.IsNullptr(kTempList[i]))
            {
                continue;
            }

            if (!kTempList[i].IsValid())
            {
                continue;
            }

            bool bLimit = NrTSingleton<NewColosseumManager>.Instance.IsLimitSoldier(kTempList[i].GetCharKind());
            if (bLimit)
            {
                continue;
            }

            if (i32FilterLargeLevel > kTempList[i].GetLevel())
            {
                continue;
            }

            //반신반인 제외
            if (kTempList[i].IsDemiGod())
            {
                continue;
            }

            // The leader is taken before the grade check, so it is kept whatever its grade; if
            // more than one soldier passes as leader, the last one wins.
            if (kTempList[i].IsLeader())
            {
                kLeader = kTempList[i];
                continue;
            }

            if (ui8FilterLargeGrade > kTempList[i].GetGrade())
            {
                continue;
            }

            NewColosseumSoldierInfo kColoSol = new NewColosseumSoldierInfo();
            kColoSol.SoldierInfo = kTempList[i];
            kColoSol.BatchType = eNEWCOLOSSEUM_BATCH_TYPE.READY;
            m_NewColoSolList.Add(kColoSol);
        }

        //전투력 정렬
        m_NewColoSolList.Sort(
            delegate(NewColosseumSoldierInfo Lhs, NewColosseumSoldierInfo Rhs)
            {
                // Multiplying by -1 reverses the comparison, so the highest fight power comes
                // first.
                return Lhs.SoldierInfo.GetFightPower().CompareTo(Rhs.SoldierInfo.GetFightPower()) * -1;
            }
        );

        // The leader is inserted after sorting, so it stays at index 0 whatever its fight power.
        if (!AvaliableManager.IsNullptr(kLeader))
        {
            NewColosseumSoldierInfo kColoSol = new NewColosseumSoldierInfo();
            kColoSol.SoldierInfo = kLeader;
            kColoSol.BatchType = eNEWCOLOSSEUM_BATCH_TYPE.READY;
            m_NewColoSolList.Insert(0, kColoSol);
        }

        // Help soldiers are appended after the sort, so they follow the user soldiers in the order
        // the help data gives.
        InsertHelpSoldier();
    }

    /// <summary>
    /// Builds a soldier for each help entry with a non-zero character kind, using only the kind and
    /// the costume, and appends it as a READY help soldier with position and order 0.
    /// </summary>
    void InsertHelpSoldier()
    {
        NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyChar)
            return;
        List<PROTOCOL.GAME.NEWCOLOSSEUM_HELP_SOLDATA> kHelpSolList = kMyChar.GetNewColosseumHelpSolDataList();
        if (null == kHelpSolList)
            return;

        for (int i = 0; i < kHelpSolList.Count; ++i)
        {
            NkSoldierInfo kSolInfo = new NkSoldierInfo();
            if (null == kSolInfo)
            {
                continue;
            }

            if (0 == kHelpSolList[i].i32CharKind)
                continue;

            int iCharKind = kHelpSolList[i].i32CharKind;
            kSolInfo.Set(-iCharKind, iCharKind, (short)1);

            // The constant comes back as an int, and -1 cast to byte becomes 255, which is mapped
            // to grade 0. A level constant of -1 falls back to level 1.
            byte ui8Grade = (byte)NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.NEWCOLOSSEUM_CONST_FILTERINGMAXGRADE);
            if (255 == ui8Grade)
                ui8Grade = 0;
            int iLevel = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.NEWCOLOSSEUM_CONST_FILTERINGMAXLEVEL);
            if (-1 == iLevel)
                iLevel = 1;

            // The handler returns the legend type as text, and short.Parse throws if it is not a
            // number. For legend type 0, the grade is capped at the kind's maximum grade and the
            // level at that grade's maximum level: a grade of 12 with a kind maximum of 10 becomes
            // 10.
            string str = GameMessage.MsgHandler.HandleReturn<string>("GetLegendTypeToString", iCharKind, ui8Grade);
            short monLegendType = short.Parse(str);
            if (0 == monLegendType)
            {
                byte ui8MaxGrade = NrTSingleton<NrCharKindInfoManager>.Instance.GetMaxGrade(iCharKind);
                ui8Grade = ui8Grade > ui8MaxGrade ? ui8MaxGrade : ui8Grade;
                int iMaxLevel = NrTSingleton<NrCharKindInfoManager>.Instance.GetGradeMaxLevel(iCharKind, ui8Grade);
                iLevel = iLevel > iMaxLevel ? iMaxLevel : iLevel;
            }
            kSolInfo.SetGrade(ui8Grade);
            kSolInfo.SetLevel((short)iLevel);

            // Slot 0 gets the first skill of the training group at the soldier's level. Above
            // grade 9, slot 1 gets the kind's myth skill at level grade minus 9, so grade 11 gives
            // level 2.
            List<BATTLESKILL_TRAINING> SequenceSkillList = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillTrainingGroup(kSolInfo);
            if (null != SequenceSkillList)
            {
                kSolInfo.SetBattleSkillData(0, SequenceSkillList[0].m_nSkillUnique, iLevel);
                if (9 < kSolInfo.GetGrade())
                {
                    int iMythSkillUnique = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindbyMythSkillUnique(kSolInfo.GetCharKind(), (int)SKILLUNIQUE_CATEGORY.SKILL_INDEX_ATTACK_PRECOCITY);
                    if (0 != iMythSkillUnique)
                        kSolInfo.SetBattleSkillData(1, iMythSkillUnique, kSolInfo.GetGrade() - 9);
                }
            }

            // When the costume belongs to this kind, its skill replaces slot 0 and its unique
            // value is stored in the soldier's sub data.
            var kData = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(kHelpSolList[i].i32CostumeUnique);
            if (null != kData && iCharKind == NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(kData.m_CharCode))
            {
                kSolInfo.SetBattleSkillData(0, kData.m_SkillUnique, iLevel);
                kSolInfo.SetSolSubData((int)GameDefine.SOL_SUB_DATA.INDEX_9_COSTUME_UNIQUE, (long)kHelpSolList[i].i32CostumeUnique);
            }

            NewColosseumSoldierInfo kHelpSol = new NewColosseumSoldierInfo();
            if (null == kHelpSol)
            {
                continue;
            }

            kHelpSol.BatchType = eNEWCOLOSSEUM_BATCH_TYPE.READY;
            kHelpSol.SoldierInfo = kSolInfo;
            kHelpSol.IsHelpSoldier = true;
            kHelpSol.AttackOrder = 0;
            kHelpSol.Position = 0;
            m_NewColoSolList.Add(kHelpSol);
        }
    }
}
