/*
 * Handles the rank view for the infinity battle room type. Init takes data only when the room type
 * matches, storing the shared ranker dictionary and casting the content object to a list of
 * infinity rank entries. CreateInfISolItem clears the row's quick-info and right-info slot ranges,
 * walks the soldier entries resolving each portrait path, and writes a damage-total title into the
 * right-top slot. The list, scroll and soldier-update overrides have empty bodies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

namespace BATTLE_STATISTICS_DLG
{
	#region Rank Statistics [Infinity]
	public class RankInfinityStatistics : RankBase
	{
		private List<INFIBATTLE_RANK_INFO>	m_InfiRankList = null;

		public RankInfinityStatistics(BattleStatisticsDlg owner) : base(owner) {
		}

		public override void Init(int iBattleRoomType, Dictionary<string, List<BATTLE_RANKER_DATA>> dataList, object contentData)
		{
			// Any other room type returns here and leaves earlier state as it was.
			if (iBattleRoomType != (int)eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_INFINITY)
				return;
			
			m_dataList = dataList;			
			if (contentData != null) {
				// The cast throws InvalidCastException unless the object is a list of
				// INFIBATTLE_RANK_INFO; null content keeps the previous list.
				m_InfiRankList = (List<INFIBATTLE_RANK_INFO>)contentData;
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

		private void CreateSolList(List<BATTLE_RANKER_DATA> rankerSolList)
		{
		}

		private void CreateInfISolItem(ref UnityForms.NewListItem item, List<BATTLE_RANKER_DATA> solList)
		{
			// Both slot ranges are cleared before the null check below, so a reused row never
			// keeps the portraits or right-side info of an earlier ranker.
			if (item == null)
				return;

			/// 솔져 초기화
			for (int i = LIST_ITEM_DEFIFNITY.ISLOT_QUICKINFO_01; i <= LIST_ITEM_DEFIFNITY.ISLOT_QUICKINFO_09; ++i) {
				item.SetListItemData(i, false);
			}

			/// 우측정보 초기화
			for (int i = LIST_ITEM_DEFIFNITY.ISLOT_RIGHTINFO_01; i <= LIST_ITEM_DEFIFNITY.ISLOT_RIGHTINFO_09; ++i) {
				item.SetListItemData(i, false);
			}
			// Because clearing happened first, a null list still leaves a blank row.
			if (solList == null) return;

			//팀 총 딜량 합계
			Int64 u64TotalDamage = 0;
			
			foreach (BATTLE_RANKER_DATA data in solList)
			{
				// Null entries and entries without battle data are skipped instead of ending the
				// row.
				if (data == null || data.battleData == null)
					continue;

				NrCharKindInfo char_kind_info = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(data.battleData.i32CharKind);
				if (char_kind_info == null) continue;

				string strImagePath = char_kind_info.GetPortraitFile1();
				
				// A positive costume id replaces the base portrait with the costume portrait.
				if (0 < data.battleData.i32CostumeUnique) {
					strImagePath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(data.battleData.i32CostumeUnique);
				}

				NkListSolInfo kListSolInfo = new NkListSolInfo();
				kListSolInfo.ShowGrade = false;
				kListSolInfo.ShowLevel = false;
				kListSolInfo.SolCharKind = char_kind_info.GetCharKind();
				kListSolInfo.SolCostumePortraitPath = strImagePath;
			}

			//표시될 우측 딜 합계.
			string strTemp = string.Format("{0:n0}", u64TotalDamage);
			// Text 1373 is a template whose count parameter receives the formatted damage total;
			// the filled template replaces strTemp.
			CTextParser.Instance.ReplaceParam(ref strTemp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1373"), "count" , string.Format("{0:n0}", u64TotalDamage));			
			item.SetListItemData (LIST_ITEM_DEFIFNITY_RIGHTTOP.ISLOT_RIGHTINFO_TITLE, strTemp);
			
		}

		private bool RequestSolInfo(List<BATTLE_RANKER_DATA> rankerSolList)
		{
			return true;
		}

		private bool IsAllExistSoldier(List<BATTLE_RANKER_DATA> rankerSolList)	{
			return true;
		}
	}
	#endregion
}
