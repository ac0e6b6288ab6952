/*
 * Shows the player's counts of two inventory items, whose item uniques come from common constants,
 * in two labels of the owning costume room dialog; Refresh rereads the inventory on each call.
 */
using UnityEngine;

namespace CostumeRoomDlg
{
    public class CostumeMoneySetter
    {
        private CostumeRoom_Dlg _owner;
        public CostumeMoneySetter(CostumeRoom_Dlg owner)
        {
            _owner = owner;
        }

        public void Refresh()
        {
            InitMoneyNum();
        }

        private void InitMoneyNum()
        {
            int nHuegeopItemUnique = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.COST_500_PURE_COTTON_CLOTH);

            int nCrestItemUnique = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.COST_280_BLESSING_IRON);
            
            GAME.ITEM item = NkUserInventory.instance.GetItem(nHuegeopItemUnique);
            if(null != item)
            {
                // The format adds thousands separators and keeps at least one digit, so 12345
                // shows as 12,345 and 0 as 0.
                _owner._variables._lbSoulGem.Text = string.Format("{0:##,##0}", item.m_nItemNum);
            }
            else
                _owner._variables._lbSoulGem.Text = "0";

            item = NkUserInventory.instance.GetItem(nCrestItemUnique);
            if(null != item)
            {
                _owner._variables._lbMythElixir.Text = string.Format("{0:##,##0}", item.m_nItemNum);
            }
            else
                _owner._variables._lbMythElixir.Text = "0";
        }
    }
}
