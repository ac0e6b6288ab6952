/*
 * Fills the owner's arena list box with one row per arena ranking entry. RequestRankerInfo sends
 * the rank request. The reply comes back through Init, which keeps the list and rebuilds every row
 * through RefreshListBox. OnScroll_RankerStatistics later rebuilds a single row by index. Both
 * paths go through CreateRankerItem, so a row looks the same however it was built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

using PROTOCOL;
using PROTOCOL.GAME;

namespace BATTLE_STATISTICS_DLG
{
	public class RankerArena : RankerBase
	{
        /// <summary>
        /// Latest arena ranking list accepted by Init; row and scroll indexes are positions in this
        /// list. It starts empty, so a scroll before any data finds no entry.
        /// </summary>
        private List<ARENA_RANK_INFO> m_ArenaRankerInfoList;

        public RankerArena(BattleStatisticsDlg owner)
            : base(owner)
        {
            m_ArenaRankerInfoList = new List<ARENA_RANK_INFO>();
        }

        /// <summary>
        /// Only sends the request; the answer is expected later through Init with the ARENA value.
        /// </summary>
        public override void RequestRankerInfo()
        {
            // 요청
            NrTSingleton<BattleKindStatisticsManager>.Instance.Request_GS_ARENA_RANK_REQ();
        }

        /// <summary>
        /// Returns at once for any other ranker tab. It clears the box, then accepts data only when
        /// its runtime type is exactly List&lt;ARENA_RANK_INFO&gt;; null or any other type leaves
        /// the box empty and keeps the previously stored list.
        /// </summary>
        public override void Init(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, object data)
        {
            if (eCurrentRankerUI != GAME.eSTATISTICE_RANKER_UI.ARENA)
                return;

            m_Owner.m_nlbArenaBattle.Clear();

            if (data == null)
                return;

            if (data.GetType() != typeof(List<ARENA_RANK_INFO>))
                return;

            // Stores the caller's list reference itself, so later changes to that list show up on
            // the next refresh or scroll.
            m_ArenaRankerInfoList = data as List<ARENA_RANK_INFO>;
            if (m_ArenaRankerInfoList == null)
                return;

            RefreshListBox();
        }

        /// <summary>
        /// Rebuilds the whole list box from m_ArenaRankerInfoList, in list order.
        /// </summary>
        protected override void RefreshListBox()
        {
            m_Owner.m_nlbArenaBattle.Clear();

            // Counts rows added so far; CreateRankerItem uses it to pick the top-three icon by
            // list position.
            int iDataIndex = 0;
            foreach (ARENA_RANK_INFO data in m_ArenaRankerInfoList)
            {
                NewListItem item = new NewListItem((int)m_Owner.m_nlbArenaBattle.ColumnNum, true);

                // While the box is under its reuse limit, each row is filled here. Past the limit,
                // the row is added empty and filled by OnScroll_RankerStatistics when its index is
                // reached.
                if (!m_Owner.m_nlbArenaBattle.IsReUseListItemsExcced())
                {
                    CreateRankerItem(ref item, data, iDataIndex);
                }

                if (item == null)
                    continue;

                m_Owner.m_nlbArenaBattle.Add(item);
                iDataIndex++;
            }

            // Called once after all rows are added, so the box lays them out in one pass.
            m_Owner.m_nlbArenaBattle.RepositionItems();
        }

        /// <summary>
        /// Refills the row at index from the stored list; an index at or past Count is ignored. The
        /// same index is passed as the position, so the top-three icon matches a full refresh.
        /// </summary>
        public override void OnScroll_RankerStatistics(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, IUIObject obj, int index)
        {
            if (eCurrentRankerUI != GAME.eSTATISTICE_RANKER_UI.ARENA)
                return;

            if (m_ArenaRankerInfoList.Count <= index)
                return;

            ARENA_RANK_INFO data = m_ArenaRankerInfoList[index];
            if (data == null)
                return;
            
            NewListItem item = new NewListItem((int)m_Owner.m_nlbArenaBattle.ColumnNum, true);
            CreateRankerItem(ref item, data, index);
            m_Owner.m_nlbArenaBattle.UpdateContents(index, item);
        }

        /// <summary>
        /// Maps one entry to columns: 0 rank or percentile, 1 name, 2 win rate, 3 top icon key, 4
        /// server, 8 and 9 portrait flag and drawing info, 10 guild name, 12 point record, 13 grade
        /// resource.
        /// </summary>
        private void CreateRankerItem(ref NewListItem item, ARENA_RANK_INFO data, int iDataIndex)
        {
            if (item == null || data == null)
                return;

            // Keeps the source entry on the row so code reading the row's Data gets it back.
            item.Data = data;

            // 닉네임
            string strNick = string.Empty;
            // Fills the "charname" placeholder of interface text 1435 with the ranker's name.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strNick,
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1435"), "charname", TKString.NEWString(data.strName));
            item.SetListItemData(1, strNick);

            // 기록
            string strRecord = string.Empty;
            // Fills "userpoint" of interface text 4209 with the arena point total.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRecord,
                        NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"), "userpoint", data.i32Point);
            item.SetListItemData(12, strRecord);

            // 백분위 또는 등수			
            string strRank = string.Empty;
            // Grade 1 shows the absolute rank in column 0; every other grade shows a percentile of
            // the grade instead.
            if (data.i32Grade == 1)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRank,
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4263"), "count", data.i32Rank);
                item.SetListItemData(0, strRank);
            }
            else
            {
                if (0 != data.i32GradeLastRank)
                {
                    // Truncating percentile: rank 37 in a grade whose last rank is 500 gives
                    // 37/500*100 = 7.4, shown as 7. A zero last rank skips this and leaves column
                    // 0 unset.
                    int iPercent = (int)(((float)data.i32Rank / (float)data.i32GradeLastRank) * 100);
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRank,
                        NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4262"), "count", iPercent);
                    item.SetListItemData(0, strRank);
                }
            }			

            // 승률			
            string strWinRate = string.Empty;
            int iWinrate = 0;
            // With no battles the rate stays 0 and is still shown; 7 wins of 9 gives 77.7,
            // truncated to 77.
            if (data.i32BattleTotalCount > 0)
                iWinrate = (int)(((float)data.i32BattleWinCount / (float)data.i32BattleTotalCount) * 100);

            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strWinRate,
                        NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"), "Count", iWinrate);
            item.SetListItemData(2, strWinRate);

            // A null costume only empties the portrait path; the character kind alone decides
            // whether a portrait is shown.
            CharCostumeInfo_Data CharCostumeInfo = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(data.i32FaceCostumeUnique);
            NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.i32FaceCharKind);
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
                // For an unknown character kind, column 8 is false and column 9 gets false instead
                // of drawing info.
                item.SetListItemData(8, false);
                item.SetListItemData(9, false);
            }

            //탑셋
            if (iDataIndex < 3)
            {
                // Ranks by list position, not by i32Rank: the first three rows get keys for 1 to
                // 3, and later rows get false.
                item.SetListItemData(3, GetTopUserImageKey(iDataIndex + 1));
            }
            else
            {
                item.SetListItemData(3, false);
            }

            // 길드명			
            GAME.GUILD_NAME_INFO GuildNameInfo = new GAME.GUILD_NAME_INFO();
            // A fixed id of 1 is set with the ranker's guild name before GetUIGuildName formats
            // it.
            GuildNameInfo.i64GuildID = 1;
            GuildNameInfo.szGuildName = data.szGuildName;

            item.SetListItemData(10, GUILD_NAME_INFO_EXTENSION.GetUIGuildName(GuildNameInfo));

            // 등급
            ARENA_RANK_DATA rankData = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(data.i32Grade);
            // Column 13 shows the RESOURCE of the arena rank table row for this grade.
            item.SetListItemData(13, rankData.RESOURCE);

            // 서버

            string strServerName = string.Empty;
            // Fills "servername" of interface text 4326 with the ranker's world name.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strServerName,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4326"), "servername", TKString.NEWString(data.szWorldName));
            item.SetListItemData(4, strServerName);            
        }

        /// <summary>
        /// Rank 1 gives "Win_I_Rank03", 2 gives "Win_I_Rank02" and 3 gives "Win_I_Rank01" (4 minus
        /// rank, padded to two digits by D2). Any other value returns an empty string.
        /// </summary>
        private string GetTopUserImageKey(int i32Rank)
        {
            string strUserImageKey = string.Empty;
            if (0 < i32Rank && i32Rank <= 3)
            {
                // 랭크 1~3
                strUserImageKey = string.Format("Win_I_Rank{0:D2}", (4 - i32Rank));
            }

            return strUserImageKey;
        }
	}
}
