/*
 * Two holders for character-kind table data: one collects distinct integer character kinds in
 * insertion order, the other bundles one fresh instance of each character-kind info record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NkCharAniMapInfo
{
    public List<int> m_kCharKindList;

    public NkCharAniMapInfo()
    {
        m_kCharKindList = new List<int>();
        m_kCharKindList.Clear();
    }

    public void AddCharKind(int charkind)
    {
        // The Contains check keeps the list free of duplicates, at the cost of a linear scan per
        // add; adding kind 5 twice leaves GetListCount at 1.
        if (m_kCharKindList.Contains(charkind) == false)
        {
            m_kCharKindList.Add(charkind);
        }
    }

    public int GetListCount()
    {
        return m_kCharKindList.Count;
    }

    /// <summary>
    /// Hands back the same list instance, not a copy, so a caller's changes show up in GetListCount
    /// and bypass the duplicate check.
    /// </summary>
    public List<int> GetCharKindList()
    {
        return m_kCharKindList;
    }
}

public class NrCharKindTempData
{
    public CHARKIND_INFO m_pkCHARKIND_INFO = null;
    public CHARKIND_CLASSINFO m_pkCHARKIND_CLASSINFO = null;
    public CHARKIND_ATTACKINFO m_pkCHARKIND_ATTACKINFO = null;
    public CHARKIND_STATINFO m_pkCHARKIND_STATINFO = null;
    public CHARKIND_MONSTERINFO m_pkCHARKIND_MONSTERINFO = null;
    public CHARKIND_MONSTATINFO m_pkCHARKIND_MONSTATINFO = null;
    public CHARKIND_NPCINFO m_pkCHARKIND_NPCINFO = null;
    public CHARKIND_SOLDIERINFO m_pkCHARKIND_SOLDIERINFO = null;
    public CHARKIND_SOLGRADEINFO m_pkCHARKIND_SOLGRADEINFO = null;

    /// <summary>
    /// Replaces each null field initializer with a new object, so all nine fields are non-null
    /// after construction.
    /// </summary>
    public NrCharKindTempData()
    {
        m_pkCHARKIND_INFO = new CHARKIND_INFO();
        m_pkCHARKIND_CLASSINFO = new CHARKIND_CLASSINFO();
        m_pkCHARKIND_ATTACKINFO = new CHARKIND_ATTACKINFO();
        m_pkCHARKIND_STATINFO = new CHARKIND_STATINFO();
        m_pkCHARKIND_MONSTERINFO = new CHARKIND_MONSTERINFO();
        m_pkCHARKIND_MONSTATINFO = new CHARKIND_MONSTATINFO();
        m_pkCHARKIND_NPCINFO = new CHARKIND_NPCINFO();
        m_pkCHARKIND_SOLDIERINFO = new CHARKIND_SOLDIERINFO();
        m_pkCHARKIND_SOLGRADEINFO = new CHARKIND_SOLGRADEINFO();
    }
}
