/*
 * Checks the table and text layer. A table loaded through TableDataLoad must be reachable both
 * through its own manager and through NrBaseTableManager by its key string. Interface texts get
 * named parameters filled through CTextParser. TsDataReader skips comment and blank lines and
 * reports missing or unparsable cells by returning false. The last test pins how a string is
 * packed into a fixed char array for packets.
 */
using TsLibs;
using Xunit;

public class TableTests
{
	[Fact]
	public void AFirstCommitTableLoadsAndItsManagerGivesTheRowBack()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableMythEvolution()));

		MYTH_EVOLUTION kData = NrTSingleton<NrTableMyth_EvolutionManager>.Instance.GetMyth_EvolutionSeason(1);
		Assert.NotNull(kData);
		Assert.Equal(10, kData.m_i32SpendItemNum1);
		// Same, not Equal: the manager's season 1 row and the base manager's resource keyed "1"
		// must be one object, so the season number is the resource key in string form.
		Assert.Same(kData, NrTSingleton<NrBaseTableManager>.Instance.GetResource<MYTH_EVOLUTION>("1"));
	}

	[Fact]
	public void ATextComesBackWithItsParameterFilled()
	{
		NrTextMgr kTextMgr = NrTSingleton<NrTextMgr>.Instance;
		NrTableBase kTable = new NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE, kTextMgr.GetTextFilePath(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE));
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(kTable));

		string strText = string.Empty;
		// The loaded interface text 571 must become exactly x7 once Count is filled with 7.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, kTextMgr.GetTextFromInterface("571"), "Count", 7);
		Assert.Equal("x7", strText);
		// An unknown key gives an empty string rather than null.
		Assert.Equal(string.Empty, kTextMgr.GetTextFromInterface("no such key"));
	}

	[Fact]
	public void TheStartLoadsEveryListedTable()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
	}

	[Fact]
	public void HeaderCommentsAndBlankLinesAreNoRows()
	{
		// The input is a header line A and B, a // comment line, an empty line, then one data row.
		// Only the data row counts, and columns are zero-based, so column 1 of 1 and x is x.
		TsDataReader kReader = new TsDataReader("A\tB\r\n// note\r\n\r\n1\tx\r\n");
		Assert.Equal(1, kReader.RowCount);
		foreach (TsDataReader.Row kRow in kReader)
		{
			string strValue;
			Assert.True(kRow.GetColumn(1, out strValue));
			Assert.Equal("x", strValue);
		}
	}

	[Fact]
	public void AMissingOrBadCellReadsAsZeroAndSaysSo()
	{
		// Header only plus one row holding the single cell abc: column 0 is not a number and
		// column 3 does not exist.
		foreach (TsDataReader.Row kRow in new TsDataReader("A\tB\nabc"))
		{
			int iValue = 5;
			string strValue;
			// The failed read still sets the out value, so iValue goes from 5 to 0; the failed
			// string read gives an empty string.
			Assert.False(kRow.GetColumn(0, out iValue));
			Assert.Equal(0, iValue);
			Assert.False(kRow.GetColumn(3, out strValue));
			Assert.Equal(string.Empty, strValue);
		}
	}

	[Fact]
	public void ParameterNamesMatchWholeAndCaseSensitive()
	{
		string strText = string.Empty;
		// {count1} is not read as {count} followed by 1, and {Count} is left as it is because
		// names compare case-sensitively.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, "{count}/{count1} {Count}", "count", 1, "count1", 2);
		Assert.Equal("1/2 {Count}", strText);
	}

	[Fact]
	public void PacketStringsStopAtTheFirstNulAndKeepOneForIt()
	{
		char[] arrName = new char[4];
		// The array holds four chars, so only abc fits and the last slot keeps the terminating NUL
		// that NEWString stops at.
		TKString.StringChar("abcdef", ref arrName);
		Assert.Equal("abc", TKString.NEWString(arrName));
		Assert.Equal('\0', arrName[3]);
	}
}
