/*
 * Shows a dialog of four check boxes and stores them as one number in the character's spam-post
 * limit sub-data. SetComponent decodes the stored number into the boxes, and Click_OK encodes the
 * boxes back into a number. Click_OK saves that number locally and sends it to the server. Each
 * box owns one decimal place value: 1, 10, 100 or 1000.
 */
using PROTOCOL;
using UnityEngine;
using UnityForms;

public class PostSpam_Dlg : Form
{
    /// <summary>
    /// Indexed by place value: index 0 is the ones digit and index 3 the thousands digit, in the
    /// order SetComponent fills them.
    /// </summary>
    private CheckBox[] checkBoxOption = new CheckBox[4];
    private bool bFirst = true;

    public override void InitializeComponent()
    {
        Form kForm = this;
        base.Scale = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref kForm, "Post/Dlg_SpamPost", G_ID.POST_SPAM_DLG, true);
        if (NrTSingleton<NrPlatform>.Instance.IsMobile)
        {
            base.ShowBlackBG(0.5f);
        }
    }

    private void Click_CANCEL(IUIObject Obj)
    {
        base.CloseNow();
    }

    private void Click_OK(IUIObject Obj)
    {
        // Each unchecked box adds its place value and each checked box adds nothing. For example,
        // with only boxes 1 and 3 unchecked the sum is 10 + 1000 = 1010.
        long nLimSpamPost = 0;
        nLimSpamPost += (long)(this.checkBoxOption[0].IsChecked() ? 0 : 1);
        nLimSpamPost += (long)(this.checkBoxOption[1].IsChecked() ? 0 : 10);
        nLimSpamPost += (long)(this.checkBoxOption[2].IsChecked() ? 0 : 100);
        nLimSpamPost += (long)(this.checkBoxOption[3].IsChecked() ? 0 : 1000);
        NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        // With no character info, nothing is stored or sent, and the dialog stays open.
        if (kMyInfo != null)
        {
            kMyInfo.SetCharSubData((int)GAME.eCHAR_SUBDATA.eCHARSUBDATA_LIMIT_SPAM_POST, nLimSpamPost);
            PROTOCOL.GAME.GS_CHARACTER_SUBDATA_REQ packet = new PROTOCOL.GAME.GS_CHARACTER_SUBDATA_REQ();
            packet.kCharSubData.nSubDataType = 0x41;
            packet.kCharSubData.nSubDataValue = nLimSpamPost;
            PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_SUBDATA_REQ, packet);
        }
    }

    public override void SetComponent()
    {
        this.checkBoxOption[0] = base.GetControl("CheckBox_Nomal") as CheckBox;
        this.checkBoxOption[0].SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCheckBox));
        this.checkBoxOption[1] = base.GetControl("CheckBox_Friend") as CheckBox;
        this.checkBoxOption[1].SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCheckBox));
        this.checkBoxOption[2] = base.GetControl("CheckBox_Guild") as CheckBox;
        this.checkBoxOption[2].SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCheckBox));
        this.checkBoxOption[3] = base.GetControl("CheckBox_Guildinvite") as CheckBox;
        this.checkBoxOption[3].SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCheckBox));
        NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (kMyInfo != null)
        {
            // Peels off place values from the largest down. For 1010, box 3 gets state 0 and 10
            // remains, box 2 gets 1, box 1 gets 0 and 0 remains, and box 0 gets 1.
            long nLimSpamPost = kMyInfo.GetCharSubData(GAME.eCHAR_SUBDATA.eCHARSUBDATA_LIMIT_SPAM_POST);
            this.checkBoxOption[3].SetCheckState((nLimSpamPost - 0x3e8L) >= 0L ? 0 : 1);
            nLimSpamPost = (nLimSpamPost >= 0x3e8L) ? (nLimSpamPost - 0x3e8L) : nLimSpamPost;
            this.checkBoxOption[2].SetCheckState((nLimSpamPost - 100L) >= 0L ? 0 : 1);
            nLimSpamPost = (nLimSpamPost >= 100L) ? (nLimSpamPost - 100L) : nLimSpamPost;
            this.checkBoxOption[1].SetCheckState((nLimSpamPost - 10L) >= 0L ? 0 : 1);
            nLimSpamPost = (nLimSpamPost >= 10L) ? (nLimSpamPost - 10L) : nLimSpamPost;
            this.checkBoxOption[0].SetCheckState((nLimSpamPost - 1L) >= 0L ? 0 : 1);
        }
        // Runs on the framework's runner, so bFirst becomes false one frame after this setup.
        NmMainFrameWork.GetMainFrameWork().StartCoroutine(this.CheckBoxCo());
        base.GetControl("Button_confirm").AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_OK));
        base.GetControl("Button_Exit").AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_CANCEL));
        base.SetScreenCenter();
    }

    private System.Collections.IEnumerator CheckBoxCo()
    {
        yield return null;
        this.bFirst = false;
    }

    private void OnClickCheckBox(IUIObject obj)
    {
    }
}
