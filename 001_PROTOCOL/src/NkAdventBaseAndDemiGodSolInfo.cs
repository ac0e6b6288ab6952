/*
 * Records two soldiers side by side: a base half and a demi-god half, each with kind, grade,
 * level, costume and battle skills, plus five revision stat values. Both SET_BASE_DEMIGOD_SOL
 * overloads fill both halves from soldier data and set the change flag to 1, and SET copies
 * another instance field by field. The weapon and job type getters resolve the stored kinds
 * through the NrCharKindInfoManager singleton and fall back to 0 when nothing is found.
 */
using UnityEngine;

/// <summary>
/// 사천왕 base 정보 구조체
/// </summary>
public class NkAdventBaseAndDemiGodSolInfo
{
    /// <summary>
    /// IsChangeDemiGod treats 1 as true and any other value as false; both SET_BASE_DEMIGOD_SOL
    /// overloads set it to 1 and Init sets it to 0.
    /// </summary>
    public byte m_byIsChangeDemiGod;

    public byte m_BaseGrade;                                        //현재 변신한 캐릭터 등급
    public short m_BaseLevel;                                       //현재 변신한 캐릭터 레벨
    public int m_BaseKind;                                          //현재 변신한 캐릭터 kind
    public int m_BaseCostume;                                       //캐릭터 코스튬 정보
    public GAME.SOLDIER_BATTLESKILL_INFO m_kBaseBattleSkill = new GAME.SOLDIER_BATTLESKILL_INFO();       //현재 변신한 캐릭터 스킬정보 (Base)

    public byte m_DemiGodGrade;                                     //원래 등급
    public short m_DemiGodLevel;                                    //원래 레벨
    public int m_DemiGodKind;                                       //원래 캐릭터 Kind   
    public int m_DemiGodCostume;                                    //캐릭터 코스튬 정보    
    public GAME.SOLDIER_BATTLESKILL_INFO m_kDemiGodBattleSkill = new GAME.SOLDIER_BATTLESKILL_INFO();       //원래 캐릭터 스킬정보

    /// <summary>
    /// The five revision values are copied by SET and written by SET_REVISION_VALUE; neither
    /// SET_BASE_DEMIGOD_SOL overload writes them.
    /// </summary>
    public int m_i32RevisionPDEF;           //base 캐릭
    public int m_i32RevisionMDEF;
    public int m_i32RevisionATK;
    public int m_i32RevisionCRD;
    public int m_i32RevisionHP;

    /// <summary>
    /// Running Init here resets the two skill objects that the field initializers created.
    /// </summary>
    public NkAdventBaseAndDemiGodSolInfo() { Init(); }

    public void Init()
    {
        m_byIsChangeDemiGod = 0;

        m_BaseKind = 0;
        m_BaseGrade = 0;
        m_BaseLevel = 0;
        m_BaseCostume = 0;

        // Resets the existing skill object rather than assigning a new one, so any reference
        // already held to it stays the same object.
        m_kBaseBattleSkill.Init();

        m_DemiGodKind = 0;
        m_DemiGodGrade = 0;
        m_DemiGodLevel = 0;
        m_kDemiGodBattleSkill.Init();
    }

    /// <summary>
    /// SolInfo must not be null. Skill info is copied with Set into this instance's own skill
    /// objects, so the two instances do not end up sharing skill objects.
    /// </summary>
    public void SET(NkAdventBaseAndDemiGodSolInfo SolInfo)
    {
        m_byIsChangeDemiGod = SolInfo.m_byIsChangeDemiGod;

        m_BaseKind = SolInfo.m_BaseKind;
        m_BaseGrade = SolInfo.m_BaseGrade;
        m_BaseLevel = SolInfo.m_BaseLevel;
        m_BaseCostume = SolInfo.m_BaseCostume;

        m_kBaseBattleSkill.Set(SolInfo.m_kBaseBattleSkill);

        m_DemiGodKind = SolInfo.m_DemiGodKind;
        m_DemiGodGrade = SolInfo.m_DemiGodGrade;
        m_DemiGodLevel = SolInfo.m_DemiGodLevel;
        m_kDemiGodBattleSkill.Set(SolInfo.m_kDemiGodBattleSkill);

        m_i32RevisionPDEF = SolInfo.m_i32RevisionPDEF;
        m_i32RevisionMDEF = SolInfo.m_i32RevisionMDEF;
        m_i32RevisionATK = SolInfo.m_i32RevisionATK;
        m_i32RevisionCRD = SolInfo.m_i32RevisionCRD;
        m_i32RevisionHP = SolInfo.m_i32RevisionHP;
    }

    /// <summary>
    /// Takes the base half from pBase and the demi-god half from pDemGod, both NkSoldierInfo
    /// records. The base costume comes from the soldier's costume sub-data and is cast to int.
    /// </summary>
    public void SET_BASE_DEMIGOD_SOL(NkSoldierInfo pBase, NkSoldierInfo pDemGod)
    {
        m_byIsChangeDemiGod = 1;

        m_BaseKind = pBase.GetCharKind();
        m_BaseGrade = pBase.GetGrade();
        m_BaseLevel = pBase.GetLevel();
        m_BaseCostume = (int)pBase.GetSolSubData(GAME.eSOL_SUBDATA.costume); 

        m_kBaseBattleSkill.Set(pBase.m_kBattleSkill);

        m_DemiGodKind = pDemGod.GetCharKind();
        m_DemiGodGrade = pDemGod.GetGrade();
        m_DemiGodLevel = pDemGod.GetLevel();
        m_kDemiGodBattleSkill.Set(pDemGod.m_kBattleSkill);
    }

    /// <summary>
    /// Works like the other overload, but the demi-god arrives as a protocol SOLDIER_INFO whose
    /// skills come in a separate array.
    /// </summary>
    public void SET_BASE_DEMIGOD_SOL(NkSoldierInfo pBase, GAME.SOLDIER_INFO pDemGod, PROTOCOL.GAME.BATTLESKILL_DATA[] DemGodBattleSkillData)
    {
        m_byIsChangeDemiGod = 1;
        
        m_BaseKind = pBase.GetCharKind();
        m_BaseGrade = pBase.GetGrade();
        m_BaseLevel = pBase.GetLevel();
        m_BaseCostume = (int)pBase.GetSolSubData(GAME.eSOL_SUBDATA.costume);

        m_kBaseBattleSkill.Set(pBase.m_kBattleSkill);

        m_DemiGodKind = pDemGod.CharKind; ;
        m_DemiGodGrade = pDemGod.Grade;
        m_DemiGodLevel = pDemGod.Level;

        // Copies skill entries 0 through 5 one at a time. DemGodBattleSkillData and
        // BattleSkillData must each hold at least 6 entries, or the indexing fails.
        for (int i = 0; i < 6; ++i)
        {
            m_kDemiGodBattleSkill.BattleSkillData[i].Set(ref DemGodBattleSkillData[i]);
        }
    }

    private void SET_REVISION_VALUE(int _i32ATK, int _i32PDEF, int _i32MDEF, int _i32CRD, int _i32HP)
    {
        m_i32RevisionPDEF = _i32PDEF;
        m_i32RevisionMDEF = _i32MDEF;

        m_i32RevisionATK = _i32ATK;
        m_i32RevisionCRD = _i32CRD;
        m_i32RevisionHP = _i32HP;
    }

    /// <summary>
    /// Returns 0 when the kind has no info or no attack info, so callers cannot tell those cases
    /// from a real weapon type of 0.
    /// </summary>
    public int GetBaseSoldierWeaponType()
    {
        NrCharKindInfo pkInfo = GetBaseCharKindInfo();
        if (pkInfo == null)
            return 0;

        if (pkInfo.GetCHARKIND_ATTACKINFO() == null)
            return 0;

        return pkInfo.GetCHARKIND_ATTACKINFO().nWeaponType;
    }

    /// <summary>
    /// Does the same lookup as GetBaseSoldierWeaponType, using m_DemiGodKind.
    /// </summary>
    public int GetDemiGodSoldierWeaponType()
    {
        NrCharKindInfo pkDemiGodInfo = GetDemGodCharKindInfo();
        if (pkDemiGodInfo == null)
            return 0;

        if (pkDemiGodInfo.GetCHARKIND_ATTACKINFO() == null)
            return 0;

        return pkDemiGodInfo.GetCHARKIND_ATTACKINFO().nWeaponType;
    }

    /// <summary>
    /// Returns the job type with the same fallback to 0 as the weapon type getters.
    /// </summary>
    public byte GetBaseSoldierJobType()
    {
        NrCharKindInfo pkInfo = GetBaseCharKindInfo();
        if (pkInfo == null)
            return 0;

        if (pkInfo.GetCHARKIND_ATTACKINFO() == null)
            return 0;

        return pkInfo.GetCHARKIND_ATTACKINFO().nJobType;
    }

    /// <summary>
    /// This is the demi-god counterpart of GetBaseSoldierJobType.
    /// </summary>
    public byte GetDemiGodSoldierJobType()
    {
        NrCharKindInfo pkInfo = GetDemGodCharKindInfo();
        if (pkInfo == null)
            return 0;

        if (pkInfo.GetCHARKIND_ATTACKINFO() == null)
            return 0;

        return pkInfo.GetCHARKIND_ATTACKINFO().nJobType;
    }

    /// <summary>
    /// Looks the kind up again on every call, with no caching; the result can be null, and the
    /// getters above check for that.
    /// </summary>
    public NrCharKindInfo GetDemGodCharKindInfo()
    {
        return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_DemiGodKind);
    }

    public NrCharKindInfo GetBaseCharKindInfo()
    {
        return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_BaseKind);
    }

    public bool IsChangeDemiGod()
    {
        return m_byIsChangeDemiGod == (byte)1 ? true : false;
    }

}
