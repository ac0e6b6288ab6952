/// <summary>
/// Bits of a soldier's common flag word (sub data SOL_SUBDATA_COMMONFLAG) that mark it as kept
/// from material use. The other bits the code tests by number: 1 locked, 2 injured, 4 died in
/// exploration, 16 knight, 32 costume hidden.
/// </summary>
public static class _ATB_COMMON
{
	public const long ATB_COMMON_SELL = 8L;
	public const long ATB_COMMON_NATURE_UPDATE = 64L;
}
