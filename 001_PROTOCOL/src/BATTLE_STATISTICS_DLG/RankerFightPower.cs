/*
 * Fills the owner's fight power list box with one row per STATISTICS_FIGHTPOWER_RANKER_INFO.
 * RequestRankerInfo sends the request. Init stores the returned list and rebuilds all rows through
 * RefreshListBox, and OnScroll_RankerStatistics rebuilds one row by index; both use
 * CreateRankerItem. ClickRightMenu opens a rank context menu for the entry attached to a clicked
 * row and places it over the list box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

using PROTOCOL;
using PROTOCOL.GAME;

namespace BATTLE_STATISTICS_DLG
{
    public class RankerFightPower : RankerBase
    {
        /// <summary>
        /// Latest list accepted by Init; scroll indexes are positions in it.
        /// </summary>
        private List<STATISTICS_FIGHTPOWER_RANKER_INFO> m_FightPowerRankerInfoList;

        public RankerFightPower(BattleStatisticsDlg owner)
            : base(owner)
        {
            m_FightPowerRankerInfoList = new List<STATISTICS_FIGHTPOWER_RANKER_INFO>();
        }

        public override void RequestRankerInfo()
        {
            // 요청
            NrTSingleton<BattleKindStatisticsManager>.Instance.Request_GS_STATISTICS_FIGHTPOWER_INFO_REQ();
        }

        /// <summary>
        /// Acts only for the FIGHTPOWER tab. It clears the box first, then needs data whose runtime
        /// type is exactly List&lt;STATISTICS_FIGHTPOWER_RANKER_INFO&gt;; otherwise the box stays
        /// empty and the old list is kept.
        /// </summary>
        public override void Init(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, object data)
        {
            if (eCurrentRankerUI != GAME.eSTATISTICE_RANKER_UI.FIGHTPOWER)
                return;

            m_Owner.m_nlbFightPower.Clear();

            if (data == null)
                return;

            if (data.GetType() != typeof(List<STATISTICS_FIGHTPOWER_RANKER_INFO>))
                return;

            m_FightPowerRankerInfoList = data as List<STATISTICS_FIGHTPOWER_RANKER_INFO>;
            if (m_FightPowerRankerInfoList == null)
                return;

            RefreshListBox();
        }

        protected override void RefreshListBox()
        {
            m_Owner.m_nlbFightPower.Clear();

            foreach (STATISTICS_FIGHTPOWER_RANKER_INFO data in m_FightPowerRankerInfoList)
            {
                NewListItem item = new NewListItem((int)m_Owner.m_nlbFightPower.ColumnNum, true);

                // Under the reuse limit the row is filled now; past it, the empty row is added and
                // filled when scrolled to.
                if (!m_Owner.m_nlbFightPower.IsReUseListItemsExcced())
                {
                    CreateRankerItem(ref item, data);
                }

                if (item == null)
                    continue;

                m_Owner.m_nlbFightPower.Add(item);
            }

            m_Owner.m_nlbFightPower.RepositionItems();
        }

        /// <summary>
        /// An index at or past Count is ignored; otherwise the row is rebuilt and swapped in
        /// through UpdateContents.
        /// </summary>
        public override void OnScroll_RankerStatistics(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, IUIObject obj, int index)
        {
            if (eCurrentRankerUI != GAME.eSTATISTICE_RANKER_UI.FIGHTPOWER)
                return;

            if (m_FightPowerRankerInfoList.Count <= index)
                return;

            STATISTICS_FIGHTPOWER_RANKER_INFO data = m_FightPowerRankerInfoList[index];
            if (data == null)
                return;

            NewListItem item = new NewListItem((int)m_Owner.m_nlbFightPower.ColumnNum, true);
            CreateRankerItem(ref item, data);
            m_Owner.m_nlbFightPower.UpdateContents(index, item);
        }

        /// <summary>
        /// Columns: 0 rank, 1 name, 2 fight power, 3 top icon key or false, 4 guild name, 8 and 9
        /// portrait flag and info, 10 set to false.
        /// </summary>
        private void CreateRankerItem(ref NewListItem item, STATISTICS_FIGHTPOWER_RANKER_INFO data)
        {
            if (item == null || data == null)
                return;

            item.Data = data;

            item.SetListItemData(0, data.i32Rank.ToString());
            item.SetListItemData(1, new string(data.szRankerName));
            // The "n0" format adds group separators and no decimals, for example 1234567 becomes
            // "1,234,567" under an en-US culture.
            item.SetListItemData(2, data.i64FightPower.ToString("n0"));

            // The icon follows the entry's own rank field, so rank 1 gets Win_I_Rank03 wherever it
            // sits in the list; ranks outside 1 to 3 get false.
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

            // 길드명			
            GAME.GUILD_NAME_INFO GuildNameInfo = new GAME.GUILD_NAME_INFO();
            GuildNameInfo.i64GuildID = 1;
            GuildNameInfo.szGuildName = data.szRankerGuildName;
            // Besides the fixed id of 1 and the name, the guild war flag is also passed to
            // GetUIGuildName.
            GuildNameInfo.bIsGuildWar = data.bIsGuildWar;
            item.SetListItemData(4, GUILD_NAME_INFO_EXTENSION.GetUIGuildName(GuildNameInfo));

            // The 64-bit costume unique is narrowed to int for the table lookup; a missing costume
            // only empties the portrait path.
            CharCostumeInfo_Data CharCostumeInfo = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData((int)data.i64RepCostumeUnique);
            NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32RepKind);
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
                // Without a known character kind no portrait data is set: both column 8 and column
                // 9 get false.
                item.SetListItemData(8, false);
                item.SetListItemData(9, false);
            }

            item.SetListItemData(10, false);
        }

        /// <summary>
        /// Row click handler. On web, any menu is closed and a new one is then opened. Elsewhere, a
        /// click while the menu is open only closes it.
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
            // A null object or null row data ends here without opening a menu.
            if (obj == null || obj.Data == null)
                return;

            STATISTICS_FIGHTPOWER_RANKER_INFO rankerInfo = obj.Data as STATISTICS_FIGHTPOWER_RANKER_INFO;

            // No menu opens for the entry whose person id matches that of the character returned
            // by GetChar(1).
            NrCharBase pkChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
            if (pkChar.GetPersonID() == rankerInfo.i64PersonID)
                return;

            bCreated = NrTSingleton<CRightClickMenu>.Instance.CreateUI(rankerInfo.i64PersonID, 0,
                new string(rankerInfo.szRankerName), CRightClickMenu.KIND.RANK_CLICK, CRightClickMenu.TYPE.SIMPLE_SECTION_1, false);

            // The menu is positioned only for button objects, and only when CreateUI reports it
            // was created.
            UnityForms.Button btn = obj as UnityForms.Button;
            if (btn != null && bCreated == true)
            {
                float width = m_Owner.m_nlbFightPower.GetSize().x;
                float height = 28.0f;

                // The rect takes the list box width and a fixed height of 28. Its x is the box x
                // plus the button's local x, and its y is the box y minus the button's local y;
                // for example, box y 100 and local y -56 give 156.
                float x = m_Owner.m_nlbFightPower.GetLocation().x + btn.gameObject.transform.localPosition.x;
                float y = m_Owner.m_nlbFightPower.GetLocationY() + (-btn.gameObject.transform.localPosition.y);

                Rect rt = new Rect(x, y, width, height);
                NrTSingleton<CRightClickMenu>.Instance.SetWindowRect(rt);
            }
        }

    }
}
