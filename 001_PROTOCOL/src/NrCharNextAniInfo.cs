/// <summary>
/// Pairs the character animation type to play next with a flag saying whether to blend into it.
/// </summary>
public class NrCharNextAniInfo
{
    public GAME.eCharAnimationType eAnimationType;      // 애니메이션 타입
	public bool bBlend;									// 애니메이션 블렌딩 여부

	public NrCharNextAniInfo(GAME.eCharAnimationType anitype, bool blend)
    {
        this.eAnimationType = anitype;
        this.bBlend = blend;
    }
}
