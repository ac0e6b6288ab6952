//====================================================================================
// <summary>
// Kings War 정보
// </summary>
//====================================================================================
public class clKingsWarInfo
{
    /// <summary>
    /// Castle ID and castle grade for Kings War, held as public fields with no checks.
    /// </summary>
    public short    m_i16CastleID;
    public byte     m_nCastleGrade;
}
