/*
 * Collects names through AddGiveMember and, when SetInfo is called, shows them all in one label as
 * bracketed entries each followed by a space, so the names A and B read "[A] [B] "; the form opens
 * top-most and centered.
 */
using System.Collections.Generic;
using UnityForms;

public class NewGuild_InvenLog_Sub_Dlg : Form
{
	private Label m_lbGiveMember;

	private List<string> m_listGiveMember = new List<string>();

	public override void InitializeComponent()
	{
		this.m_FormPath = "NewGuild/Agit/DLG_NewGuild_invenlog_sub";
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(this, this.m_FormPath, G_ID.NEWGUILD_INVENLOG_SUB_DLG, false, true);
		this.TopMost = true;
		this.ShowBlackBG(0.5f);
		this.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_lbGiveMember = (base.GetControl("LB_givemember") as Label);
	}

	public void AddGiveMember(string name)
	{
		this.m_listGiveMember.Add(name);
	}

	public void SetInfo()
	{
		string text = string.Empty;
		for (int i = 0; i < this.m_listGiveMember.Count; i++)
		{
			text = text + "[" + this.m_listGiveMember[i] + "] ";
		}
		this.m_lbGiveMember.SetText(text);
	}
}
