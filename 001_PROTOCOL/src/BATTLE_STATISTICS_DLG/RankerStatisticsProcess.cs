/*
 * Drives the ranking tab of the battle statistics dialog. It lists the available ranking kinds in
 * a dropdown, shows one layer per kind, and hands work to a RankerBase processor for each kind.
 * The constructor fixes three maps keyed by ranking kind: dropdown text key, processor and layer
 * number. Init then selects fight power, builds the dropdown and requests that kind's data.
 * m_eCurrentRankerUI is the shared state: dropdown changes update it and switch layers, and
 * InitRankerUI and OnScroll_RankerStatistics route received data and scroll requests to the
 * processor for that kind.
 */
namespace BATTLE_STATISTICS_DLG
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityForms;

    public class RankerStatisticsProcess
    {
        private BattleStatisticsDlg m_Owner;
        /// <summary>
        /// The ranking kind currently shown. Every forwarding method looks up its processor by this
        /// value.
        /// </summary>
        public GAME.eSTATISTICE_RANKER_UI m_eCurrentRankerUI;
        /// <summary>
        /// Dropdown entries, from ranking kind to interface text key. Only this map is filtered by
        /// content limits, so it decides which kinds the user can pick.
        /// </summary>
        private Dictionary<GAME.eSTATISTICE_RANKER_UI, string> m_dicRankerUIList;
        /// <summary>
        /// Processors are created for all seven kinds whatever the limits, so every kind the
        /// dropdown can list has a processor.
        /// </summary>
        private Dictionary<GAME.eSTATISTICE_RANKER_UI, RankerBase> m_dicRankerProcessor;
        /// <summary>
        /// Layer number shown for each kind. Both myth raid kinds share layer 2.
        /// </summary>
        private Dictionary<GAME.eSTATISTICE_RANKER_UI, int> m_dicRankerUILayer;

        public RankerStatisticsProcess(BattleStatisticsDlg owner)
        {
            this.m_Owner = owner;
            this.m_dicRankerUIList = new Dictionary<GAME.eSTATISTICE_RANKER_UI, string>();
            this.m_dicRankerUIList.Add(GAME.eSTATISTICE_RANKER_UI.FIGHTPOWIER, "3376");
            // Purchase in cash, myth raid, infinity and new colosseum are listed only when
            // ContentsLimitManager allows them. Fight power and arena are always listed.
            if (!NrTSingleton<ContentsLimitManager>.Instance.IsLImitStatisticsPurchaseInCash())
            {
                this.m_dicRankerUIList.Add(GAME.eSTATISTICE_RANKER_UI.PURCHASEINCASH, "4401");
            }
            if (NrTSingleton<ContentsLimitManager>.Instance.IsMythRaidOn())
            {
                this.m_dicRankerUIList.Add(GAME.eSTATISTICE_RANKER_UI.MYTH_RAID_R, "4426");
                this.m_dicRankerUIList.Add(GAME.eSTATISTICE_RANKER_UI.MYTH_RAID_W, "4427");
            }
            if (!NrTSingleton<ContentsLimitManager>.Instance.IsLImitStatisticsInfiBattle())
            {
                this.m_dicRankerUIList.Add(GAME.eSTATISTICE_RANKER_UI.INFINITY_RANKING, "2218");
            }
            this.m_dicRankerUIList.Add(GAME.eSTATISTICE_RANKER_UI.ARENA_RANKING, "4229");
            if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum())
            {
                this.m_dicRankerUIList.Add(GAME.eSTATISTICE_RANKER_UI.NEWCOLOSSEUM_RANKING, "577");
            }
            this.m_dicRankerProcessor = new Dictionary<GAME.eSTATISTICE_RANKER_UI, RankerBase>();
            this.m_dicRankerProcessor.Add(GAME.eSTATISTICE_RANKER_UI.FIGHTPOWIER, new RankerFightPower(this.m_Owner));
            this.m_dicRankerProcessor.Add(GAME.eSTATISTICE_RANKER_UI.PURCHASEINCASH, new RankerPurchaseInCash(this.m_Owner));
            GAME.eMYTHRAID_DIFFICULTY eDifficulty = GAME.eMYTHRAID_DIFFICULTY.ELITE;
            // Both myth raid processors use ELITE difficulty and differ only in the final flag.
            this.m_dicRankerProcessor.Add(GAME.eSTATISTICE_RANKER_UI.MYTH_RAID_R, new RankerMythRaid(this.m_Owner, eDifficulty, false));
            this.m_dicRankerProcessor.Add(GAME.eSTATISTICE_RANKER_UI.MYTH_RAID_W, new RankerMythRaid(this.m_Owner, GAME.eMYTHRAID_DIFFICULTY.ELITE, true));
            this.m_dicRankerProcessor.Add(GAME.eSTATISTICE_RANKER_UI.INFINITY_RANKING, new RankerInfinity(this.m_Owner));
            this.m_dicRankerProcessor.Add(GAME.eSTATISTICE_RANKER_UI.ARENA_RANKING, new RankerArena(this.m_Owner));
            this.m_dicRankerProcessor.Add(GAME.eSTATISTICE_RANKER_UI.NEWCOLOSSEUM_RANKING, new RankerNewColosseum(this.m_Owner));
            this.m_dicRankerUILayer = new Dictionary<GAME.eSTATISTICE_RANKER_UI, int>();
            this.m_dicRankerUILayer.Add(GAME.eSTATISTICE_RANKER_UI.FIGHTPOWIER, 3);
            this.m_dicRankerUILayer.Add(GAME.eSTATISTICE_RANKER_UI.PURCHASEINCASH, 4);
            this.m_dicRankerUILayer.Add(GAME.eSTATISTICE_RANKER_UI.MYTH_RAID_R, 2);
            this.m_dicRankerUILayer.Add(GAME.eSTATISTICE_RANKER_UI.MYTH_RAID_W, 2);
            this.m_dicRankerUILayer.Add(GAME.eSTATISTICE_RANKER_UI.INFINITY_RANKING, 5);
            this.m_dicRankerUILayer.Add(GAME.eSTATISTICE_RANKER_UI.ARENA_RANKING, 6);
            this.m_dicRankerUILayer.Add(GAME.eSTATISTICE_RANKER_UI.NEWCOLOSSEUM_RANKING, 7);
        }

        /// <summary>
        /// Order matters here. InitLayer sets the current kind to fight power before the request,
        /// so both the request and later received data go to RankerFightPower.
        /// </summary>
        public void Init()
        {
            this.InitLayer(GAME.eSTATISTICE_RANKER_UI.FIGHTPOWIER);
            this.RefreshRankerListDDL();
            this.m_dicRankerProcessor[this.m_eCurrentRankerUI].RequestRankerInfo();
        }

        /// <summary>
        /// Hides every layer, then shows only the one mapped to uiLayer. A kind missing from the
        /// layer map leaves all layers hidden. Because the myth raid kinds share layer 2, either of
        /// them shows that same layer.
        /// </summary>
        private void InitLayer(GAME.eSTATISTICE_RANKER_UI uiLayer = GAME.eSTATISTICE_RANKER_UI.FIGHTPOWIER)
        {
            this.m_eCurrentRankerUI = uiLayer;
            foreach (KeyValuePair<GAME.eSTATISTICE_RANKER_UI, int> pair in this.m_dicRankerUILayer)
            {
                this.m_Owner.SetShowLayer(pair.Value, false);
            }
            foreach (KeyValuePair<GAME.eSTATISTICE_RANKER_UI, int> pair2 in this.m_dicRankerUILayer)
            {
                if (pair2.Key == this.m_eCurrentRankerUI)
                {
                    this.m_Owner.SetShowLayer(pair2.Value, true);
                    break;
                }
            }
        }

        /// <summary>
        /// Passes received data to the current kind's processor. Each processor also checks the
        /// kind and the data's exact type: a purchase list arriving while new colosseum is current
        /// clears the colosseum list and is then dropped.
        /// </summary>
        public void InitRankerUI(object data)
        {
            if (this.m_dicRankerProcessor.ContainsKey(this.m_eCurrentRankerUI))
            {
                this.m_dicRankerProcessor[this.m_eCurrentRankerUI].Init(this.m_eCurrentRankerUI, data);
            }
        }

        /// <summary>
        /// Hides every ranking layer and leaves the current kind unchanged.
        /// </summary>
        public void OffLayer()
        {
            if (this.m_dicRankerUILayer != null)
            {
                foreach (KeyValuePair<GAME.eSTATISTICE_RANKER_UI, int> pair in this.m_dicRankerUILayer)
                {
                    this.m_Owner.SetShowLayer(pair.Value, false);
                }
            }
        }

        /// <summary>
        /// Reacts only on the RANKING tab. The selected dropdown item's Data holds the ListItem
        /// whose Key was set to a ranking kind in RefreshRankerListDDL.
        /// </summary>
        public void OnChange_StatisticsRanker(IUIObject obj)
        {
            if (this.m_Owner.m_eCurrentTab == GAME.eBATTLE_STATISTICS_UI_TAB.RANKING)
            {
                ListItem selectitems = (this.m_Owner.m_ddlBattleRoomList.SelectedItem as IEZDragDrop).Data as ListItem;
                if (selectitems == null)
                {
                    UnityEngine.Debug.LogError("ERROR, RankerStatisticsProcess.cs. OnChange_StatisticsRanker(), selectitems is null");
                }
                else
                {
                    GAME.eSTATISTICE_RANKER_UI key = (GAME.eSTATISTICE_RANKER_UI) selectitems.Key;
                    UnityEngine.Debug.Log("selectedRankerUI : " + key);
                    // Choosing the kind already current does nothing, so no duplicate request is
                    // sent.
                    if (this.m_eCurrentRankerUI != key)
                    {
                        // The kind is stored before the processor check, so if no processor were
                        // found, the stored kind would change while the shown layer stays as
                        // before.
                        this.m_eCurrentRankerUI = key;
                        if (!this.m_dicRankerProcessor.ContainsKey(this.m_eCurrentRankerUI))
                        {
                            UnityEngine.Debug.LogError("ERROR, RankerStatisticsProcess.cs. OnChange_StatisticsRanker(), m_eCurrentRankerUI Process is null");
                        }
                        else
                        {
                            this.InitLayer(key);
                            this.m_dicRankerProcessor[this.m_eCurrentRankerUI].RequestRankerInfo();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the row index to the current kind's processor. That processor fills the row
        /// only if the index is within its stored list.
        /// </summary>
        public void OnScroll_RankerStatistics(IUIObject obj, int index)
        {
            if (this.m_dicRankerProcessor.ContainsKey(this.m_eCurrentRankerUI))
            {
                this.m_dicRankerProcessor[this.m_eCurrentRankerUI].OnScroll_RankerStatistics(this.m_eCurrentRankerUI, obj, index);
            }
        }

        /// <summary>
        /// Rebuilds the dropdown. Each entry is keyed by its ranking kind so
        /// OnChange_StatisticsRanker can cast the key back, and its text is looked up from the
        /// interface text key. The view area is sized to the entry count, and the first item is
        /// selected at the end. The value-changed handler is added again on every call.
        /// </summary>
        private void RefreshRankerListDDL()
        {
            this.m_Owner.m_ddlBattleRoomList.Clear();
            this.m_Owner.m_ddlBattleRoomList.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnChange_StatisticsRanker));
            this.m_Owner.m_ddlBattleRoomList.SetViewArea(this.m_dicRankerUIList.Count);
            foreach (KeyValuePair<GAME.eSTATISTICE_RANKER_UI, string> pair in this.m_dicRankerUIList)
            {
                ListItem item = new ListItem {
                    Key = pair.Key
                };
                item.SetColumnStr(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pair.Value));
                this.m_Owner.m_ddlBattleRoomList.Add(item);
            }
            this.m_Owner.m_ddlBattleRoomList.RepositionItems();
            this.m_Owner.m_ddlBattleRoomList.SetFirstItem();
        }
    }
}
