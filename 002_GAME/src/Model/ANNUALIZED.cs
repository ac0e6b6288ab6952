using System.Globalization;

/// <summary>
/// Numbers as the screens show them: digits grouped by thousands ("1,234,567").
/// </summary>
public class ANNUALIZED
{
	public static string Convert(long i64Value)
	{
		return i64Value.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
