/*
 * SetMinMax and SetNum keep m_lNum inside [m_lMin, m_lMax] and mirror it in the label. Each digit
 * press appends to the number, Clear and Max jump to the bounds, and OK runs the OK callback
 * before closing. OnClose runs the close callback with its own parameter.
 */
using System;
using UnityForms;

/// <summary>
/// A number pad: digit buttons build a number within [min, max]; OK hands it to the callback.
/// </summary>
public class InputNumberDlg : Form
{
	private Label m_lbNum;

	private long m_lNum;

	private long m_lMin;

	/// <summary>
	/// Starts at long.MaxValue, so the pad has no upper bound until SetMinMax is called.
	/// </summary>
	private long m_lMax = long.MaxValue;

	private Action<InputNumberDlg, object> m_OkCallback;

	private object m_OkParam;

	private Action<InputNumberDlg, object> m_CloseCallback;

	private object m_CloseParam;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Message/DLG_InputNumber", G_ID.INPUTNUMBER_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbNum = base.GetControl("LB_Num") as Label;
		for (int i = 0; i <= 9; i++)
		{
			Button digit = base.GetControl("BT_Num" + i) as Button;
			digit.Data = i;
			digit.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickDigit));
		}
		(base.GetControl("BT_Clear") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickClear));
		(base.GetControl("BT_Max") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMax));
		(base.GetControl("BT_OK") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOK));
		(base.GetControl("BT_Cancel") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
		base.SetScreenCenter();
	}

	public void SetCallback(Action<InputNumberDlg, object> okCallback, object okParam, Action<InputNumberDlg, object> closeCallback, object closeParam = null)
	{
		this.m_OkCallback = okCallback;
		this.m_OkParam = okParam;
		this.m_CloseCallback = closeCallback;
		this.m_CloseParam = closeParam;
	}

	public void SetMinMax(long min, long max)
	{
		this.m_lMin = min;
		this.m_lMax = max;
		// Clamps the current number again to the new bounds; 500 becomes 100 when max drops to
		// 100.
		this.SetNum(this.m_lNum);
	}

	public void SetNum(long num)
	{
		// Math.Max is applied last, so if min is above max the result is min.
		this.m_lNum = Math.Max(this.m_lMin, Math.Min(this.m_lMax, num));
		this.m_lbNum.Text = this.m_lNum.ToString();
	}

	/// <summary>
	/// The number as typed so far (the pad starts from it).
	/// </summary>
	public void SetInputNum(long num)
	{
		this.SetNum(num);
	}

	public long GetNum()
	{
		return this.m_lNum;
	}

	private void OnClickDigit(IUIObject obj)
	{
		// Data holds the boxed int set in SetComponent, so it is unboxed as int before it is
		// widened to long.
		long digit = (int)obj.Data;
		long next = this.m_lNum * 10L + digit;
		// A digit that would pass max, or overflow into a negative value, sets max instead. With
		// max 250, pressing 3 after 30 gives 303, so 250 is shown.
		this.SetNum((next > this.m_lMax || next < 0L) ? this.m_lMax : next);
	}

	private void OnClickClear(IUIObject obj)
	{
		this.SetNum(this.m_lMin);
	}

	private void OnClickMax(IUIObject obj)
	{
		this.SetNum(this.m_lMax);
	}

	private void OnClickOK(IUIObject obj)
	{
		if (this.m_OkCallback != null)
		{
			// The dialog passes itself, so the callback can read the chosen number through GetNum.
			this.m_OkCallback(this, this.m_OkParam);
		}
		this.Close();
	}

	private void OnClickCancel(IUIObject obj)
	{
		this.Close();
	}

	public override void OnClose()
	{
		if (this.m_CloseCallback != null)
		{
			this.m_CloseCallback(this, this.m_CloseParam);
		}
	}
}
