/*
 * Reads and changes weapon socket state. The number of open sockets is kept in an item option
 * slot, and each socket holds a jewel item unique. Checks decide whether an item can take sockets
 * and whether a jewel may be added: only one legend jewel is allowed, and two non-legend jewels
 * may not share a type. Equip, unequip and unlock requests are sent to the server. Their answers
 * write the new value either into an inventory item (equip type 0) or into an item worn by a
 * soldier (type 1). After that, the group dialog, the inventory slot and the item tooltip are
 * refreshed through UpdateItemSocketInfo.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// These values are matched against the i32Result of socket answers, where 0 means no error.
/// </summary>
enum eITEMSOCKET_ERRORTYPE
{
    eITEMSOCKET_ERRORTYPE_NONE = 0,                 // 상관없음
    eITEMSOCKET_ERRORTYPE_LESS_NEEDITEM,            // 소켓홀 생성 아이템 부족
    eITEMSOCKET_ERRORTYPE_SOCKETINDEX_NOMATCH,      // 소켓홀 정보 불일치
    eITEMSOCKET_ERRORTYPE_SOCKETINDEX_OVERNUM,      // 소켓홀 최대생성수 초과
    eITEMSOCKET_ERRORTYPE_BASEITEM_NODATA,          // 유저 아이템 정보 없음
    eITEMSOCKET_ERRORTYPE_ITEMSOCKET_NODATA,        // 유저 소켓 아이템 정보 없음
    eITEMSOCKET_ERRORTYPE_JEWELRY_NODATA,           // 유저 주얼리 정보 없음
    eITEMSOCKET_ERRORTYPE_JEWLERY_OVERTYPE,         // 전설등급 초과
    eITEMSOCKET_ERRORTYPE_DBERROR,                  // DB 에러
    eITEMSOCKET_ERRORTYPE_ETC,                      // 그 외 에러
    eITEMSOCKET_ERRORTYPE_MAX
};

public class ItemSocketManager : NrTSingleton<ItemSocketManager>
{
    private ItemSocketManager()
    {
        init();
    }

    private void init()
    {
    }

    /// <summary>
    /// The SOCKRT option holds the count of sockets already opened. A null item gives 0.
    /// </summary>
    public int GetItemSocketCount(GAME.ITEM socketItem)
    {
        int socketCount = 0;
        if (socketItem == null) return socketCount;

        socketCount = socketItem.m_nOption[(int)GAME.eITEM_OPTION.SOCKRT];

        return socketCount;
    }

    /// <summary>
    /// The maximum comes from the static item info, not from the item instance. An unknown unique
    /// gives 0.
    /// </summary>
    public int GetItemMaxSocketCount(int socketItemUnique)
    {
        int maxSocketCount = 0;

        ITEMINFO kItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(socketItemUnique);
        if (kItemInfo == null)
            return 0;

        maxSocketCount = kItemInfo.m_nMaxSocketCount;

        return maxSocketCount;
    }

    /// <summary>
    /// socketItem is read without a null check, so it must not be null.
    /// </summary>
    public int GetItemMaxSocketCount(GAME.ITEM socketItem)
    {
        return GetItemMaxSocketCount(socketItem.m_nItemUnique);
    }

    /// <summary>
    /// Both checks must pass: the item must be in the weapon part, and it must not carry the
    /// UNIQUE_ITEM attribute.
    /// </summary>
    public bool IsItemSocketUse(int socketItemUnique)
    {
        ITEMINFO kItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(socketItemUnique);
        if (kItemInfo == null)
            return false;

        // 무기 아니면 return false ( 다른 방법으로 무기 체크)
        if (NrTSingleton<ItemManager>.Instance.GetItemPartByItemUnique(kItemInfo.m_nItemUnique) != GAME.eITEM_PART.eITEM_PART_WEAPON)
            return false;

        // 고유무기는 소켓 막기
        if (kItemInfo.IsItemATB(GAME.ITEM_ATTR.UNIQUE_ITEM))
            return false;

        return true;
    }

    /// <summary>
    /// socketItem must not be null, because its unique is read directly.
    /// </summary>
    public bool IsItemSocketUse(GAME.ITEM socketItem)
    {
        return IsItemSocketUse(socketItem.m_nItemUnique);
    }

    /// <summary>
    /// A result of 0 is returned for a null item, a negative socket count or a negative stored
    /// value. Otherwise the jewel unique stored at socketNum is returned.
    /// </summary>
    public int GetItemSocket_JewelryUnique(GAME.ITEM socketItem, GAME.eITEM_SOCKET socketNum)
    {
        if (socketItem == null) return 0;

        if (0 > (int)socketItem.m_nOption[(int)GAME.eITEM_OPTION.SOCKRT]) return 0;

        if (0 > (int)socketItem.m_nSocketValue[(int)socketNum]) return 0;

        return (int)socketItem.m_nSocketValue[(int)socketNum];
    }

    /// <summary>
    /// A socket counts as filled when JewelryManager recognises the stored unique as a jewel.
    /// </summary>
    public bool IsItemSocketEquip(GAME.ITEM socketItem, GAME.eITEM_SOCKET socketNum)
    {
        int JewelryUnique = GetItemSocket_JewelryUnique(socketItem, socketNum);

        if (NrTSingleton<JewelryManager>.Instance.IsJewelryItem(JewelryUnique))
            return true;

        return false;
    }

    /// <summary>
    /// Checks sockets 0 up to TOTAL minus 1 and stops at the first filled one.
    /// </summary>
    public bool IsItemSocketEquip(GAME.ITEM socketItem)
    {
        for (int i = 0; (int)GAME.eITEM_SOCKET.TOTAL > i; ++i)
        {
            if (IsItemSocketEquip(socketItem, (GAME.eITEM_SOCKET)i))
                return true;
        }
        return false;
    }

    /// <summary>
    /// A legend jewel fails if any legend jewel is already in place. A non-legend jewel fails if a
    /// non-legend jewel of the same type is already in place; legend jewels are skipped in that
    /// comparison. Example: a type A jewel in socket 0 blocks a second type A jewel but allows a
    /// type B jewel. JewelryInfo is read directly, so it must not be null.
    /// </summary>
    public bool IsItemSocket_EquipCheck(GAME.ITEM socketItem, ITEM_JEWELRY JewelryInfo)
    {
        // 전설급은 1개 밖에 장착을 못한다
        if (JewelryInfo.JewelryGrade == GAME.eITEM_RANK_TYPE.LEGEND)
        {
            if (IsItemSocketEquip_LegendJewelry(socketItem))
                return false;
        }
        else
        {
            for (int i = 0; (int)GAME.eITEM_SOCKET.TOTAL > i; ++i)
            {
                int ItemSocketUnique = GetItemSocket_JewelryUnique(socketItem, (GAME.eITEM_SOCKET)i);

                if (!NrTSingleton<JewelryManager>.Instance.IsJewelryItem(ItemSocketUnique))
                    continue;

                GAME.eITEM_RANK_TYPE SocketJewelry_Grade = NrTSingleton<JewelryManager>.Instance.GetJewelryGrade(ItemSocketUnique);

                // 장착된 레전드 등급의 주얼리
                if (SocketJewelry_Grade == GAME.eITEM_RANK_TYPE.LEGEND)
                    continue;

                GAME.eITEM_JEWELRY_TYPE SocketJewelryType = NrTSingleton<JewelryManager>.Instance.GetJewelryType(ItemSocketUnique);
                // 장착하려는 주얼리 타입 == 기존 장착된 주얼리의 타입
                if (SocketJewelryType == JewelryInfo.JewelryType)
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// JewelryUnique must resolve to jewel info, because the overload called here reads the grade
    /// straight away.
    /// </summary>
    public bool IsItemSocket_EquipCheck(GAME.ITEM socketItem, int JewelryUnique)
    {
        ITEM_JEWELRY JewelryInfo = NrTSingleton<JewelryManager>.Instance.GetJewelryInfo(JewelryUnique);

        return IsItemSocket_EquipCheck(socketItem, JewelryInfo);
    }

    /// <summary>
    /// Returns true as soon as any socket holds a jewel whose grade is LEGEND.
    /// </summary>
    public bool IsItemSocketEquip_LegendJewelry(GAME.ITEM socketItem)
    {
        for (int i = 0; (int)GAME.eITEM_SOCKET.TOTAL > i; ++i)
        {
            {
                int ItemSocketUnique = GetItemSocket_JewelryUnique(socketItem, (GAME.eITEM_SOCKET)i);

                if (!NrTSingleton<JewelryManager>.Instance.IsJewelryItem(ItemSocketUnique))
                    continue;

                GAME.eITEM_RANK_TYPE SocketJewelry_Grade = NrTSingleton<JewelryManager>.Instance.GetJewelryGrade(ItemSocketUnique);

                // 장착된 레전드 등급의 주얼리
                if (SocketJewelry_Grade == GAME.eITEM_RANK_TYPE.LEGEND)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This uses IsLegendJewelry rather than comparing grades. It returns the info of the first
    /// legend jewel that has info, or null if there is none.
    /// </summary>
    public ITEM_JEWELRY GetItemSocket_LegendJewelryInfo(GAME.ITEM socketItem)
    {
        for (int i = 0; (int)GAME.eITEM_SOCKET.TOTAL > i; ++i)
        {
            {
                int ItemSocketUnique = GetItemSocket_JewelryUnique(socketItem, (GAME.eITEM_SOCKET)i);

                if (!NrTSingleton<JewelryManager>.Instance.IsLegendJewelry(ItemSocketUnique))
                    continue;

                ITEM_JEWELRY JewelryInfo = NrTSingleton<JewelryManager>.Instance.GetJewelryInfo(ItemSocketUnique);
                if (JewelryInfo == null)
                    continue;

                return JewelryInfo;
                
            }
        }

        return null;
    }

    ///////////////////////////////////////////////////////////////////////////////////
    //  Refresh - 장비정보
    private void UpdateItemSocketInfo(long ItemID, NkSoldierInfo tempSolInfo)
    {
        // When tempSolInfo is null, the soldier selected in the group dialog is refreshed instead.
        // Inventory-side socket changes call this with null.
        SolMilitaryGroupRenew_DLG kDlg = (SolMilitaryGroupRenew_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG);
        if (kDlg != null)
        {
            if(tempSolInfo == null)
                tempSolInfo = kDlg.GetSelectedSolinfo();
            kDlg.SetSoldierUpdate(tempSolInfo);
            kDlg.RefreshEquipItem(tempSolInfo);
        }

        // Only a positive ID that is found in the inventory leads to an inventory slot refresh, at
        // that item's own position type and slot.
        if (0 < ItemID)
        {
            GAME.ITEM tempItem = NkUserInventory.instance.GetItemFromItemID(ItemID);
            if (tempItem != null)
            {
                NkUserInventory.instance.Inventory_Refresh(tempItem.m_nPosType, tempItem.m_nItemPos);
            }
        }

        // The first tooltip form is used if it is open; otherwise the renewal tooltip is tried.
        // Only one of them is refreshed.
        ItemTooltipDlg tempDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
        if(tempDlg == null)
            tempDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg;
        if(tempDlg != null)
        {
            tempDlg.UpdateItemInfo();
            tempDlg.UpdateItemSocketInfo();
        }
    }


    ///////////////////////////////////////////////////////////////////////////////////
    // 무기소켓 - 주얼리 장착/해제 시
    public void Send_GS_ITEMSOCKET_EQUIP_REQ(PROTOCOL.GAME.GS_ITEMSOCKET_EQUIP_REQ pReq)
    {
        // Null requests are ignored and nothing is sent.
        if (pReq == null)
            return;

        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMSOCKET_EQUIP_REQ, pReq);
    }

    /// <summary>
    /// The caller chooses with type whether ItemID refers to an inventory item or whether SolID
    /// plus SolItemPos refer to an item a soldier is wearing.
    /// </summary>
    public void Send_GS_ITEMSOCKET_EQUIP_REQ(eITEMSOCKET_EQUIPTYPE type, long SolID, byte SolItemPos, long ItemID, long JewelryItemID)
    {
        PROTOCOL.GAME.GS_ITEMSOCKET_EQUIP_REQ kReq = new PROTOCOL.GAME.GS_ITEMSOCKET_EQUIP_REQ();

        kReq.i8EquipType = (byte)type;
        kReq.i64SolID = SolID;
        kReq.i8SolItemPos = SolItemPos;
        kReq.i64ItemID = ItemID;
        kReq.i32JewelryItemID = JewelryItemID;

        Send_GS_ITEMSOCKET_EQUIP_REQ(kReq);
    }

    public void Send_GS_ITEMSOCKET_EQUIP_ACK(PROTOCOL.GAME.GS_ITEMSOCKET_EQUIP_ACK pAck)
    {
        if (pAck == null)
            return;

        // A non-zero result only shows the error. No local socket data is changed.
        if (pAck.i32Result != 0)
        {
            ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
            return;
        }

        // Type 0 writes i32SocketValue into socket i8SocketIndex of the inventory item, then
        // refreshes with the dialog's selected soldier.
        if (pAck.i8EquipType == 0)
        {
            GAME.ITEM socketItem = NkUserInventory.instance.GetItemFromItemID(pAck.i64ItemID);
            if (socketItem == null || socketItem.IsValid() == false)
            {
                ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
                return;
            }

            if (!NkUserInventory.instance.SetItemSocket(pAck.i64ItemID, pAck.i8SocketIndex, pAck.i32SocketValue))
            {
                ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
                return;
            }

            UpdateItemSocketInfo(pAck.i64ItemID, null);
        }

        // Type 1 updates the soldier in the person info and also its copy in the ready list. Each
        // copy is refreshed separately. If the first update fails, the method returns before the
        // second copy is touched.
        if (pAck.i8EquipType == 1)
        {
            NrCharUser kChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (kChar == null)
                return;

            NkSoldierInfo socketSoldierInfo = kChar.GetPersonInfoUser().GetSoldierInfoBySolID(pAck.i64SolID);
            if (socketSoldierInfo != null)
            {
                if (!socketSoldierInfo.SetEquipItemSocket(pAck.i8SolItemPos, pAck.i8SocketIndex, pAck.i32SocketValue))
                    return;

                UpdateItemSocketInfo(pAck.i64ItemID, socketSoldierInfo);
            }

            NkSoldierInfo ReadyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySoldierInfoBySolID(pAck.i64SolID);
            if (ReadyInfo != null)
            {
                if (!ReadyInfo.SetEquipItemSocket(pAck.i8SolItemPos, pAck.i8SocketIndex, pAck.i32SocketValue))
                    return;
                UpdateItemSocketInfo(pAck.i64ItemID, ReadyInfo);
            }
        }
    }

    public void Send_GS_ITEMSOCKET_UNEQUIP_REQ(PROTOCOL.GAME.GS_ITEMSOCKET_UNEQUIP_REQ pReq)
    {
        if (pReq == null)
            return;

        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMSOCKET_UNEQUIP_REQ, pReq);
    }

    /// <summary>
    /// The parameter order here differs from the equip overload: ItemID comes before SolItemPos.
    /// </summary>
    public void Send_GS_ITEMSOCKET_UNEQUIP_REQ(eITEMSOCKET_EQUIPTYPE type, long SolID,
        long ItemID, byte SolItemPos, byte SocketIndex, int JewelryItemUnique)
    {
        PROTOCOL.GAME.GS_ITEMSOCKET_UNEQUIP_REQ kReq = new PROTOCOL.GAME.GS_ITEMSOCKET_UNEQUIP_REQ();

        kReq.i8EquipType = (byte)type;
        kReq.i64SolID = SolID;
        kReq.i64ItemID = ItemID;
        kReq.i8SolItemPos = SolItemPos;
        kReq.i8SocketIndex = SocketIndex;
        kReq.i32JewelryUnique = JewelryItemUnique;

        Send_GS_ITEMSOCKET_UNEQUIP_REQ(kReq);
    }

    public void Send_GS_ITEMSOCKET_UNEQUIP_ACK(PROTOCOL.GAME.GS_ITEMSOCKET_UNEQUIP_ACK pAck)
    {
        if (pAck == null)
            return;

        if (pAck.i32Result != 0)
        {
            ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
            return;
        }

        // The unequip answer is handled like the equip answer: whatever i32SocketValue the server
        // sends is written into the socket.
        if (pAck.i8EquipType == 0)
        {
            GAME.ITEM socketItem = NkUserInventory.instance.GetItemFromItemID(pAck.i64ItemID);
            if (socketItem == null || socketItem.IsValid() == false)
            {
                ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
                return;
            }

            if (!NkUserInventory.instance.SetItemSocket(pAck.i64ItemID, pAck.i8SocketIndex, pAck.i32SocketValue))
            {
                ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
                return;
            }

            UpdateItemSocketInfo(pAck.i64ItemID, null);
        }

        // Like the equip answer, both the person-info soldier and its ready-list copy are updated.
        if (pAck.i8EquipType == 1)
        {
            NrCharUser kChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (kChar == null)
                return;

            NkSoldierInfo socketSoldierInfo = kChar.GetPersonInfoUser().GetSoldierInfoBySolID(pAck.i64SolID);
            if (socketSoldierInfo != null)
            {
                if (!socketSoldierInfo.SetEquipItemSocket(pAck.i8SolItemPos, pAck.i8SocketIndex, pAck.i32SocketValue))
                    return;

                UpdateItemSocketInfo(pAck.i64ItemID, socketSoldierInfo);
            }

            NkSoldierInfo ReadyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySoldierInfoBySolID(pAck.i64SolID);
            if (ReadyInfo != null)
            {
                if (!ReadyInfo.SetEquipItemSocket(pAck.i8SolItemPos, pAck.i8SocketIndex, pAck.i32SocketValue))
                    return;
                UpdateItemSocketInfo(pAck.i64ItemID, ReadyInfo);
            }
        }
    }

    /////////////////////////////////////////////////////////////////

    // 무기소켓 - 소켓홀 생성할때
    public void Send_GS_ITEMSOCKET_UNLOCK_REQ(PROTOCOL.GAME.GS_ITEMSOCKET_UNLOCK_REQ pReq)
    {
        if (pReq == null)
            return;

        // The request names only the item; which socket opens next is decided from the answer.
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEMSOCKET_UNLOCK_REQ, pReq);
    }

    public void Send_GS_ITEMSOCKET_UNLOCK_REQ(eITEMSOCKET_EQUIPTYPE type, long SolID, byte SolItemPos, long ItemID)
    {
        PROTOCOL.GAME.GS_ITEMSOCKET_UNLOCK_REQ kReq = new PROTOCOL.GAME.GS_ITEMSOCKET_UNLOCK_REQ();

        kReq.i8EquipType = (byte)type;
        kReq.i64SolID = SolID;
        kReq.i8SolItemPos = SolItemPos;
        kReq.i64ItemID = ItemID;

        Send_GS_ITEMSOCKET_UNLOCK_REQ(kReq);
    }

    public void Send_GS_ITEMSOCKET_UNLOCK_ACK(PROTOCOL.GAME.GS_ITEMSOCKET_UNLOCK_ACK pAck)
    {
        if (pAck == null)
            return;

        if (pAck.i32Result != 0)
        {
            ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
            return;
        }

        // The new count is not read from the answer. The local SOCKRT option is increased by one,
        // so for example a count of 1 becomes 2.
        if (pAck.i8EquipType == 0)
        {
            GAME.ITEM socketItem = NkUserInventory.instance.GetItemFromItemID(pAck.i64ItemID);
            if (socketItem == null || socketItem.IsValid() == false)
            {
                ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
                return;
            }

            if (!NkUserInventory.instance.SetItemOption(pAck.i64ItemID, (int)GAME.eITEM_OPTION.SOCKRT, (short)(socketItem.m_nOption[(int)GAME.eITEM_OPTION.SOCKRT] + 1)))
            {
                ItemSocket_ServerError((eITEMSOCKET_ERRORTYPE)pAck.i32Result);
                return;
            }

            UpdateItemSocketInfo(pAck.i64ItemID, null);
        }
        else if (pAck.i8EquipType == 1)
        {
            // The soldier is looked up in the person info first, and the ready list is used only
            // as a fallback. Unlike the equip answers, only one copy is updated here.
            NrCharBase kChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
            NkSoldierInfo SocketSoldier = kChar.GetPersonInfo().GetSoldierInfoFromSolID(pAck.i64SolID);
            if (SocketSoldier == null)
            {
                SocketSoldier = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().GetSolInfo(pAck.i64SolID);
            }

            GAME.ITEM equipItem = SocketSoldier.GetEquipItem(pAck.i8SolItemPos);
            if (equipItem == null || equipItem.IsValid() == false)
            {
                return;
            }

            // The equipped item's SOCKRT option is increased by one, in the same way as for an
            // inventory item.
            if (!SocketSoldier.SetEquipItemOption(pAck.i8SolItemPos, (int)GAME.eITEM_OPTION.SOCKRT, (short)(equipItem.m_nOption[(int)GAME.eITEM_OPTION.SOCKRT] + 1)))
            {
                return;
            }

            UpdateItemSocketInfo(pAck.i64ItemID, SocketSoldier);
        }
    }

    /// <summary>
    /// Every error is logged. Only LESS_NEEDITEM and JEWLERY_OVERTYPE get text; every other code
    /// shows an empty string.
    /// </summary>
    private void ItemSocket_ServerError(eITEMSOCKET_ERRORTYPE errorType)
    {
        UnityEngine.Debug.LogError(string.Format("ItemSocket Error - {0}", errorType));

        string strError = string.Empty;

        switch (errorType)
        {
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_NONE:
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_LESS_NEEDITEM:
                {
                    // The name of item unique 70002 is placed into the "targetname" placeholder of
                    // the notify text.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strError
                        , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("168")
                        , "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(70002));
                }
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_SOCKETINDEX_NOMATCH:
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_SOCKETINDEX_OVERNUM:
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_BASEITEM_NODATA:
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_ITEMSOCKET_NODATA:
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_JEWELRY_NODATA:
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_JEWLERY_OVERTYPE:
                strError = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4425");
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_DBERROR:
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_ETC:
                break;
            case eITEMSOCKET_ERRORTYPE.eITEMSOCKET_ERRORTYPE_MAX:
                break;
            default:
                break;
        }

        Main_UI_SystemMessage.ADDMessage(strError, SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM_MESSAGE);
    }
}
