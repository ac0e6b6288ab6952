// Stands in for NLibCs.NDataReader, the NLib text reader: a text is read line by line, each line's
// columns split at tabs.
using System;
using System.Collections.Generic;

namespace NLibCs
{
	public class NDataReader
	{
		public class Row
		{
			private readonly string[] m_strColumns;

			public Row(string strLine)
			{
				m_strColumns = strLine.Split('\t');
			}

			/// <summary>Empty for a column past the line's end.</summary>
			public string GetColumn(int iIndex)
			{
				if (iIndex < 0 || iIndex >= m_strColumns.Length)
				{
					return string.Empty;
				}
				return m_strColumns[iIndex];
			}
		}

		private readonly List<Row> m_kRows = new List<Row>();
		private int m_iCurrent;

		/// <summary>False for a null text.</summary>
		public bool LoadFrom(string strText)
		{
			m_kRows.Clear();
			m_iCurrent = 0;
			if (strText == null)
			{
				return false;
			}
			string[] strLines = strText.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
			int iCount = strLines.Length;
			// A text ending in a line break has no line after it.
			if (iCount > 0 && strLines[iCount - 1].Length == 0)
			{
				iCount--;
			}
			for (int i = 0; i < iCount; i++)
			{
				m_kRows.Add(new Row(strLines[i]));
			}
			return true;
		}

		public void FirstLine()
		{
			m_iCurrent = 0;
		}

		public void NextLine()
		{
			if (m_iCurrent < m_kRows.Count)
			{
				m_iCurrent++;
			}
		}

		public bool IsEOF()
		{
			return m_iCurrent >= m_kRows.Count;
		}

		/// <summary>Null past the last line.</summary>
		public Row GetCurrentRow()
		{
			return IsEOF() ? null : m_kRows[m_iCurrent];
		}
	}
}
