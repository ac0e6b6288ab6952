/*
 * A modal picker lists each valid item in the guild inventory of the open agit main dialog. Each
 * row shows the item's texture and name, plus a select control that carries the item. Clicking
 * select passes that item to the callback given through SetDelegate, then closes the dialog. The
 * exit button closes the dialog without calling the callback.
 */
using GAME;
using UnityEngine;
using UnityForms;

public class NewGuild_ItemSelectDlg : Form
{
    public delegate void CallbackDelegate(ITEM item);

    private CallbackDelegate m_callback;

    private NewListBox m_nlbItemList = new NewListBox();

    private Button m_btClose = new Button();

    public NewGuild_ItemSelectDlg()
    {
    }

    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/Agit/DLG_NewGuild_ItemSelect", G_ID.GUILD_ITEMSELECT2_DLG, false, false);
        this.ShowBlackBG(0.5f);
        this.SetScreenCenter();
    }

    public override void SetComponent()
    {
        this.m_nlbItemList = (this.GetControl("NLB_NewGuild_item") as NewListBox);
        this.m_btClose = (this.GetControl("Button_Exit") as Button);
        this.m_btClose.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickClose));
        this.SetList_GuildInven();
    }

    public void SetDelegate(CallbackDelegate callBack)
    {
        this.m_callback = callBack;
    }

    public void SetList_GuildInven()
    {
        // If the agit main dialog or its inventory is not available, the list stays empty.
        if (!(NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) is Agit_MainDlg agit_MainDlg))
        {
            return;
        }

        NewGuildInventory inven = agit_MainDlg.GetInven();
        if (inven == null)
        {
            return;
        }

        int inventorySlotCount = inven.GetInventorySlotCount(1000);
        for (int i = 0; i < inventorySlotCount; i++)
        {
            ITEM item = inven.GetItem(1000, i);
            // Empty or invalid slots are skipped, so a row's position need not match its slot
            // index.
            if (item == null || !item.IsValid())
            {
                continue;
            }

            NewListItem newListItem = this.AddList(item);
            this.m_nlbItemList.Add(newListItem);
        }

        this.m_nlbItemList.RepositionItems();
    }

    public NewListItem AddList(ITEM item)
    {
        NewListItem newListItem = new NewListItem(this.m_nlbItemList.ColumnNum, true, string.Empty);
        newListItem.Data = item;
        newListItem.SetListItemData(1, NrTSingleton<ItemManager>.Instance.GetItemTexture(item.m_nItemUnique), null, null, null);
        newListItem.SetListItemData(2, NrTSingleton<ItemManager>.Instance.GetName(item), null, null, null, true, SpriteText.Font_Effect.NORMAL);
        // The item is attached to the column 4 control so that OnClickSelect can read it back from
        // the clicked object.
        newListItem.SetListItemData(4, string.Empty, item, new EZValueChangedDelegate(this.OnClickSelect), null, true, SpriteText.Font_Effect.NORMAL);
        return newListItem;
    }

    public void OnClickClose(IUIObject obj)
    {
        this.Close();
    }

    public void OnClickSelect(IUIObject obj)
    {
        if (this.m_callback != null)
        {
            // The callback gets the item stored in AddList.
            this.m_callback((obj as IEZDragDrop).Data as ITEM);
        }

        // The dialog closes whether or not a callback was set.
        this.Close();
    }
}
