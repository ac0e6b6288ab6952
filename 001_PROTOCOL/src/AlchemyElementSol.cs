/*
 * Holds one ingredient slot of an alchemy screen. SetInit stores a required character kind, grade
 * and level and shows the slot as empty. SetElementSolInfo or SetElementSpecialSolInfo then offers
 * a candidate soldier to DemigodManager. On acceptance the slot keeps that soldier and shows its
 * portrait, name and legend frame, and ElementOK turns true. The limit fields feed the normal
 * check, so SetInit has to run before a candidate is offered.
 */
using UnityForms;

public class AlchemyElementSol
{
	public Label m_lbElementSoldierName;

	public DrawTexture m_dtFrame;

	public DrawTexture m_dtElementSoldierIMG;

	public DrawTexture m_dtElementSolNameBG1;

	public DrawTexture m_dtElementSolNameBG2;

	private NkSoldierInfo m_kElementSolInfo;

	private int m_i32LimitCharKind;

	private short m_i16LimitLevel;

	private byte m_i8LimitGrade;

	private bool m_bIsSpecialSoldier;

	/// <summary>
	/// True only after a candidate passed the DemigodManager check; both SetInit overloads and
	/// every rejection set it back to false.
	/// </summary>
	private bool m_bElementOK;

	public bool ElementOK
	{
		get
		{
			return m_bElementOK;
		}
	}

	public AlchemyElementSol()
	{
		m_dtElementSoldierIMG = null;
		m_lbElementSoldierName = null;
		m_dtElementSolNameBG1 = null;
		m_dtElementSolNameBG2 = null;
		m_kElementSolInfo = null;
		m_i32LimitCharKind = 0;
		m_i8LimitGrade = 0;
		m_i16LimitLevel = 0;
		m_bElementOK = false;
	}

	public void SetSlotVisible(bool Visible)
	{
		m_dtElementSoldierIMG.Visible = Visible;
		m_lbElementSoldierName.Visible = Visible;
		m_dtElementSolNameBG1.Visible = Visible;
		m_dtElementSolNameBG2.Visible = Visible;
	}

	/// <summary>
	/// Takes the requirement from an element entry and stores the grade as rank minus one, so an
	/// Element_Rank of 3 gives a limit grade of 2.
	/// </summary>
	public void SetInit(ELEMENT_CHAR kElementChar, NkSoldierInfo kSolInfo)
	{
		m_kElementSolInfo = kSolInfo;
		// A missing entry or a kind of zero or less hides the slot and leaves the stored limit
		// fields as they were.
		if (kElementChar == null || kElementChar.GetCharCharKind() <= 0)
		{
			SetSlotVisible(Visible: false);
		}
		else
		{
			SetSlotVisible(Visible: true);
			m_i32LimitCharKind = kElementChar.GetCharCharKind();
			m_i8LimitGrade = (byte)(kElementChar.Element_Rank - 1);
			// The image shows the empty placeholder while the label names the required kind, so
			// the slot reads as a requirement until a soldier is accepted.
			m_dtElementSoldierIMG.DeleteMat();
			m_dtElementSoldierIMG.SetTexture("Win_T_ItemEmpty");
			m_lbElementSoldierName.SetText(NrTSingleton<NrCharKindInfoManager>.Instance.GetName(kElementChar.GetCharCharKind()));
		}

		m_bElementOK = false;
	}

	/// <summary>
	/// Unlike the other overload, the grade is stored exactly as passed, with no rank-minus-one
	/// step.
	/// </summary>
	public void SetInit(int i32CharKind, byte i8Grade, short i16Level, NkSoldierInfo kSolInfo)
	{
		m_kElementSolInfo = kSolInfo;
		if (i32CharKind <= 0)
		{
			SetSlotVisible(Visible: false);
		}
		else
		{
			SetSlotVisible(Visible: true);
			m_i8LimitGrade = i8Grade;
			m_i16LimitLevel = i16Level;
			m_i32LimitCharKind = i32CharKind;
			m_dtElementSoldierIMG.DeleteMat();
			m_dtElementSoldierIMG.SetTexture("Win_T_ItemEmpty");
			m_lbElementSoldierName.SetText(NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32CharKind));
		}

		m_bElementOK = false;
		m_bIsSpecialSoldier = false;
	}

	/// <summary>
	/// The check uses the limits stored by SetInit; on success the portrait is drawn here and
	/// UpdateControl then sets the name and frame.
	/// </summary>
	public void SetElementSolInfo(eALCHEMY_TYPE eType, NkSoldierInfo kSolInfo)
	{
		// On rejection the stored soldier and ElementOK are cleared, and the slot shows its empty
		// state.
		if (!NrTSingleton<DemigodManager>.Instance.Enable_AlchemyElementSoldier(eType, kSolInfo, m_i32LimitCharKind, m_i8LimitGrade, m_i16LimitLevel))
		{
			m_kElementSolInfo = null;
			m_bElementOK = false;
			m_bIsSpecialSoldier = false;
			m_dtElementSoldierIMG.DeleteMat();
			m_dtElementSoldierIMG.SetTexture("Win_T_ItemEmpty");
			m_lbElementSoldierName.SetText(NrTSingleton<NrCharKindInfoManager>.Instance.GetName(m_i32LimitCharKind));
			return;
		}

		m_bElementOK = true;
		m_bIsSpecialSoldier = false;
		m_kElementSolInfo = kSolInfo;
		m_dtElementSoldierIMG.SetTexture(eCharImageType.SMALL, kSolInfo.GetCharKind(), kSolInfo.GetGrade(), string.Empty);
		UpdateControl(kSolInfo);
	}

	/// <summary>
	/// This check takes no kind, grade or level limits; a rejection clears the stored soldier and
	/// flags but leaves the images as they are.
	/// </summary>
	public void SetElementSpecialSolInfo(eALCHEMY_TYPE eType, NkSoldierInfo kSolInfo)
	{
		if (!NrTSingleton<DemigodManager>.Instance.Enable_AlchemySpecialElementSoldier(eType, kSolInfo))
		{
			m_kElementSolInfo = null;
			m_bElementOK = false;
			m_bIsSpecialSoldier = false;
			return;
		}

		m_bElementOK = true;
		m_bIsSpecialSoldier = true;
		m_kElementSolInfo = kSolInfo;
		m_dtElementSoldierIMG.SetTexture(eCharImageType.SMALL, kSolInfo.GetCharKind(), kSolInfo.GetGrade(), string.Empty);
		UpdateControl(kSolInfo);
	}

	public bool IsSpecialSoldier()
	{
		return m_bIsSpecialSoldier;
	}

	public NkSoldierInfo GetElementSolInfo()
	{
		return m_kElementSolInfo;
	}

	/// <summary>
	/// Returns 0 while no soldier is stored, so callers can read 0 as an empty slot.
	/// </summary>
	public long GetElementSolID()
	{
		if (m_kElementSolInfo == null)
		{
			return 0L;
		}

		return m_kElementSolInfo.GetSolID();
	}

	/// <summary>
	/// The frame is replaced only when a legend frame exists for the kind and grade; otherwise
	/// m_dtFrame keeps its previous texture.
	/// </summary>
	private void UpdateControl(NkSoldierInfo kSolInfo)
	{
		if (kSolInfo == null)
		{
			return;
		}

		int charKind = kSolInfo.GetCharKind();
		int grade = kSolInfo.GetGrade();
		m_lbElementSoldierName.SetText(NrTSingleton<NrCharKindInfoManager>.Instance.GetName(charKind));
		UIBaseInfoLoader legendFrame = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendFrame(charKind, grade);
		if (legendFrame != null)
		{
			m_dtFrame.SetTexture(legendFrame);
		}
	}
}
