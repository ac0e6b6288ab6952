/// <summary>Services that live for the whole run.</summary>
public static class TsImmortal
{
	public static readonly TsBundle.Service bundleService = new TsBundle.Service();
}
