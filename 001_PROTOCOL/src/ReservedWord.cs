/*
 * Holds one reserved word row: its text from column 0 and an integer value from column 1.
 */
using TsLibs;

public class ReservedWord
{
	public string		text;
	public int			value;

	public ReservedWord()
	{
		text = string.Empty;
	}

	public void SetData(TsDataReader.Row row)
	{
		int i32StructPos = 0;
		row.GetColumn(i32StructPos++, out text);
		row.GetColumn(i32StructPos++, out value);
	}
}
