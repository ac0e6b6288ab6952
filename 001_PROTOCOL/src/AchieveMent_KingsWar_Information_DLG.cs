/*
 * Loads a dialog layout, fills its label with an interface text entry and closes itself when the
 * cancel button fires.
 */
using UnityEngine;
using UnityForms;

public class AchieveMent_KingsWar_Information_DLG : Form
{
    Button m_btnClose;
    Label m_lbInformation;
    public AchieveMent_KingsWar_Information_DLG() { }
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "AchieveMent/DLG_Kings_buff", G_ID.ACHIEVEMENT_KINGSWAR_DLG, true);
    }
    public override void SetComponent()
    {
        this.ShowBlackBG(0.5f);
        SetScreenCenter();

        m_lbInformation = GetControl("Label15") as Label;
        m_lbInformation.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5213");

        m_btnClose = GetControl("Button_cancel") as Button;
        m_btnClose.AddValueChangedDelegate(OnClickClose);
    }
    void OnClickClose(IUIObject _Obj)
    {
        // Closes by the same G_ID the layout was loaded under in InitializeComponent, so the two
        // IDs must stay matched.
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ACHIEVEMENT_KINGSWAR_DLG);
    }
}
