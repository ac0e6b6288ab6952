/*
 * Shows the cash purchase ranking as rows in the owner dialog's purchase list box. Init checks and
 * keeps the ranker list it receives, then RefreshListBox adds one row per entry. Rows are filled
 * with CreateRankerItem until the list box's reusable items are exceeded; the rest are added blank
 * for OnScroll_RankerStatistics to fill by index. RequestRankerInfo asks
 * BattleKindStatisticsManager for the data. ClickRightMenu opens a rank context menu for a row
 * whose person ID differs from the character returned by GetChar(1).
 */
namespace BATTLE_STATISTICS_DLG
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityForms;

    public class RankerPurchaseInCash : RankerBase
    {
        /// <summary>
        /// Empty until Init stores the received list object itself. OnScroll_RankerStatistics
        /// bounds its index against this field.
        /// </summary>
        private List<STATISTICS_PURCHASEINCASH_RANKER_INFO> m_PurchaseInCashRankerInfoList = new List<STATISTICS_PURCHASEINCASH_RANKER_INFO>();

        public RankerPurchaseInCash(BattleStatisticsDlg owner) : base(owner)
        {
        }

        /// <summary>
        /// Fills one row from a ranker entry and stores the entry as the row's Data for
        /// ClickRightMenu. Here the medal follows the entry's i32Rank rather than its list
        /// position, and name and guild are built directly from the character arrays. Nothing is
        /// set if item or data is null.
        /// </summary>
        private void CreateRankerItem(ref NewListItem item, STATISTICS_PURCHASEINCASH_RANKER_INFO data)
        {
            if ((item != null) && (data != null))
            {
                item.Data = data;
                item.SetListItemData(0, data.i32Rank.ToString(), null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                item.SetListItemData(1, new string(data.szRankerName), null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                // Cash used, formatted with group separators and no decimals: 1234567 shows as
                // 1,234,567 under a culture that groups with commas.
                item.SetListItemData(2, data.i64UseCash.ToString("n0"), null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                // Ranks 1 to 3 get a medal key in reverse order: rank 1 is Win_I_Rank03, rank 2 is
                // Win_I_Rank02 and rank 3 is Win_I_Rank01. Other ranks, including 0 and negatives,
                // hide column 3.
                if ((0 < data.i32Rank) && (data.i32Rank < 4))
                {
                    string key = string.Empty;
                    switch (data.i32Rank)
                    {
                        case 1:
                            key = "Win_I_Rank03";
                            break;

                        case 2:
                            key = "Win_I_Rank02";
                            break;

                        case 3:
                            key = "Win_I_Rank01";
                            break;
                    }
                    item.SetListItemData(3, key, null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                }
                else
                {
                    item.SetListItemData(3, false);
                }
                item.SetListItemData(4, new string(data.szRankerGuildName), null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                // The costume ID is stored as a long and is narrowed to int by the cast before the
                // lookup.
                CharCostumeInfo_Data costumeData = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData((int) data.i64RepCostumeUnique);
                NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32RepKind);
                // Portrait columns 8 and 9 are shown only when the representative character kind
                // is found. A missing costume leaves an empty portrait path but still shows the
                // portrait.
                if (charKindInfo != null)
                {
                    CostumeDrawTextureInfo info = new CostumeDrawTextureInfo {
                        imageType = eCharImageType.SMALL,
                        charKind = charKindInfo.GetCharKind(),
                        costumePortraitPath = (costumeData != null) ? costumeData.m_PortraitPath : string.Empty
                    };
                    item.SetListItemData(8, true);
                    item.SetListItemData(9, info, null, null, null);
                }
                else
                {
                    item.SetListItemData(8, false);
                    item.SetListItemData(9, false);
                }
                // Column 10 is hidden for every row.
                item.SetListItemData(10, false);
            }
        }

        /// <summary>
        /// Handles a click on a row. On web builds any open menu is closed and handling goes on.
        /// Elsewhere, a click while the menu is open only closes it and returns.
        /// </summary>
        private void ClickRightMenu(IUIObject obj)
        {
            if (NrTSingleton<NrPlatform>.Instance.IsWeb)
            {
                NrTSingleton<CRightClickMenu>.Instance.CloseUI(CRightClickMenu.CLOSEOPTION.CLICK);
            }
            else if (NrTSingleton<CRightClickMenu>.Instance.IsOpen())
            {
                TsLog.Log("CloseUI(CRightClickMenu.CLOSEOPTION.CLICK", new object[0]);
                NrTSingleton<CRightClickMenu>.Instance.CloseUI(CRightClickMenu.CLOSEOPTION.CLICK);
                return;
            }
            bool flag = false;
            // Only rows carrying a purchase ranker entry are handled. The row whose person ID
            // matches the character from GetChar(1) opens no menu.
            if (((obj != null) && (obj.Data != null)) && (obj.Data as STATISTICS_PURCHASEINCASH_RANKER_INFO != null))
            {
                NrCharBase @char = NrTSingleton<NkCharManager>.Instance.GetChar(1);
                if (@char.GetPersonID() != ((STATISTICS_PURCHASEINCASH_RANKER_INFO) obj.Data).i64PersonID)
                {
                    flag = NrTSingleton<CRightClickMenu>.Instance.CreateUI(((STATISTICS_PURCHASEINCASH_RANKER_INFO) obj.Data).i64PersonID, 0, new string(((STATISTICS_PURCHASEINCASH_RANKER_INFO) obj.Data).szRankerName), CRightClickMenu.KIND.RANK_CLICK, CRightClickMenu.TYPE.SIMPLE_SECTION_1, false);
                    UnityForms.Button button = obj as UnityForms.Button;
                    // When the menu opened from a button, its rectangle is set: the width of the
                    // owner's m_nlbFightPower list, a height of 28, x at the list's x plus the
                    // button's local x, and y at the list's Y minus the button's local y.
                    if ((button != null) && flag)
                    {
                        float x = ((UIScrollList) this.m_Owner.m_nlbFightPower).GetSize().x;
                        float y = 28f;
                        float startX = ((UIScrollList) this.m_Owner.m_nlbFightPower).GetLocation().x + button.gameObject.transform.localPosition.x;
                        float locationY = ((UIScrollList) this.m_Owner.m_nlbFightPower).GetLocationY();
                        float num5 = -button.gameObject.transform.localPosition.y;
                        Rect windowRect = new Rect(startX, locationY + num5, x, y);
                        NrTSingleton<CRightClickMenu>.Instance.SetWindowRect(windowRect);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the list box first, so null or a wrongly typed argument leaves it empty. Only an
        /// exact List&lt;STATISTICS_PURCHASEINCASH_RANKER_INFO&gt; is accepted and stored.
        /// </summary>
        public override void Init(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, object data)
        {
            if (eCurrentRankerUI == GAME.eSTATISTICE_RANKER_UI.PURCHASEINCASH)
            {
                this.m_Owner.m_nlbPurchaseInCash.Clear();
                if (data != null)
                {
                    if (data.GetType() != typeof(List<STATISTICS_PURCHASEINCASH_RANKER_INFO>))
                    {
                        return;
                    }
                    this.m_PurchaseInCashRankerInfoList = (List<STATISTICS_PURCHASEINCASH_RANKER_INFO>) data;
                    if (this.m_PurchaseInCashRankerInfoList != null)
                    {
                        this.RefreshListBox();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the row at index with a freshly filled one. This completes the rows that
        /// RefreshListBox added empty. An index at or beyond the stored count is ignored.
        /// </summary>
        public override void OnScroll_RankerStatistics(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, IUIObject obj, int index)
        {
            if (eCurrentRankerUI == GAME.eSTATISTICE_RANKER_UI.PURCHASEINCASH)
            {
                if (this.m_PurchaseInCashRankerInfoList.Count > index)
                {
                    STATISTICS_PURCHASEINCASH_RANKER_INFO data = this.m_PurchaseInCashRankerInfoList[index];
                    if (data != null)
                    {
                        NewListItem item = new NewListItem(this.m_Owner.m_nlbPurchaseInCash.ColumnNum, true, string.Empty);
                        this.CreateRankerItem(ref item, data);
                        this.m_Owner.m_nlbPurchaseInCash.UpdateContents(index, item);
                    }
                }
            }
        }

        /// <summary>
        /// Only sends the request. The rows appear when Init is later given the ranker list.
        /// </summary>
        public override void RequestRankerInfo()
        {
            NrTSingleton<BattleKindStatisticsManager>.Instance.Request_GS_STATISTICS_PURCHASEINCASH_INFO_REQ();
        }

        /// <summary>
        /// Rebuilds all rows. No position counter is needed here because the medal depends on
        /// i32Rank.
        /// </summary>
        protected override void RefreshListBox()
        {
            this.m_Owner.m_nlbPurchaseInCash.Clear();
            foreach (STATISTICS_PURCHASEINCASH_RANKER_INFO statistics_purchaseincash_ranker_info in this.m_PurchaseInCashRankerInfoList)
            {
                NewListItem item = new NewListItem(this.m_Owner.m_nlbPurchaseInCash.ColumnNum, true, string.Empty);
                // Once the reusable items are exceeded, the remaining rows stay empty until
                // scrolling fills them.
                if (!this.m_Owner.m_nlbPurchaseInCash.IsReUseListItemsExcced())
                {
                    this.CreateRankerItem(ref item, statistics_purchaseincash_ranker_info);
                }
                if (item != null)
                {
                    this.m_Owner.m_nlbPurchaseInCash.Add(item);
                }
            }
            // Lays out the rows after all of them have been added.
            this.m_Owner.m_nlbPurchaseInCash.RepositionItems();
        }
    }
}
