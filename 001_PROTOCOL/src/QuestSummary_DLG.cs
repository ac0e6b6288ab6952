/*
 * Dialog that shows scrollable quest summary text, centred over a half-opacity black backdrop; its
 * OK button closes it.
 */
using UnityEngine;
using UnityForms;

public class QuestSummary_DLG : Form
{
	private ScrollLabel m_slbQuestSummary;
	private Button m_btOK;
    
	public QuestSummary_DLG() : base()
	{
	}
    
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "QuestList/DLG_SkipQuest", G_ID.CONFIRM_INVALIDATION_QUEST_DLG, true);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}
    
	public override void SetComponent()
	{
		this.m_slbQuestSummary = (base.GetControl("ScrollLabel_ScrollLabel7") as ScrollLabel);
		this.m_btOK = (base.GetControl("Button_OK") as Button);
		this.m_btOK.AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
	}
    
	/// <summary>
	/// Needs SetComponent to have assigned the scroll label first; until then the field is null.
	/// </summary>
	public void SetScrollText(string strText)
	{
		this.m_slbQuestSummary.SetScrollLabel(strText);
	}
}
