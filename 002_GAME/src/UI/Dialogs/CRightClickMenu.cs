using System;
using UnityEngine;

/// <summary>
/// The small menu that opens over a clicked row (e.g. a ranker in the statistics lists): it
/// remembers whose row it is for, its kind and where it is drawn, until it is closed.
/// </summary>
public class CRightClickMenu
{
	public enum CLOSEOPTION
	{
		CLICK,
		ALL
	}

	public enum KIND
	{
		NONE,
		RANK_CLICK
	}

	public enum TYPE
	{
		NONE,
		SIMPLE_SECTION_1
	}

	private bool m_bOpen;

	public long PersonID { get; private set; }

	public int CharKind { get; private set; }

	public string CharName { get; private set; }

	public KIND Kind { get; private set; }

	public TYPE MenuType { get; private set; }

	public Rect WindowRect { get; private set; }

	public bool IsOpen()
	{
		return this.m_bOpen;
	}

	/// <summary>
	/// Opens the menu for one character. Returns false when no character is given.
	/// </summary>
	public bool CreateUI(long personID, int charKind, string charName, KIND kind, TYPE type, bool bWebOnly)
	{
		if (personID == 0L && string.IsNullOrEmpty(charName))
		{
			return false;
		}
		this.PersonID = personID;
		this.CharKind = charKind;
		this.CharName = charName;
		this.Kind = kind;
		this.MenuType = type;
		this.m_bOpen = true;
		return true;
	}

	public void SetWindowRect(Rect rect)
	{
		this.WindowRect = rect;
	}

	public void CloseUI(CLOSEOPTION option)
	{
		this.m_bOpen = false;
		this.PersonID = 0L;
		this.CharName = null;
		this.Kind = KIND.NONE;
	}
}
