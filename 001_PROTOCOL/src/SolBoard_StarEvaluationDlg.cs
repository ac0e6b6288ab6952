/*
 * Lets the user rate a character with five stars, with the score kept in tenths of a star.
 * SetCharKind stores the character and shows the score it is given. Each star button sets the
 * score to its star number times 10, and OK sends the current score for that character and closes.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;

public class SolBoard_StarEvaluationDlg : Form
{
	/// <summary>
	/// Points per star: clicking the third star gives 30.
	/// </summary>
	private const int MAX_EVALUATION = 10;
	private Button m_btOk;
	private Label m_lbEvaluation;
	private Button m_btClose;
	private DrawTexture[] m_dtStar = new DrawTexture[5];
	private Button[] m_btStar = new Button[5];
	private int m_i32CharKind;
	private short m_i16Evaluation;
	public SolBoard_StarEvaluationDlg()
	{
	}
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/SolBoard/DLG_StarEvaluation", G_ID.SOLBOARD_EVALUATION_DLG, true);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}
	public override void SetComponent()
	{
		this.m_btClose = (base.GetControl("Button_Close") as Button);
		this.m_btClose.Click += new EZValueChangedDelegate(this.OnClickClose);
		this.m_btOk = (base.GetControl("BT_OK") as Button);
		this.m_btOk.Click += new EZValueChangedDelegate(this.OnClickOk);
		this.m_lbEvaluation = (base.GetControl("LB_Text1") as Label);
		for (int i = 0; i < 5; i++)
		{
			this.m_dtStar[i] = (base.GetControl(string.Format("DT_Star{0}", i + 1)) as DrawTexture);
			this.m_btStar[i] = (base.GetControl(string.Format("BT_Star{0}", i + 1)) as Button);
			// Each star button carries its 1-based star count as a short, unboxed again in
			// OnClickStar.
			this.m_btStar[i].data = (short)(i + 1);
			this.m_btStar[i].Click += new EZValueChangedDelegate(this.OnClickStar);
		}
	}
	public void SetCharKind(int i32CharKind, short evaluation)
	{
		this.m_i32CharKind = i32CharKind;
		this.SetEvaluation(evaluation);
	}
	public void SetEvaluation(short evaluation)
	{
		this.m_i16Evaluation = evaluation;
		float starScore = evaluation / 10f;
		string replaceText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref replaceText, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1041"),
			"count",
			string.Format("{0}", starScore)
		});
		this.m_lbEvaluation.Text = replaceText;
		// Star i is drawn full once the score reaches i+1 and half once it reaches i+0.5; 35 gives
		// 3.5, so stars 1 to 3 are full, star 4 is half and star 5 is hidden.
		for (int i = 0; i < this.m_dtStar.Length; i++)
		{
			if (starScore >= i + 1)
			{
				this.m_dtStar[i].SetTexture("Win_T_StarGage");
				this.m_dtStar[i].Visible = true;
			}
			else if (starScore >= i + 0.5)
			{
				this.m_dtStar[i].SetTexture("Win_T_StarGage2");
				this.m_dtStar[i].Visible = true;
			}
			else
			{
				this.m_dtStar[i].Visible = false;
			}
		}
	}
	/// <summary>
	/// Sends the current score, which is the one passed to SetCharKind when no star was clicked.
	/// </summary>
	public void OnClickOk(IUIObject obj)
	{
		GS_SOLBOARD_POINT_SET_REQ request = new GS_SOLBOARD_POINT_SET_REQ();
		request.i32CharKind = this.m_i32CharKind;
		request.i16Point = this.m_i16Evaluation;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_SOLBOARD_POINT_SET_REQ, request);
		base.Close();
	}
	public void OnClickStar(IUIObject obj)
	{
		// The cast needs Data to hold the boxed short set in SetComponent; the score becomes 10 to
		// 50.
		short starCount = (short)((IEZDragDrop)obj).Data;
		this.SetEvaluation((short)(starCount * MAX_EVALUATION));
	}
	public void OnClickClose(IUIObject obj)
	{
		base.Close();
	}
}
