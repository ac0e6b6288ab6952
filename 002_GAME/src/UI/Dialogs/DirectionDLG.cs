using UnityEngine;
using UnityForms;

/// <summary>
/// Plays the entry direction of a content (babel tower, abyss, myth raid, battle entry), then opens that content's window.
/// </summary>
public class DirectionDLG : Form
{
	public enum eDIRECTIONTYPE
	{
		eDIRECTION_BABEL,
		eDIRECTION_MYTHRAID,
		eDIRECTION_BATCHENTER
	}

	/// <summary>
	/// Callers also pass these as the numbers 1 and 2.
	/// </summary>
	public enum eDIRECTION_BABEL
	{
		BABEL_TOWER = 1,
		BABEL_ABYSS = 2
	}

	public enum eDIRECTION_MYTHRAID
	{
		MAIN_MYTHRAID_DIRECT
	}

	/// <summary>
	/// Seconds the direction plays before the content opens.
	/// </summary>
	private const float DIRECTION_TIME = 1f;

	private eDIRECTIONTYPE m_eType;

	private int m_nDetail;

	private float m_fEndTime;

	private bool m_bPlaying;

	private Label m_lbDirection;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Direction/DLG_Direction", G_ID.DIRECTION_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbDirection = (base.GetControl("LB_Direction") as Label);
		(base.GetControl("BT_Skip") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSkip));
	}

	/// <summary>
	/// nDetail picks the direction within the type (eDIRECTION_BABEL, eDIRECTION_MYTHRAID).
	/// </summary>
	public void ShowDirection(eDIRECTIONTYPE eType, int nDetail)
	{
		this.m_eType = eType;
		this.m_nDetail = nDetail;
		this.m_fEndTime = Time.time + DIRECTION_TIME;
		this.m_bPlaying = true;
		this.m_lbDirection.Text = GetDirectionText(eType, nDetail);
	}

	/// <summary>
	/// Where the direction leads: the tower's floor (the one last entered), the abyss floor to
	/// challenge, the myth raid or the line-up.
	/// </summary>
	private static string GetDirectionText(eDIRECTIONTYPE eType, int nDetail)
	{
		NrTextMgr kTexts = NrTSingleton<NrTextMgr>.Instance;
		string strText = string.Empty;
		switch (eType)
		{
		case eDIRECTIONTYPE.eDIRECTION_BABEL:
			if (nDetail == (int)eDIRECTION_BABEL.BABEL_ABYSS)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, kTexts.GetTextFromInterface("4694"), "floor", NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.BabelAbyssClearFloor + 1);
			}
			else
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, kTexts.GetTextFromInterface("833"), "floor", Mathf.Max(1, NrTSingleton<BabelTowerManager>.Instance.GetEnterFloor()));
			}
			break;
		case eDIRECTIONTYPE.eDIRECTION_MYTHRAID:
			strText = kTexts.GetTextFromInterface("3151");
			break;
		case eDIRECTIONTYPE.eDIRECTION_BATCHENTER:
			strText = kTexts.GetTextFromInterface("3955");
			break;
		}
		return strText;
	}

	public override void Update()
	{
		if (this.m_bPlaying && Time.time >= this.m_fEndTime)
		{
			this.EndDirection();
		}
	}

	private void OnClickSkip(IUIObject obj)
	{
		this.EndDirection();
	}

	/// <summary>
	/// The battle entry direction gives the hidden soldier placement window back.
	/// </summary>
	private void EndDirection()
	{
		this.m_bPlaying = false;
		this.Close();
		switch (this.m_eType)
		{
		case eDIRECTIONTYPE.eDIRECTION_BABEL:
			if (this.m_nDetail == (int)eDIRECTION_BABEL.BABEL_ABYSS)
			{
				BabelAbyss_MainDlg kAbyssDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELABYSS_MAIN_DLG) as BabelAbyss_MainDlg;
				if (kAbyssDlg != null)
				{
					kAbyssDlg.SetInfo();
				}
			}
			else
			{
				NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_MAIN_DLG);
			}
			break;
		case eDIRECTIONTYPE.eDIRECTION_MYTHRAID:
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MYTHRAID_MODESELETE_DLG);
			break;
		case eDIRECTIONTYPE.eDIRECTION_BATCHENTER:
		{
			Form kBatchDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_BATCH_DLG);
			if (kBatchDlg != null)
			{
				kBatchDlg.Show();
			}
			break;
		}
		}
	}
}
