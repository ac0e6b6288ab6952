/*
 * Fills the myth raid list box with damage rankings for one difficulty, solo or party. Each
 * instance keeps the difficulty and party flag given to its constructor. The flag also picks the
 * ranker UI value, MYTHRAID or PARTY_MYTHRAID, that Init and OnScroll_RankerStatistics respond to.
 * RequestRankerInfo clears the box and asks for rankings; Init stores the reply and rebuilds every
 * row, and scrolling rebuilds single rows through CreateRankerItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

using PROTOCOL;
using PROTOCOL.GAME;

namespace BATTLE_STATISTICS_DLG
{
    public class RankerMythRaid : RankerBase
    {
        private List<MYTHRAID_RANK_INFO> m_MythRankerInfoList;

        /// <summary>
        /// The difficulty sent with every request; it is fixed for the life of the instance.
        /// </summary>
        private GAME.eMYTHRAID_DIFFICULTY m_RaidType;
        private bool m_bIsParty;
		/// <summary>
		/// The UI value this instance answers to; the constructor overwrites it from the party
		/// flag.
		/// </summary>
		private GAME.eSTATISTICE_RANKER_UI m_eCurrentRankerUI = GAME.eSTATISTICE_RANKER_UI.MYTHRAID;

		public RankerMythRaid(BattleStatisticsDlg owner, GAME.eMYTHRAID_DIFFICULTY RaidType, bool bIsParty)
            : base(owner)
        {
            m_MythRankerInfoList = new List<MYTHRAID_RANK_INFO>();

            m_bIsParty = bIsParty;
            m_RaidType = RaidType;

			m_eCurrentRankerUI = m_bIsParty ? GAME.eSTATISTICE_RANKER_UI.PARTY_MYTHRAID : GAME.eSTATISTICE_RANKER_UI.MYTHRAID;
        }

        public override void RequestRankerInfo()
        {
            // Clears the box before requesting, so old rows are gone while the answer is pending.
            m_Owner.m_nlbMythRaid.Clear();

            // 요청
            NrTSingleton<BattleKindStatisticsManager>.Instance.Request_GS_MYTHRAID_All_RANKINFO_REQ(m_RaidType, m_bIsParty);
        }

        public override void Init(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, object data)
        {
			// Any other UI value, including the other of solo and party, is ignored.
			if (eCurrentRankerUI != m_eCurrentRankerUI)
                return;

            m_Owner.m_nlbMythRaid.Clear();

            if (data == null)
                return;

            // Accepts only an exact List<MYTHRAID_RANK_INFO>; otherwise the box stays empty and
            // the old list is kept.
            if (data.GetType() != typeof(List<MYTHRAID_RANK_INFO>))
                return;

            m_MythRankerInfoList = data as List<MYTHRAID_RANK_INFO>;
            if (m_MythRankerInfoList == null)
                return;

            RefreshListBox();
        }

        protected override void RefreshListBox()
        {
            m_Owner.m_nlbMythRaid.Clear();

            foreach (MYTHRAID_RANK_INFO data in m_MythRankerInfoList)
            {
                NewListItem item = new NewListItem((int)m_Owner.m_nlbMythRaid.ColumnNum, true);

                // Past the reuse limit the row is added empty and filled when the scroll callback
                // reaches its index.
                if (!m_Owner.m_nlbMythRaid.IsReUseListItemsExcced())
                {
                    CreateRankerItem(ref item, data);
                }

                if (item == null)
                    continue;

                m_Owner.m_nlbMythRaid.Add(item);
            }

            m_Owner.m_nlbMythRaid.RepositionItems();
        }

        public override void OnScroll_RankerStatistics(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, IUIObject obj, int index)
        {
			if (eCurrentRankerUI != m_eCurrentRankerUI)
                return;

            // An index at or past Count is ignored; otherwise that row is rebuilt and replaced
            // through UpdateContents.
            if (m_MythRankerInfoList.Count <= index)
                return;

            MYTHRAID_RANK_INFO data = m_MythRankerInfoList[index];
            if (data == null)
                return;

            NewListItem item = new NewListItem((int)m_Owner.m_nlbMythRaid.ColumnNum, true);
            CreateRankerItem(ref item, data);
            m_Owner.m_nlbMythRaid.UpdateContents(index, item);
        }

        /// <summary>
        /// Columns: 0 rank, 1 name, 2 damage, 3 top icon key or false, 4 guild name, 8 and 9
        /// portrait flag and info.
        /// </summary>
        private void CreateRankerItem(ref NewListItem item, MYTHRAID_RANK_INFO data)
        {
            if (item == null || data == null)
                return;

            item.Data = data;

            item.SetListItemData(0, data.i32Rank.ToString());
            item.SetListItemData(1, new string(data.strName));
            // Damage uses "n0" grouping, for example 9876543 becomes "9,876,543" under an en-US
            // culture.
            item.SetListItemData(2, data.i64Damage.ToString("n0"));

            // The icon key follows the rank field: 1 gives Win_I_Rank03, 2 gives Win_I_Rank02, 3
            // gives Win_I_Rank01; other ranks get false.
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
            // A fixed id of 1 is set with the guild name before GetUIGuildName formats it.
            GuildNameInfo.i64GuildID = 1;
            GuildNameInfo.szGuildName = data.strGuildName;
            item.SetListItemData(4, GUILD_NAME_INFO_EXTENSION.GetUIGuildName(GuildNameInfo));

            CharCostumeInfo_Data CharCostumeInfo = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(data.i32RepCostumeUnique);
            NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32RepCharKind);
            // A portrait is drawn only for a known character kind; a missing costume only empties
            // its path.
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
        }
    }
}
