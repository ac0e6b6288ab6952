/*
 * Holds the client-side jewel tables: jewel definitions, upgrade recipes, break rewards by grade
 * and skill-reinforce entries. The Add* methods fill these tables, and the lookup helpers read
 * them to turn a jewel's stats and skills into display text. Each Add* call rejects a key that is
 * already present, logs it and keeps the first entry; otherwise it stores a new object and passes
 * the given record to its Set. Text builders go through GetJewelyInfoTEXT, which maps one thumb
 * index to one formatted stat or skill line. The tooltip joins every non-empty line, while the
 * thumb shows only the jewel's configured line. The reply handlers check the server result code
 * first, show a system message on failure, and otherwise update money, inventory, soldier
 * equipment and open dialogs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using GAME;
using GameMessage;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

/// <summary>
/// Singleton that holds the jewel tables and is reached through
/// NrTSingleton&lt;JewelryManager&gt;.Instance, like the other managers this code calls.
/// </summary>
public class JewelryManager : NrTSingleton<JewelryManager>
{
    /// <summary>
    /// Result codes shared with the server reply packets. A result of 0 (NONE) means success, and
    /// each handler casts the packet's result field to this type before passing it to
    /// Jewelry_ServerError.
    /// </summary>
    private enum eJEWELRY_ERRORTYPE
    {
        eJEWELRY_ERRORTYPE_NONE				= 0,
        eJEWELRY_ERRORTYPE_NODATA			= 1,
        eJEWELRY_ERRORTYPE_LACKNEEDITEM		= 2,
        eJEWELRY_ERRORTYPE_NOEMPTYINVEN		= 3,
        eJEWELRY_ERRORTYPE_DBERROR			= 4,
        eJEWELRY_ERRORTYPE_NOTMATCHITEM		= 5,
        eJEWELRY_ERRORTYPE_MAX				= 6,
    };

    /// <summary>
    /// Jewel definitions keyed by JewelryUnique. AddJewelryInfo fills this table, and every lookup
    /// and text builder reads it.
    /// </summary>
    private Dictionary<int, ITEM_JEWELRY>			m_DicJewelryInfo;				// 모든 보석 정보.

    /// <summary>
    /// Upgrade recipes keyed by m_BaseJewleryUnique. Lookups by a needed-item unique scan the
    /// values instead of using this key.
    /// </summary>
    private Dictionary< int, JEWELRYUPGRADE >		m_DicJewelryUpgradeInfo;		// 보석 업그레이드 정보.
    /// <summary>
    /// Break rewards keyed by jewel grade (m_nGrade), so all jewels of one grade share a single
    /// entry.
    /// </summary>
    private Dictionary< int, JEWELRYBREAK >			m_DicJewelryBreakinfo;			// 보석 해체 정보.

    /// <summary>
    /// Skill-reinforce entries keyed by m_nJewelryUnique, read by GetJewelrySkillReinforceInfo.
    /// </summary>
    private Dictionary< int, JEWELRY_SKILLREINFORCE > m_DicJewelrySkillReinforceinfo;	// 보석 스킬 강화 리스트.


    /// <summary>
    /// Private constructor. The four tables start empty and stay empty until the Add* methods fill
    /// them.
    /// </summary>
    private JewelryManager()
    {
        init();
    }

    private void init()
    {
        m_DicJewelryInfo			= new Dictionary< int, ITEM_JEWELRY >();
        m_DicJewelryUpgradeInfo		= new Dictionary< int,JEWELRYUPGRADE >();
        m_DicJewelryBreakinfo		= new Dictionary< int,JEWELRYBREAK >();
        m_DicJewelrySkillReinforceinfo = new Dictionary<int, JEWELRY_SKILLREINFORCE>();
    }

    /// <summary>
    /// Collects every definition whose JewelryUnique is positive and skips null values. The result
    /// is a new list, so adding to or removing from it leaves the table unchanged. Null is returned
    /// only when the table itself is null.
    /// </summary>
    public List< ITEM_JEWELRY > GetAllJewelryList()
    {
        List< ITEM_JEWELRY > list;					
        list = new List< ITEM_JEWELRY >();

        if(null == m_DicJewelryInfo)
            return null;

        foreach(ITEM_JEWELRY info in m_DicJewelryInfo.Values)
        {
            if( null == info )
                continue;

            if( info.JewelryUnique <= 0 )
                continue;

            list.Add( info );
        }

        return list;
    }

    /// <summary>
    /// Returns null both for an unknown unique and for a stored null, so callers need only one null
    /// check.
    /// </summary>
    public ITEM_JEWELRY GetJewelryInfo( int jewelryUnique )
    {
        ITEM_JEWELRY itemJewelryInfo = null;

        if(!m_DicJewelryInfo.ContainsKey( jewelryUnique ))
        {
            return null;
        }

        itemJewelryInfo = m_DicJewelryInfo[jewelryUnique];
        if( null == itemJewelryInfo )
            return null;

        return itemJewelryInfo;
    }

    /// <summary>
    /// Existence test used as the guard by the text builders and the break lookup.
    /// </summary>
    public bool IsJewelryItem( int jewelryUnique )
    {
        if( null == GetJewelryInfo( jewelryUnique ) )
            return false;

		return true;
    }

    /// <summary>
    /// An unknown unique reports ITEM_RANK_N instead of failing, so from this value alone a missing
    /// jewel looks the same as an N-rank one.
    /// </summary>
    public eITEM_RANK_TYPE GetJewelryGrade( int jewelryUnique )
    {
        if( null == GetJewelryInfo( jewelryUnique ) )
            return eITEM_RANK_TYPE.ITEM_RANK_N;

        return GetJewelryInfo( jewelryUnique ).JewelryGrade;
    }

    /// <summary>
    /// An unknown unique reports ITEM_JEWELRY_TYPE_NONE.
    /// </summary>
    public eITEM_JEWELRY_TYPE GetJewelryType( int jewelryUnique )
    {
        if( null == GetJewelryInfo( jewelryUnique ) )
            return eITEM_JEWELRY_TYPE.ITEM_JEWELRY_TYPE_NONE;	
		
        return GetJewelryInfo( jewelryUnique ).JewelryType;
    }

    /// <summary>
    /// True only for a known jewel whose grade is exactly ITEM_RANK_LEGEND.
    /// </summary>
    public bool IsLegendJewelry( int jewelryUnique )
    {
        if( null == GetJewelryInfo( jewelryUnique ) )
            return false;

        if( GetJewelryInfo( jewelryUnique ).JewelryGrade == eITEM_RANK_TYPE.ITEM_RANK_LEGEND )
            return true;

        return false;
    }

    /// <summary>
    /// Renders only the single line chosen by the jewel's Jewelry_Thumb field. An empty string
    /// comes back for an unknown unique, for JEWELRY_THUMB_INDEX_NONE, or when the stat on that
    /// index is zero or less.
    /// </summary>
    public string GetThumbTEXT( int jewelryUnique )
    {
        if( !IsJewelryItem( jewelryUnique ) )
    		return string.Empty;

        ITEM_JEWELRY info = GetJewelryInfo( jewelryUnique );
        if( null == info )
            return string.Empty;

        if( info.Jewelry_Thumb == eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_NONE )
            return string.Empty;

        string thumbText = string.Empty;

		thumbText = GetJewelyInfoTEXT( jewelryUnique, info.Jewelry_Thumb );

        return thumbText;
    }

    /// <summary>
    /// Builds the full tooltip by asking GetJewelyInfoTEXT for each thumb index below
    /// JEWELRY_THUMB_INDEX_MAX and joining the non-empty lines in index order.
    /// </summary>
    public string GetJewelryTooltipTEXT( int jewelryUnique )
    {
        StringBuilder jewelryInfoText = new StringBuilder();
        string infoText = string.Empty;
        int check_Count = 0;
        for ( int iJewelryThumbIndex = 0; iJewelryThumbIndex < (int)eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_MAX; ++iJewelryThumbIndex )
        {
            infoText = string.Empty;
            // An index that has no case in GetJewelyInfoTEXT's switch yields an empty string and
            // is skipped below.
            infoText = GetJewelyInfoTEXT( jewelryUnique, (eJEWELRY_THUMB_INDEX)iJewelryThumbIndex );
            
            if( string.IsNullOrEmpty(infoText) ) 
                continue;
            
            // Every line after the first is preceded by a line break and the color code from text
            // key 1002. For example, a jewel with STR 5, DEX 0 and INT 3 yields the STR line, then
            // "\r\n" plus the color code and the INT line, with nothing for DEX.
            if ( check_Count >= 1 )
            {
                jewelryInfoText.Append("\r\n");
                jewelryInfoText.Append(NrTSingleton<CTextParser>.Instance.GetTextColor("1002"));
            }
            jewelryInfoText.Append( infoText );
            check_Count++;
        }

        return jewelryInfoText.ToString();
    }

    /// <summary>
    /// Filters the same way as GetAllJewelryList: null entries and base uniques of zero or less are
    /// left out. Null is returned only when the table is null.
    /// </summary>
    public List<JEWELRYUPGRADE> GetAllJewelryUpgradeList()
    {
        List<JEWELRYUPGRADE> list = new List<JEWELRYUPGRADE>();

        if(null == m_DicJewelryUpgradeInfo)
            return null;

        foreach(JEWELRYUPGRADE info in m_DicJewelryUpgradeInfo.Values)
        {
            if( null == info )
                continue;

            if( info.m_BaseJewleryUnique <= 0 )
                continue;

            list.Add( info );
        }

        return list;
    }

    /// <summary>
    /// Compares the given unique with each recipe's m_NeedItemUnique slots, not with the
    /// base-unique key. It is true when the jewel appears among the needed items of any recipe that
    /// has a positive base unique.
    /// </summary>
    public bool IsJewelryUpgrade(int JewelryUnique)
    {
        foreach( JEWELRYUPGRADE info in m_DicJewelryUpgradeInfo.Values )
        {
            if( null == info )
                continue;

            if( info.m_BaseJewleryUnique <= 0 )
                continue;

            // Reads exactly GsDefine.MAX_EXCHANGENEEDITEM_COUNT entries, so every m_NeedItemUnique
            // array must be at least that long.
            for(int i = 0; i < GsDefine.MAX_EXCHANGENEEDITEM_COUNT; ++i)
            {
                if (JewelryUnique == info.m_NeedItemUnique[i] )
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same scan as IsJewelryUpgrade, but returns the first matching recipe. If a jewel appears in
    /// several recipes, which one comes back depends on the dictionary's enumeration order.
    /// </summary>
    public JEWELRYUPGRADE GetJewelryUpgrade(int JewelryUnique)
    {
        foreach (JEWELRYUPGRADE info in m_DicJewelryUpgradeInfo.Values)
        {
            if (null == info)
                continue;

            if (info.m_BaseJewleryUnique <= 0)
                continue;

            for (int i = 0; i < GsDefine.MAX_EXCHANGENEEDITEM_COUNT; ++i)
            {
                if (JewelryUnique == info.m_NeedItemUnique[i])
                    return info;
            }
        }

        return null;
    }

    /// <summary>
    /// Formats one skill line from the battle-skill tables. An unknown SkillUnique gives an empty
    /// string.
    /// </summary>
    private string GetJewelrySkillTEXT(int SkillUnique, int SkillLevel)
    {
        string Skill_TEXT = string.Empty;

        BATTLESKILL_BASE Skill_Base = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(SkillUnique);
        if (Skill_Base == null)
            return string.Empty;

        // Skill type 1 shows only the name and level; for example, level 3 gives "<name> Lv.3".
        // Other types fill the per-level tooltip text with the detail's parameters, and the line
        // stays empty when no detail exists for that level.
        if (Skill_Base.m_nSkillType == 1)
        {
            Skill_TEXT = string.Format("{0} {1}", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(Skill_Base.m_strTextKey)
                                                , "Lv." + SkillLevel);
        }
        else
        {
            BATTLESKILL_DETAIL Skill_Detail = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail(SkillUnique, SkillLevel);
            if (Skill_Detail != null)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceBattleSkillParam(ref Skill_TEXT
                                                                            , NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface( Skill_Detail.m_nSkillTooltip)
                                                                            , Skill_Detail, null, -1);
            }
        }

        return Skill_TEXT;
    }

    /// <summary>
    /// Maps one thumb index to one display line. Each stat case returns an empty string when its
    /// value is zero or less; otherwise it substitutes the value into the localized template under
    /// the named parameter. An index that no case handles also returns an empty string.
    /// </summary>
    private string GetJewelyInfoTEXT(int jewelryUnique, eJEWELRY_THUMB_INDEX ThumbIndex)
    {
        if (!IsJewelryItem(jewelryUnique))
            return string.Empty;

        ITEM_JEWELRY info = GetJewelryInfo(jewelryUnique);
        if (null == info)
            return string.Empty;

        string thumbText = string.Empty;
        switch (ThumbIndex)
        {
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_STR:
                {
                    if(0 >= info.Stat_STR)
                        return string.Empty;

                    // 힘 +{0}
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("23521"),
                                                                       "ADD_STR", info.Stat_STR);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_DEX:
                {
                    if(0 >= info.Stat_DEX)
                        return string.Empty;

                    // 민첩 +{0}
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("23522"),
                                                                       "ADD_DEX", info.Stat_DEX);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_INT:
                {
                    if(0 >= info.Stat_INT)
                        return string.Empty;

                    // 지력 +{0}
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("20001"),
                                                                       "ADD_INT", info.Stat_INT);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_VIT:
                {
                    if(0 >= info.Stat_VIT)
                        return string.Empty;

                    // 체력 +{0}
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("20002"),
                                                                       "ADD_VIT", info.Stat_VIT);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_CRITDMG:
                {
                    if(0 >= info.CritDMG)
                        return string.Empty;

                    // 크리티컬 데미지 +{count} 
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3916"),
                                                                       "count", info.CritDMG);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_ADDCRITICAL:
                {
                    if(0 >= info.Add_Crit)
                        return string.Empty;

                    // + {ADD_CRITICAL} 크리티컬
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("25209"),
                                                                       "ADD_CRITICAL", info.Add_Crit);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_HP:
                {
                    if(0 >= info.Add_HP)
                        return string.Empty;

                    // + {ADD_MAX_HP_P}% 최대 HP
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("25206"),
                                                                       "ADD_MAX_HP_P", info.Add_HP);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_DEF:
                {
                    if(0 >= info.Add_DEF)
                        return string.Empty;

                    // + {ADD_PHY_DEFENSE_P}% 물리 디펜스
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("25208"),
                                                                       "ADD_PHY_DEFENSE_P", info.Add_DEF);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_MDEF:
                {
                    if(0 >= info.Add_MAG_DEF)
                        return string.Empty;

                    // + {ADD_MAG_DEFENSE_P}% 마법 디펜스
                    NrTSingleton<CTextParser>.Instance.ReplaceParam( ref thumbText,
                                                                       NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("25207"),
                                                                       "ADD_MAG_DEFENSE_P", info.Add_MAG_DEF);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_SKILL1:
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_SKILL2:
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_SKILL3:
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_SKILL4:
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_SKILL5:
                {
                    // Relies on SKILL1 through SKILL5 being consecutive enum values. For example,
                    // SKILL3 gives slot 2, so SkillUnique and SkillLevel need at least five
                    // entries each.
                    int i = (int)ThumbIndex - (int)eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_SKILL1;
                    if (0 >= info.SkillLevel[i])
                        return string.Empty;

                    thumbText = GetJewelrySkillTEXT(info.SkillUnique[i], info.SkillLevel[i]);
                }
                break;
            case eJEWELRY_THUMB_INDEX.JEWELRY_THUMB_INDEX_LEGENDSKILL:
                {
                    // Unlike the numbered slots, this case has no level check. The line is empty
                    // only when GetJewelrySkillTEXT finds no skill base, or finds no detail for a
                    // skill that is not type 1.
                    thumbText = GetJewelrySkillTEXT(info.LegendSkillUnique, info.LegendSkillLevel);
                }
                break;
        }

        return thumbText;
    }

    /// <summary>
    /// Looks up the break reward by the jewel's grade, not its unique, so every jewel of the same
    /// grade returns the same entry. An unknown jewel, or a grade with no entry, gives null.
    /// </summary>
    public JEWELRYBREAK GetJewelryBreakInfo( int JewelryUnique )
    {
        if( !IsJewelryItem( JewelryUnique ) )
            return null;

        ITEM_JEWELRY info = GetJewelryInfo( JewelryUnique );
        if( null == info )
            return null;

        if (!m_DicJewelryBreakinfo.ContainsKey((int)info.JewelryGrade))
            return null;

        return m_DicJewelryBreakinfo[(int)info.JewelryGrade];
    }

    /// <summary>
    /// Keyed directly by the jewel unique. Returns null when no entry exists or when the stored
    /// entry is null.
    /// </summary>
    public JEWELRY_SKILLREINFORCE GetJewelrySkillReinforceInfo( int JewelryUnique )
    {
        if( !IsJewelrySkillReinforceInfo( JewelryUnique ) )
            return null;

        if (m_DicJewelrySkillReinforceinfo[JewelryUnique] == null)
            return null;

        return m_DicJewelrySkillReinforceinfo[JewelryUnique];
    }

    /// <summary>
    /// Tests only whether the key is present; it does not check whether the stored entry is null.
    /// </summary>
    public bool IsJewelrySkillReinforceInfo(int JewelryUnique)
    {
        if (m_DicJewelrySkillReinforceinfo == null)
            return false;

        if (m_DicJewelrySkillReinforceinfo.ContainsKey(JewelryUnique))
            return true;

        return false;
    }

    /// <summary> [0] ~ [2] 중에 가장 높은 소켓에들어간 보석 종류를 리턴 </summary>
    public eITEM_JEWELRY_TYPE GetBestJewelryType( ITEM socketItem )
    {
        if( null == socketItem )
            return eITEM_JEWELRY_TYPE.ITEM_JEWELRY_TYPE_NONE;

        // An item that the socket manager does not report as socket-equipped gives NONE without
        // its socket values being read.
        if( !NrTSingleton<ItemSocketManager>.Instance.IsItemSocketEquip( socketItem ) )
            return eITEM_JEWELRY_TYPE.ITEM_JEWELRY_TYPE_NONE;

        // Starts from a fresh ITEM_JEWELRY. If no socketed jewel has a higher grade than this
        // instance, the returned type is whatever a new ITEM_JEWELRY holds.
        ITEM_JEWELRY bestJewelry = new ITEM_JEWELRY();
        for( int i = 0; i < (int)eITEM_SOCKET.ITEM_SOCKET_MAX; ++i )
        {
            // Each socket slot stores a jewel unique. A slot whose value is not a known jewel is
            // skipped.
            int unique = socketItem.m_nSocketValue[i];

            if(!IsJewelryItem(  unique ))
                continue;

            ITEM_JEWELRY jewelry = GetJewelryInfo( unique );
            if( null == bestJewelry )
                continue;

            // Only a strictly higher grade replaces the current best, so among equal grades the
            // lowest socket index wins.
            if( (int)jewelry.JewelryGrade > (int)bestJewelry.JewelryGrade )
                bestJewelry.Set( jewelry );
        }

        return bestJewelry.JewelryType;
    }

    /// <summary>
    /// Maps a jewel type to a UI icon key. A type with no case, including ITEM_JEWELRY_TYPE_NONE,
    /// gives an empty string.
    /// </summary>
    public string GetJewelryTypeUIKey( eITEM_JEWELRY_TYPE JewelryType )
    {
        string jewelryUIKey = string.Empty;

        switch(JewelryType)
        {
        
        case eITEM_JEWELRY_TYPE.JEWELRY_TYPE_STR: { jewelryUIKey = "Item_LgRuby_01"; } break;
        case eITEM_JEWELRY_TYPE.JEWELRY_TYPE_DEX: { jewelryUIKey = "Item_LgEmerald_01"; } break;
        case eITEM_JEWELRY_TYPE.JEWELRY_TYPE_INT: { jewelryUIKey = "Item_LgSapphire_01"; } break;
        case eITEM_JEWELRY_TYPE.JEWELRY_TYPE_VIT: { jewelryUIKey = "Item_LgTopaz_01"; } break;
        case eITEM_JEWELRY_TYPE.JEWELRY_TYPE_CRITDMG: { jewelryUIKey = "Item_LgGarnet_01"; } break;
        case eITEM_JEWELRY_TYPE.JEWELRY_TYPE_DODGE: { jewelryUIKey = "Item_LgAmethyst_01"; } break;
        case eITEM_JEWELRY_TYPE.JEWELRY_TYPE_CRITICAL: { jewelryUIKey = "Item_LgDiamond_01"; } break;
        case eITEM_JEWELRY_TYPE.JEWELRY_TYPE_HITRATE: { jewelryUIKey = "Item_LgAquamarine_01"; } break;
        }

        return jewelryUIKey;
    }

    /// <summary>
    /// Registers one definition under its JewelryUnique. A duplicate key is logged and rejected,
    /// and the earlier entry is kept; otherwise a new object is stored and filled through Set.
    /// </summary>
    public bool AddJewelryInfo( ITEM_JEWELRY add_JewelyInfo )
    {
        if( null == m_DicJewelryInfo)
        {
            m_DicJewelryInfo = new Dictionary<int, ITEM_JEWELRY>();
        }

        // add_JewelyInfo is dereferenced here without a check, so callers must pass a non-null
        // record.
        if(m_DicJewelryInfo.ContainsKey(add_JewelyInfo.JewelryUnique))
        {
            Debug.Log("OverRap - JewelryInfo / jewelryUnique - " + add_JewelyInfo.JewelryUnique);
            return false;
        }

        // The entry is added before Set runs. If Set then returns false, the unfilled object stays
        // in the table, and any later add with the same key is rejected as a duplicate.
        m_DicJewelryInfo.Add(add_JewelyInfo.JewelryUnique, new ITEM_JEWELRY());

        if(null == m_DicJewelryInfo[add_JewelyInfo.JewelryUnique])
        {
            m_DicJewelryInfo[add_JewelyInfo.JewelryUnique] = new ITEM_JEWELRY();
        }

        if( !m_DicJewelryInfo[add_JewelyInfo.JewelryUnique].Set( add_JewelyInfo ))
            return false;

        return true;
    }

    /// <summary>
    /// Same pattern as AddJewelryInfo, keyed by m_BaseJewleryUnique. A key of zero or less is
    /// stored but skipped by every upgrade lookup.
    /// </summary>
    public bool AddJewelryUpgradeInfo(JEWELRYUPGRADE add_JewelyUpgradeInfo)
    {
        if (null == m_DicJewelryUpgradeInfo)
        {
            m_DicJewelryUpgradeInfo = new Dictionary<int, JEWELRYUPGRADE>();
        }

        if (m_DicJewelryUpgradeInfo.ContainsKey(add_JewelyUpgradeInfo.m_BaseJewleryUnique))
        {
            Debug.Log("OverRap - JewelryUpgrade / m_BaseJewleryUnique - " + add_JewelyUpgradeInfo.m_BaseJewleryUnique);
            return false;
        }

        m_DicJewelryUpgradeInfo.Add(add_JewelyUpgradeInfo.m_BaseJewleryUnique, new JEWELRYUPGRADE());

        if (null == m_DicJewelryUpgradeInfo[add_JewelyUpgradeInfo.m_BaseJewleryUnique])
        {
            m_DicJewelryUpgradeInfo[add_JewelyUpgradeInfo.m_BaseJewleryUnique] = new JEWELRYUPGRADE();
        }

        if (!m_DicJewelryUpgradeInfo[add_JewelyUpgradeInfo.m_BaseJewleryUnique].Set(add_JewelyUpgradeInfo))
            return false;

        return true;
    }

    /// <summary>
    /// Same pattern, keyed by grade; GetJewelryBreakInfo later matches this key against
    /// (int)JewelryGrade.
    /// </summary>
    public bool AddJewelryBreakInfo(JEWELRYBREAK add_JewelyBreakInfo)
    {
        if (null == m_DicJewelryBreakinfo)
        {
            m_DicJewelryBreakinfo = new Dictionary<int, JEWELRYBREAK>();
        }

        if (m_DicJewelryBreakinfo.ContainsKey(add_JewelyBreakInfo.m_nGrade))
        {
            Debug.Log("OverRap - JewelryBreakInfo / jewelryGrade - " + add_JewelyBreakInfo.m_nGrade);
            return false;
        }

        m_DicJewelryBreakinfo.Add(add_JewelyBreakInfo.m_nGrade, new JEWELRYBREAK());

        if (null == m_DicJewelryBreakinfo[add_JewelyBreakInfo.m_nGrade])
        {
            m_DicJewelryBreakinfo[add_JewelyBreakInfo.m_nGrade] = new JEWELRYBREAK();
        }

        if (!m_DicJewelryBreakinfo[add_JewelyBreakInfo.m_nGrade].Set(add_JewelyBreakInfo))
            return false;

        return true;
    }

    /// <summary>
    /// Same pattern, keyed by m_nJewelryUnique for GetJewelrySkillReinforceInfo.
    /// </summary>
    public bool AddJewelrySkillReinforceInfo(JEWELRY_SKILLREINFORCE add_JewelySkillReinforceInfo)
    {
        if (null == m_DicJewelrySkillReinforceinfo)
        {
            m_DicJewelrySkillReinforceinfo = new Dictionary<int, JEWELRY_SKILLREINFORCE>();
        }

        if (m_DicJewelrySkillReinforceinfo.ContainsKey(add_JewelySkillReinforceInfo.m_nJewelryUnique))
        {
            Debug.Log("OverRap - JewelrySkillReinforceInfo / jewelryUnique - " + add_JewelySkillReinforceInfo.m_nJewelryUnique);
            return false;
        }

        m_DicJewelrySkillReinforceinfo.Add(add_JewelySkillReinforceInfo.m_nJewelryUnique, new JEWELRY_SKILLREINFORCE());

        if (null == m_DicJewelrySkillReinforceinfo[add_JewelySkillReinforceInfo.m_nJewelryUnique])
        {
            m_DicJewelrySkillReinforceinfo[add_JewelySkillReinforceInfo.m_nJewelryUnique] = new JEWELRY_SKILLREINFORCE();
        }

        if (!m_DicJewelrySkillReinforceinfo[add_JewelySkillReinforceInfo.m_nJewelryUnique].Set(add_JewelySkillReinforceInfo))
            return false;

        return true;
    }

    private void Jewelry_ServerError(eJEWELRY_ERRORTYPE errorType)
    {

        // The notify text under key 678 is the fallback. It is kept for NONE and for any value
        // outside the enum, such as a result of 7, and DBERROR selects it explicitly.
        string addStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("678");

        switch (errorType)
        {
            case eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_NONE:
                break;
            case eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_NODATA: // 적절한 데이터를 찾지 못했습니다.
                addStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("167");
                break;
            case eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_LACKNEEDITEM: // 재료가 부족합니다.
                addStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("178");
                break;
            case eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_NOEMPTYINVEN: // 인벤토리가 가득차서 뽑기에 실패 했습니다.
                addStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46");
                break;
            case eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_DBERROR: // 알수 없는 오류입니다,
                addStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("678");
                break;
            case eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_NOTMATCHITEM: // 해체할 수 없는 아이템입니다.
                addStr = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1134");
                break;
            default:
                break;
        }
        // The message is shown even for NONE; the reply handlers call this method only for
        // non-zero results.
        Main_UI_SystemMessage.ADDMessage(addStr);
    }

    /// <summary>
    /// Sends the request as given; only a null request is dropped.
    /// </summary>
    public void Send_GS_JEWELRYUPGRADE_EXCHANGE_REQ(GS_JEWELRYUPGRADE_EXCHANGE_REQ pReq)
    {
        if (null == pReq)
            return;
        
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_JEWELRYUPGRADE_EXCHANGE_REQ, pReq);
    }

    /// <summary>
    /// Builds an exchange request from a recipe and a count. A null recipe, a base unique of zero
    /// or less, or a count of zero or less returns without sending anything.
    /// </summary>
    public void Send_GS_JEWELRYUPGRADE_EXCHANGE_REQ(JEWELRYUPGRADE JewelryUpgradeInfo, int ExchangeCount)
    {
        if( null == JewelryUpgradeInfo )
            return;

        if( JewelryUpgradeInfo.m_BaseJewleryUnique <= 0 )
            return;

        if( ExchangeCount <= 0 )
            return;

        GS_JEWELRYUPGRADE_EXCHANGE_REQ pReq = new GS_JEWELRYUPGRADE_EXCHANGE_REQ();
        pReq.i32BaseJewelryUnique = JewelryUpgradeInfo.m_BaseJewleryUnique;
        pReq.i32ExchangeCount = ExchangeCount;

        Send_GS_JEWELRYUPGRADE_EXCHANGE_REQ( pReq );
    }

    /// <summary>
    /// Handles the server's exchange reply. A non-zero result shows the matching message and stops
    /// before the money is touched.
    /// </summary>
    public void Send_GS_JEWELRYUPGRADE_EXCHANGE_ACK(GS_JEWELRYUPGRADE_EXCHANGE_ACK pAck)
    {
        if( null == pAck )
            return;

        if( pAck.i32Result != (int)eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_NONE )
        {
            Jewelry_ServerError((eJEWELRY_ERRORTYPE)pAck.i32Result);
            return;
        }

        // A negative i64LeftMoney leaves the character's money unchanged, while zero is applied.
        if( pAck.i64LeftMoney >= 0 )
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = pAck.i64LeftMoney;

    }

    /// <summary>
    /// On success, loads the break result dialog and hands it the whole reply. If the form does not
    /// load, nothing else happens.
    /// </summary>
    public void Send_GS_ITEMJEWELRYBREAK_ACK(GS_ITEMJEWELRYBREAK_ACK pAck)
    {
        if (null == pAck)
            return;

        if (pAck.i32Result != (int)eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_NONE)
        {
            Jewelry_ServerError((eJEWELRY_ERRORTYPE)pAck.i32Result);
            return;
        }

        ItemBreakResult_Dlg dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.ITEM_BREAKRESULT_DLG) as ItemBreakResult_Dlg;
        if( null != dlg )
        {
            dlg.SetResult( pAck );
        }
    }

    /// <summary>
    /// Handles the skill-reinforce reply, and the order of steps matters. Money is updated first.
    /// The reinforce dialog must then be open; otherwise the method stops, and neither the result
    /// dialog nor the inventory or equipment sockets are updated.
    /// </summary>
    public void Send_GS_JEWELRY_SKILLREINFORCE_ACK(GS_JEWELRY_SKILLREINFORCE_ACK pAck)
    {
        if (null == pAck)
            return;

        if (pAck.i16Result != (int)eJEWELRY_ERRORTYPE.eJEWELRY_ERRORTYPE_NONE)
        {
            Jewelry_ServerError((eJEWELRY_ERRORTYPE)pAck.i16Result);
            return;
        }

        // Unlike the exchange reply, this applies the money without a range check.
        NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = pAck.i64LeftMoney;

        Item_JewelrySkillReinforce_Dlg SkillReinforce_dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ITEM_JEWELRYSKILLREINFORCE_DLG) as Item_JewelrySkillReinforce_Dlg;
        if (SkillReinforce_dlg == null)
            return;

        SkillReinforce_dlg.UpdateUserHaveItem();

        // If the result dialog cannot be loaded, the method returns here, so the socket updates
        // below also depend on this dialog.
        ItemSkillResult_Dlg dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.ITEM_SKILLRESULT_DLG) as ItemSkillResult_Dlg;
        if (dlg == null)
            return;

        dlg.SetJewelrySkillReinforceData( pAck );

        // 인벤토리 위치
        if (pAck.i32SelectItem_PosType == (int)eITEM_POSTYPE.ITEM_POS_INVENTORY1 ||
            pAck.i32SelectItem_PosType == (int)eITEM_POSTYPE.ITEM_POS_INVENTORY2 ||
            pAck.i32SelectItem_PosType == (int)eITEM_POSTYPE.ITEM_POS_INVENTORY3)
        {
            // Inventory case: the item is found by position type and slot, and its socket is set,
            // through its item ID, to the resulting jewel unique.
            ITEM Inven_item = NkUserInventory.instance.GetItem(pAck.i32SelectItem_PosType, pAck.i32SelectItem_ItemPos);
            if (Inven_item == null)
                return;

            NkUserInventory.instance.SetItemSocket(Inven_item.m_nItemID
                                                    , pAck.i8SelectItem_SocketIndex
                                                    , pAck.i32ResultItem_Unique );

            //인벤토리 아이템 갱신
            NkUserInventory.instance.Inventory_Refresh(pAck.i32SelectItem_PosType, pAck.i32SelectItem_ItemPos);

            // tooltip refresh
            ItemTooltipDlg ToolTipDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
            // Falls back to the renewal tooltip; since the assignment compiles, it is an
            // ItemTooltipDlg subtype. Whichever tooltip is found is refreshed.
            if( ToolTipDlg == null )
                ToolTipDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg;

            if ( ToolTipDlg != null )
            {
                ToolTipDlg.UpdateItemInfo();
                ToolTipDlg.UpdateItemSocketInfo();
            }

            // jewelry
            SkillReinforce_dlg.SetRestoreJewelryItemData(Inven_item, pAck.i32ResultItem_Unique);

            // Hands the dialog the soldier ID from the reply, the inventory item, the new jewel
            // unique and the socket index.
            SkillReinforce_dlg.SetContinueJewelrySkillReinforce(pAck.i64SelectSolID, Inven_item
                                                    , pAck.i32ResultItem_Unique 
                                                    , (eITEM_SOCKET)pAck.i8SelectItem_SocketIndex);
        }

        // 병사
        if (pAck.i32SelectItem_PosType == (int)eITEM_POSTYPE.ITEM_POS_EQUIPSLOT)
        {
            // Equip-slot case: the socket is changed on both the live soldier and the
            // ready-soldier copy. A failed change on either one returns before any dialog refresh.
            NrCharUser pMyChar = NrTSingleton<NkCharManager>.Instance.GetChar(GsDefine.MAIN_CHARKIND) as NrCharUser;
            if (null == pMyChar)
                return;

            NkSoldierInfo kSoldierInfo = null;

            NkSoldierInfo kSolInfo = pMyChar.GetPersonInfoUser().GetSoldierInfoBySolID(pAck.i64SelectSolID);
            if (kSolInfo != null)
            {
                if (!kSolInfo.SetEquipItemSocket(pAck.i32SelectItem_ItemPos, pAck.i8SelectItem_SocketIndex, pAck.i32ResultItem_Unique))
                    return;

                kSoldierInfo = kSolInfo;
            }

            NkSoldierInfo kReadySolInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySoldierInfoBySolID(pAck.i64SelectSolID);
            if (kReadySolInfo != null)
            {
                if (!kReadySolInfo.SetEquipItemSocket(pAck.i32SelectItem_ItemPos, pAck.i8SelectItem_SocketIndex, pAck.i32ResultItem_Unique))
                    return;

                // When both copies exist, the ready copy is the one passed to the dialogs below.
                kSoldierInfo = kReadySolInfo;
            }

            SolMilitaryGroupRenew_DLG sold_Dlg = (SolMilitaryGroupRenew_DLG)NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG);
            if (null != sold_Dlg)
            {
                // When neither copy is found, the military-group dialog's selected soldier is used
                // instead.
                if (kSoldierInfo == null)
                    kSoldierInfo = sold_Dlg.GetSelectedSolinfo();

                sold_Dlg.SetSoldierUpdate(kSoldierInfo);

                sold_Dlg.RefreshEquipItem(kSoldierInfo);
            }

            // Runs whether or not the military-group dialog is open.
            SkillReinforce_dlg.UpdateJewelryList();

            // jewelry
            if (kSoldierInfo != null)
            {
                // Both calls fetch the equip item at the reply's position from the chosen soldier.
                SkillReinforce_dlg.SetRestoreJewelryItemData(kSoldierInfo.GetEquipItem(pAck.i32SelectItem_ItemPos), pAck.i32ResultItem_Unique);

                SkillReinforce_dlg.SetContinueJewelrySkillReinforce(kSoldierInfo.GetSolID()
                                                        , kSoldierInfo.GetEquipItem(pAck.i32SelectItem_ItemPos)
                                                        , pAck.i32ResultItem_Unique
                                                        , (eITEM_SOCKET)pAck.i8SelectItem_SocketIndex);
            }
        }
    }
}
