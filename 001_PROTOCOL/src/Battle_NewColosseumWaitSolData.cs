/*
 * Holds the UI textures and the identifying values for one soldier slot, all set from outside
 * through properties. The slot's position is read and written through its background texture, and
 * UpdateDemiGodIcon restyles the slot from the stored demigod kind.
 */
using UnityEngine;
using UnityForms;

public class Battle_NewColosseumWaitSolData
{
	DrawTexture		m_dtCheck;
	DrawTexture		m_dtBackground;

	DrawTexture		m_dtDemiGodIcon;

	ItemTexture		m_itSoldier;

	long			m_i64SolID;
	long			m_i64CostumeUnique;
	int				m_i32BaseCharKind;
	int				m_i32DemiGodCharKind;

	byte			m_ui8Index = 0;

	public DrawTexture Check
	{
		get { return m_dtCheck; }
		set{ m_dtCheck = value; }
	}

	public DrawTexture Background
	{
		get { return m_dtBackground; }
		set{ m_dtBackground = value; }
	}

	public DrawTexture DemiGodIcon
	{
		get { return m_dtDemiGodIcon; }
		set{ m_dtDemiGodIcon = value; }
	}

	public ItemTexture Soldier
	{
		get { return m_itSoldier; }
		set{ m_itSoldier = value; }
	}

	public long SolID
	{
		get { return m_i64SolID; }
		set{ m_i64SolID = value; }
	}

	public long CostumeUnique
	{
		get { return m_i64CostumeUnique; }
		set{ m_i64CostumeUnique = value; }
	}

	public int BaseCharKind
	{
		get { return m_i32BaseCharKind; }
		set{ m_i32BaseCharKind = value; }
	}

	public int DemiGodCharKind
	{
		get { return m_i32DemiGodCharKind; }
		set{ m_i32DemiGodCharKind = value; }
	}

	public byte Index
	{
		get { return m_ui8Index; }
		set{ m_ui8Index = value; }
	}
	
	public Battle_NewColosseumWaitSolData()
	{

    }

	/// <summary>
	/// The background texture must be assigned before this or GetPosition is called, since both use
	/// its transform.
	/// </summary>
	public void SetPosition(Vector3 Pos)
	{
		m_dtBackground.transform.position = Pos;
	}

	public Vector3 GetPosition()
	{
		return m_dtBackground.transform.position;
	}

	public void UpdateDemiGodIcon()
	{

		UIBaseInfoLoader kUIBaseInfoLoader = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(m_i32DemiGodCharKind);

        // If no icon loader exists for the stored demigod kind, both the icon and the background
        // stay unchanged.
        if (kUIBaseInfoLoader == null)
            return;

		m_dtDemiGodIcon.SetTexture(kUIBaseInfoLoader);
		
		// This runs only after the icon is set, so the demigod frame appears only together with an
		// icon.
		m_dtBackground.SetTexture ("Win_I_DemigodFrame");
	}
}
