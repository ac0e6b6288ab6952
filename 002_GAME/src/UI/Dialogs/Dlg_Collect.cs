using UnityForms;

/// <summary>
/// Shown while the player collects from a world object: the object's name, where it stands and whether an item can come of it.
/// </summary>
public class Dlg_Collect : Form
{
	private Label m_lbName;

	private Label m_lbPos;

	private CheckBox m_cbItem;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Etc/DLG_Collect", G_ID.COLLECT, false);
	}

	public override void SetComponent()
	{
		this.m_lbName = (base.GetControl("LB_Name") as Label);
		this.m_lbPos = (base.GetControl("LB_Pos") as Label);
		this.m_cbItem = (base.GetControl("CB_Item") as CheckBox);
		this.m_cbItem.SetEnabled(false);
	}

	public void CollectStart(int i32CharUnique, int i32PosX, int i32PosY, bool bItem)
	{
		NrCharBase kChar = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique((short)i32CharUnique);
		this.m_lbName.Text = (kChar == null || kChar.GetCharKindInfo() == null) ? string.Empty : kChar.GetCharKindInfo().GetName();
		this.m_lbPos.Text = string.Format("{0} {1}", i32PosX, i32PosY);
		this.m_cbItem.SetCheckState(bItem ? 1 : 0);
	}
}
