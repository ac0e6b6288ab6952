/*
 * Parses a whole table text once, in the constructor, into a list of Rows that enumeration walks
 * in file order. FromStream reads a stream to its end and hands the text to the same parsing. Each
 * Row keeps its split cells as strings and converts one cell on request through GetColumn, which
 * returns false rather than throwing on a bad or missing cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace TsLibs
{
	/// <summary>
	/// Reads one table file: tab-separated text, one row a line. The first line names the columns and
	/// is not a row; blank lines and lines starting with "//" are skipped.
	/// </summary>
	public class TsDataReader : IEnumerable<TsDataReader.Row>
	{
		public const char SEPARATOR = '\t';

		public const string COMMENT = "//";

		private List<TsDataReader.Row> m_kRows = new List<TsDataReader.Row>();

		public TsDataReader(string strText)
		{
			this.Parse(strText);
		}

		public static TsDataReader FromStream(Stream kStream)
		{
			// Without a BOM the text is read as UTF-8; with detection on, a BOM picks the
			// encoding. Disposing the reader also closes the stream.
			using (StreamReader kReader = new StreamReader(kStream, new UTF8Encoding(false), true))
			{
				return new TsDataReader(kReader.ReadToEnd());
			}
		}

		public int RowCount
		{
			get { return this.m_kRows.Count; }
		}

		private void Parse(string strText)
		{
			if (string.IsNullOrEmpty(strText))
			{
				return;
			}
			// A leading BOM is stripped so it does not stick to the first header name. Splitting
			// on '\n' and trimming '\r' per line handles both LF and CRLF files.
			string[] arrLine = strText.TrimStart('\uFEFF').Split('\n');
			bool bHeader = true;
			for (int i = 0; i < arrLine.Length; i++)
			{
				string strLine = arrLine[i].TrimEnd('\r');
				// Whitespace-only lines count as blank, and comments may be indented; skipped
				// lines never become the header.
				if (strLine.Trim().Length == 0 || strLine.TrimStart().StartsWith(COMMENT, StringComparison.Ordinal))
				{
					continue;
				}
				// Empty cells are kept, so "a\t\tb" gives three cells and later columns stay at
				// their index.
				string[] arrCell = strLine.Split(SEPARATOR);
				if (bHeader)
				{
					bHeader = false;
					continue;
				}
				this.m_kRows.Add(new TsDataReader.Row(arrCell, i + 1));
			}
		}

		public IEnumerator<TsDataReader.Row> GetEnumerator()
		{
			return this.m_kRows.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// One line of the table. GetColumn reads cell i into the value and returns false, leaving
		/// 0 / empty, when the row has no such column or the cell does not parse as the type.
		/// </summary>
		public class Row
		{
			private readonly string[] m_arrCell;

			public Row(string[] arrCell, int iLine)
			{
				this.m_arrCell = arrCell;
			}

			public int ColumnCount
			{
				get { return this.m_arrCell.Length; }
			}

			private string Cell(int i)
			{
				if (i < 0 || i >= this.m_arrCell.Length)
				{
					return null;
				}
				return this.m_arrCell[i];
			}

			private string Number(int i)
			{
				string strCell = this.Cell(i);
				return (strCell == null) ? null : strCell.Trim();
			}

			public bool GetColumn(int i, out string value)
			{
				string strCell = this.Cell(i);
				// An empty cell still returns true. The string cell is not trimmed, unlike the
				// numeric ones.
				value = (strCell == null) ? string.Empty : strCell;
				return strCell != null;
			}

			public bool GetColumn(int i, out int value)
			{
				// A missing column gives null, so TryParse returns false and 0. Integer style
				// allows a sign but no decimal point: " 42 " gives 42, while "1.0" fails.
				return int.TryParse(this.Number(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			}

			public bool GetColumn(int i, out uint value)
			{
				return uint.TryParse(this.Number(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			}

			public bool GetColumn(int i, out short value)
			{
				return short.TryParse(this.Number(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			}

			public bool GetColumn(int i, out ushort value)
			{
				return ushort.TryParse(this.Number(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			}

			public bool GetColumn(int i, out float value)
			{
				// "1.5e2" gives 150, while "1,5" fails.
				return float.TryParse(this.Number(i), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			}

			/// <summary>"1"/"0" or "true"/"false".</summary>
			public bool GetColumn(int i, out bool value)
			{
				string strCell = this.Number(i);
				int iValue;
				// The integer is tried first, so any nonzero number, such as "2" or "-1", reads as
				// true.
				if (int.TryParse(strCell, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
				{
					value = iValue != 0;
					return true;
				}
				return bool.TryParse(strCell, out value);
			}

			public bool GetColumn(int i, ref byte value)
			{
				// TryParse writes 0 on failure, so the caller's value is not kept: "300" overflows
				// a byte and leaves 0 with false.
				return byte.TryParse(this.Number(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			}

			public bool GetColumn(int i, ref sbyte value)
			{
				return sbyte.TryParse(this.Number(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			}

			public bool GetColumn(int i, ref long value)
			{
				return long.TryParse(this.Number(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			}
		}
	}
}
