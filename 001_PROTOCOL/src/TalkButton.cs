/*
 * Groups a talk menu button with its title label and icon texture.
 */
using UnityEngine;
using UnityForms;

public class TalkButton
{
    public UnityForms.Button m_NPCTalk_menutitle;
    public UnityForms.Label m_Label_menutitle_font;
    public UnityForms.DrawTexture m_NPCTalk_menuicon;

    /// <summary>
    /// Sets the same visibility on all three widgets, so they show or hide together.
    /// </summary>
    public void Show(bool bShow)
    {
        m_NPCTalk_menutitle.Visible = bShow;
        m_Label_menutitle_font.Visible = bShow;
        m_NPCTalk_menuicon.Visible = bShow;
    }
}
