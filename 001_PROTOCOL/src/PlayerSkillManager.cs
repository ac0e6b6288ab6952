/*
 * Holds player skill tables in memory and answers lookups on them. Base data is keyed by skill
 * unique; include, detail and training data are keyed by skill unique and then by a level, with
 * include data keyed by its minimum skill level. The Set methods keep the first entry stored for a
 * key and ignore later duplicates. AddMakePlayerSkillDetail derives a level's detail from the
 * level below, so detail for level n-1 must be stored before level n is built. The battle-room and
 * weapon checks turn the room or the soldier's weapon into a one-bit mask and let the skill base
 * data test it.
 */
using System.Collections.Generic;
using GAME;

public class PlayerSkillManager : NrTSingleton<PlayerSkillManager>
{
    /// <summary>
    /// Construction is private; callers reach the manager through
    /// NrTSingleton&lt;PlayerSkillManager&gt;.Instance.
    /// </summary>
    private PlayerSkillManager() { }

    private Dictionary<int, PLAYER_SKILL_BASE> m_dicPlayerSkillBase = new Dictionary<int, PLAYER_SKILL_BASE>();
    /// <summary>
    /// Outer key is skill unique, inner key is the minimum skill level of the include data.
    /// </summary>
    private Dictionary<int, Dictionary<int, PLAYER_SKILL_DETAILINCLUDE>> mHash_PlayerSkillDetailInclude = new Dictionary<int, Dictionary<int, PLAYER_SKILL_DETAILINCLUDE>>();
    /// <summary>
    /// Outer key is skill unique, inner key is the skill level the detail applies to.
    /// </summary>
    private Dictionary<int, Dictionary<int, PLAYER_SKILL_DETAIL>> mHash_PlayerSkillDetail = new Dictionary<int, Dictionary<int, PLAYER_SKILL_DETAIL>>();
    private Dictionary<int, Dictionary<int, PLAYER_SKILL_TRAINING>> mHash_PlayerSkillTraining = new Dictionary<int, Dictionary<int, PLAYER_SKILL_TRAINING>>();


    public PLAYER_SKILL_BASE GetPlayerSkillBaseData(int skillUnique)
    {
        if (m_dicPlayerSkillBase.ContainsKey(skillUnique))
        {
            return m_dicPlayerSkillBase[skillUnique];
        }

        return null;
    }

    /// <summary>
    /// Include data is keyed by minimum level, so only a skillLevel equal to a stored minimum level
    /// matches; levels in between return null.
    /// </summary>
    public PLAYER_SKILL_DETAILINCLUDE GetPlayerSkillDetailIncludeData(int skillUnique, int skillLevel)
    {
        if (mHash_PlayerSkillDetailInclude.ContainsKey(skillUnique))
        {
            // Scans the inner table for an exact key match; a missing skill or level yields null.
            foreach (var item in mHash_PlayerSkillDetailInclude[skillUnique])
            {
                int SkillLevel = item.Key;
                PLAYER_SKILL_DETAILINCLUDE skill = item.Value;

                if (SkillLevel == skillLevel)
                {
                    return skill;
                }
            }
        }

        return null;
    }

    public PLAYER_SKILL_DETAIL GetPlayerSkillDetailData(int skillUnique, int skillLevel)
    {
        if (mHash_PlayerSkillDetail.ContainsKey(skillUnique))
        {
            foreach (var item in mHash_PlayerSkillDetail[skillUnique])
            {
                int SkillLevel = item.Key;
                PLAYER_SKILL_DETAIL skill = item.Value;

                if (SkillLevel == skillLevel)
                {
                    return skill;
                }
            }
        }

        return null;
    }

    public PLAYER_SKILL_TRAINING GetPlayerSkillTraining(int skillUnique, int skillLevel)
    {
        if (mHash_PlayerSkillTraining.ContainsKey(skillUnique))
        {
            foreach (var item in mHash_PlayerSkillTraining[skillUnique])
            {
                int SkillLevel = item.Key;
                PLAYER_SKILL_TRAINING skill = item.Value;

                if (SkillLevel == skillLevel)
                {
                    return skill;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns 0 when the skill has no base data.
    /// </summary>
    public int GetPlayerSkillIcon(int SkillUnique)
    {
        PLAYER_SKILL_BASE SkillBase = GetPlayerSkillBaseData(SkillUnique);
        if (SkillBase == null)
            return 0;

        return SkillBase.mPlayerSkillIconUnique;
    }

    /// <summary>
    /// Empty when the skill has no base data; otherwise the base data's text key resolved through
    /// the interface text table.
    /// </summary>
    public string GetPlayerSkillName(int SkillUnique)
    {
        string strSkillName = string.Empty;

        PLAYER_SKILL_BASE PSkillBase = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillBaseData(SkillUnique);
        if (PSkillBase != null)
            strSkillName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(PSkillBase.m_strTextKey);

        return strSkillName;
    }

    /// <summary>
    /// Empty when no detail exists for that exact skill and level; otherwise the detail's tooltip
    /// key is resolved through the interface text table.
    /// </summary>
    public string GetPlayerSkillTooltip(int SkillUnique, int SkillLevel)
    {
        string strSkillTooltip = string.Empty;

        PLAYER_SKILL_DETAIL PSkillDetail = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillDetailData(SkillUnique, SkillLevel);
        if (PSkillDetail != null)
            strSkillTooltip = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(PSkillDetail.m_nSkillTooltip);

        return strSkillTooltip;
    }

    /// <summary>
    /// Returns 0 when the local player's info is not available; otherwise the level the player has
    /// for this skill.
    /// </summary>
    public int GetPlayerSkillLevel(int SkillUnique)
    {
        NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

        if (pMyCharInfo == null)
            return 0;

        return pMyCharInfo.GetUserPlayerSkillLevel(SkillUnique);
    }

    public int GetPlayerSkillMaxLevel(int skillUnique)
    {
        PLAYER_SKILL_BASE pSkillBase = GetPlayerSkillBaseData(skillUnique);
        if (pSkillBase == null)
        {
            return 0;
        }

        return pSkillBase.m_nSkillMaxLevel;
    }

    /// <summary>
    /// False for a null skill or the NONE room; a zero room attribute on the skill allows every
    /// room.
    /// </summary>
    public bool IsUseBattleRoomTypeCheck(PLAYER_SKILL_BASE PSkillBase, eBATTLE_ROOMTYPE BattleRoomType)
    {
        if (PSkillBase == null || BattleRoomType == eBATTLE_ROOMTYPE.NONE)
            return false;

        if (PSkillBase.m_nUseBattleRoomTypeATB == 0)
            return true;

        long TargetBattleRoomType = 0;

        // Each room type maps to a single bit, cast to long so bit indexes past 31 still work: a
        // bit index of 3 gives a mask of 8. Room types not listed leave the mask at 0.
        switch(BattleRoomType)
        {
            case eBATTLE_ROOMTYPE.SINGLE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_SINGLE); break;
            case eBATTLE_ROOMTYPE.DOUBLE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_DOUBLE); break;
            case eBATTLE_ROOMTYPE.TRIPLE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_TRIPLE); break;
            case eBATTLE_ROOMTYPE.GUILD_PRACTICE: TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_GUILD_TRAINING); break;
            case eBATTLE_ROOMTYPE.SINGLE_DUNGEON:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_SINGLE_DUNGEON); break;
            case eBATTLE_ROOMTYPE.EPIC_DUNGEON:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_EPIC_DUNGEON); break;
            case eBATTLE_ROOMTYPE.COLOSSEUM:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_COLOSSEUM); break;
            case eBATTLE_ROOMTYPE.ALL_PVP:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_ALL_PVP); break;
            case eBATTLE_ROOMTYPE.RAID:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_RAID); break;
            case eBATTLE_ROOMTYPE.TOURNAMENT:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_TOURNAMENT); break;
            case eBATTLE_ROOMTYPE.BABEL:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_BABEL); break;
            case eBATTLE_ROOMTYPE.GUILD_RAID_MATCH:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_GUILD_RAID_MATCH); break;
            case eBATTLE_ROOMTYPE.GUILD_RAID_SINGLE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_GUILD_RAID_SINGLE); break;
            case eBATTLE_ROOMTYPE.GUILD_RAID_DOUBLE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_GUILD_RAID_DOUBLE); break;
            case eBATTLE_ROOMTYPE.GUILD_RAID_TRIPLE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_GUILD_RAID_TRIPLE); break;
            case eBATTLE_ROOMTYPE.GUILD_RAID_ALL_PVP:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_GUILD_RAID_ALL_PVP); break;
            case eBATTLE_ROOMTYPE.SPECIAL_MISSION:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_SPECIAL_MISSION); break;
            case eBATTLE_ROOMTYPE.SPECIAL_MISSION_DOUBLE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_SPECIAL_MISSION_DOUBLE); break;
            case eBATTLE_ROOMTYPE.SPECIAL_MISSION_THREE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_SPECIAL_MISSION_THREE); break;
            case eBATTLE_ROOMTYPE.SPECIAL_MISSION_ALL_PVP: TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_SPECIAL_MISSION_ALL_PVP); break;
            case eBATTLE_ROOMTYPE.MYTH_RAID:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_MYTH_RAID); break;
            case eBATTLE_ROOMTYPE.NEW_EXPLORATION:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_NEW_EXPLORATION); break;
            case eBATTLE_ROOMTYPE.INFINITY_BATTLE:  TargetBattleRoomType = ((long)1 << (int)BIT_FLAG_GAME.BIT_INFINITY_BATTLE); break;
        }

        // The skill base data decides whether the one-bit mask is among its allowed rooms.
        if (PSkillBase.CheckUseBattleRoomType(TargetBattleRoomType))
            return true;

        return false;
    }

    public bool IsTargetWeaponTypeCheck(PLAYER_SKILL_BASE PSkillBase, NkSoldierInfo TargetSolInfo)
    {
        // False for a null skill or soldier, or a soldier that is not valid.
        if (PSkillBase == null || TargetSolInfo == null || TargetSolInfo.IsValid() == false)
            return false;

        if (PSkillBase.m_nSkillTargetWeaponType == 1) //Target-All
            return true;

        long TargetWeaponType = 0;
        NkItem TargetItem = TargetSolInfo.GetValidEquipItem((int)ITEM.POS_TYPE.ITEMPOS_WEAPON);

        // A soldier changed into its demigod form is tested as the DEMIGOD type, ahead of any
        // weapon.
        if (TargetSolInfo.GetBaseAndDemiGodSolInfo() != null && TargetSolInfo.GetBaseAndDemiGodSolInfo().IsChangeDemiGod())
        {
            TargetWeaponType = ((long)1 << (int)ITEM.TYPE.DEMIGOD);
        }
        else if (TargetItem == null)
        {
            // With no valid weapon equipped, the soldier's own weapon code 1 to 8 is mapped to the
            // matching item type bit; other codes leave the mask at 0.
            switch (TargetSolInfo.GetWeaponType())
            {
                case 1: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.SWORD); break;
                case 2: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.SPEAR); break;
                case 3: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.AX); break;
                case 4: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.BOW); break;
                case 5: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.GUN); break;
                case 6: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.STAFF); break;
                case 7: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.KATAR); break;
                case 8: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.THROW); break;
            }
        }
        else
        {
            // With a weapon equipped, the item's type becomes its own bit; non-weapon types leave
            // the mask at 0.
            switch (TargetItem.GetItemType())
            {
                case (int)ITEM.TYPE.SWORD: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.SWORD); break;
                case (int)ITEM.TYPE.SPEAR: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.SPEAR); break;
                case (int)ITEM.TYPE.AX: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.AX); break;
                case (int)ITEM.TYPE.BOW: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.BOW); break;
                case (int)ITEM.TYPE.GUN: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.GUN); break;
                case (int)ITEM.TYPE.STAFF: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.STAFF); break;
                case (int)ITEM.TYPE.KATAR: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.KATAR); break;
                case (int)ITEM.TYPE.THROW: TargetWeaponType = ((long)1 << (int)ITEM.TYPE.THROW); break;
            }
        }

        // The skill base data decides whether the weapon mask is among its allowed targets.
        if (PSkillBase.CheckTargetWeaponType(TargetWeaponType))
            return true;

        return false;
    }

    /// <summary>
    /// A skill unique already present keeps its first base data; later data is ignored.
    /// </summary>
    public void SetPlayerSkillBase(PLAYER_SKILL_BASE BaseData)
    {
        if (!m_dicPlayerSkillBase.ContainsKey(BaseData.m_nSkillUnique))
            m_dicPlayerSkillBase.Add(BaseData.m_nSkillUnique, BaseData);
    }

    /// <summary>
    /// Creates the inner table on first use, then stores the data under its minimum skill level
    /// unless that level is already present.
    /// </summary>
    public void SetPlayerSkillDetailInclude(PLAYER_SKILL_DETAILINCLUDE DetailIncludeData)
    {
        if (!mHash_PlayerSkillDetailInclude.ContainsKey(DetailIncludeData.m_nSkillUnique))
            mHash_PlayerSkillDetailInclude.Add(DetailIncludeData.m_nSkillUnique, new Dictionary<int, PLAYER_SKILL_DETAILINCLUDE>());

        if (!mHash_PlayerSkillDetailInclude[DetailIncludeData.m_nSkillUnique].ContainsKey(DetailIncludeData.m_nSkillMinSkillLevel))
            mHash_PlayerSkillDetailInclude[DetailIncludeData.m_nSkillUnique].Add(DetailIncludeData.m_nSkillMinSkillLevel, DetailIncludeData);
    }

    /// <summary>
    /// Creates the inner table on first use, then stores the detail under its level unless that
    /// level is already present.
    /// </summary>
    public void SetPlayerSkillDetail(PLAYER_SKILL_DETAIL DetailData)
    {
        if (!mHash_PlayerSkillDetail.ContainsKey(DetailData.m_nSkillUnique))
            mHash_PlayerSkillDetail.Add(DetailData.m_nSkillUnique, new Dictionary<int, PLAYER_SKILL_DETAIL>());

        if (!mHash_PlayerSkillDetail[DetailData.m_nSkillUnique].ContainsKey(DetailData.m_nSkillLevel))
            mHash_PlayerSkillDetail[DetailData.m_nSkillUnique].Add(DetailData.m_nSkillLevel, DetailData);
    }

    /// <summary>
    /// Builds detail for SkillLevelIndex from the stored detail one level lower plus the include
    /// data, and stores it. Only indexes 2 to 5 are accepted.
    /// </summary>
    public bool AddMakePlayerSkillDetail(int SkillLevelIndex, PLAYER_SKILL_DETAILINCLUDE detailData_I, PLAYER_SKILL_DETAIL detailDataNext)
    {
        if (SkillLevelIndex <= 1)
            return false;

        if (detailData_I == null || detailDataNext == null)
            return false;

        if (SkillLevelIndex >= 6)
            return false;

        // Example: building level 3 needs level 2 detail already stored for the same skill;
        // without it nothing changes and false is returned.
        PLAYER_SKILL_DETAIL detailDataCurrent = GetPlayerSkillDetailData(detailData_I.m_nSkillUnique, SkillLevelIndex - 1);

        if (detailDataCurrent != null)
        {
            // The next-level detail is filled from the current level and the include data, then
            // its attributes are set before storing.
            detailDataNext.Set(SkillLevelIndex, detailDataCurrent, detailData_I);
            detailDataNext.SetSkillDetailATB();

            // Returns true even when this level was already stored and the new detail is ignored
            // by SetPlayerSkillDetail.
            SetPlayerSkillDetail(detailDataNext);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Creates the inner table on first use, then stores the training data under its level unless
    /// that level is already present.
    /// </summary>
    public void SetPlayerSkillTraining(PLAYER_SKILL_TRAINING TrainingData)
    {
        if (!mHash_PlayerSkillTraining.ContainsKey(TrainingData.m_nSkillUnique))
            mHash_PlayerSkillTraining.Add(TrainingData.m_nSkillUnique, new Dictionary<int, PLAYER_SKILL_TRAINING>());

        if (!mHash_PlayerSkillTraining[TrainingData.m_nSkillUnique].ContainsKey(TrainingData.m_nSkillLevel))
            mHash_PlayerSkillTraining[TrainingData.m_nSkillUnique].Add(TrainingData.m_nSkillLevel, TrainingData);
    }
}
