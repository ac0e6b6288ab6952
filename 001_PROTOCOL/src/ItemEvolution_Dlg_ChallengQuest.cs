/*
 * Runs the equipment-evolution dialog on two fixed dummy items instead of real inventory.
 * SetComponent does the base setup, then InitDummyData fills the equipment list with the base
 * dummy alone and disables every tab but the first. ShowUIGuideFix points a guide window at a
 * named control, pushes that window's ID onto guideWindowStack and raises the control's z.
 * HideUIGuide and CloseUIGuide pop IDs back off to close those windows. Confirming evolution looks
 * up data by the base dummy's unique and asks for confirmation before EvolutionEffect runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PROTOCOL.GAME;
using PROTOCOL;


using UnityForms;
public class ItemEvolution_Dlg_ChallengQuest : ItemEvolution_Dlg
{

    /// <summary>
    /// Item shown as the evolution source; its m_nItemUnique is the key OnItemEvolutionConfirm uses
    /// to fetch evolution data.
    /// </summary>
    GAME.ITEM					m_DummyItemBase = new GAME.ITEM();
    /// <summary>
    /// Item prepared as the result after evolution. It is filled exactly like the base except for
    /// m_nItemUnique.
    /// </summary>
    GAME.ITEM					m_DummyItemUgrade = new GAME.ITEM();

    NewListBox _GuideItemListContainer;
    UIButton _GuideItem;
    /// <summary>
    /// Z the guided control had before ShowUIGuideFix lifted it; HideUIGuide writes it back to
    /// _GuideItem.
    /// </summary>
    float _ButtonZ;

    /// <summary>
    /// Guide window IDs in the order they were shown; each ShowUIGuideFix call that passes the
    /// argument check pushes one, and each pop closes one.
    /// </summary>
    Stack<int> guideWindowStack = new Stack<int>();
    int m_nWinID;

    public ItemEvolution_Dlg_ChallengQuest()
    {
    }

    public GAME.ITEM DummyItemBase { get { return m_DummyItemBase; } }
    public GAME.ITEM DummyItemUgrade { get { return m_DummyItemUgrade; } }


    public override void InitializeComponent()
    {
        UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        form.TopMost = true;
        fileManager.LoadFileAll(ref form, "Item/itemskill/dlg_equipmentevolution", G_ID.EVOLTION_DLG, true);
    }
    public override void SetComponent()
    {
        base.SetComponent();
        // Runs after base.SetComponent so the dummy list replaces whatever the base setup put in
        // the equipment list.
        InitDummyData();
        // Detaches the sort handler, so choosing a dropdown option no longer calls
        // OnChangeSortSolList for this dialog.
        m_DropDownList_DropDownList1.RemoveValueChangedDelegate(new EZValueChangedDelegate(OnChangeSortSolList));
    }

    void DummyItemSet()
    {
        //베이스
        m_DummyItemBase.Init();
        m_DummyItemBase.m_nItemID = 99999999;
        m_DummyItemBase.m_nItemNum = 1;
        m_DummyItemBase.m_nItemPos = 0;
        m_DummyItemBase.m_nPosType = 1;
        m_DummyItemBase.m_nItemUnique = 9001;
        m_DummyItemBase.m_nLock = 0;
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.TRADE_ID] = 0;
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.TRADE_GETTYPE] = 0;
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.SLOT] = 6;
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.SLOTCOLOR] = 1;
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.FACTORTYPE] = 3904; //3904
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.FACTORVALUE] = 1;
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.GRADE] = 0;
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.PASSIVESKILL] = 3635; 
        m_DummyItemBase.m_nOption[(int)GAME.ITEM.OPTION.TRADEABLE] = 15;
        m_DummyItemBase.m_nDurability = 100;
        //강화후
        m_DummyItemUgrade.Init();
        m_DummyItemUgrade.m_nItemID = 99999999;
        m_DummyItemUgrade.m_nItemNum = 1;
        m_DummyItemUgrade.m_nItemPos = 0;
        m_DummyItemUgrade.m_nPosType = 1;
        m_DummyItemUgrade.m_nItemUnique = 9101;
        m_DummyItemUgrade.m_nLock = 0;
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.TRADE_ID] = 0;
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.TRADE_GETTYPE] = 0;
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.SLOT] = 6;
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.SLOTCOLOR] = 1;
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.FACTORTYPE] = 3904; //3904
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.FACTORVALUE] = 1;
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.GRADE] = 0;
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.PASSIVESKILL] = 3635;
        m_DummyItemUgrade.m_nOption[(int)GAME.ITEM.OPTION.TRADEABLE] = 15;
        m_DummyItemUgrade.m_nDurability = 100;
       
    }
    public void InitDummyData()
    {
        DummyItemSet();
        // Starts at 1, so tab 0 stays enabled and every other tab is disabled.
        for (int i = 1; i < m_ToolBar_tab.Count; ++i)
        {
            m_ToolBar_tab.Control_Tab[i].controlIsEnabled = false;
        }
        m_NLB_EquipmentList.Clear();
        m_InvenItemLIst.Clear();
        // Only the base dummy goes into the list, so the loop below builds exactly one row, at
        // index 0.
        m_InvenItemLIst.Add(m_DummyItemBase);
        if (m_InvenItemLIst.Count > 0)
        {
            for (int i = 0; i < m_InvenItemLIst.Count; ++i)
            {
                NewListItem _buf = new NewListItem(m_NLB_EquipmentList.ColumnNum, true, string.Empty);
                SetItemColum(m_InvenItemLIst[i], i, ref _buf);
                m_NLB_EquipmentList.Add(_buf);
            }
        }
        // Called once after all rows are added so their positions are laid out together.
        m_NLB_EquipmentList.RepositionItems();
    }

    public void OnItemEvolutionConfirm()
    {
        // A null result means no evolution entry matches the base dummy's unique, and no message
        // box is shown.
        ITEMEVOLUTION item_evolution_data = NrTSingleton<ITEMEVOLUTION_Manager>.Instance.GetItemEvolutionData(m_DummyItemBase.m_nItemUnique);

        if (item_evolution_data == null)
            return;
        

        MsgBoxUI msgbox = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.MSGBOX_DLG) as MsgBoxUI;

        if (null != msgbox)
        {
            string title = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3428");
            string contents = string.Empty;
            // Fills the "count" parameter of the message text with the entry's nItemSkillPenalty.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref contents,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("370"),"count",item_evolution_data.nItemSkillPenalty);

            // Only the Yes choice has a delegate, so EvolutionEffect runs on confirmation and
            // cancelling does nothing further.
            msgbox.SetMsg(new YesDelegate(EvolutionEffect), null, null, null, title, contents, eMsgType.MB_OK_CANCEL);
        }

    }

    public void SetItemEvolutionResult()
    {
        // The ack is newly constructed and not filled in here before being handed to the result
        // dialog.
        GS_ITEMEVOLUTION_ACK ack = new GS_ITEMEVOLUTION_ACK();

        CompleteBox_DLG dlg2 = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COMPLETE_BOX_DLG) as CompleteBox_DLG;
        if (null != dlg2)
        {
            dlg2.SetEvolutionResultData(ack);
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        // The base close runs first, then one guide window is closed and the stored guide
        // references are cleared.
        CloseUIGuide();
    }
    /// <summary>
    /// 지정해준 캡션을 가지고 있는 버튼을 찾아서 그 버튼 위치에 터치손가락을 가르킨다. 
    /// </summary>
    /// <param name="param1">"BT_Text,1"  첫번째 인자는 컨트롤 이름</param>
    public void ShowUIGuide(string param1, string param2, int winID)
    {
        ShowUIGuideFix(param1, param2, winID, string.Empty);
    }

    /// <summary>
    /// param1 is either a plain control name or "name,anchor,rotX,rotY". For example
    /// "BT_Text,1,0,180" gives control BT_Text, anchor value 1 and rotations 0 and 180. param3, if
    /// not empty, is "x,y" and is subtracted from the guide position.
    /// </summary>
    public void ShowUIGuideFix(string param1, string param2, int winID, string param3)
    {
        string[] param1Array = null;
        _GuideItem = GetControl(param1) as UIButton;

        if (_GuideItem == null)
        {
            //param1 뒤에 컷팅자가 또 있으면
            param1Array = param1.Split(',');
            // Any split other than exactly four parts returns before anything is pushed, so the
            // stack only grows for accepted input.
            if (param1Array == null || param1Array.Length != 4)
            {
                return;
            }

            _GuideItem = GetControl(param1Array[0]) as UIButton;
        }
        // The ID is pushed even when neither the control nor the guide window is found, so a later
        // Hide or Close still pops it.
        guideWindowStack.Push(winID);
        m_nWinID = winID;

        if (null != _GuideItem)
        {
            UI_UIGuide ui_uiguide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
            if (ui_uiguide != null)
            {
                _GuideItem.EffectAni = false;
                // Reached with a non-null array only when the button was found through the split
                // name. A directly named button leaves the array null and takes the simpler offset
                // path.
                if (param1Array != null && param1Array.Length > 0)
                {
                    int eAnchor = int.Parse(param1Array[1]);
                    float xMove = 0;
                    float yMove = 0;
                    if (!string.IsNullOrEmpty(param3))
                    {
                        string[] xySplit = param3.Split(',');
                        xMove = float.Parse(xySplit[0]);
                        yMove = float.Parse(xySplit[1]);
                    }
                    // Example: dialog X 100, button X 50, param3 "20,5" gives 100 + 50 + 280 - 20
                    // = 410 for X and a Y lowered by 10 + 5.
                    float fOffsetX = GetLocationX() + _GuideItem.GetLocationX() + 280 - xMove;
                    float fOffsetY = GetLocationY() + _GuideItem.GetLocationY() - 10 - yMove;
                    Vector2 guidePos = new Vector2(fOffsetX, fOffsetY);
                    ui_uiguide.Move(guidePos, guidePos);
                    float fRotAngleX = float.Parse(param1Array[2]);
                    float fRotAngleY = float.Parse(param1Array[3]);
                    ui_uiguide.SetTouchAnchorAndRot((SpriteRoot.ANCHOR_METHOD)eAnchor, fRotAngleX, fRotAngleY);
                }
                else
                {
                    float fOffsetX = GetLocationX() + _GuideItem.GetLocationX() + 80;
                    float fOffsetY = GetLocationY() + _GuideItem.GetLocationY() - 10;
                    Vector2 guidePos = new Vector2(fOffsetX, fOffsetY);
                    ui_uiguide.Move(guidePos, guidePos);
                }

                _ButtonZ = _GuideItem.GetLocation().z;
                // Sets the button's local z to the guide's z minus the dialog's z minus 1, so it
                // ends one unit below the guide window's z.
                _GuideItem.SetLocationZ(ui_uiguide.GetLocation().z - GetLocation().z - 1);
                _GuideItem.AlphaAni(1.0f, 0.8f, -0.5f);
            }
        }
        else
        {
            //버튼이 아니고 리스트 박스안에 찾고자 했던 문자가 있을때
            _GuideItemListContainer = GetControl(param1Array[0]) as NewListBox;
            m_nWinID = winID;

            if (null != _GuideItemListContainer)
            {
                UI_UIGuide ui_uiguide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
                if (ui_uiguide != null)
                {
                    if (param1Array != null && param1Array.Length > 0)
                    {
                        int eAnchor = int.Parse(param1Array[1]);
                        float xMove = 0;
                        float yMove = 0;
                        if (!string.IsNullOrEmpty(param3))
                        {
                            string[] xySplit = param3.Split(',');
                            xMove = float.Parse(xySplit[0]);
                            yMove = float.Parse(xySplit[1]);
                        }
                        // The offset uses the first row of m_NLB_EquipmentList, not a row of the
                        // looked-up container. InitDummyData's single dummy row sits at that
                        // index.
                        UIListItemContainer item = m_NLB_EquipmentList.GetItem(0);
                        float fOffsetX = GetLocationX() + _GuideItemListContainer.GetLocationX() + 280 + item.gameObject.transform.localPosition.x - xMove;
                        float fOffsetY = GetLocationY() + _GuideItemListContainer.GetLocationY() - 10 - yMove - item.gameObject.transform.localPosition.y;
                        Vector2 guidePos = new Vector2(fOffsetX, fOffsetY);
                        ui_uiguide.Move(guidePos, guidePos);
                        float fRotAngleX = float.Parse(param1Array[2]);
                        float fRotAngleY = float.Parse(param1Array[3]);
                        ui_uiguide.SetTouchAnchorAndRot((SpriteRoot.ANCHOR_METHOD)eAnchor, fRotAngleX, fRotAngleY);
                    }

                    // Stores z here, but _GuideItem is null on this path, so HideUIGuide does not
                    // restore it.
                    _ButtonZ = _GuideItemListContainer.gameObject.transform.localPosition.z;
                }
                else
                {
                    TsLog.LogError(" UI_UIGuide == NULL ");
                }
            }
            else
            {
                Debug.LogError("_GuideItem == NULL");
            }
        }

    }

    /// <summary>
    /// With the default 0 the most recent ID is popped and closed. A non-zero ID closes that window
    /// without popping, and only while the stack is not empty.
    /// </summary>
    public void HideUIGuide(int GuideWindowID = 0)
    {
        if (null != _GuideItem)
        {
            _GuideItem.SetLocationZ(_ButtonZ);
            _GuideItem.StopAni();
            _GuideItem.AlphaAni(1, 1, 0);
        }

        if (guideWindowStack != null && guideWindowStack.Count > 0)
        {
            if (GuideWindowID == 0)
            {
                GuideWindowID = guideWindowStack.Pop();
            }
            UI_UIGuide ui_uiguide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)GuideWindowID) as UI_UIGuide;

            if (ui_uiguide != null)
            {
                ui_uiguide.CloseUI = true;
                ui_uiguide.Close();
            }
        }
    }
    /// <summary>
    /// 안내 메세지 창이 떠있는경우 강제로 닫을 경우 사용됩니다.
    /// </summary>
    public void CloseUIGuide()
    {
        // Pops and closes only the newest guide window. Older IDs stay on the stack.
        if (guideWindowStack != null && guideWindowStack.Count > 0)
        {
            int GuideWindowID = guideWindowStack.Pop();
            UI_UIGuide ui_uiguide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)GuideWindowID) as UI_UIGuide;

            if (ui_uiguide != null)
            {
                ui_uiguide.CloseUI = true;
                ui_uiguide.Close();
            }
        }
        // Cleared after the window closes, so a later HideUIGuide leaves the button's z and
        // animation unchanged.
        _GuideItem = null;
        _GuideItemListContainer = null;
    }

}
