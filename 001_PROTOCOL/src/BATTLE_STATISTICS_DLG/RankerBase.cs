/*
 * Shared contract for ranker tabs: request rankings, fill the owner's list box in Init, and
 * rebuild one row when scrolled.
 */
namespace BATTLE_STATISTICS_DLG
{
    public abstract class RankerBase
    {
        protected BattleStatisticsDlg m_Owner;


        public RankerBase(BattleStatisticsDlg owner)
        {
            m_Owner = owner;
        }

        public abstract void Init(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI, object data);

        public abstract void RequestRankerInfo();

        protected abstract void RefreshListBox();

        public abstract void OnScroll_RankerStatistics(GAME.eSTATISTICE_RANKER_UI eCurrentRankerUI,  IUIObject obj , int index);
    }
}
