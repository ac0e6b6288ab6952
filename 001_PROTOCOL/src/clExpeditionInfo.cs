using UnityEngine;

/// <summary>
/// The grade holds the enum's zero value until a caller assigns it.
/// </summary>
public class clExpeditionInfo
{
    // 리그 등급
    public GAME.eEXPEDITION_GRADE m_eExpeditionGrade;
    // 원정지 정보
    public int ExpeditionCreateDataID;
}
