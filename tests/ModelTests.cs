/*
 * Checks how the client's model applies game-server packets and direct calls: soldiers placed by
 * position type, position changes between a slot, the ready list and the warehouse, inventory
 * slots kept by position, and the item mall's sale list and buy limits. Packet bodies are built by
 * serializing records back to back and are handed straight to the NrReceiveGame handlers, with no
 * socket involved. The model lives in singletons (NkCharManager, NkUserInventory,
 * ItemMallItemManager), so each test first resets the state it reads: MakeMyChar reinitialises the
 * character manager and empties both soldier lists, and the inventory and mall are cleared before
 * use.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using Xunit;

public class ModelTests
{
	/// <summary>
	/// Set on both the own-character info and the make-char record, so both name the same person.
	/// </summary>
	private const long MY_PERSON_ID = 7001;

	/// <summary>The own character (ID 1) as GS_LOAD_CHAR_NFY leaves it, with no soldiers anywhere.</summary>
	private static NrPersonInfoUser MakeMyChar()
	{
		NkCharManager kCharManager = NrTSingleton<NkCharManager>.Instance;
		// Init(false) resets the singleton manager, and both soldier lists are cleared as well, so
		// no soldier left by an earlier test can be found here.
		kCharManager.Init(false);
		kCharManager.m_kMyCharInfo.m_PersonID = MY_PERSON_ID;
		kCharManager.m_kMyCharInfo.GetReadySolList().Clear();
		kCharManager.m_kMyCharInfo.GetWarehouseSolList().Clear();
		NEW_MAKECHAR_INFO kMake = new NEW_MAKECHAR_INFO();
		kMake.PersonID = MY_PERSON_ID;
		kMake.CharKind = 1;
		kMake.CharUnique = 11;
		TKString.StringChar("Leader", ref kMake.CharName);
		// SetChar returns the character ID it used, and the test requires ID 1 because every later
		// lookup, such as GetCharPersonInfo(1) and GetCharSoldierInfo(1, ...), reads that ID.
		Assert.Equal(1, kCharManager.SetChar(kMake, false, false));
		return kCharManager.GetCharPersonInfo(1);
	}

	/// <summary>
	/// Builds one soldier record from the given ID, position type, position index, char kind and
	/// level, with the grade fixed at 2; it is internal, so other test classes in the assembly can
	/// use it.
	/// </summary>
	internal static SOLDIER_INFO Soldier(long i64SolID, byte ui8PosType, byte ui8PosIndex, int nCharKind, short i16Level)
	{
		SOLDIER_INFO kInfo = new SOLDIER_INFO();
		kInfo.SolID = i64SolID;
		kInfo.SolPosType = ui8PosType;
		kInfo.SolPosIndex = ui8PosIndex;
		kInfo.CharKind = nCharKind;
		kInfo.Grade = 2;
		kInfo.Level = i16Level;
		return kInfo;
	}

	/// <summary>
	/// Serializes each record in order and joins the bytes into one reader at offset 0, so the
	/// handler sees a bare body with no header.
	/// </summary>
	private static NkDeserializePacket Body(params object[] arRecords)
	{
		List<byte> kBytes = new List<byte>();
		foreach (object kRecord in arRecords)
		{
			kBytes.AddRange(PacketSerializer.Serialize(kRecord));
		}
		return new NkDeserializePacket(kBytes.ToArray(), 0);
	}

	[Fact]
	public void SoldiersNotifyPutsEachSoldierWhereItsPositionSaysAndTheScreensFindThem()
	{
		MakeMyChar();
		GS_SOLDIERS_NFY kNfy = new GS_SOLDIERS_NFY();
		// The counts match the records placed after the notify: four SOLDIER_INFO records and one
		// SOLDIER_SUBDATA record.
		kNfy.SolCount = 4;
		kNfy.SolSubDataCount = 1;
		SOLDIER_SUBDATA kSub = new SOLDIER_SUBDATA();
		kSub.nSolID = 503;
		kSub.nSubDataType = (int)eSOL_SUBDATA.EVOLUTION_EXP;
		kSub.nSubDataValue = 77;
		// In these records, position type 1 with an index puts a soldier in the character's slot
		// of that index, 0 puts it in the ready list and 5 in the warehouse, as the asserts below
		// check; the sub-data for 503 lands on that ready soldier.
		object[] arRecords = new object[]
		{
			kNfy,
			Soldier(501, 1, 0, 1, 30),
			Soldier(502, 1, 2, 5, 12),
			Soldier(503, 0, 0, 6, 9),
			Soldier(504, 5, 0, 7, 40),
			kSub
		};
		NkDeserializePacket kReader = Body(arRecords);
		NrReceiveGame.GS_SOLDIERS_NFY(kReader);

		// The reader must have consumed exactly the summed fixed sizes of the notify, the four
		// soldiers and the one sub-data record; any other count means the handler skipped or
		// overran part of the body.
		int nBodySize = 0;
		foreach (object kRecord in arRecords)
			nBodySize += PacketSerializer.GetSize(kRecord.GetType());
		Assert.Equal(nBodySize, kReader.TotalReadByte);

		NkCharManager kCharManager = NrTSingleton<NkCharManager>.Instance;
		NrPersonInfoUser kPerson = kCharManager.GetCharPersonInfo(1);
		Assert.Equal(502, kPerson.GetSoldierInfo(2).GetSolID());
		Assert.Equal(5, kCharManager.GetCharSoldierInfo(1, 502).GetCharKind());
		Assert.Equal(12, kCharManager.GetCharSoldierInfo(1, 502).GetLevel());

		// Soldier 503 is found through the ready list and through the person's lookup by ID as the
		// same object, so both views share one instance.
		NkSoldierInfo kReady = kCharManager.m_kMyCharInfo.GetReadySolList().GetSolInfo(503);
		Assert.NotNull(kReady);
		Assert.Same(kReady, kPerson.GetSoldierInfoFromSolID(503));
		Assert.Equal(77, kReady.GetSolSubData(eSOL_SUBDATA.EVOLUTION_EXP));

		// Soldier 504 is held only in the warehouse list, yet the person's lookup by ID still
		// finds it.
		Assert.NotNull(kCharManager.m_kMyCharInfo.GetWarehouseSolList().GetSolInfo(504));
		Assert.Null(kCharManager.m_kMyCharInfo.GetReadySolList().GetSolInfo(504));
		Assert.Equal(40, kPerson.GetSoldierInfoFromSolID(504).GetLevel());
	}

	/// <summary>
	/// Feeds one position-change ack through its handler, as if the server had confirmed moving the
	/// soldier to the given type and index.
	/// </summary>
	private static void ChangePos(long i64SolID, byte ui8PosType, int nPosIndex)
	{
		GS_SOLDIER_CHANGE_POSTYPE_ACK kAck = new GS_SOLDIER_CHANGE_POSTYPE_ACK();
		kAck.SolID = i64SolID;
		kAck.SolPosType = ui8PosType;
		kAck.SolPosIndex = nPosIndex;
		NrReceiveGame.GS_SOLDIER_CHANGE_POSTYPE_ACK(Body(kAck));
	}

	[Fact]
	public void APositionChangeSwapsTheSlotHolderOutAndMovesSoldiersBetweenLists()
	{
		NrPersonInfoUser kPerson = MakeMyChar();
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		// The starting state is set directly, without packets: 601 holds slot 3 and 602 waits in
		// the ready list.
		kPerson.SetSoldierInfo(3, Soldier(601, 1, 3, 5, 20));
		kMyCharInfo.GetReadySolList().AddSolInfo(Soldier(602, 0, 0, 6, 21), null, false);

		// The ready soldier takes slot 3; the one who held it waits in the ready list.
		ChangePos(602, 1, 3);
		Assert.Equal(602, kPerson.GetSoldierInfo(3).GetSolID());
		Assert.Equal(21, kPerson.GetSoldierInfo(3).GetLevel());
		Assert.Null(kMyCharInfo.GetReadySolList().GetSolInfo(602));
		Assert.Equal(20, kMyCharInfo.GetReadySolList().GetSolInfo(601).GetLevel());

		// To the warehouse: the slot is empty again and only the warehouse holds him.
		ChangePos(602, 5, 0);
		// The emptied slot still returns an object from GetSoldierInfo, but IsValid reports it as
		// empty.
		Assert.False(kPerson.GetSoldierInfo(3).IsValid());
		Assert.Equal(5, kMyCharInfo.GetWarehouseSolList().GetSolInfo(602).GetSolPosType());
		Assert.Same(kMyCharInfo.GetWarehouseSolList().GetSolInfo(602), kPerson.GetSoldierInfoFromSolID(602));
	}

	/// <summary>
	/// Delivers one item through the GM create-item notify; the item ID is 9000 plus the position,
	/// so each slot's item can be told apart, for example 9004 at position 4.
	/// </summary>
	private static void GmItem(int nPosType, int nPos, int nUnique, int nNum)
	{
		GS_GMCOMMAND_CITEM_NFY kNfy = new GS_GMCOMMAND_CITEM_NFY();
		kNfy.item = new ITEM();
		kNfy.item.m_nItemID = 9000 + nPos;
		kNfy.item.m_nItemUnique = nUnique;
		kNfy.item.m_nItemNum = nNum;
		kNfy.item.m_nPosType = nPosType;
		kNfy.item.m_nItemPos = nPos;
		NrReceiveGame.GS_GMCOMMAND_CITEM_NFY(Body(kNfy));
	}

	[Fact]
	public void InventoryKeepsItemsByPositionAndAnItemWithoutCountEmptiesItsSlot()
	{
		NkUserInventory kInven = NkUserInventory.GetInstance();
		kInven.Clear();
		GmItem(3, 0, 70000, 5);
		GmItem(3, 4, 70000, 2);
		// Counts add across slots holding the same unique, 5 + 2 = 7; with positions 0 and 4
		// filled, GetEmptySlot(3) returns 1.
		Assert.Equal(7, kInven.GetItemCnt(70000));
		Assert.Equal(1, kInven.GetEmptySlot(3));

		// A count of 0 at position 0 empties that slot: the item is gone, the total drops to 2,
		// and position 4 keeps item 9004.
		GmItem(3, 0, 70000, 0);
		Assert.Null(kInven.GetItem(3, 0));
		Assert.Equal(2, kInven.GetItemCnt(70000));
		Assert.Equal(9004, kInven.GetItem(3, 4).m_nItemID);
	}

	[Fact]
	public void TheMallSellsOnlyWhatTheServerPutOnSaleUpToItsLimitAndRealMoneyStaysUnpaid()
	{
		ItemMallItemManager kMall = NrTSingleton<ItemMallItemManager>.Instance;
		ITEM_MALL_ITEM kItem = new ITEM_MALL_ITEM();
		kItem.m_Idx = 880;
		kItem.m_nGroup = 4;
		kItem.m_nMoneyType = ItemMallItemManager.MONEY_CASH;
		// Registers mall item 880 before any sale data exists, so the BuyItem call below must
		// fail: only items the server put on sale can be bought.
		kMall.Set_Value(kItem, -1);
		kMall.ClearItemMallData();
		kMall.ClearItemMallBuyCount();
		Assert.False(kMall.BuyItem(880));

		ITEMMALL_DATA kSale = new ITEMMALL_DATA();
		kSale.i64ItemMallID = 880;
		kSale.i32BuyLimitCount = 2;
		// With sale data for 880 and a buy limit of 2, buying becomes possible.
		kMall.AddItemMallData(kSale);
		Assert.True(kMall.BuyItem(880));
		// IsBuyCountLimit returns true while the purchases (1) are below the limit (2) and false
		// once the count reaches 2.
		kMall.AddItemMallBuyCountInfo(880, 1);
		Assert.True(kMall.IsBuyCountLimit(kItem));
		kMall.AddItemMallBuyCountInfo(880, 2);
		Assert.False(kMall.IsBuyCountLimit(kItem));

		// For this cash-money item, TradeItem clears the Trading flag again.
		kMall.SetTradeItem(kItem, ItemMallItemManager.eItemMall_SellType.ITEMMALL);
		kMall.Trading = true;
		kMall.TradeItem();
		Assert.False(kMall.Trading);
	}
}
