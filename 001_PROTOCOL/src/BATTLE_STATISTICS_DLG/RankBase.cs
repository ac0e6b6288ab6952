/*
 * Provides the shared base for the per-room-type rank views in the battle statistics dialog. A
 * subclass stores the ranker dictionary in Init, and the helpers here fill a list row's columns 1,
 * 3 and 4 with a localized rank label, the damage and the ranker name. CreateRankerItem picks one
 * of two fill paths depending on whether the ranker name is a key in that dictionary. The virtual
 * refresh, scroll and soldier-update hooks have empty bodies here, so a subclass that does not
 * override them does nothing on those calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

namespace BATTLE_STATISTICS_DLG
{
#region Rank Statistics Base
	public abstract class RankBase
	{
		protected BattleStatisticsDlg m_Owner = null;
		/// <summary>
		/// Keyed by ranker name; a subclass sets it in Init and CreateRankerItem reads it, so Init
		/// must run before any row is built.
		/// </summary>
		protected Dictionary<string, List<BATTLE_RANKER_DATA>> m_dataList = null;

		public abstract void Init(int iBattleRoomType, Dictionary<string, List<BATTLE_RANKER_DATA>> dataList, object contentData);

		public RankBase(BattleStatisticsDlg owner)
		{
			m_Owner = owner;
		}

		public virtual void RefreshListBox()
		{
		}

		public virtual void RefreshRankerInfo(List<BATTLE_RANKER_DATA> rankerSolList)
		{
		}

		public virtual void ClearRankerInfo()
		{
		}

		public virtual void UpdateRankerSoldierInfo(long i64PersonID, NkSoldierInfo solInfo)
		{
		}

		public virtual void OnScroll_RankUser(IUIObject obj, int index)
		{
		}

		protected void CreateRankerItem(ref UnityForms.NewListItem item, string strRankerName, int i32Rank, Int64 i64Damage)
		{
			// A missing row or an empty name ends the call without touching the row.
			if (item == null || string.IsNullOrEmpty(strRankerName))
				return;

			// A name found here gets the statistics layout from its first entry, and the whole
			// list is attached to the row's Data; e.g. a name mapped to three entries shows the
			// first entry's name.
			if (m_dataList.ContainsKey(strRankerName))
			{
				List<BATTLE_RANKER_DATA> rankerSolDataList = m_dataList[strRankerName];
				// A null or empty list gives null, so CreateRankerStatisticsItem returns early and
				// leaves the columns unset while Data is still assigned.
				BATTLE_RANKER_DATA uiInfo = (rankerSolDataList == null || 0 >= rankerSolDataList.Count) ? null : rankerSolDataList[0];

				CreateRankerStatisticsItem(uiInfo, i32Rank, i64Damage, ref item);
				item.Data = rankerSolDataList;
			}
			else
			{
				CreateRankerContentsItem(i32Rank, i64Damage, strRankerName, ref item);
			}
		}

		protected void CreateRankerStatisticsItem(BATTLE_RANKER_DATA data, int index, Int64 i64Damage, ref UnityForms.NewListItem item)
		{
			if (item == null || data == null)
				return;

			// An unknown character kind stops the fill before any column is written.
			NrCharKindInfo char_kind_info = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.battleData.i32CharKind);
			if (char_kind_info == null)
				return;

			// Text 1186 is a template whose count parameter receives the rank number.
			string strRankIndex = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRankIndex, strRankIndex, "count", index.ToString());

			item.SetListItemData(1, strRankIndex);

			// Zero or negative damage hides column 3 instead of printing 0; e.g. 1234567 is shown
			// with group separators by the {0:n0} format.
			if (0 < i64Damage) {
				item.SetListItemData(3, string.Format("{0:n0}", i64Damage));
			} else {
				item.SetListItemData(3, false);
			}

			// The name comes from the entry's character array, not from the dictionary key.
			item.SetListItemData(4, new string(data.szRankerName));
		}

		protected void CreateRankerContentsItem(int i32Rank, Int64 i64Damage, string strUserName, ref UnityForms.NewListItem item)
		{
			if (item == null)
				return;

			string strRankIndex = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1186");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRankIndex, strRankIndex, "count", i32Rank.ToString());

			item.SetListItemData(1, strRankIndex );

			if (0 < i64Damage) {
				item.SetListItemData(3, string.Format("{0:n0}", i64Damage));
			} else {
				item.SetListItemData(3, false );
			}

			item.SetListItemData(4, strUserName );
		}
	}
	#endregion
}
