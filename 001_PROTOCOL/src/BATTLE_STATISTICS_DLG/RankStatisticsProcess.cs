/*
 * Routes battle statistics dialog events to a rank handler chosen by room type. The constructor
 * registers myth and infinity in two parallel dictionaries, one mapping each room type to the text
 * id of its drop-down label and the other to its RankBase handler. m_eCurrentShowRoom selects the
 * handler: RefreshRoomDDL sets it to myth and fills the drop-down, Refresh asks the statistics
 * manager for that room's data, and InitStatisticsUI passes the reply on only while its room type
 * still matches.
 */
using UnityEngine;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

namespace BATTLE_STATISTICS_DLG
{
	#region Rank Statistics Process
	public class RankStatisticsProcess
	{
		private BattleStatisticsDlg m_Owner = null;
		/// <summary>
		/// Selects the handler that forwarded calls reach; it must be a key of m_dicRoomProcessor
		/// or the indexer throws KeyNotFoundException.
		/// </summary>
		public eBATTLE_ROOMTYPE m_eCurrentShowRoom;  

		private Dictionary<eBATTLE_ROOMTYPE, string> m_dicRoomCharStatistics = null;
		private Dictionary<eBATTLE_ROOMTYPE, RankBase> m_dicRoomProcessor;

		public RankStatisticsProcess(BattleStatisticsDlg owner)
		{
			m_Owner = owner;

			m_dicRoomCharStatistics = new Dictionary<eBATTLE_ROOMTYPE, string> ();
			m_dicRoomCharStatistics.Add (eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_MYTH, "3151");

			m_dicRoomCharStatistics.Add(eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_INFINITY, "2218");

			m_dicRoomProcessor = new Dictionary<eBATTLE_ROOMTYPE, RankBase> ();
			m_dicRoomProcessor.Add(eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_MYTH, new RankMythStatistics(m_Owner));
			m_dicRoomProcessor.Add(eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_INFINITY, new RankInfinityStatistics(m_Owner));
		}

		public void InitStatisticsUI(int iBattleRoomType, Dictionary<string, List<BATTLE_RANKER_DATA>> dataList, object contentData)
		{
			// A reply for a room no longer shown is dropped, e.g. infinity data arriving after
			// myth became current.
			if (iBattleRoomType != (int)m_eCurrentShowRoom)
				return;

			// Init runs before RefreshListBox so the handler holds the new data when it redraws.
			m_dicRoomProcessor[m_eCurrentShowRoom].Init(iBattleRoomType, dataList, contentData);
			m_dicRoomProcessor[m_eCurrentShowRoom].RefreshListBox ();
		}

		public void Refresh()
		{			
			NrTSingleton<BattleKindStatisticsManager>.Instance.Request_RankStatistics((int)m_eCurrentShowRoom);
		}

		public void RefreshRoomDDL()
		{
			m_eCurrentShowRoom = eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_MYTH;

			m_Owner.SetShowLayer (3, (int)eBATTLE_ROOMTYPE.BATTLE_ROOMTYPE_MYTH, true);

			// Clearing removes rows left by an earlier call before they are rebuilt.
			m_Owner.m_ddlBattleRoomList.Clear ();
			m_Owner.m_ddlBattleRoomList.AddValueChangedDelegate (OnChange_BattleRoomType);
			// The view area is sized to the number of registered room types, two here.
			m_Owner.m_ddlBattleRoomList.SetViewArea(m_dicRoomCharStatistics.Count);

			foreach(KeyValuePair<eBATTLE_ROOMTYPE, string> pair in m_dicRoomCharStatistics)
			{                
				UnityForms.ListItem item = new UnityForms.ListItem()
				                           	{
				};
				
				// Each row stores its room type as Key and its localized label in column 0.
				item.Key = pair.Key;
				item.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pair.Value));
				m_Owner.m_ddlBattleRoomList.Add (item);                
			}

			m_Owner.m_ddlBattleRoomList.RepositionItems();
			m_Owner.m_ddlBattleRoomList.SetFirstItem();
		}

		public void UpdateRankerSoldierInfo(long i64PersonID, NkSoldierInfo solInfo)
		{
			// Forwards to the current room's handler; both registered handlers' overrides of this
			// method have empty bodies.
			m_dicRoomProcessor [m_eCurrentShowRoom].UpdateRankerSoldierInfo (i64PersonID, solInfo);
		}

		public void OnChange_BattleRoomType(IUIObject obj)
		{
		}

		public void OnClick_RankUser(IUIObject obj)
		{
		}

		public void OnScroll_RankUser(IUIObject obj, int index)
		{
			m_dicRoomProcessor [m_eCurrentShowRoom].OnScroll_RankUser (obj, index);
		}
	}

	#endregion
}
