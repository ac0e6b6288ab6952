/*
 * Challenge-quest version of the inventory dialog. It loads the shared inventory layout. It can
 * fill the grid with one fixed sample item while turning off the other tabs and action buttons. It
 * records a break target, which ItemBreakResult later turns into a locally built disassembly
 * result for the result dialog. It also places a touch-hint button over a control named in a guide
 * parameter string, and OnClose hides that hint and marks the guide forms in guideWinIDList to
 * close; SetBreakItem must run before ItemBreakResult, which only reads the stored fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityForms;
using GAME;
using PROTOCOL.GAME;

public class Inventory_Dlg_ChallengeQuest : Inventory_Dlg
{
    private int m_nBreakItemUnique;
    private int m_nBreakItemNum;
    private UIButton _Touch;

    /// <summary>
    /// Starts at -1 until a caller sets it through ChallengeQuestUnique.
    /// </summary>
    private int _challengeQuestUnique = -1;
    /// <summary>
    /// Each id is cast to G_ID when HideTouch(true) looks up guide forms to close.
    /// </summary>
    private List<int> guideWinIDList = new List<int>();

    public int ChallengeQuestUnique
    {
        get { return _challengeQuestUnique; }
        set { _challengeQuestUnique = value; }
    }

    // Init
    public override void InitializeComponent()
    {
        UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        form.Scale = true;
        fileManager.LoadFileAll(ref form, "Inventory/DLG_Inventory", G_ID.ITEM_DLG, false, true);

        if (NrTSingleton<NrPlatform>.Instance.IsMobile )
        {            
            ShowBlackBG(0.5f);
        }
    }

    //계산용 아이템 셋팅
    public void InitDummyUI()
    {

	    //인벤토리 버튼들 활성/ 비활성
	    for ( int i = 1; i < m_tbToolbar.Count; ++i )
		    m_tbToolbar.Control_Tab[ i ].controlIsEnabled = false;

	    //아이템_삭제
	    m_btDelete.controlIsEnabled = false;

	    //아이템_판매
	    m_btItemSell.controlIsEnabled = false;

	    //아이템_잠금
	    m_btLock.controlIsEnabled = false;

	    //아이템_분해
	    m_btItemBreak.controlIsEnabled = false;

	    //도움말
	    m_HelpButton.controlIsEnabled = false;

	    //골드추가
	    m_btnAddGold.controlIsEnabled = false;

	    // The item is built here, not taken from the inventory, and only slot 0 receives it.
	    ITEM item = new ITEM();
	    item.Init();
	    item.m_nItemID = 99999999;
	    item.m_nItemNum = 1;
	    item.m_nItemPos = 0;
	    item.m_nPosType = 1;
	    item.m_nItemUnique = 9001;
	    item.m_nLock = 0;
	    item.m_nOption[ 0 ] = 0;
	    item.m_nOption[ 1 ] = 0;
	    item.m_nOption[ 2 ] = 6;
	    item.m_nOption[ 3 ] = 1;
	    item.m_nOption[ 4 ] = 3507;
	    item.m_nOption[ 5 ] = 1;
	    item.m_nOption[ 7 ] = 0;
	    item.m_nOption[ 6 ] = 3525;
	    item.m_nOption[ 9 ] = 1;
	    item.m_nDurability = 100;

	    c_ivImageView.Clear();
	    // Every slot is rebuilt after Clear: slot 0 holds the sample item, and all other slots get
	    // an empty slot with counts "0".
	    for ( int i = 0; i < ItemDefine.INVENTORY_ITEMSLOT_MAX; ++i )
	    {
		    ImageSlot image_slot =  new ImageSlot();
		    image_slot.p_nAddEnableSlot = i;

		    if ( i == 0 )
		    {
			    image_slot.c_oItem = item;
			    image_slot.c_bEnable = true;
			    // The index comes from m_nItemPos, which is 0 here and so matches slot 0.
			    image_slot.Index = item.m_nItemPos;
			    image_slot.imageStr = "Win_T_ItemEmpty";
			    image_slot.itemunique = item.m_nItemUnique;
			    image_slot.WindowID = WindowID;

			    // The count shows only above one, so with m_nItemNum set to 1 it stays hidden.
			    if ( item.m_nItemNum > 1 ){ image_slot.SlotInfo._visibleNum = true; }
			    if ( Protocol_Item.Is_EquipItem( item.m_nItemUnique ) ) { image_slot.SlotInfo._visibleRank = true; }
			    image_slot.SlotInfo.Set( item.m_nItemNum.ToString(), ( "+" + item.m_nRank.ToString() ) );
		    }
		    else
		    {
			    image_slot.c_oItem = null;
			    image_slot.Index = i;
			    image_slot.imageStr = "Win_T_ItemEmpty";
			    image_slot.SlotInfo.Set("0", "0");
			    image_slot.WindowID = this.WindowID;
		    }

		    c_ivImageView.SetImageSlot( i, image_slot, DragDrop, On_Right_Mouse_Up, null, null );
	    }
	    c_ivImageView.RepositionItems();

    }

    // Item PacketData
    //------------------------------------------------------------------------------
    public void SetBreakItem( int ItemUnique, int itemnum )
    {
        TsLog.LogError("SetBreakItem : {0} ", ItemUnique);
        m_nBreakItemUnique = ItemUnique;
        m_nBreakItemNum = itemnum;
    }

    public void ItemBreakResult()
    {
        ItemBreakResult_Dlg itemBreakResult_Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_BREAKRESULT_DLG) as ItemBreakResult_Dlg;
        if (null != itemBreakResult_Dlg)
        {
            // The ack packet is built locally from the stored fields; if SetBreakItem was never
            // called, both values are the int default 0.
            GS_DISASSEMBLEITEM_ACK rvPacket = new GS_DISASSEMBLEITEM_ACK();
            rvPacket.DestItemUnique = m_nBreakItemUnique;
            rvPacket.DestItemNum = m_nBreakItemNum;
            itemBreakResult_Dlg.SetResult(rvPacket);
        }
    }

    

    //Tutorialkind, tutorialparam1,tutorialparam2 ,win id
    public override void ShowUIGuide(string param1, string param2,  int winID)
    {
        // An empty param3 means the hint gets no position offset.
        ShowUIGuideFix(param1, param2, winID, string.Empty);
    }

    public override void ShowUIGuideFix(string param1, string param2, int winID, string param3)
    {
        if (string.IsNullOrEmpty(param1))
        {
            return;
        }
        //control , 정렬 , 회전
        string[] param = param1.Split(',');
        // param1 must have exactly four parts: control name, anchor, x rotation, y rotation. For
        // example, "btn,4,0,180" gives anchor 4 and a rotation of (0,180).
        if (param == null || param.Length != 4)
        {
            return;
        }
        IUIObject control = GetControl(param[0]);
        // An image-view item whose name contains param[0] wins over the plain control lookup.
        for (int i = 0; i < c_ivImageView.Count; i++)
        {
            UIListItemContainer item = c_ivImageView.GetItem(i);
            if (item == null)
            {
                continue;
            }
            if (item.name.Contains(param[0]))
            {
                control = item;
                break;
            }
        }
        if (control == null)
        {
            control = GetControl(param[0]);
        }

        if (control == null)
        {
            return;
        }
        // The button is created once and reused; HideTouch(true) drops it, so the next guide call
        // creates a new one.
        if (_Touch == null)
        {            
            _Touch = UICreateControl.Button("touch", "Main_I_Touch01", 196, 154);
        }
        if (_Touch == null)
        {
            return;
        }
        int anchor = int.Parse(param[1]);
        _Touch.SetAnchor((SpriteRoot.ANCHOR_METHOD)anchor);
        _Touch.PlayAni(true);
        _Touch.gameObject.SetActive(true);
        // Parenting to the control makes the hint move with it.
        _Touch.gameObject.transform.parent = control.gameObject.transform;
        float offsetX = 0f;
        float offsetY = 0f;

        if (!string.IsNullOrEmpty(param3))
        {
            string[] offset = param3.Split(',');
            offsetX = float.Parse(offset[0]);
            offsetY = float.Parse(offset[1]);
        }

        // Offsets are subtracted and z is lowered by 3. For example, param3 "10,5" with the
        // control at (100,50) puts the hint at (90,45).
        _Touch.transform.position = new Vector3(control.transform.position.x - offsetX, control.transform.position.y - offsetY, control.transform.position.z - 3);
        float x = float.Parse(param[2]);
        float y = float.Parse(param[3]);
        _Touch.transform.eulerAngles = new Vector3(x, y, _Touch.transform.eulerAngles.z);
        // The collider is removed so the hint button itself does not take touch hits.
        BoxCollider box = _Touch.gameObject.GetComponent<BoxCollider>();
        if (null != box)
        {
            GameObject.Destroy(box);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // The hint is hidden and guide forms are flagged after the base close logic runs.
        HideTouch(true);
    }

    public void HideTouch(bool closeUI)
    {
        if (_Touch != null && _Touch.gameObject != null)
        {
            _Touch.gameObject.SetActive(false);
        }

        // With closeUI false the button is only hidden and kept for reuse.
        if (!closeUI)
        {
            return;
        }
       
        if (guideWinIDList == null)
        {
            return;
        }
        foreach (int id in guideWinIDList)
        {
            UI_UIGuide form = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)id) as UI_UIGuide;
            if (form == null)
            {
                continue;
            }
            form.CloseUI = true;
        }
        // Dropping the reference makes the next ShowUIGuideFix create a new button.
        _Touch = null;
    }
}
