/*
 * Adapts the costume list to a challenge-quest context. Buy, item-mall link and present clicks do
 * nothing. List clicks and wear clicks are reported to the event condition handler as a button
 * click, named by the window ID and the clicked costume's position in the owner's costume list
 * box. That position is found by matching m_costumeUnique.
 */
using UnityEngine;

namespace CostumeRoomDlg
{
    public class CostumeListSetter_ChallengeQuest : CostumeListSetter
    {
        public CostumeListSetter_ChallengeQuest(CostumeRoom_Dlg owner) : base(owner)
        {
        }

        public override void OnCostumeListClick(IUIObject obj)
        {
            // Base handling runs first, even when the checks below then return early.
            base.OnCostumeListClick(obj);

            UnityForms.NewListBox listbox = obj as UnityForms.NewListBox;

            if (null == obj || null == listbox || null == listbox.SelectedItem)
                return;

            if (null == listbox.SelectedItem.Data)
                return;

            CharCostumeInfo_Data data = listbox.SelectedItem.Data as CharCostumeInfo_Data;
            // Stays -1 if no list entry matches, giving the control string
            // NewListBox_CostumeList_-1; a match at the third entry gives
            // NewListBox_CostumeList_2.
            int idx = -1;
            for (int i = 0; i < _owner._variables._costumeListBox.Count; ++i)
            {
                IUIObject item = _owner._variables._costumeListBox.GetItem(i);

                CharCostumeInfo_Data itemdata = (item as IEZDragDrop).Data as CharCostumeInfo_Data;
                // Entries without costume data are skipped rather than compared.
                if (null == itemdata)
                    continue;

                if (itemdata.m_costumeUnique == data.m_costumeUnique)
                {
                    idx = i;
                    break;
                }
            }
            // The value is set before OnTrigger so the fired event carries this window and control
            // name.
            NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)_owner.WindowID).ToString(), "NewListBox_CostumeList_" + idx.ToString());
            NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
        }

        protected override void SetWearButton(ref UnityForms.NewListItem item, CharCostumeInfo_Data costumeData)
        {
            base.SetWearButton(ref item, costumeData);

            // Sets list item data slot 17 to true only when this row is the selected costume, its
            // unique is 84 and the SELECT_DLG form is shown.
            if(null != _selectedCostumeData && 
                _selectedCostumeData.m_costumeUnique == costumeData.m_costumeUnique &&
                84 == costumeData.m_costumeUnique &&
                true == NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.SELECT_DLG))
                item.SetListItemData(17, true);
        }

        /// <summary>
        /// Empty override, so the buy click does nothing in this context.
        /// </summary>
        public override void OnCostumeBuyBtn(IUIObject obj)
        {        
        }

        public override void OnCostumeLinkItemMall(IUIObject obj)
        {
        }

        public override void OnCostumePresentBtn(IUIObject obj)
        {
        }

        /// <summary>
        /// Unlike the list click, base is not called and the costume data is read without any null
        /// checks.
        /// </summary>
        public override void OnCostumeWearBtn(IUIObject obj)
        {
            CharCostumeInfo_Data data = (obj as IEZDragDrop).Data as CharCostumeInfo_Data;
            int idx = -1;
            for (int i = 0; i < _owner._variables._costumeListBox.Count; ++i)
            {
                IUIObject item = _owner._variables._costumeListBox.GetItem(i);

                CharCostumeInfo_Data itemdata = (item as IEZDragDrop).Data as CharCostumeInfo_Data;
                if (null == itemdata)
                    continue;

                if (itemdata.m_costumeUnique == data.m_costumeUnique)
                {
                    idx = i;
                    break;
                }
            }

            if (null != _owner.m_UIGuideProcessor)
                _owner.m_UIGuideProcessor.HideUIGuide();

            // Same control string as the list click, with a _wearbutton suffix.
            NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)_owner.WindowID).ToString(), "NewListBox_CostumeList_" + idx.ToString() + "_wearbutton");
            NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
        }
    }
}
