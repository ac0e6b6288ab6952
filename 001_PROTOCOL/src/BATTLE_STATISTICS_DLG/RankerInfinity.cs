/*
 * Fills the owner's infinity battle list box with one row per INFIBATTLE_RANK_INFO.
 * RequestRankerInfo sends the request. Init stores the reply and rebuilds every row through
 * RefreshListBox. OnScroll_RankerStatistics rebuilds one row by index through the same
 * CreateRankerItem. ClickRightMenu opens a rank context menu for the entry attached to a clicked
 * row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

using PROTOCOL;
using PROTOCOL.GAME;


namespace BATTLE_STATISTICS_DLG
{
    public class RankerInfinity : RankerBase
    {
        /// <summary>
        /// Latest list accepted by Init; scroll indexes are positions in it.
        /// </summary>
        private List<INFIBATTLE_RANK_INFO> m_InfiRankerInfoList;

        public RankerInfinity(BattleStatisticsDlg owner)
            : base(owner)
        {
            m_InfiRankerInfoList = new List<INFIBATTLE_RANK_INFO>();
        }

        public override void RequestRankerInfo()
        {
            // 요청
            NrTSingleton<BattleKindStatisticsManager>.Instance.Request_GS_INFIBATTLE_RANK_REQ();
        }

        /// <summary>
        /// Acts only for the INFI_BATTLE tab. It clears the box, then accepts only data whose
        /// runtime type is exactly List&lt;INFIBATTLE_RANK_INFO&gt;; otherwise the box stays empty
        /// and the old list is kept.
        /// </summary>
        public override void Init(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, object data)
        {
            if (eCurrentRankerUI != GAME.eSTATISTICE_RANKER_UI.INFI_BATTLE)
                return;

            m_Owner.m_nlbInfiBattle.Clear();

            if (data == null)
                return;

            if (data.GetType() != typeof(List<INFIBATTLE_RANK_INFO>))
                return;

            // Keeps the caller's list reference rather than a copy.
            m_InfiRankerInfoList = data as List<INFIBATTLE_RANK_INFO>;
            if (m_InfiRankerInfoList == null)
                return;

            RefreshListBox();
        }

        protected override void RefreshListBox()
        {
            m_Owner.m_nlbInfiBattle.Clear();

            foreach (INFIBATTLE_RANK_INFO data in m_InfiRankerInfoList)
            {
                NewListItem item = new NewListItem((int)m_Owner.m_nlbInfiBattle.ColumnNum, true);

                // Past the reuse limit the row is added empty and filled later by the scroll
                // callback for its index.
                if (!m_Owner.m_nlbInfiBattle.IsReUseListItemsExcced())
                {
                    CreateRankerItem(ref item, data);
                }

                if (item == null)
                    continue;

                m_Owner.m_nlbInfiBattle.Add(item);
            }

            m_Owner.m_nlbInfiBattle.RepositionItems();
        }

        /// <summary>
        /// An index at or past Count is ignored; otherwise that row is rebuilt and replaced through
        /// UpdateContents.
        /// </summary>
        public override void OnScroll_RankerStatistics(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, IUIObject obj, int index)
        {
            if (eCurrentRankerUI != GAME.eSTATISTICE_RANKER_UI.INFI_BATTLE)
                return;

            if (m_InfiRankerInfoList.Count <= index)
                return;

            INFIBATTLE_RANK_INFO data = m_InfiRankerInfoList[index];
            if (data == null)
                return;

            NewListItem item = new NewListItem((int)m_Owner.m_nlbInfiBattle.ColumnNum, true);
            CreateRankerItem(ref item, data);
            m_Owner.m_nlbInfiBattle.UpdateContents(index, item);
        }

        /// <summary>
        /// Columns: 0 rank, 1 name, 2 win rate, 3 top icon key or false, 4 level, 10 guild name, 8
        /// and 9 portrait flag and info, 11 set to false.
        /// </summary>
        private void CreateRankerItem(ref NewListItem item, INFIBATTLE_RANK_INFO data)
        {
            if (item == null || data == null)
                return;

            item.Data = data;

            item.SetListItemData(0, data.i32Rank.ToString());

            // The icon key comes from the entry's rank field: 1 gives Win_I_Rank03, 3 gives
            // Win_I_Rank01, and anything outside 1 to 3 gives false.
            if (0 < data.i32Rank && data.i32Rank < 4)
            {
                // 랭크 1~3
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
                item.SetListItemData(3, key);
            }
            else
            {
                item.SetListItemData(3, false);
            }

            item.SetListItemData(1, new string(data.strName));

            // With no battles recorded, column 2 gets an empty string rather than a 0 rate.
            string strWinRate = string.Empty;
            // 승률			
            if (data.i32BattleTotalCount > 0)
            {
                // Truncating win rate: 2 wins of 3 gives 0.666, times 100 is 66.6, and the cast
                // shows 66.
                float iWinrate = ((float)data.i32BattleWinCount / (float)data.i32BattleTotalCount);
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strWinRate,
                               NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"), "Count", (int)(iWinrate * 100));
            }
            else
                strWinRate = string.Empty;

            item.SetListItemData(2, strWinRate);

            // 길드명			
            GAME.GUILD_NAME_INFO GuildNameInfo = new GAME.GUILD_NAME_INFO();
            // A fixed id of 1 goes with the ranker's guild name into GetUIGuildName.
            GuildNameInfo.i64GuildID = 1;
            GuildNameInfo.szGuildName = data.strGuildName;

            item.SetListItemData(10, GUILD_NAME_INFO_EXTENSION.GetUIGuildName(GuildNameInfo));

            // The level is shown as plain number text.
            item.SetListItemData(4, data.i16Level.ToString());


            // A null costume only empties the portrait path; an unknown character kind sets
            // columns 8 and 9 to false.
            CharCostumeInfo_Data CharCostumeInfo = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(data.i32RepCostumeUnique);
            NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32RepCharKind);
            if (charKindInfo != null)
            {
                CostumeDrawTextureInfo costumeInfo = new CostumeDrawTextureInfo();
                costumeInfo.imageType = UnityForms.eCharImageType.eCharcterImageType_Portrait;
                costumeInfo.charKind = charKindInfo.GetCharKind();
                costumeInfo.costumePortraitPath = CharCostumeInfo == null ? string.Empty : CharCostumeInfo.m_PortraitPath;

                item.SetListItemData(8, true);
                item.SetListItemData(9, costumeInfo);
            }
            else
            {
                item.SetListItemData(8, false);
                item.SetListItemData(9, false);
            }
            
            item.SetListItemData(11, false);
        }

        /// <summary>
        /// Row click handler. On web, any menu is closed and a new one is opened. Elsewhere, a
        /// click while the menu is open just closes it and returns.
        /// </summary>
        private void ClickRightMenu(IUIObject obj)
        {
            if (NrTSingleton<NrPlatform>.Instance.IsWeb)
            {
                NrTSingleton<CRightClickMenu>.Instance.CloseUI(CRightClickMenu.CLOSEOPTION.CLICK);
            }
            else
            {
                if (NrTSingleton<CRightClickMenu>.Instance.IsOpen())
                {
                    TsLog.Log("CloseUI(CRightClickMenu.CLOSEOPTION.CLICK");
                    NrTSingleton<CRightClickMenu>.Instance.CloseUI(CRightClickMenu.CLOSEOPTION.CLICK);

                    return;
                }
            }
            

            bool bCreated = false;
            // A null object or null row data ends here without a menu.
            if (obj == null || obj.Data == null)
                return;

            INFIBATTLE_RANK_INFO rankerInfo = obj.Data as INFIBATTLE_RANK_INFO;

            // No menu opens for the entry whose person id equals that of the character from
            // GetChar(1).
            NrCharBase pkChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
            if (pkChar.GetPersonID() == rankerInfo.i64PersonID)
                return;

            bCreated = NrTSingleton<CRightClickMenu>.Instance.CreateUI(rankerInfo.i64PersonID, 0,
                new string(rankerInfo.strName), CRightClickMenu.KIND.RANK_CLICK, CRightClickMenu.TYPE.SIMPLE_SECTION_1, false);

            // The width and location come from the owner's m_nlbFightPower list box. The height is
            // fixed at 28, and y subtracts the button's local y from the box y.
            UnityForms.Button btn = obj as UnityForms.Button;
            if (btn != null && bCreated == true)
            {
                float width = m_Owner.m_nlbFightPower.GetSize().x;
                float height = 28.0f;

                float x = m_Owner.m_nlbFightPower.GetLocation().x + btn.gameObject.transform.localPosition.x;
                float y = m_Owner.m_nlbFightPower.GetLocationY() + (-btn.gameObject.transform.localPosition.y);

                Rect rt = new Rect(x, y, width, height);
                NrTSingleton<CRightClickMenu>.Instance.SetWindowRect(rt);
            }
        }
    }
}
