using GAME;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;
using Xunit;

public class GuildTests
{
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	private static NewGuildManager Guild
	{
		get { return NrTSingleton<NewGuildManager>.Instance; }
	}

	/// <summary>
	/// Builds one member record. The rank is stored as a byte, so a rank value must fit 0 to 255.
	/// </summary>
	private static NEWGUILD_MEMBER_INFO Member(long i64PersonID, NEWGUILD_RANK eRank, string strName)
	{
		NEWGUILD_MEMBER_INFO kInfo = new NEWGUILD_MEMBER_INFO();
		kInfo.i64PersonID = i64PersonID;
		kInfo.ui8Rank = (byte)eRank;
		// The name is padded with nulls and cut to exactly 21 chars. "Me" becomes 'M', 'e' and 19
		// nulls, and a name longer than 21 chars loses its tail.
		kInfo.szCharName = (strName + new string('\0', 21)).Substring(0, 21).ToCharArray();
		return kInfo;
	}

	private static void Members(params NEWGUILD_MEMBER_INFO[] arMember)
	{
		GS_NEWGUILD_MEMBER_LOG_ACK kAck = new GS_NEWGUILD_MEMBER_LOG_ACK();
		// The count is taken from the records given, so the handler reads each one, and a call
		// with no records sends a count of zero.
		kAck.i16Count = (short)arMember.Length;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_MEMBER_LOG_ACK, kAck, arMember);
	}

	/// <summary>The tables read, the own character as the login loads it, in guild 55 with an agit of level 2; the given members.</summary>
	private static void InGuild(params NEWGUILD_MEMBER_INFO[] arMember)
	{
		// The tables load first because the forms name their items and texts from them.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		SweepTests.LoadMyChar();
		Forms.CloseAllExcepts();
		GS_NEWGUILD_NAME_NFY kName = new GS_NEWGUILD_NAME_NFY();
		// Person 1001 is the id every test uses for its own member, "Me".
		kName.PersonID = 1001;
		kName.GuildNameInfo = new GUILD_NAME_INFO();
		kName.GuildNameInfo.i64GuildID = 55;
		"Lions".ToCharArray().CopyTo(kName.GuildNameInfo.szGuildName, 0);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_NAME_NFY, kName);
		Members(arMember);
		GS_NEWGUILD_AGIT_LEVEL_ACK kAgit = new GS_NEWGUILD_AGIT_LEVEL_ACK();
		// A fund of 100000 is what the agit window later shows as "100,000".
		kAgit.i16AfterAgitLevel = 2;
		kAgit.i64AfterGuildFund = 100000;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_AGIT_LEVEL_ACK, kAgit);
	}

	/// <summary>A packet and its records as the server stand-in's script writes them.</summary>
	private static void Script(string strLine, params string[] arRecord)
	{
		LobbyTests.Dispatch(GameServer.PacketText.Build(strLine, arRecord));
	}

	private static void Click(string strControl, G_ID eOpens)
	{
		// The control and form names go in as assert messages, so a failing step names the click
		// or window it was.
		Assert.True(Forms.ClickControl(strControl), strControl);
		Assert.True(Forms.IsShow(eOpens), eOpens.ToString());
	}

	[Fact]
	public void TheLobbysGuildButtonLeadsToTheGuildsScreens()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Click("Btn_Guild", G_ID.NEWGUILD_INVITATIONAGGREMENT_DLG);
		Assert.Contains("LB_GuildName [Label] Lions", Forms.DescribeShown());
		Click("BT_Member", G_ID.NEWGUILD_MEMBER_DLG);
		Click("BT_Admin", G_ID.NEWGUILD_ADMIN_MENU_DLG);
		Click("BT_Invite", G_ID.GUILD_INVITE_DLG);
		Click("BT_Recruit", G_ID.NEWGUILD_RECRUITMANAGE_DLG);
		Click("BT_AgitEnter", G_ID.AGIT_MAIN_DLG);
		Click("BT_Fund", G_ID.NEWGUILD_FUND_DLG);
		Click("BT_Give", G_ID.NEWGUILD_INVENTORY_GIVE);
		Click("BT_CollectReset", G_ID.NEWGUILD_AGIT_COLLECT_RESET_BOX_DLG);
		Click("BT_Battle", G_ID.GUILD_BG_DLG);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void OnlyTheMastersSeeTheirMenuAndOnlyAMemberEntersTheGuild()
	{
		InGuild(Member(1001, NEWGUILD_RANK.OFFICER, "Me"));
		Forms.ShowForm(G_ID.NEWGUILD_MEMBER_DLG);
		// An officer's member window refuses the admin button click.
		Assert.False(Forms.ClickControl("BT_Admin"));
		Forms.CloseAllExcepts();

		// Once out of the guild, the guild screen's member button is refused and the member window
		// never opens.
		Guild.Leave();
		Forms.ShowForm(G_ID.NEWGUILD_INVITATIONAGGREMENT_DLG);
		Assert.False(Forms.ClickControl("BT_Member"));
		Assert.False(Forms.IsShow(G_ID.NEWGUILD_MEMBER_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheInviteListShowsTheServersRowsAndAnInviteGoesOut()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		Forms.ShowForm(G_ID.GUILD_INVITE_DLG);
		GS_NEWGUILD_INVITE_LIST_ACK kAck = new GS_NEWGUILD_INVITE_LIST_ACK();
		kAck.i16Count = 2;
		GS_NEWGUILD_INVITE_LIST_ACK_SUB kCarol = new GS_NEWGUILD_INVITE_LIST_ACK_SUB();
		"Carol".ToCharArray().CopyTo(kCarol.szCharName, 0);
		GS_NEWGUILD_INVITE_LIST_ACK_SUB kDave = new GS_NEWGUILD_INVITE_LIST_ACK_SUB();
		"Dave".ToCharArray().CopyTo(kDave.szCharName, 0);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_INVITE_LIST_ACK, kAck, kCarol, kDave);
		Assert.Contains("NLB_Guildinvite [NewListBox] (2)", Forms.DescribeShown());

		// An empty reply keeps the page shown.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_INVITE_LIST_ACK, new GS_NEWGUILD_INVITE_LIST_ACK());
		Assert.Contains("NLB_Guildinvite [NewListBox] (2)", Forms.DescribeShown());

		// Row 0 is Carol, so the invite request must carry her name.
		Assert.True(Forms.ClickControl("NLB_Guildinvite:0"));
		GS_NEWGUILD_INVITE_REQ kReq = ManagerTests.SentPacket<GS_NEWGUILD_INVITE_REQ>(eGAME_PACKET_ID.GS_NEWGUILD_INVITE_REQ, () => Forms.ClickControl("Button_GuildInvite"));
		Assert.Equal("Carol", TKString.NEWString(kReq.strCharName));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheJoinConditionReplyIsWhatTheRecruitWindowOpensWithAndAFailureKeepsIt()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		GS_NEWGUILD_JOINCONDITION_SET_ACK kAck = new GS_NEWGUILD_JOINCONDITION_SET_ACK();
		kAck.bIsAutoJoin = true;
		kAck.i64JoinLimitPower = 500;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_JOINCONDITION_SET_ACK, kAck);
		// The second reply carries a nonzero result. Its values, false and 9, must not replace the
		// auto join and 500 of the first reply.
		kAck.i32Result = 3;
		kAck.bIsAutoJoin = false;
		kAck.i64JoinLimitPower = 9;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_JOINCONDITION_SET_ACK, kAck);

		Assert.True(Guild.IsAutoJoin());
		Assert.Equal(500L, Guild.GetPowerJoinLimit());
		Forms.ShowForm(G_ID.NEWGUILD_RECRUITMANAGE_DLG);
		Assert.Contains("Toggle_Free [Toggle] (o)", Forms.DescribeShown());
		Assert.Contains("Label_power [Label] 500", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheMemberListGivesTheRanksAndTheHandOutListsItsOfficersOnce()
	{
		// Ranks come from the byte each record holds: 1001 is master, 3003 sub master and 2002 a
		// plain member.
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"), Member(2002, NEWGUILD_RANK.MEMBER, "Ally"), Member(3003, NEWGUILD_RANK.SUB_MASTER, "Sub"));
		Assert.True(Guild.IsMaster(1001));
		Assert.True(Guild.IsSubMaster(3003));
		Assert.False(Guild.IsMaster(2002));

		Forms.ShowForm(G_ID.NEWGUILD_INVENTORY_GIVE);
		// A second member log replaces the list rather than adding to it: its two records leave a
		// count of 2.
		Members(Member(1001, NEWGUILD_RANK.MASTER, "Me"), Member(3003, NEWGUILD_RANK.SUB_MASTER, "Sub"));
		Assert.Contains("NLB_give_memberList [NewListBox] (2) Me", Forms.DescribeShown());
		Assert.Equal(2, Guild.GetMemberCount());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheGuildMadeByTheCharacterHasItAsMaster()
	{
		// No members are given, so the creation reply alone must make 1001 the master and the only
		// member.
		InGuild();
		GS_NEWGUILD_CREATE_ACK kAck = new GS_NEWGUILD_CREATE_ACK();
		kAck.GuildNameInfo = new GUILD_NAME_INFO();
		kAck.GuildNameInfo.i64GuildID = 56;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_CREATE_ACK, kAck);
		Assert.Equal(56L, Guild.GetGuildID());
		Assert.True(Guild.IsMaster(1001));
		Assert.Equal(1, Guild.GetMemberCount());
	}

	[Fact]
	public void ADonationReplyUpdatesTheFundAndAFailedOneLeavesIt()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		Assert.Equal(1000000, Guild.GetFundDonation());
		Forms.ShowForm(G_ID.AGIT_MAIN_DLG);
		Assert.Contains("LB_GuildFund [Label] 100,000", Forms.DescribeShown());

		GS_NEWGUILD_DONATION_FUND_ACK kAck = new GS_NEWGUILD_DONATION_FUND_ACK();
		kAck.i64PersonID = 1001;
		kAck.i64AfterGuildFund = 2100000;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_DONATION_FUND_ACK, kAck);
		// The reply's fund after the donation, 2100000, replaces the 100000 shown and is formatted
		// as "2,100,000".
		Assert.Contains("LB_GuildFund [Label] 2,100,000", Forms.DescribeShown());

		// Result 7 marks a failed reply, so its fund of 5 must be ignored and 2100000 kept.
		kAck.i32Result = 7;
		kAck.i64AfterGuildFund = 5;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_DONATION_FUND_ACK, kAck);
		Assert.Equal(2100000L, Guild.GetFund());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheAgitMadeTheGuildsTextsAndTheEggRewardAreKeptForTheWindowsThatShowThem()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		// With the agit cleared, the member window offers to create one. The create reply swaps
		// that button for the enter button.
		Guild.ClearAgit();
		Forms.ShowForm(G_ID.NEWGUILD_MEMBER_DLG);
		Assert.Contains("BT_AgitCreate", Forms.DescribeShown());
		GS_NEWGUILD_AGIT_CREATE_ACK kCreate = new GS_NEWGUILD_AGIT_CREATE_ACK();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_AGIT_CREATE_ACK, kCreate);
		Assert.Contains("BT_AgitEnter", Forms.DescribeShown());
		Assert.DoesNotContain("BT_AgitCreate", Forms.DescribeShown());

		GS_NEWGUILD_UPDATE_ACK kMessage = new GS_NEWGUILD_UPDATE_ACK();
		// The texts are filled out with nulls to 129 chars.
		kMessage.strGuildMessage = "Hello".PadRight(129, '\0').ToCharArray();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_UPDATE_ACK, kMessage);
		GS_NEWGUILD_NOTICE_SET_ACK kNotice = new GS_NEWGUILD_NOTICE_SET_ACK();
		kNotice.strGuildNotice = "Meet".PadRight(129, '\0').ToCharArray();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_NOTICE_SET_ACK, kNotice);
		Forms.ShowForm(G_ID.NEWGUILD_ADMIN_MENU_DLG);
		Assert.Contains("LB_GuildMessage [Label] Hello", Forms.DescribeShown());
		Assert.Contains("LB_GuildNotice [Label] Meet", Forms.DescribeShown());

		GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY kEgg = new GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY();
		// The reward flag is kept until the egg window is shown, and that window then offers the
		// reward.
		kEgg.bCanGet = true;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY, kEgg);
		Forms.ShowForm(G_ID.AGIT_GOLDEN_EGG_DLG);
		Assert.Contains("LB_CanGetReward", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheKingsWarMapShowsTheCastlesOfTheServersScriptAndARecallRefreshesOne()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		Forms.ShowForm(G_ID.KINGSWAR_MAIN_DLG);
		// Guild 55 defends castle 1 and attacks castle 2. A time of 3725 seconds left is 1 hour, 2
		// minutes and 5 seconds.
		LobbyTests.Dispatch(GameServer.PacketText.Build("GS_KINGSWAR_CASTLE_STATE_INFO_ALL_ACK i64WarEndLeftTime=3725 ui8TimeState=1"
			+ " CastleInfoList.0.i16CastleDataID=1 CastleInfoList.0.DefenceGuildInfo.i64GuildID=55 CastleInfoList.0.AttackGuildInfo.i64GuildID=78"
			+ " CastleInfoList.1.i16CastleDataID=2 CastleInfoList.1.DefenceGuildInfo.i64GuildID=78 CastleInfoList.1.AttackGuildInfo.i64GuildID=55", new string[0]));
		KingsWar_Main_DLG kMain = Forms.GetForm(G_ID.KINGSWAR_MAIN_DLG) as KingsWar_Main_DLG;
		kMain.Update();
		Assert.Equal(78L, kMain.GetCastleData(2).DefenceGuildInfo.i64GuildID);
		Assert.Equal(55L, kMain.GetCastleData(2).AttackGuildInfo.i64GuildID);
		Assert.Contains("DT_ConditionMark02 [DrawTexture] Win_I_KingsWarIconGuild02", Forms.DescribeShown());
		Assert.Contains("DT_ConditionMark01 [DrawTexture] Win_I_KingsWarIconGuild02", Forms.DescribeShown());
		// Only "01:02:0" of 01:02:05 is matched, so a second passing before the label is drawn
		// still matches.
		Assert.Contains("LB_Time [Label] 01:02:0", Forms.DescribeShown());
		Click("BT_BattleCondition", G_ID.KINGSWAR_CONDITION_DLG);

		GS_MILITARY_BACKMOVE_ACK kBack = new GS_MILITARY_BACKMOVE_ACK();
		// A recall from castle 2 in mode 1 must ask again for that one castle's state.
		kBack.m_nMineID = 2;
		kBack.m_nMode = 1;
		Assert.Equal(2, ManagerTests.SentPacket<GS_KINGSWAR_CASTLE_STATE_INFO_REQ>(eGAME_PACKET_ID.GS_KINGSWAR_CASTLE_STATE_INFO_REQ, () => LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MILITARY_BACKMOVE_ACK, kBack)).i16CastleDataID);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheKingsWarControlCountsTheAwardsGivenOnceWhenTheirListComesAgain()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		Kingswar_Control_DLG kControl = Forms.LoadForm(G_ID.KINGSWAR_CONTROL) as Kingswar_Control_DLG;
		Script("GS_KINGSWAR_REWARD_AWARD_LIST_GET_ACK i8Count=1", "+ KINGSWAR_REWARD_AWARD_INFO i64PersonID=2002 bAwardType=1");
		// The same award list arrives twice, and the count must stay at 1 of 10 rather than adding
		// the repeat.
		Script("GS_KINGSWAR_REWARD_AWARD_LIST_GET_ACK i8Count=1", "+ KINGSWAR_REWARD_AWARD_INFO i64PersonID=2002 bAwardType=1");
		Assert.EndsWith(" 1 / 10", kControl.m_ddlistAwardType.DescribeText());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheAgitAsksForItsStorageLogAndFundHistoryShowsTheirRowsListsTheContributionTableAndTakesTheWeeksReward()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		// Showing the agit asks for the fund history, and its storage button asks to open the
		// storage.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_NEWGUILD_FUND_USE_HISTORY_GET_REQ, () => Forms.ShowForm(G_ID.AGIT_MAIN_DLG));
		ManagerTests.Sent(eGAME_PACKET_ID.GS_NEWGUILD_INVEN_OPEN_REQ, () => Forms.ClickControl("BT_Inven"));
		Script("GS_NEWGUILD_FUND_USE_HISTORY_GET_ACK i16Count=1", "+ NEWGUILD_FUND_USE_INFO i64Time=1700000000 i64UseFund=250000 szCharName=Me");
		Script("GS_NEWGUILD_ITEM_LOG_ACK bIsReset=true i8Count=1", "+ GS_NEWGUILD_ITEM_LOG_ACK_SUB i64Time=1700000000 i32ItemUnique=70001 i32ItemNum=3 szCharName=Sub");
		// A use of 250000 is shown as "250,000", and item 70001 appears under its table name.
		Assert.Contains(" Me 250,000", Forms.DescribeShown());
		Assert.Contains(" Sub Iron Ore 3", Forms.DescribeShown());
		Assert.Contains("NLB_ContributeReward [NewListBox] (1) 1 1000 10", Forms.DescribeShown());

		Script("GS_NEWGUILD_CHANGE_GUILD_CONTRIBUTE_LEVEL_ACK i8ContributeLevel=3");
		// The level set by the reply, 3, is the level the reward request carries.
		Assert.Equal(3, ManagerTests.SentPacket<GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_REQ>(eGAME_PACKET_ID.GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_REQ, () => Forms.ClickControl("BT_ContributeReward")).i8ContributeRewardLevel);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheMerchantListsItsGoodsAndBuysThePickedOne()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		Script("GS_NEWGUILD_AGIT_MERCHANT_INFO_ACK i16Count=2", "+ AGIT_MERCHANT_SUB_INFO i32ItemUnique=70001 i32ItemNum=10 i64PriceGold=50000", "+ AGIT_MERCHANT_SUB_INFO i32ItemUnique=70002 i32ItemNum=1 i64PriceGold=120000");
		// Prices show with thousands separators: 50000 as "50,000" and 120000 as "120,000".
		Assert.Contains("NLB_MerchantItem [NewListBox] (2) Iron Ore 10 50,000 | Gem Dust 1 120,000", Forms.DescribeShown());
		Assert.True(Forms.ClickControl("NLB_MerchantItem:1"));
		// Row 1 is item 70002, so the buy request carries that item.
		Assert.Equal(70002, ManagerTests.SentPacket<GS_NEWGUILD_AGIT_NPC_USE_REQ>(eGAME_PACKET_ID.GS_NEWGUILD_AGIT_NPC_USE_REQ, () => Forms.ClickControl("BT_Buy")).i32ItemUnique);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void WarIsDeclaredOnThePickedGuildAndTheAcceptedDeclarationCanBeCancelled()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		Script("GS_DECLAREWAR_LIST_ACK i16Count=2 strTargetGuildName=Wolves", "+ GUILD_NAME strGuildName=Bears", "+ GUILD_NAME strGuildName=Hawks");
		// Row 1 is the second record, Hawks.
		Assert.True(Forms.ClickControl("NLB_DeclareWar:1"));
		GS_DECLAREWAR_SET_TARGET_REQ kReq = ManagerTests.SentPacket<GS_DECLAREWAR_SET_TARGET_REQ>(eGAME_PACKET_ID.GS_DECLAREWAR_SET_TARGET_REQ, () => Forms.ClickControl("BT_DeclareWar"));
		Assert.Equal("Hawks", TKString.NEWString(kReq.strEnemyGuildName));
		// Cancel is refused while no declaration has been accepted.
		Assert.False(Forms.ClickControl("BT_DeclareWarCancel"));
		// Result 9560 with its declare and start times shows the span: day 1 at 20:00 reads
		// "Monday 20:00", and day 3 at 21:30 reads "Wednesday 21:30".
		Script("GS_DECLAREWAR_SET_TARGET_ACK i32Result=9560 i64GuildID=55 bDaclareDay=1 bDaclareHour=20 bDaclareMin=0 bDeclareWarStartDay=3 bDeclareWarStartHour=21 bDeclareWarStartMin=30 strEnemyGuildName=Hawks");
		Assert.Contains("from Monday 20:00 to Wednesday 21:30", Forms.DescribeShown());

		// Result 0 is the accepted declaration, after which cancel sends its request.
		Script("GS_DECLAREWAR_SET_TARGET_ACK i32Result=0 i64GuildID=55 strEnemyGuildName=Hawks");
		ManagerTests.Sent(eGAME_PACKET_ID.GS_DECLAREWAR_CANCEL_REQ, () => Forms.ClickControl("BT_DeclareWarCancel"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheMineWindowsShowTheRecordsOfTheirReplies()
	{
		InGuild(Member(1001, NEWGUILD_RANK.MASTER, "Me"));
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		// A time of 3725 seconds left shows as "01:02:05", and mine data 1 is named "Copper Mine".
		Script("GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK bType=0 i32InfoCount=1 i32Page=1 i32TotalCount=1",
			"+ MINE_GUILD_CURRENTSTATUS_INFO i16MineDataID=1 ui8MineGrade=1 byAttackMilitaryCount=2 byDefenceMilitaryCount=3 i64LeftTime=3725 szAttackGuildName=Lions szDefenceGuildName=Wolves");
		Assert.Contains("NLB_Mine [NewListBox] (1) Copper Mine 1 Lions 2 Wolves 3 01:02:05", Forms.DescribeShown());

		Script("GS_MINE_SEARCH_ACK i32Result=0 i64GuildID=77 i32SolListCount=1 i32MineInfoCount=1 m_nMode=1 szGuildName=Wolves", "+ MINE_INFO i16MineDataID=1 ui8MineGrade=1",
			"+ MINE_MILITARY_USER_SOLINFO i16CharLevel=40 szCharName=Guard SolInfo.0.i32Kind=1 SolInfo.0.nFightPower=5000 SolInfo.1.i32Kind=2 SolInfo.1.nFightPower=4000");
		Assert.Equal("Copper Mine", ColosseumTests.LabelText(G_ID.MINE_SEARCH_DETAIL_INFO_DLG, "LB_MineName"));
		Assert.Equal("SEARCH", ColosseumTests.LabelText(G_ID.MINE_SEARCH_DETAIL_INFO_DLG, "LB_Mode"));
		// The line-up's two soldiers give a count of 2 and a power of 5000 + 4000 = 9,000.
		Assert.Contains("NLB_Military [NewListBox] (1) Guard 40 2 9,000", Forms.DescribeShown());

		Forms.LoadForm(G_ID.MINE_RECORD_DLG);
		// The second record hides its enemy name, so "Bears" must appear nowhere.
		Script("GS_MINE_BATTLE_RESULT_LIST_ACK i32Count=2", "+ MINE_BATTLE_RESULT_INFO i32ItemUnique=70001 i32ItemNum=5 i16MineDataID=1 bWin=true szEnemyGuildName=Wolves",
			"+ MINE_BATTLE_RESULT_INFO i16MineDataID=1 bIsHiddenName=true szEnemyGuildName=Bears");
		Assert.Contains(" Copper Mine Victory Wolves Iron Ore 5 | ", Forms.DescribeShown());
		Assert.DoesNotContain("Bears", Forms.DescribeShown());
		// The guild war record shows its 30 points, and bWin false shows as "Defeat".
		Script("GS_MINE_BATTLE_RESULT_GUILDWAR_LIST_ACK i32Count=1", "+ MINE_BATTLE_RESULT_GUILDWAR_INFO i32GildWarPoint=30 i16MineDataID=1 bWin=false");
		Assert.Contains(" Copper Mine Defeat 30", Forms.DescribeShown());
		Script("GS_MINE_BATTLE_NOTIFY_NFY szWinGuildName=Lions szLoseGuildName=Wolves");
		Assert.Contains("Lions attacked Wolves's mine.", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheBattleInfoListsTheUsersTheBattleSent()
	{
		Forms.CloseAllExcepts();
		// The kings war notify opens its window with no form shown first.
		Script("GS_BATTLE_KINGSWAR_CHARINFO_NFY nKingsWarCharinfoCount=2", "+ BATTLE_KINGSWAR_CHARINFO i16Level=30 ui8SolCount=5 szCharName=Me", "+ BATTLE_KINGSWAR_CHARINFO i16Level=25 ui8SolCount=3 szCharName=Ally");
		Assert.True(Forms.GetForm(G_ID.KINGSWAR_BATTLE_CHARINFO_DLG) is KingsWar_Battle_Charinfo_DLG);
		Script("GS_BATTLE_MINE_CHARINFO_ACK nMineCharinfoCount=1", "+ BATTLE_MINE_CHARINFO i16Level=40 ui8SolCount=4 szCharName=Guard");
		string strShown = Forms.DescribeShown();
		// Both lists are shown at once: the kings war list with two rows and the mine list with
		// one.
		Assert.Contains("== KingsWar_Battle_Charinfo_DLG KINGSWAR_BATTLE_CHARINFO_DLG", strShown);
		Assert.Contains("NLB_CharInfo [NewListBox] (2) Me 30 5 | Ally 25 3", strShown);
		Assert.Contains("NLB_CharInfo [NewListBox] (1) Guard 40 4", strShown);
		Assert.DoesNotContain("LB_Name", strShown);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void BackFromAMinesLineUpTheLobbyAsksOnceForTheMineStatusItCameFrom()
	{
		StageTests.InLobby();
		// The lobby's prework is run to its end first, so the task below starts from a loaded
		// lobby.
		while (!StageHelper.CommonTasks.IsEndOfPrework)
		{
			StageSystem.Update();
		}
		MineManager kMine = NrTSingleton<MineManager>.Instance;
		kMine.Send_GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ(2, 3, 77L);
		// The line-up reply comes between the two requests.
		Script("GS_MINE_MILITARY_GET_ACK i64MineID=501 m_nMineGrade=1 i32MilitaryCount=0");
		kMine.Send_GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ(1, 1, 0L);
		// The lobby's task once its loading has ended, as on each entry.
		GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ kReq = ManagerTests.SentPacket<GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ>(eGAME_PACKET_ID.GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ, () => StageHelper.CommonTasks.WaitGoToBattleWorld().MoveNext());
		// Mode 2 and guild 77 come from the request made before the line-up reply, not from the
		// later (1, 1, 0) request. Page 3 comes back as page 1.
		Assert.Equal(2, kReq.i8SearchMode);
		Assert.Equal(1, kReq.i8Page);
		Assert.Equal(77L, kReq.i64GuildID);
		Assert.Equal(2, kMine.m_eLastSearchMode);
	}
}
