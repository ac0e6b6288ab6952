using UnityForms;

/// <summary>
/// The game guide: a row per guide waiting in GameGuideManager with the guide's line; the row's
/// button runs the guide (ExcuteGameGuide) and closes the window.
/// </summary>
public class GameGuideDlg : Form
{
	private NewListBox m_nlbGuide;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "GameGuide/DLG_GameGuide", G_ID.GAMEGUIDE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbGuide = (base.GetControl("NLB_Guide") as NewListBox);
		base.SetScreenCenter();
	}

	/// <summary>
	/// Each opening shows the guides waiting now.
	/// </summary>
	public override void Show()
	{
		this.m_nlbGuide.Clear();
		foreach (GameGuideType eType in NrTSingleton<GameGuideManager>.Instance.GetReadyGuide())
		{
			GameGuideInfo kGuide = NrTSingleton<GameGuideManager>.Instance.GetGuide(eType);
			NewListItem item = new NewListItem(2, true, string.Empty);
			item.SetListItemData(0, kGuide.GetGameGuideText());
			item.SetListItemData(1, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("109"), kGuide, new EZValueChangedDelegate(this.OnClickGuide), null, true, SpriteText.Font_Effect.NONE);
			this.m_nlbGuide.Add(item);
		}
		this.m_nlbGuide.RepositionItems();
		base.Show();
	}

	private void OnClickGuide(IUIObject obj)
	{
		GameGuideInfo kGuide = obj.Data as GameGuideInfo;
		this.Close();
		if (kGuide != null)
		{
			kGuide.ExcuteGameGuide();
		}
	}
}
