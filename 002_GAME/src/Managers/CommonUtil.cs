using System;
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The language drop-down of the download screen: the languages the server allows (all of them
/// when it sends no list), each item keyed by its LANG_TYPE.
/// </summary>
public class CommonUtil
{
	private List<LANG_TYPE> m_lstLang = new List<LANG_TYPE>();

	private CommonUtil()
	{
	}

	public void SetMultiLangDDL(ref DropDownList kDDL, EZValueChangedDelegate kOnChange)
	{
		m_lstLang.Clear();
		long[] arAllowed = NrTSingleton<ContentsLimitManager>.Instance.GetLanguageList();
		foreach (LANG_TYPE eLang in Enum.GetValues(typeof(LANG_TYPE)))
		{
			if (arAllowed != null && Array.IndexOf(arAllowed, (long)eLang) < 0)
			{
				continue;
			}
			m_lstLang.Add(eLang);
		}

		kDDL.Clear();
		foreach (LANG_TYPE eLang in m_lstLang)
		{
			kDDL.AddItem(eLang.ToString(), (int)eLang);
		}
		kDDL.AddValueChangedDelegate(kOnChange);
		kDDL.RepositionItems();
	}

	/// <summary>The drop-down index of a language given by its LANG_TYPE name, 0 when it is not listed.</summary>
	public int GetLangIndex(string strLangType)
	{
		for (int i = 0; i < m_lstLang.Count; i++)
		{
			if (m_lstLang[i].ToString() == strLangType)
			{
				return i;
			}
		}
		return 0;
	}
}
