/*
 * A battle speed dialog that steps Unity's Time.timeScale between 0.5 and 3.0 with two buttons.
 * Each click sends the new speed in a speed request. SetBattleSpeedAck applies a speed it is
 * given, derives Battle.PlayAddRate from it and shows the speed label. The label stays hidden
 * until that call. SetComponent sends an initial request with 0.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL.GAME;

public class Battle_arena_speedplay : Form
{
	UnityForms.Button m_btReduce;
	UnityForms.Button m_btAccel;
	UnityForms.Label m_lbSpeed;
	float m_fSpeed = 1;

	public float Speed
	{
		set
		{
			m_fSpeed = value;
		}
		get
		{
			return m_fSpeed;
		}
	}

	public Battle_arena_speedplay()
		: base()
	{
	}

	public override void InitializeComponent()
	{
		UIBaseFileManager uiFileMgr = NrTSingleton<UIBaseFileManager>.Instance;
		Scale = true;

		UnityForms.Form kForm = (UnityForms.Form)this;
		uiFileMgr.LoadFileAll(ref kForm, "Battle/DLG_Battle_arena_speedplay", G_ID.BATTLE_ARENA_SPEED, false);

		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
	}

	public override void SetComponent()
	{
		m_btReduce = GetControl("btn_reduce") as UnityForms.Button;
		m_btReduce.Click += new EZValueChangedDelegate(OnClickReduce);
		m_btAccel = GetControl("btn_accel") as UnityForms.Button;
		m_btAccel.Click += new EZValueChangedDelegate(OnClickAccel);
		m_lbSpeed = GetControl("Label_speed") as UnityForms.Label;
		m_lbSpeed.Visible = false;

		// The initial request carries 0, while the buttons send the absolute time scale.
		SendBattleSpeedReq(0);

		_SetDialogPos();
	}

	public override void InitData()
	{
		_SetDialogPos();
	}

	public void _SetDialogPos()
	{
		SetLocation(0, 0);
	}

	public override void ChangedResolution()
	{
		_SetDialogPos();
	}

	public void SendBattleSpeedReq(float Speed)
	{
		GS_BATTLE_SPEED_REQ req = new GS_BATTLE_SPEED_REQ();
		req.fAddBattleSpeedRate = Speed;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_SPEED_REQ, req);
	}
	public void SetBattleSpeedAck(float Speed)
	{
		Time.timeScale = Speed;
		// PlayAddRate is the rate above normal speed, so a speed of 2.0 gives 1.0.
		Battle.PlayAddRate = Time.timeScale - 1;
		m_fSpeed = Time.timeScale;
		string kStr = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStr, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("177"), "count", Time.timeScale.ToString("f1") });
		m_lbSpeed.SetText(kStr);
		m_lbSpeed.Visible = true;
	}

	public void OnClickReduce(IUIObject obj)
	{
		// The scale is changed and clamped locally before the request is sent, so 1.0 drops to 0.5
		// and stays there.
		Time.timeScale -= 0.5f;
		if (Time.timeScale <= 0.5f)
		{
			Time.timeScale = 0.5f;
		}
		m_fSpeed = Time.timeScale;
		string kStr = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStr, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("177"), "count", Time.timeScale.ToString("f1") });
		m_lbSpeed.SetText(kStr);
		SendBattleSpeedReq(m_fSpeed);
	}

	public void OnClickAccel(IUIObject obj)
	{
		// The upper clamp keeps 2.5 plus 0.5 at 3.0 on every further click.
		Time.timeScale += 0.5f;
		if (Time.timeScale >= 3.0f)
		{
			Time.timeScale = 3.0f;
		}
		m_fSpeed = Time.timeScale;
		string kStr = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStr, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("177"), "count", Time.timeScale.ToString("f1") });
		m_lbSpeed.SetText(kStr);

		SendBattleSpeedReq(m_fSpeed);
	}
}
