using System;
using System.Collections.Generic;

/// <summary>
/// Code text to enum value, e.g. a constant's name in a table file. An unknown code gives -1 cast to
/// the enum, which every range check of the callers turns away.
/// </summary>
public class NkValueParse<T> where T : struct, Enum
{
	private Dictionary<string, T> m_kCodeValue = new Dictionary<string, T>();

	private List<string> m_kKeys = new List<string>();

	public void InsertCodeValue(string strCode, T value)
	{
		if (!this.m_kCodeValue.ContainsKey(strCode))
		{
			this.m_kKeys.Add(strCode);
		}
		this.m_kCodeValue[strCode] = value;
	}

	public T GetValue(string strCode)
	{
		T value;
		if (strCode != null && this.m_kCodeValue.TryGetValue(strCode, out value))
		{
			return value;
		}
		return (T)Enum.ToObject(typeof(T), -1);
	}

	/// <summary>The codes in the order they were inserted.</summary>
	public string[] GetKeys()
	{
		return this.m_kKeys.ToArray();
	}
}
