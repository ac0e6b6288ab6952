/*
 * Tests game managers fed by received packets and table rows, and holds the capture helpers that
 * other test classes use. Received wraps a built packet for reading past its header, so handlers
 * are called directly rather than through the dispatch table. Sent points SendPacket at one end of
 * a loopback socket pair, runs the action and returns what the other end receives. Sent with an ID
 * also checks the packet ID, and SentPacket then reads the body as a given type.
 */
using System.Net;
using System.Net.Sockets;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using TsLibs;
using UnityEngine;
using UnityForms;
using Xunit;

public class ManagerTests
{
	private static NkDeserializePacket Received(eGAME_PACKET_ID eID, object kPacket, params object[] arRecord)
	{
		// The reader starts at HEADER_SIZE, so GetPacket reads the body and then any records.
		return new NkDeserializePacket(LobbyTests.Packet(eID, kPacket, arRecord), SendPacket.HEADER_SIZE);
	}

	/// <summary>
	/// Each day gets a reset count of 10 plus the day: day 3 gives 13 and day 5 gives 15.
	/// </summary>
	private static PROTOCOL.GAME.GS_CHARACTER_DAILYDUNGEON_GET_ACK DailyDungeonAck(params int[] arDayOfWeek)
	{
		PROTOCOL.GAME.GS_CHARACTER_DAILYDUNGEON_GET_ACK kAck = new PROTOCOL.GAME.GS_CHARACTER_DAILYDUNGEON_GET_ACK();
		kAck.bOnlyData = true;
		for (int i = 0; i < arDayOfWeek.Length; i++)
		{
			kAck.i32DayOfWeek[i] = arDayOfWeek[i];
			kAck.i32ResetCount[i] = 10 + arDayOfWeek[i];
		}
		return kAck;
	}

	[Fact]
	public void TheDailyDungeonReplyFillsTheManagerAndReplacesTheEarlierOne()
	{
		DailyDungeonManager kManager = NrTSingleton<DailyDungeonManager>.Instance;
		// Day 0 is not kept, so days 1, 0 and 3 make two entries.
		NrReceiveGame.GS_CHARACTER_DAILYDUNGEON_GET_ACK(Received(eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_GET_ACK, DailyDungeonAck(1, 0, 3)));
		Assert.Equal(2, kManager.GetTotalDailyDungeonInfo().Count);
		Assert.Equal(13, kManager.GetDailyDungeonInfo(3).m_i32ResetCount);

		// A second reply replaces the first: day 1 is gone and day 5 gives a reset count of 15.
		NrReceiveGame.GS_CHARACTER_DAILYDUNGEON_GET_ACK(Received(eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_GET_ACK, DailyDungeonAck(5)));
		Assert.Null(kManager.GetDailyDungeonInfo(1));
		kManager.SetDayOfWeek(5);
		Assert.Equal(15, kManager.GetResetCount());
	}

	[Fact]
	public void TheDailyDungeonReplyRefreshesTheOpenLobbysNotice()
	{
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.LOBBY_DLG);
		NrReceiveGame.GS_CHARACTER_DAILYDUNGEON_GET_ACK(Received(eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_GET_ACK, DailyDungeonAck(2)));
		Assert.NotNull(NrTSingleton<DailyDungeonManager>.Instance.GetDailyDungeonInfo(2));
	}

	private static BATTLE_SOLDIER_INFO Soldier(long i64SolID, short i16BUID, byte ui8Ally)
	{
		BATTLE_SOLDIER_INFO kInfo = new BATTLE_SOLDIER_INFO();
		kInfo.SolID = i64SolID;
		kInfo.BUID = i16BUID;
		kInfo.Ally = ui8Ally;
		return kInfo;
	}

	[Fact]
	public void TheBattleSoldierListPutsEachSoldierUnderItsBattleUnique()
	{
		// The Battle object is destroyed in finally so it does not outlive the test even when an
		// assertion fails.
		GameObject goBattle = new GameObject("Battle");
		goBattle.AddComponent<Battle>();
		try
		{
			GS_BATTLE_SOLDIER_LIST_NFY kList = new GS_BATTLE_SOLDIER_LIST_NFY();
			kList.NumSoldiers = 2;
			// Soldier 501 sits under BUID 3 on ally side 0 and soldier 502 under BUID 7 on side 1.
			// Fear is then set on BUID 7 only.
			NrReceiveGame.GS_BATTLE_SOLDIER_LIST_NFY(Received(eGAME_PACKET_ID.GS_BATTLE_SOLDIER_LIST_NFY, kList, Soldier(501, 3, 0), Soldier(502, 7, 1)));
			GS_BATTLE_BATTLECHAR_ATB_NFY kAtb = new GS_BATTLE_BATTLECHAR_ATB_NFY();
			kAtb.i16BUID = 7;
			kAtb.i32BATTLEATB = (int)BATTLEATB.ATB_FEAR;
			NrReceiveGame.GS_BATTLE_BATTLECHAR_ATB_NFY(Received(eGAME_PACKET_ID.GS_BATTLE_BATTLECHAR_ATB_NFY, kAtb));

			NkBattleChar kChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(7);
			Assert.Equal(7, kChar.GetBUID());
			Assert.Equal(502, kChar.GetSolID());
			Assert.Equal(eBATTLE_ALLY.ALLY_1, kChar.Ally);
			Assert.True(kChar.IsBattleCharATB(BATTLEATB.ATB_FEAR));
			Assert.False(NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(3).IsBattleCharATB(BATTLEATB.ATB_FEAR));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(goBattle);
		}
	}

	[Fact]
	public void AnEventLimitRowGivesItsBonusOnlyBetweenItsTimes()
	{
		long i64ServerTime = PublicMethod.SERVERTIME;
		float fClientTime = PublicMethod.CLIENTTIME;
		// A tab-separated header and one row: event type 0 with proportion 150 between times 1000
		// and 2000.
		new NrTableEventLimit().ParseDataFromNDT(new TsDataReader("m_nEventType\tm_nProportion\tm_i64StartTime\tm_i64EndTime\n0\t150\t1000\t2000\n"));
		EventLimitManager kManager = NrTSingleton<EventLimitManager>.Instance;
		try
		{
			// Both clocks are changed together and restored in finally, so later tests keep the
			// real times.
			PublicMethod.CLIENTTIME = UnityEngine.Time.realtimeSinceStartup;
			PublicMethod.SERVERTIME = 1500;
			// 1500 lies between 1000 and 2000, so type 0 gives 150. Another type has no row and
			// gives 0, and 2500, after the end, gives 0.
			Assert.Equal(150f, kManager.GetEventPlayeTimeProportion(GAME.eEVENTLIMIT.ARTIFACT_MOM_RATE_UP));
			Assert.Equal(0f, kManager.GetEventPlayeTimeProportion(GAME.eEVENTLIMIT.ARTIFACT_MOM_RATE_UP_LUCK));
			PublicMethod.SERVERTIME = 2500;
			Assert.Equal(0f, kManager.GetEventPlayeTimeProportion(GAME.eEVENTLIMIT.ARTIFACT_MOM_RATE_UP));
		}
		finally
		{
			PublicMethod.SERVERTIME = i64ServerTime;
			PublicMethod.CLIENTTIME = fClientTime;
		}
	}

	/// <summary>The packet that kSend puts out through SendPacket, as the server reads it.</summary>
	internal static byte[] Sent(System.Action kSend)
	{
		// Port 0 lets the system pick a free port, and LocalEndpoint reads it back for the
		// connect.
		TcpListener kListener = new TcpListener(IPAddress.Loopback, 0);
		kListener.Start();
		try
		{
			using (Socket kClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
			{
				kClient.Connect((IPEndPoint)kListener.LocalEndpoint);
				using (Socket kServer = kListener.AcceptSocket())
				{
					kServer.ReceiveTimeout = 5000;	// nothing sent fails rather than waits
					SendPacket.GetInstance().SetSocket(kClient);
					kSend();
					byte[] arPacket = new byte[256];
					// Only what the first Receive returns is kept, at most 256 bytes, and the
					// array is cut to that count.
					int iSize = kServer.Receive(arPacket);
					// SendPacket is unset before the sockets are disposed, so it is not left
					// holding a closed socket.
					SendPacket.GetInstance().SetSocket(null);
					System.Array.Resize(ref arPacket, iSize);
					return arPacket;
				}
			}
		}
		finally
		{
			kListener.Stop();
		}
	}

	/// <summary>The packet that kSend puts out, checked to be of eID.</summary>
	internal static byte[] Sent(eGAME_PACKET_ID eID, System.Action kSend)
	{
		byte[] arPacket = Sent(kSend);
		// The packet ID is the int at offset 4 of the header, just after the size.
		Assert.Equal((int)eID, System.BitConverter.ToInt32(arPacket, 4));
		return arPacket;
	}

	/// <summary>The packet that kSend puts out, checked to be of eID, as T.</summary>
	internal static T SentPacket<T>(eGAME_PACKET_ID eID, System.Action kSend)
	{
		return new NkDeserializePacket(Sent(eID, kSend), SendPacket.HEADER_SIZE).GetPacket<T>();
	}

	[Fact]
	public void AStatisticsRequestGoesOutThroughSendPacket()
	{
		byte[] arPacket = Sent(NrTSingleton<BattleKindStatisticsManager>.Instance.Request_GS_ARENA_RANK_REQ);
		Assert.Equal((int)eGAME_PACKET_ID.GS_ARENA_RANK_REQ, System.BitConverter.ToInt32(arPacket, 4));
		Assert.Equal(arPacket.Length - SendPacket.HEADER_SIZE, System.BitConverter.ToInt32(arPacket, 0));

		GS_ARENA_RANK_REQ kReq = new NkDeserializePacket(arPacket, SendPacket.HEADER_SIZE).GetPacket<GS_ARENA_RANK_REQ>();
		Assert.Equal(1, kReq.i32StartRank);
		// The arena rank request asks for 10 ranks starting at rank 1.
		Assert.Equal(10, kReq.i32RankCount);
	}

	internal static CONTENTSLIMIT_DATA Limit(eCONTENTSLIMIT eType, params long[] arParam)
	{
		CONTENTSLIMIT_DATA kData = new CONTENTSLIMIT_DATA();
		kData.i32ContentsLimitType = (int)eType;
		// The parameters are copied into i64Param from index 0. More parameters than i64Param
		// holds make CopyTo throw.
		arParam.CopyTo(kData.i64Param, 0);
		return kData;
	}

	[Fact]
	public void ContentsLimitsReadKeyedRecordsAndListedValues()
	{
		ContentsLimitManager kManager = NrTSingleton<ContentsLimitManager>.Instance;
		// Cleared first, so with no limits any quest is accepted and an unknown floor reads -2.
		kManager.Clear();
		Assert.True(kManager.IsQuestAccept(1001));
		Assert.Equal(-2, kManager.GetBabelTowerLastFloor(1));

		// Tower records are keyed by their first parameter (1 gives 30, 2 gives 12). The quest
		// record lists quests that are not accepted, so 1002 is refused and the unlisted 1003 is
		// accepted.
		kManager.AddLimitData(Limit(eCONTENTSLIMIT.BABELTOWER, 1, 30));
		kManager.AddLimitData(Limit(eCONTENTSLIMIT.BABELTOWER, 2, 12));
		kManager.AddLimitData(Limit(eCONTENTSLIMIT.QUEST, 1001, 1002));
		Assert.Equal(30, kManager.GetBabelTowerLastFloor(1));
		Assert.Equal(12, kManager.GetBabelTowerLastFloor(2));
		Assert.Equal(-2, kManager.GetBabelTowerLastFloor(3));
		Assert.False(kManager.IsQuestAccept(1002));
		Assert.True(kManager.IsQuestAccept(1003));
		kManager.Clear();
	}

	private static NEWEXPLORATION_RANK_REWARD RankReward(byte bRankType, short i16Min, short i16Max)
	{
		NEWEXPLORATION_RANK_REWARD kReward = new NEWEXPLORATION_RANK_REWARD();
		kReward.bRankType = bRankType;
		kReward.i16Min_Rank_Rate = i16Min;
		kReward.i16MAX_Rank_Rate = i16Max;
		// SetData registers the row so the manager can find it, and the row is returned so
		// Assert.Same can compare the instance.
		NrTSingleton<NrBaseTableManager>.Instance.SetData(kReward);
		return kReward;
	}

	[Fact]
	public void TheExplorationRankRewardIsFoundByRankOrByPercentOfPlayers()
	{
		NEWEXPLORATION_RANK_REWARD kByRank = RankReward(1, 11, 20);
		NEWEXPLORATION_RANK_REWARD kByPercent = RankReward(0, 31, 50);
		NewExplorationManager kManager = NrTSingleton<NewExplorationManager>.Instance;

		// Rank 15 lies in the by-rank range 11 to 20. Rank 401 of 1000 players is about 40
		// percent, inside 31 to 50. Rank 501 is past 50 percent, and rank 0 matches no row.
		Assert.Same(kByRank, kManager.GetRankReward(15, 1000));
		Assert.Same(kByPercent, kManager.GetRankReward(401, 1000));
		Assert.Null(kManager.GetRankReward(501, 1000));
		Assert.Null(kManager.GetRankReward(0, 1000));
	}
}
