/*
 * Static helpers that reorder lists of NkSoldierInfo in place. Sort chooses a comparer from
 * eSOL_LIST_SORT, and SetLeaderSolFirst moves the user's leader soldier to the front. The
 * comparers chain into each other: grade, then ExPlus evolution grade, then name, then level.
 * Calling Sort after SetLeaderSolFirst can move the leader out of the first slot again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SolListTool
{

    /// <summary>
    /// Only values 1 through 9 are valid; for example 9 returns true, while 0 and 10 return false.
    /// </summary>
    public static bool IsVaildSortType(int type)
    {
        if (type <= 0 || 10 <= type)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Finds the entry whose GetSolID matches the leader of person info 1 from NkCharManager.
    /// Returns without changes if the list is null or empty, if there is no user or leader, or if
    /// nothing matches.
    /// </summary>
    public static void SetLeaderSolFirst(ref List<NkSoldierInfo> solList)
    {
        if (solList == null || solList.Count <= 0)
        {
            return;
        }

        NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
        if (userInfo == null)
        {
            return;
        }

        NkSoldierInfo pkLeader = userInfo.GetLeaderSoldierInfo();
        if (pkLeader == null)
        {
            return;
        }

        for (int i = 0; i < solList.Count; i++)
        {
            if (pkLeader.GetSolID() == solList[i].GetSolID())
            {
                NkSoldierInfo swap = solList[i];
                // Moving the match to index 0 shifts the earlier entries back by one place; for
                // example [A,B,C,L] becomes [L,A,B,C].
                solList.Remove(solList[i]);
                solList.Insert(0, swap);
                // Only the first matching entry is moved.
                break;
            }
        }
    }

    /// <summary>
    /// List.Sort is unstable, so entries that compare equal may swap places. NONE, and any value
    /// without a case, leaves the list unchanged.
    /// </summary>
    public static void Sort(ref List<NkSoldierInfo> solList, eSOL_LIST_SORT eSort)
    {
        if (solList == null || solList.Count <= 0)
        {
            return;
        }
        switch (eSort)
        {
            case eSOL_LIST_SORT.NONE:
                break;
            case eSOL_LIST_SORT.SOLSORT_BATTLE:
            // Battle and military both sort by position index, from low to high.
            case eSOL_LIST_SORT.SOLSORT_MILITARY:
                {
                    // 위치.
                    solList.Sort(CompareSolPosIndex);
                }
                break;
            case eSOL_LIST_SORT.SOLSORT_NAME:
                {// 이름순.
                    solList.Sort(CompareName);
                }
                break;
            case eSOL_LIST_SORT.SOLSORT_LEVEL_UP:
                {
                    solList.Sort(CompareLevelDESC);
                }
                break;
            case eSOL_LIST_SORT.SOLSORT_LEVEL_DOWN:
                {

                    solList.Sort(CompareLevelASC);
                }
                break;
            case eSOL_LIST_SORT.SOLSORT_FIGHTINGPOWER_UP:
                {
                    solList.Sort(CompareFightPowerDESC);
                }
                break;
            case eSOL_LIST_SORT.SOLSORT_FIGHTINGPOWER_DOWN:
                {
                    solList.Sort(CompareFightPowerASC);
                }
                break;
            case eSOL_LIST_SORT.SOLSORT_GRADE_UP:
                {
                    // X+사천왕 변신 등급 고려를 위해
                    solList.Sort(CompareGradeDESC);
                }
                break;
            case eSOL_LIST_SORT.SOLSORT_GRADE_DOWN:
                {
                    // X+사천왕 변신 등급 고려를 위해
                    solList.Sort(CompareGradeASC);
                }
                break;
        }
    }

    public static int CompareSolPosIndex(NkSoldierInfo a, NkSoldierInfo b)
    {
        return a.GetSolPosIndex().CompareTo(b.GetSolPosIndex());
    }

    /// <summary>
    /// When names are equal, the higher level comes first; for example two soldiers with the same
    /// name at levels 10 and 20 sort the level 20 one first.
    /// </summary>
    public static int CompareName(NkSoldierInfo a, NkSoldierInfo b)
    {
        if (a.GetName().Equals(b.GetName()))
        {
            return CompareLevelDESC(a,b);
        }
        return a.GetName().CompareTo(b.GetName());
    }

    /// <summary>
    /// Swapping the operands puts higher levels first; SOLSORT_LEVEL_UP maps to this comparer.
    /// </summary>
    public static int CompareLevelDESC(NkSoldierInfo a, NkSoldierInfo b)
    {
        return b.GetLevel().CompareTo(a.GetLevel());
    }

    public static int CompareLevelASC(NkSoldierInfo a, NkSoldierInfo b)
    {
        return a.GetLevel().CompareTo(b.GetLevel());
    }

    public static int CompareFightPowerDESC(NkSoldierInfo a, NkSoldierInfo b)
    {
        return b.GetTotalFightPower().CompareTo(a.GetTotalFightPower());
    }
    
    public static int CompareFightPowerASC(NkSoldierInfo a, NkSoldierInfo b)
    {
        return a.GetTotalFightPower().CompareTo(b.GetTotalFightPower());
    }

    /// <summary>
    /// Sorts by grade from high to low, then by evolution grade from high to low, then by
    /// CompareName(a, b), which orders names ascending and then levels descending.
    /// </summary>
    public static int CompareGradeDESC(NkSoldierInfo a, NkSoldierInfo b)
    {
        // 일반 등급이 같은 경우 변신 등급으로 2차 정렬
        int nSort = b.GetGrade().CompareTo(a.GetGrade());
        if (nSort == 0)
        {
            byte nAEvolutionGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(a);
            byte nBEvolutionGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(b);
            nSort = nBEvolutionGrade.CompareTo(nAEvolutionGrade);
        }

        // 같은 등급이라면 이름순으로 정렬
        if (nSort == 0)
        {
            return CompareName(a, b);
        }
        return nSort;
    }

    /// <summary>
    /// Sorts by grade and then evolution grade, both from low to high.
    /// </summary>
    public static int CompareGradeASC(NkSoldierInfo a, NkSoldierInfo b)
    {
        // 일반 등급이 같은 경우 변신 등급으로 2차 정렬
        int nSort = a.GetGrade().CompareTo(b.GetGrade());
        if (nSort == 0)
        {
            byte nAEvolutionGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(a);
            byte nBEvolutionGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(b);
            nSort = nAEvolutionGrade.CompareTo(nBEvolutionGrade);
        }

        // 같은 등급이라면 이름순으로 정렬
        // DEXC -> ASC로 변경됨으로 인해 오름 차순 시 이름 역순으로 처리.
        if (nSort == 0)
        {
            // Swapping the arguments reverses the whole name step: names come out in descending
            // order, and on equal names the lower level comes first; for example "B" sorts before
            // "A".
            return CompareName(b, a);
        }
        return nSort;
    }
}
