/*
 * Lists the item rewards for one act of an adventure mode, with one row per nonzero reward item of
 * each star-reward tier, and flags rows whose star requirement has already been reached.
 * InitializeComponent loads the layout, and SetComponent binds the title and list controls.
 * Settinginfo uses those controls, so it must run after them; it fills the list and wires the exit
 * button, whose handler closes the form.
 */
using UnityEngine;
using PROTOCOL;
using GAME;

public class StarRewardInfoDlg : UnityForms.Form
{
    UnityForms.Label m_lTitle;

    UnityForms.Button m_btclose;

    UnityForms.NewListBox m_nlbStarReward;

    #region MemberVariables

    /// <summary>
    /// Holds only the tier most recently read inside the Settinginfo loop; each iteration
    /// overwrites it.
    /// </summary>
    ADVENTURE_STAR_REWARD m_StarRewardDataInfo = null;

    #endregion

    #region constructor

    public StarRewardInfoDlg()
    {

    }
    #endregion

    public override void InitializeComponent()
    {
        UnityForms.Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "QuestList/DLG_StarReward", G_ID.STARREWARDINFO_DLG, true);

        if (NrTSingleton<NrPlatform>.Instance.IsMobile)
        {
            ShowBlackBG(0.5f);
        }

        DonotDepthChange(GetLocationZ() - NrTSingleton<AdventureManager>.Instance.ModeChageDepth);
    }

    public override void SetComponent()
    {
        m_lTitle = GetControl("Label_title") as UnityForms.Label;

        m_nlbStarReward = GetControl("NLB_StarReward") as UnityForms.NewListBox;

        SetScreenCenter();
    }

    public void Settinginfo(GAME.eADVENTURE_MODE _eAdventureMode , int _i32Act)
    {
        // Modes outside [START, END) return at once, leaving the title and list unfilled and the
        // exit button unwired.
        if (eADVENTURE_MODE.START > _eAdventureMode || eADVENTURE_MODE.END <= _eAdventureMode)
        {
            return;
        }

        string str = string.Empty;
        // str is reused for every row's tier label below; each ReplaceParam call overwrites it.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4835"), "count", _i32Act);
        m_lTitle.SetText(str);

        m_btclose = GetControl("Button_Exit") as UnityForms.Button;
        m_btclose.AddValueChangedDelegate(OnClickClose);

        int iStarRewardCount = NrTSingleton<AdventureManager>.Instance.GetAdventureStarRewardCount(_eAdventureMode, _i32Act);

        // Tiers are requested 1-based, so j = 0 asks for tier 1.
        for (int j = 0; j < iStarRewardCount; j++)
        {
            m_StarRewardDataInfo = NrTSingleton<AdventureManager>.Instance.GetAdventureStarRewardInfo(_eAdventureMode, _i32Act, j + 1);

            if (null == m_StarRewardDataInfo)
            {
                continue;
            }

            // Each tier has three reward slots, and an item unique of 0 marks an empty slot.
            for (int k = 0; k < 3; k++)
            {
                if (m_StarRewardDataInfo.arrRewardItemUnique[k] == 0)
                {
                    continue;
                }

                UnityForms.NewListItem nliInfo = new UnityForms.NewListItem(m_nlbStarReward.ColumnNum, true);

                ITEM it = new ITEM();
                it.m_nItemUnique = m_StarRewardDataInfo.arrRewardItemUnique[k];

                ITEMINFO itInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(m_StarRewardDataInfo.arrRewardItemUnique[k]);

                // Items with no ITEMINFO get no row at all.
                if (null != itInfo)
                {
                    nliInfo.SetListItemData(1, it);
                    nliInfo.SetListItemData(2, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_StarRewardDataInfo.arrRewardItemUnique[k]));

                    nliInfo.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromItemHelper(m_StarRewardDataInfo.arrRewardItemHelpText[k].ToString()));
                    nliInfo.SetListItemData(4, m_StarRewardDataInfo.i32StarCount.ToString());

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2158"), "count", j + 1);

                    nliInfo.SetListItemData(7, str);
                    nliInfo.SetListItemData(8, m_StarRewardDataInfo.arrRewardItemNum[k].ToString());

                    // The act is 1-based here, so act 1 reads column 0. If a tier needs 10 stars
                    // and 12 are recorded, 10 <= 12 and columns 9 and 10 are set true.
                    int RewadStarCount = NrTSingleton<AdventureManager>.Instance.m_i32LastRewardStarCount[(int)_eAdventureMode, _i32Act - 1];
                    if (m_StarRewardDataInfo.i32StarCount <= RewadStarCount)
                    {
                        nliInfo.SetListItemData(9, true);
                        nliInfo.SetListItemData(10, true);
                    }
                    else
                    {
                        nliInfo.SetListItemData(9, false);
                        nliInfo.SetListItemData(10, false);
                    }
                    
                    m_nlbStarReward.Add(nliInfo);
                }
            }
        }

        // Runs once, after every row has been added.
        m_nlbStarReward.RepositionItems();
    }

    private void OnClickClose(IUIObject _Obj)
    {
        Close();
    }
}
