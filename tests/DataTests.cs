/*
 * Checks that the game's table and text data agree with the code that reads them. Most tests load
 * the base tables, drive dialogs through the shared FormsManager singleton and assert on the text
 * DescribeShown returns. Each test closes the forms it opened so the next one starts from an empty
 * screen. GmItem puts items into the bag through the same receive handler a server packet reaches.
 * The last test reads each base table's header and compares its column count with how many cells
 * each row type's SetData consumes, which RowTypes, State and ColumnsRead work out together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using TsLibs;
using UnityEngine;
using UnityForms;
using Xunit;

/// <summary>The table and text files hold what the jobs read.</summary>
public class DataTests
{
	/// <summary>
	/// Puts one item into bag slot nPos by serializing a GM create-item notification and handing it
	/// to the receive handler from offset 0. The item ID is 500 + nPos, so slot 2 gets ID 502; the
	/// count of 1, the durability and skill option 1 are fixed, and only the skill level varies.
	/// </summary>
	private static void GmItem(int nPos, int nUnique, int nSkillLevel)
	{
		GS_GMCOMMAND_CITEM_NFY kNfy = new GS_GMCOMMAND_CITEM_NFY();
		kNfy.item = new ITEM();
		kNfy.item.m_nItemID = 500 + nPos;
		kNfy.item.m_nItemUnique = nUnique;
		kNfy.item.m_nItemNum = 1;
		kNfy.item.m_nPosType = (int)eITEM_POSTYPE.ITEM_POSTYPE_BAG;
		kNfy.item.m_nItemPos = nPos;
		kNfy.item.m_nDurability = 100;
		kNfy.item.m_nOption[(int)eITEMOPTION.OPTION_SKILL_ID] = 1;
		kNfy.item.m_nOption[(int)eITEMOPTION.OPTION_SKILL_LEVEL] = nSkillLevel;
		NrReceiveGame.GS_GMCOMMAND_CITEM_NFY(new NkDeserializePacket(PacketSerializer.Serialize(kNfy), 0));
	}

	[Fact]
	public void AMissionsMoveOpensTheRuneScreenWhichListsNormalItemsBelowTheConstantCap()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		// The constants as their table gives them; a constants packet from the server replaces them all.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(COMMON_CONSTANT_Manager.GetInstance()));
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		// The forms and the inventory are singletons shared by every test, so both are emptied
		// here and again at the end.
		kForms.CloseAllExcepts();
		NkUserInventory.GetInstance().Clear();
		GmItem(0, 1001, 1);
		GmItem(1, 1002, 2);

		// Open-UI code 3 is the mission move that leads to the rune evolution dialog, whose list
		// then holds both rune items given above.
		NrTSingleton<MissionManager>.Instance.GetMissionOpenUi(3);
		Assert.True(kForms.IsShow(G_ID.RUNEEVOLUTION_DLG));
		Assert.Contains("NLB_RuneInvenList [NewListBox] (2)", kForms.DescribeShown());

		// Level 2 asks for two powders and 2,000 gold: two stacks of one powder are enough to start the upgrade.
		GmItem(2, 70001, 0);
		GmItem(3, 70001, 0);
		// This is exactly the 2,000 gold the level asks for, so the check must accept an equal
		// amount.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = 2000;
		Assert.True(kForms.ClickControl("NLB_RuneInvenList:0"));
		Assert.True(kForms.ClickControl("Button_confirm"));
		Assert.DoesNotContain("Not enough", kForms.DescribeShown());
		// The upgrade's effect has started: its confirm is off until the request goes out.
		Assert.False((kForms.GetForm(G_ID.RUNEEVOLUTION_DLG).GetControl("Button_confirm") as Button).controlIsEnabled);
		kForms.CloseAllExcepts();
		NkUserInventory.GetInstance().Clear();
	}

	[Fact]
	public void EveryScreenTheMissionsOpenHasAMissionRow()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		MissionManager kMissions = NrTSingleton<MissionManager>.Instance;
		BindingFlags eFlags = BindingFlags.Instance | BindingFlags.NonPublic;
		// Both fields are private, so they are read through reflection; a renamed field makes
		// GetField return null and the test fails there.
		NkValueParse<MissionManager.eMISSION_OPENUI> kCodes = (NkValueParse<MissionManager.eMISSION_OPENUI>)typeof(MissionManager).GetField("m_kConstantOpenUICode", eFlags).GetValue(kMissions);
		IDictionary kRows = (IDictionary)typeof(MissionManager).GetField("m_dicMissionData", eFlags).GetValue(kMissions);
		// Keeps the open-UI name of each mission row whose stored code equals the code its name
		// resolves to, so a row with a mismatched code does not count.
		HashSet<string> kOpened = new HashSet<string>(kRows.Values.Cast<TableData_MissionData>().Where(x => x.i8OpenUi == (byte)kMissions.GetConstantOpenUICode(x.strOpenUI)).Select(x => x.strOpenUI));
		// Each name the code parser knows must be used by at least one such row.
		Assert.All(kCodes.GetKeys(), x => Assert.Contains(x, kOpened));
	}

	[Fact]
	public void TheMovieListShowsTheMoviesOfItsTable()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseAllExcepts();
		kForms.LoadForm(G_ID.MOBILE_MOVIEPLAYLIST_DLG);
		Assert.Contains("Opening | The Story So Far | New Heroes", kForms.DescribeShown());
		kForms.CloseAllExcepts();
	}

	[Fact]
	public void AnAdventurePageListsTheQuestGroupsItsTableRowsPutOnIt()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseAllExcepts();
		// The page is set before the form loads and draws, so the listing is that of page 1.
		AdventureDlg.SetAdventurePage(1);
		(kForms.LoadForm(G_ID.ADVENTURE_DLG) as AdventureDlg).DrawAdventure();
		Assert.Contains("NLB_Stage [NewListBox] (2) The Dark Wood 0 | The Goblin Camp 0", kForms.DescribeShown());
		Assert.Equal(1, NrTSingleton<NkAdventureManager>.Instance.GetAdventureIndexFromQuestUnique(10202));
		kForms.CloseAllExcepts();
	}

	[Fact]
	public void TheTimeDungeonLineUpPlacesOneSoldierOfEachKindUpToItsMaximum()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		SoldierTests.HasSoldiers(0);
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.LoadForm(G_ID.TIMEDUNGEON_MAIN_DLG);
		// Opens the placement screen, then lets the auto grid fill it; the label counts the placed
		// soldiers against the number after the slash.
		Assert.True(kForms.ClickControl("BT_SolPlase"));
		Assert.True(kForms.ClickControl("Btn_AutoGrid"));
		Assert.Contains("LB_SolCount02 [Label] Soldiers 2/6", kForms.DescribeShown());
		kForms.CloseAllExcepts();
	}

	[Fact]
	public void TheHiddenTowerStageShowsItsRewards()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseAllExcepts();
		kForms.LoadForm(G_ID.BABELTOWERHIDDEN_DLG);
		Assert.Contains("Label_first_reward [Label] Iron Ore x5", kForms.DescribeShown());
		kForms.CloseAllExcepts();
	}

	[Fact]
	public void TheSaleNoticeTheImmortalCostsTheChinaVipTextsAndTheOreProductsSayWhatTheirLinesPass()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY);
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseAllExcepts();
		// The sale's count is the gold it brought.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = 5000;
		GS_SELLITEM_ACK kSell = new GS_SELLITEM_ACK();
		kSell.m_lMoney = 5150;
		kSell.m_SellItemUnique = 10001;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SELLITEM_ACK, kSell);
		Assert.Contains("Sold Healing Herb for 150 gold.", kForms.DescribeShown());
		kForms.CloseAllExcepts();

		// Every immortal constant the code reads has a row.
		Assert.All(Enumerable.Range(1, (int)eIMMORTAL_CONSTANT.IMMORTAL_CONSTANT_END - 1), x => Assert.NotEqual(0, NrTSingleton<ImmortalConstantManager>.Instance.GetConstValue((eIMMORTAL_CONSTANT)x)));

		(kForms.LoadForm(G_ID.CHINA_VIPINFO_DLG) as China_VipInfo_DLG).Set_Level(0, false);
		string strShown = kForms.DescribeShown();
		// The list has eleven rows with VIP 0 first, and with level 0 chosen the state label says
		// there are no perks.
		Assert.Contains("NLB_VIPBtn [NewListBox] (11) VIP 0 | VIP 1 | ", strShown);
		Assert.Contains("Label_VIPState [Label] VIP 0 has no perks.", strShown);
		kForms.CloseAllExcepts();

		// The ore products are named after the ore they sell.
		foreach (long i64Idx in new long[] { 1, 2 })
		{
			ITEM_MALL_ITEM kItem = NrTSingleton<ItemMallItemManager>.Instance.GetItem(i64Idx);
			// Mall products 1 and 2 must show, through their text key, the same name as the item
			// their unique points at.
			Assert.Equal(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique((int)kItem.m_nItemUnique), NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(kItem.m_strTextKey));
		}
	}

	// The row types a table's parse builds: the NrTableData it constructs or hands to ParseDataFromNDT_ForHelper.
	private static IEnumerable<Type> RowTypes(NrTableBase kTable)
	{
		// Scans the IL bytes of the table's ParseDataFromNDT(TsDataReader) for the newobj (0x73)
		// and call (0x28) opcodes, each of which is followed by a four-byte metadata token.
		MethodInfo kParse = kTable.GetType().GetMethod("ParseDataFromNDT", new Type[] { typeof(TsDataReader) });
		byte[] arIL = kParse.GetMethodBody().GetILAsByteArray();
		// Every byte is tried, not only the start of each instruction, so an operand byte may
		// match; i + 4 < length keeps the four token bytes inside the array.
		for (int i = 0; i + 4 < arIL.Length; i++)
		{
			if (arIL[i] != 0x73 && arIL[i] != 0x28)
			{
				continue;
			}
			MethodBase kCalled = null;
			try
			{
				// A token that does not resolve to a method throws ArgumentException, and the
				// empty catch turns that byte into a skip.
				kCalled = kParse.Module.ResolveMethod(BitConverter.ToInt32(arIL, i + 1));
			}
			catch (ArgumentException)
			{
			}
			if (kCalled is ConstructorInfo && typeof(NrTableData).IsAssignableFrom(kCalled.DeclaringType))
			{
				yield return kCalled.DeclaringType;
			}
			else if (kCalled is MethodInfo && kCalled.Name == "ParseDataFromNDT_ForHelper")
			{
				// For the helper, the row type is its first generic argument.
				yield return kCalled.GetGenericArguments()[0];
			}
		}
	}

	/// <summary>
	/// Builds a fingerprint of a row after SetData has read nCells cells of "1". Each field's value
	/// is appended with '|', walking from kType up to but not including NrTableData, and
	/// collections are flattened with commas.
	/// </summary>
	private static string State(Type kType, int nCells)
	{
		NrTableData kData = (NrTableData)Activator.CreateInstance(kType, true);
		kData.SetData(new TsDataReader.Row(Enumerable.Repeat("1", nCells).ToArray(), 2));
		StringBuilder kState = new StringBuilder();
		for (Type t = kType; t != typeof(NrTableData); t = t.BaseType)
		{
			foreach (FieldInfo kField in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				object kValue = kField.GetValue(kData);
				kState.Append(kValue is IEnumerable && !(kValue is string) ? string.Join(",", ((IEnumerable)kValue).Cast<object>()) : Convert.ToString(kValue)).Append('|');
			}
		}
		return kState.ToString();
	}

	// How many columns the row type's SetData keeps: fewer cells than that leave some field unset.
	private static int ColumnsRead(Type kType)
	{
		string strAll = State(kType, 100);
		int n = 0;
		// Counts up from 0 until the state equals the one built from 100 cells. For a SetData that
		// reads 5 cells, n = 5 is the first match; the loop ends by n = 100, where both states are
		// built the same way.
		while (State(kType, n) != strAll)
		{
			n++;
		}
		return n;
	}

	[Fact]
	public void EveryTablesHeaderNamesTheColumnsItsRowsRead()
	{
		BaseTableDefineManager kDefine = NrTSingleton<BaseTableDefineManager>.Instance;
		List<string> kFaults = new List<string>();
		foreach (string strName in kDefine.GetBaseTableNames())
		{
			NrTableBase kTable = kDefine.Create_TableBase(kDefine.GetBaseTableType(strName));
			// Skips tables that cannot be created and those whose file is not a TextAsset under
			// Resources.
			TextAsset kText = (kTable == null) ? null : Resources.Load(kTable.m_strFilePath) as TextAsset;
			if (kText == null)
			{
				continue;
			}
			// Carriage returns are trimmed so CRLF files split the same way, and blank and //
			// lines are not rows; the first line left is the header.
			string[] arLines = kText.text.Split('\n').Select(x => x.TrimEnd('\r')).Where(x => x.Trim().Length > 0 && !x.TrimStart().StartsWith("//")).ToArray();
			int nHeader = arLines[0].Split('\t').Length;
			// Every data row must have as many tab-separated cells as the header.
			if (arLines.Skip(1).Any(x => x.Split('\t').Length != nHeader))
			{
				kFaults.Add(strName + ": a row's cells differ from the header");
			}
			foreach (Type kType in RowTypes(kTable).Distinct())
			{
				// Only reading more columns than the header names is a fault; reading fewer is
				// allowed.
				int nRead = ColumnsRead(kType);
				if (nRead > nHeader)
				{
					kFaults.Add(strName + ": " + kType.Name + " reads " + nRead + " columns, the header names " + nHeader);
				}
			}
		}
		// Faults are collected rather than asserted one by one, so a single run lists every table
		// that disagrees.
		Assert.Empty(kFaults);
	}
}
