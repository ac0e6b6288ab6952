/*
 * Shows the new colosseum ranking as rows in the owner dialog's colosseum list box. Init keeps the
 * ranking list it is given and calls RefreshListBox, which adds one row per entry. Rows are filled
 * through CreateRankerItem only while the list box's reusable items are not exceeded; the rest are
 * added blank and filled by OnScroll_RankerStatistics when the list asks for that index.
 * RequestRankerInfo only sends the server request. ClickRightMenu opens a rank context menu for a
 * clicked row whose person ID differs from the character returned by GetChar(1). Init and
 * OnScroll_RankerStatistics ignore any ranker kind other than NEWCOLOSSEUM_RANKING.
 */
namespace BATTLE_STATISTICS_DLG
{
    using PROTOCOL.GAME;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityForms;

    public class RankerNewColosseum : RankerBase
    {
        /// <summary>
        /// Starts as an empty list so the Count check in OnScroll_RankerStatistics works before any
        /// data arrives. Init replaces it with the very list object it receives, so the rows and
        /// this field share that one list.
        /// </summary>
        private List<NEWCOLOSSEUM_RANK_LIST_INFO> m_NewColosseumRankerList = new List<NEWCOLOSSEUM_RANK_LIST_INFO>();

        public RankerNewColosseum(BattleStatisticsDlg owner) : base(owner)
        {
        }

        /// <summary>
        /// Fills one row from a ranking entry. iDataIndex is the entry's position in the list and
        /// decides the top-three icon, while the rank text comes from i32Rank. The entry is stored
        /// as the row's Data so ClickRightMenu can read it back. Nothing is set if item or data is
        /// null.
        /// </summary>
        private void CreateRankerItem(ref NewListItem item, NEWCOLOSSEUM_RANK_LIST_INFO data, int iDataIndex)
        {
            if ((item != null) && (data != null))
            {
                item.Data = data;
                string str = string.Empty;
                // Column 0 is the rank text: interface template 4263 with its count parameter
                // replaced by i32Rank.
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4263"), "count", data.i32Rank });
                item.SetListItemData(0, str, null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                string source = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref source, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1435"), "charname", TKString.NEWString(data.szCharName) });
                item.SetListItemData(1, source, null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                string str3 = string.Empty;
                int num = 0;
                // Win rate in whole percent, truncated toward zero: 3 wins and 1 loss give 3 / 4 *
                // 100 = 75, and 2 wins and 1 loss give 66. The wins > 0 guard keeps a 0 / 0
                // division out when both counts are zero; any entry without wins shows 0.
                if (data.i16WinCount > 0)
                {
                    num = (int) ((((float) data.i16WinCount) / ((float) (data.i16WinCount + data.i16LoesCount))) * 100f);
                }
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str3, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"), "Count", num });
                item.SetListItemData(2, str3, null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                // Only the first three positions get a medal image. Position 0 passes 1 to
                // GetTopUserImageKey and gets Win_I_Rank03, and position 2 gets Win_I_Rank01.
                // Every other row hides column 3.
                if (iDataIndex < 3)
                {
                    item.SetListItemData(3, this.GetTopUserImageKey(iDataIndex + 1), null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                }
                else
                {
                    item.SetListItemData(3, false);
                }
                // Portrait columns 7 and 8 are shown only when the face character kind is found. A
                // missing costume still shows the portrait, with an empty costume portrait path.
                CharCostumeInfo_Data costumeData = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(data.i32FaceCharCostumeUnique);
                NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32FaceCharKind);
                if (charKindInfo != null)
                {
                    CostumeDrawTextureInfo info = new CostumeDrawTextureInfo {
                        imageType = eCharImageType.SMALL,
                        charKind = charKindInfo.GetCharKind(),
                        costumePortraitPath = (costumeData != null) ? costumeData.m_PortraitPath : string.Empty
                    };
                    item.SetListItemData(7, true);
                    item.SetListItemData(8, info, null, null, null);
                }
                else
                {
                    item.SetListItemData(7, false);
                    item.SetListItemData(8, false);
                }
                // The guild text comes from GetUIGuildName on a GUILD_NAME_INFO built with a fixed
                // ID of 1 plus the entry's guild name and guild war flag.
                GAME.GUILD_NAME_INFO guild_name_info = new GAME.GUILD_NAME_INFO {
                    i64GuildID = 1L,
                    szGuildName = data.szGuildName,
                    bIsGuildWar = data.bIsGuildWar
                };
                item.SetListItemData(9, guild_name_info.GetUIGuildName(), null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                string str6 = string.Empty;
                // Column 11 shows i32Point through interface template 4209.
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str6, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"), "userpoint", data.i32Point });
                item.SetListItemData(11, str6, null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                // The grade byte is cast to the grade enum. When no grade data is found, the grade
                // icon column is hidden.
                NEWCOLOSSEUM_GRADE_DATA gradeDataByGrade = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE) data.i8Grade);
                if (gradeDataByGrade != null)
                {
                    item.SetListItemData(12, gradeDataByGrade.GetGradeIconKey(), null, null, null, true, SpriteText.Font_Effect.BACKGROUND_SHADOW);
                }
                else
                {
                    item.SetListItemData(12, false);
                }
                // Column 13 is hidden for every row.
                item.SetListItemData(13, false);
            }
        }

        /// <summary>
        /// Handles a click on a row. On web builds any open menu is closed and handling continues.
        /// On other platforms, a click while the menu is open only closes it and returns, so the
        /// same click never also opens a new menu.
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
            // Only rows whose Data is a colosseum entry are handled. A row whose person ID matches
            // the character from GetChar(1) opens no menu.
            if (((obj != null) && (obj.Data != null)) && (obj.Data as NEWCOLOSSEUM_RANK_LIST_INFO != null))
            {
                NrCharBase @char = NrTSingleton<NkCharManager>.Instance.GetChar(1);
                if (@char.GetPersonID() != ((NEWCOLOSSEUM_RANK_LIST_INFO) obj.Data).i64PersonID)
                {
                    flag = NrTSingleton<CRightClickMenu>.Instance.CreateUI(((NEWCOLOSSEUM_RANK_LIST_INFO) obj.Data).i64PersonID, 0, new string(((NEWCOLOSSEUM_RANK_LIST_INFO) obj.Data).szCharName), CRightClickMenu.KIND.RANK_CLICK, CRightClickMenu.TYPE.SIMPLE_SECTION_1, false);
                    UnityForms.Button button = obj as UnityForms.Button;
                    // Once the menu has opened from a button, its rectangle is set: the width of
                    // the owner's m_nlbFightPower list, a height of 28, x at that list's x plus
                    // the button's local x, and y at the list's Y minus the button's local y.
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
        /// The list box is cleared first, so a call with null or a wrong type leaves it empty. The
        /// type test is exact: only a List&lt;NEWCOLOSSEUM_RANK_LIST_INFO&gt; itself passes, not a
        /// subclass.
        /// </summary>
        public override void Init(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, object data)
        {
            if (eCurrentRankerUI == GAME.eSTATISTICE_RANKER_UI.NEWCOLOSSEUM_RANKING)
            {
                this.m_Owner.m_nlbNewColosseum.Clear();
                if (data != null)
                {
                    if (data.GetType() != typeof(List<NEWCOLOSSEUM_RANK_LIST_INFO>))
                    {
                        return;
                    }
                    this.m_NewColosseumRankerList = (List<NEWCOLOSSEUM_RANK_LIST_INFO>) data;
                    if (this.m_NewColosseumRankerList != null)
                    {
                        this.RefreshListBox();
                    }
                }
            }
        }

        /// <summary>
        /// Maps positions 1 to 3 to image keys in reverse order with a two-digit suffix: 1 gives
        /// Win_I_Rank03 and 3 gives Win_I_Rank01. Any other value returns an empty string.
        /// </summary>
        private string GetTopUserImageKey(int i32Rank)
        {
            string str = string.Empty;
            if ((0 < i32Rank) && (i32Rank <= 3))
            {
                str = string.Format("Win_I_Rank{0:D2}", 4 - i32Rank);
            }
            return str;
        }

        /// <summary>
        /// Builds a fresh row for the entry at index and swaps it in with UpdateContents. This
        /// fills the blank rows that RefreshListBox left. Indices at or past the list count are
        /// ignored.
        /// </summary>
        public override void OnScroll_RankerStatistics(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, IUIObject obj, int index)
        {
            if (eCurrentRankerUI == GAME.eSTATISTICE_RANKER_UI.NEWCOLOSSEUM_RANKING)
            {
                if (this.m_NewColosseumRankerList.Count > index)
                {
                    NEWCOLOSSEUM_RANK_LIST_INFO rankerlistinfo = this.m_NewColosseumRankerList[index];
                    if (rankerlistinfo != null)
                    {
                        NewListItem item = new NewListItem(this.m_Owner.m_nlbNewColosseum.ColumnNum, true, string.Empty);
                        this.CreateRankerItem(ref item, rankerlistinfo, index);
                        this.m_Owner.m_nlbNewColosseum.UpdateContents(index, item);
                    }
                }
            }
        }

        /// <summary>
        /// Only sends the rank list request. The rows are built when Init is later given the
        /// resulting list.
        /// </summary>
        public override void RequestRankerInfo()
        {
            NrTSingleton<NewColosseumManager>.Instance.Send_GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ(0, false, false, true);
        }

        /// <summary>
        /// Rebuilds every row from the stored list. RepositionItems lays the rows out once all of
        /// them have been added.
        /// </summary>
        protected override void RefreshListBox()
        {
            this.m_Owner.m_nlbNewColosseum.Clear();
            int iDataIndex = 0;
            foreach (NEWCOLOSSEUM_RANK_LIST_INFO newcolosseum_rank_list_info in this.m_NewColosseumRankerList)
            {
                NewListItem item = new NewListItem(this.m_Owner.m_nlbNewColosseum.ColumnNum, true, string.Empty);
                // Once the list box reports that its reusable items are exceeded, later rows are
                // added empty and are filled on scroll.
                if (!this.m_Owner.m_nlbNewColosseum.IsReUseListItemsExcced())
                {
                    this.CreateRankerItem(ref item, newcolosseum_rank_list_info, iDataIndex);
                }
                if (item != null)
                {
                    this.m_Owner.m_nlbNewColosseum.Add(item);
                    // Counts the rows added, so it stays equal to the entry's position and keeps
                    // the top-three icons on the first three rows.
                    iDataIndex++;
                }
            }
            this.m_Owner.m_nlbNewColosseum.RepositionItems();
        }
    }
}
