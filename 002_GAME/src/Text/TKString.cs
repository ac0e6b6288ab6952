using System;

/// <summary>
/// Packet strings: char[] fields are fixed-length UTF-16, ended by the first NUL (or the array's end).
/// </summary>
public static class TKString
{
	public static string NEWString(this char[] arrChar)
	{
		if (arrChar == null)
		{
			return string.Empty;
		}
		int iLength = Array.IndexOf(arrChar, '\0');
		if (iLength < 0)
		{
			iLength = arrChar.Length;
		}
		return new string(arrChar, 0, iLength);
	}

	/// <summary>
	/// Copies the string into the field, NUL-padded; it keeps at most Length - 1 characters so one NUL
	/// ends it. A null field gets an array just long enough for the string and its NUL.
	/// </summary>
	public static void StringChar(string strText, ref char[] arrChar)
	{
		if (strText == null)
		{
			strText = string.Empty;
		}
		if (arrChar == null)
		{
			arrChar = new char[strText.Length + 1];
		}
		Array.Clear(arrChar, 0, arrChar.Length);
		int iCount = Math.Min(strText.Length, arrChar.Length - 1);
		if (iCount > 0)
		{
			strText.CopyTo(0, arrChar, 0, iCount);
		}
	}

	public static int StringLength(string strText)
	{
		return (strText == null) ? 0 : strText.Length;
	}
}
