/*
 * Handles the rank view for the myth battle room type; Init stores the ranker dictionary and the
 * myth rank list only when the room type matches, and the refresh, scroll and soldier hooks have
 * empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

namespace BATTLE_STATISTICS_DLG
{
	#region Rank Statistics [Myth]
	public class RankMythStatistics : RankBase
	{
		private List<MYTHRAID_RANK_INFO>	m_MythRankList = null;

		public RankMythStatistics(BattleStatisticsDlg owner) : base(owner) {
		}

		public override void Init(int iBattleRoomType, Dictionary<string, List<BATTLE_RANKER_DATA>> dataList, object contentData)
		{
			// A different room type returns early and keeps any earlier data.
			if (iBattleRoomType != (int)eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_MYTH)
				return;
			
			m_dataList = dataList;			
			if (contentData != null) {
				// The cast requires a list of MYTHRAID_RANK_INFO; null content keeps the previous
				// list.
				m_MythRankList = (List<MYTHRAID_RANK_INFO>)contentData;
			}
		}

		public override void RefreshListBox()
		{
		}

		public override void OnScroll_RankUser(IUIObject obj, int index)
		{
		}

		public override void RefreshRankerInfo(List<BATTLE_RANKER_DATA> rankerSolList)
		{
		}

		public override void UpdateRankerSoldierInfo(long i64PersonID, NkSoldierInfo solInfo)
		{
		}

		public override void ClearRankerInfo()
		{
		}
	}
	#endregion
}
