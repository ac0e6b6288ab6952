/*
 * Routes incoming game-server and world-server packets to static handler methods whose names match
 * the packet's enum member name, then runs the handlers for arena messages.
 * RegisterReceivePacketFunction must run first: it builds the shared dictionary that
 * Receive_GamePacket uses for game packets, while world packets are looked up by reflection on
 * every call. Each handler pulls its fixed header and any trailing records from the same
 * NkDeserializePacket in sequence. The bytes consumed that way become the length
 * Receive_GamePacket returns. Most handlers update the local character info held by NkCharManager
 * and refresh or open dialogs through FormsManager, and the match-check handler sends a follow-up
 * request.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using PROTOCOL.BASE;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using PROTOCOL.WORLD.ID;
using UnityEngine;
using UnityForms;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
		/// <summary>
		/// Holds the type of the most recent packet passed to Receive_GamePacket, unless
		/// IsRegistPacket rejects it; it is set before dispatch, so packets with no handler or
		/// outside both ranges still count.
		/// </summary>
		static public long m_LastReceivePacketNum = 0;
		static long checkSum = 0;

		/// <summary>
		/// Signature every game-packet handler must have to be picked up by
		/// RegisterReceivePacketFunction: static, public, taking only the deserializer.
		/// </summary>
		public delegate void ReceivePaketFunction(NkDeserializePacket kDeserializePacket);

		/// <summary>
		/// Maps game packet type values to handlers; it stays null until
		/// RegisterReceivePacketFunction runs, and Receive_GamePacket reads it without a null
		/// check.
		/// </summary>
		public static Dictionary<int, ReceivePaketFunction> m_kDicReceivePacketFunction = null;
		/// <summary>
		/// Builds the game-packet table by reflection, so a new handler is registered only when its
		/// name exactly matches an eGAME_PACKET_ID member and its single parameter is
		/// NkDeserializePacket.
		/// </summary>
		public static void RegisterReceivePacketFunction()
		{
            // Outside the editor, log types are switched on or off with TsLog's flags before
            // registration starts.
            if(false == NrTSingleton<NrPlatform>.Instance.IsEditor)
            {
                TsLog.EnableAllLogType(false, false, true, true, true);
            }

			// Each call replaces the table with a fresh one, so calling again drops nothing but
			// rebuilds all entries.
			m_kDicReceivePacketFunction = new Dictionary<int, ReceivePaketFunction>();
			Type kReceivePacket = typeof(eGAME_PACKET_ID);
			Type kSelfClass = typeof(NrReceiveGame);
			Type kDelegateType = typeof(ReceivePaketFunction);
			Type[] types = {typeof(NkDeserializePacket)};
            // Enum values whose name has no matching public method are skipped silently.
            // Dictionary.Add throws if the same value is added twice.
            foreach (int value in Enum.GetValues(kReceivePacket))
            {
                string sMethodName = Enum.GetName(kReceivePacket, value);
                // GetMethod with a parameter-type array only matches public methods whose
                // signature is exactly (NkDeserializePacket); an overload with other parameters is
                // ignored.
                MethodInfo method = kSelfClass.GetMethod(sMethodName, types);
				if(null == method)
					continue;

				// The delegate has no target, so the matched method has to be static for
				// CreateDelegate to bind it.
				Delegate newDelegate = Delegate.CreateDelegate(kDelegateType, method);
				if(null != newDelegate)
					m_kDicReceivePacketFunction.Add(value, (ReceivePaketFunction)newDelegate);
            }

			// The logged count shows how many enum members found a handler, which is the quickest
			// check after adding or renaming one.
			Debug.LogWarning("Total Registered Function Count : " + m_kDicReceivePacketFunction.Count);
		}
		
		/// <summary>
		/// Dispatches one packet and returns how many bytes its handler read starting at index. It
		/// returns 0 when the type falls in neither range or no handler is found.
		/// </summary>
		public static int Receive_GamePacket(byte[] btBuffer, int index, PacketHeader header)
		{
			int readLen = 0;
			// The last-packet record is updated first, whatever the dispatch outcome below.
			if(true == IsRegistPacket(header.type))
			{
				m_LastReceivePacketNum = header.type;
			}

			// Game packets use the open interval between 0 and 3906; for example, type 5 with a
			// registered handler is deserialized from index and readLen becomes the handler's
			// TotalReadByte.
			if( 0 < header.type && 3906 > header.type )
			{
				if(m_kDicReceivePacketFunction.ContainsKey(header.type))
				{
					ReceivePaketFunction function = m_kDicReceivePacketFunction[header.type];
					NkDeserializePacket kDeserializePacket = new NkDeserializePacket(btBuffer, index);
					// Handlers that loop over trailing records advance this same deserializer, so
					// the count read afterwards covers the header plus every record the handler
					// pulled.
					function(kDeserializePacket);

					readLen = kDeserializePacket.TotalReadByte;
				}
				else
				{
					Debug.LogWarning("DONT FIND PACKET METHOD :(T)" + header.type);
				}
			}
			else if(16777216 < header.type && 16777320 > header.type)
			{
				string kMethodName = Enum.GetName(typeof(eWORLD_PACKET_ID), header.type);
				// This lookup is by name only, among public methods, and Invoke is given a null
				// target, so a world handler must be a public static method with one
				// NkDeserializePacket parameter.
				MethodInfo method = typeof(NrReceiveGame).GetMethod(kMethodName);

				if(null != method)
				{
					NkDeserializePacket kDeserializePacket = new NkDeserializePacket(btBuffer, index);
					object[] kParams = { kDeserializePacket };
					method.Invoke(null, kParams);
					
					readLen = kDeserializePacket.TotalReadByte;
				}
				else
				{
					Debug.LogWarning("DONT FIND METHOD :(T)" + kMethodName + "(F)" + kMethodName);
				}
			}
			return readLen;
		}
		
		/// <summary>
		/// Cuts a string at its first NUL character and removes surrounding whitespace. For
		/// example, "ab \0xyz" keeps "ab \0", drops the NUL and then the trailing space, giving
		/// "ab".
		/// </summary>
		public static string ExtendedTrim(string source)
		{
			string retString = source;
			int idx = retString.IndexOf('\0');
			// Substring keeps the NUL itself (idx + 1), which TrimEnd then removes; without a NUL
			// the whole string is only trimmed.
			if(idx > -1)
				retString = source.Substring(0, idx + 1);
			return retString.TrimEnd('\0').Trim();
		}

		/// <summary>
		/// Environment.TickCount is the int millisecond count since system start, widened to long
		/// here, so it still wraps to negative values as the int does.
		/// </summary>
		public static long GetTick()
		{
			return System.Environment.TickCount;
		}

		/// <summary>
		/// Returns the whole seconds from now until a moment given as seconds after a base nine
		/// hours past the Unix epoch; the result is negative once that moment has passed.
		/// </summary>
		public static long GetDueDate(long _time)
		{
			DateTime LateTimeDateTime;
			LateTimeDateTime = new DateTime();
			// The base is built as a DateTime of unspecified kind and compared with DateTime.Now,
			// so the difference is taken on local wall-clock values.
			DateTime tm = new DateTime(1970, 1, 1, 9, 0, 0);
			LateTimeDateTime = DateTime.Now;
			tm = tm.AddSeconds(_time);

			UnityEngine.Debug.Log("LateTimeDateTime :" + tm);

			// A tick is 100 ns, so dividing by 10,000,000 gives seconds, truncated toward zero.
			// For example, a target 90.7 s ahead yields 90, and one 2.5 s in the past yields -2.
			long _remain = (tm.Ticks - LateTimeDateTime.Ticks) / 10000000;

			return _remain;
		}

		/// <summary>
		/// Converts seconds after the same nine-hours-past-epoch base used by GetDueDate into a
		/// DateTime, without comparing it to the current time.
		/// </summary>
		public static DateTime GetDate(long _time)
		{
			DateTime tm = new DateTime(1970, 1, 1, 9, 0, 0);
			tm = tm.AddSeconds(_time);
			return tm;
		}

		public static bool IsRegistPacket( int packetNum )
		{
			// 이 패킷들은 마지막에 받은 패킷으로 하지 않는다.
			if(	packetNum == 1105 ||
				packetNum == 39 ||
				packetNum == 84 ||
				packetNum == 86 ||
				packetNum == 903 ||
				packetNum == 991 ||
				packetNum == 50
				)
				return false;

			// Every other value counts, including zero, negatives and numbers outside both
			// dispatch ranges.
			return true;
		}

		#region GS HANDLER		

		/// <summary>
		/// The packet is read and discarded; reading it still advances the deserializer, so
		/// Receive_GamePacket reports the header's length.
		/// </summary>
		public static void GS_ADVENTUREEVENT_CLEARINFOALL_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ADVENTUREEVENT_CLEARINFOALL_GET_ACK kPacket = kDeserializePacket.GetPacket<GS_ADVENTUREEVENT_CLEARINFOALL_GET_ACK>();
		}
		
		/// <summary>
		/// Handles the matchmaking reply: a negative result is a failure. Otherwise the outcome
		/// depends on how many real opponents came back and on the battle mode.
		/// </summary>
		public static void GS_ARENA_MATCH_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_MATCH_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_MATCH_ACK>();

            if (kRecvPacket.i32Result < 0)
            {
                // 아레나 Match 실패
                ArenaMatchNotifyDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_MATCH_NOTIFY) as ArenaMatchNotifyDlg;
                // The waiting dialog is told the failure code only if it is open; the notice and
                // error log follow either way.
                if (dlg != null)
                    dlg.SetReceiveState(kRecvPacket.i32Result);

                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1069"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
                TsLog.LogError("GS_ARENA_MATCH_ACK FAILED : {0}", kRecvPacket.i32Result);
            }
            else
            {
                // Only entries with a positive PersonID count as real opponents. For example,
                // PersonIDs 10, 0 and 7 give 2, which sends the match data to the waiting dialog.
                int realTargetCount = 0;
                for (int i = 0; i < kRecvPacket.TARGET_INFO.Length; ++i)
                {
                    if (kRecvPacket.TARGET_INFO[i].PersonID > 0)
                        realTargetCount++;
                }

                if (realTargetCount >= 2)
                {
                    ArenaMatchNotifyDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_MATCH_NOTIFY) as ArenaMatchNotifyDlg;
                    if (dlg != null)
                    {
                        dlg.SetReceiveState(kRecvPacket.i32Result);

                        dlg.SetMatchData(kRecvPacket);
                    }
                }
                else if (kRecvPacket.i8BattleMode == (int)global::GAME.ArenaDefine.eARENA_MATCHTYPE.FREEMATCH)
                {
                    int iValue = ARENA_CONSTANT_Manager.GetInstance().GetValue(global::GAME.eARENA_CONSTANT.ENTERABLE_MIN_LEVEL);

                    // The comparison is constant >= the player's Arena_Grade; both values come
                    // from managers this method does not change.
                    if(ARENA_CONSTANT_Manager.GetInstance().GetValue(global::GAME.eARENA_CONSTANT.ENTERABLE_MIN_GRADE) >= NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade
                        && false == NrTSingleton<ContentsLimitManager>.Instance.IsArenaMatching_Change())
                    {
                        ArenaMatchNotifyDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_MATCH_NOTIFY) as ArenaMatchNotifyDlg;
                        if (dlg != null)
                            dlg.CloseForm(null);

                        ArenaBattleFormationDlg batteldlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_BATTLE_FORM_DLG) as ArenaBattleFormationDlg;
                        if (batteldlg != null)
                        {
                            // The first target entry goes to the formation dialog; for free match
                            // the flags are true, false, true, and the practice path passes a
                            // different set.
                            batteldlg.SetData(kRecvPacket.TARGET_INFO[0], true, false, true);
                        }
                    }
                }
                else if (kRecvPacket.i8BattleMode == (int)global::GAME.ArenaDefine.eARENA_MATCHTYPE.PRACTICE)
                {
                    // Practice opponents are known only to the rank dialog, so without it open, or
                    // without a chosen practice target, nothing is shown.
                    ArenaRankDlg rankDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_RANK_DLG) as ArenaRankDlg;
                    if (rankDlg != null)
                    {
                        ARENA_RANK_INFO target = rankDlg.GetPracticeTargetInfo();
                        if(null != target)
                        {
                            // The first target entry is overwritten with the rank dialog's grade,
                            // points, battle counts and names before it is handed to the formation
                            // dialog.
                            kRecvPacket.TARGET_INFO[0].Grade = target.i32Grade;
                            kRecvPacket.TARGET_INFO[0].Point = target.i32Point;
                            kRecvPacket.TARGET_INFO[0].BattleCount = target.i32BattleTotalCount;
                            kRecvPacket.TARGET_INFO[0].BattleWinCount = target.i32BattleWinCount;
                            kRecvPacket.TARGET_INFO[0].Name = target.strName;
                            kRecvPacket.TARGET_INFO[0].WorldName = target.szWorldName;

                            ArenaBattleFormationDlg batteldlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_BATTLE_FORM_DLG) as ArenaBattleFormationDlg;
                            batteldlg.SetData(kRecvPacket.TARGET_INFO[0], false, true, false);
                        }
                    }
                }
            }
		}

        //-----Arena_Start
        private static void Arena_Start_Error()
        {
            // Closes the two dialogs opened for starting a battle, each only if FormsManager
            // currently has it; GS_ARENA_PRACTICE_START_ACK calls this on a nonzero result.
            PlunderSolNumDlg plunderDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) as PlunderSolNumDlg;
            if (plunderDlg != null)
                plunderDlg.CloseForm(null);

            InfiCombinationDlg icDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INFI_COMBINATION_DLG) as InfiCombinationDlg;
            if (icDlg != null)
                icDlg.CloseForm(null);
        }

        /// <summary>
        /// Handles the reply to an arena start request. After the guards pass, the switch on the
        /// result picks which notice to show and whether the soldier list dialog reopens.
        /// </summary>
        public static void GS_ARENA_START_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_ARENA_START_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_START_ACK>();
            if (null == kRecvPacket)
            {
                return;
            }

            ArenaBattleFormationDlg lScript = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_BATTLE_FORM_DLG) as ArenaBattleFormationDlg;
            // The formation dialog's failure callback runs on every reply that deserializes,
            // including ARENA_STARTRESULT_OK, before the result is looked at.
            if (null != lScript)
            {
                lScript.OnReceiveBattleFailed();
            }

            TsLog.LogWarning("GS_ARENA_START_ACK Result " + kRecvPacket.i32Result.ToString());

            // Character 1, the player's info and the soldier batch must all exist; if any is
            // missing the method returns before any message is shown.
            NrCharBase lCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1);
            if (null == lCharUser)
                return;
            NrMyCharInfo lMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (null == lMyCharInfo)
                return;

            SoldierBatch lSoldierBatch = SoldierBatch.SOLDIERBATCH;
            if (null == lSoldierBatch)
                return;

            // The loading effect removal flag is set before the switch, so it applies to every
            // result, success included.
            lSoldierBatch.RemoveLoadingEffect = true;

            string buff = string.Empty;
            switch ((global::GAME.ArenaDefine.eARENA_STARTRESULT)kRecvPacket.i32Result)
            {
                case global::GAME.ArenaDefine.eARENA_STARTRESULT.ARENA_STARTRESULT_OK:
                    // 다음 시즌 준비 대기 시간
                    long curtime = lMyCharInfo.GetCharSubData(global::GAME.eCHAR_SUBDATA.PLUNDER_BEGIN);
                    // PLUNDER_BEGIN is compared with the current time; for example, a stored 1000
                    // against a current 900 gives a gap of 100, and the waiting-time notice
                    // appears.
                    long lGab = curtime - PublicMethod.GetCurTime();
                    if (0 < lGab)
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("862"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
                    }

			        // The soldier list dialog is reopened only when it is not already showing,
			        // with the current batch count; the next two failure cases repeat this step.
			        if(!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG))
			        {
                        PlunderSolListDlg infoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
				        if(infoDlg != null)
				        {
					        int num = SoldierBatch.SOLDIERBATCH.GetSolBatchNum();
					        infoDlg.SetSolNum(num, false);
					        infoDlg.Show();
				        }
			        }
                    break;
                case global::GAME.ArenaDefine.eARENA_STARTRESULT.ARENA_STARTRESULT_FAIL_ALREADYSTART:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("853"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);

                    if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG))
                    {
                        PlunderSolListDlg infoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
                        if (infoDlg != null)
                        {
                            int num = SoldierBatch.SOLDIERBATCH.GetSolBatchNum();
                            infoDlg.SetSolNum(num, false);
                            infoDlg.Show();
                        }
                    }
                    break;
                case global::GAME.ArenaDefine.eARENA_STARTRESULT.ARENA_STARTRESULT_FAIL_SAMEPERSON_EXIST:
                    // The "charname" placeholder in the notice text is replaced with the player's
                    // character name before the message is queued.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref buff, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("124"), "charname", lCharUser.GetCharName());
                    Main_UI_SystemMessage.ADDMessage(buff, SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);

                    if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG))
                    {
                        PlunderSolListDlg infoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
                        if (infoDlg != null)
                        {
                            int num = SoldierBatch.SOLDIERBATCH.GetSolBatchNum();
                            infoDlg.SetSolNum(num, false);
                            infoDlg.Show();
                        }
                    }
                    break;
                // Ticket, unit count and durability failures show the same notice text as the
                // default case, so they cannot be told apart on screen.
                case global::GAME.ArenaDefine.eARENA_STARTRESULT.ARENA_STARTRESULT_FAIL_TICKETNUM:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
                    break;
                case global::GAME.ArenaDefine.eARENA_STARTRESULT.ARENA_STARTRESULT_FAIL_NOTENOUGH_UNITCOUNT:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
                    break;
                case global::GAME.ArenaDefine.eARENA_STARTRESULT.ARENA_STARTRESULT_FAIL_NOTENOUGH_DURABIRITY:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
                    break;
                case global::GAME.ArenaDefine.eARENA_STARTRESULT.ARENA_STARTRESULT_FAIL_WRONG_ARENRA_STATE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1068"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
                    break;
                case global::GAME.ArenaDefine.eARENA_STARTRESULT.ARENA_STARTRESULT_FAIL_LOWLEVEL:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("694"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
                    break;
                default:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
                    break;
            }
        }
		
		/// <summary>
		/// Unlike GS_ARENA_START_ACK there is no null check on the read packet. Any nonzero result
		/// closes the start dialogs through Arena_Start_Error.
		/// </summary>
		public static void GS_ARENA_PRACTICE_START_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_PRACTICE_START_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_PRACTICE_START_ACK>();
			
			TsLog.LogWarning("GS_ARENA_PRACTICE_START_ACK Result " + kRecvPacket.i32Result.ToString());

            if (0 != kRecvPacket.i32Result)
            {
                Arena_Start_Error();
            }
		}

		/// <summary>
		/// Handles the current ranking reply. Result 25000 adds a notice, but the ranking records
		/// are still read and delivered after it.
		/// </summary>
		public static void GS_ARENA_RANK_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_RANK_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_RANK_ACK>();
			
			if (25000 == kRecvPacket.result)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1080"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
			}

			List<ARENA_RANK_INFO> rankList = new List<ARENA_RANK_INFO>();
			
			// The i32SubDataCount records follow the header and are read in order from the same
			// deserializer; a count of zero or less leaves the list empty.
			for( int i = 0; i < kRecvPacket.i32SubDataCount; ++i)
			{
                ARENA_RANK_INFO kInfo = kDeserializePacket.GetPacket<ARENA_RANK_INFO>();
				rankList.Add(kInfo);
			}

			ArenaRankDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_RANK_DLG) as ArenaRankDlg;
			if(null != dlg)
			{
				dlg.ShowCurrentRankInfo(kRecvPacket, rankList);
			}

            // Battle statistics get the list even when the rank dialog is closed, so this call
            // must stay outside the dialog check.
            NrTSingleton<BattleKindStatisticsManager>.Instance.Recv_GS_ARENA_RANK_ACK(rankList);
		}

		/// <summary>
		/// LoadForm opens the record dialog if needed; records are added one by one and
		/// SetArenaInfo runs only after the last one.
		/// </summary>
		public static void GS_ARENA_RECORD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_RECORD_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_RECORD_ACK>();
			ArenaRecordDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_RECORD_DLG) as ArenaRecordDlg;
			if(null != dlg)
			{
				// The records are read only inside this branch, so when no dialog is obtained they
				// stay unread and the returned byte count stops after the header.
				for(int i=0;i<kRecvPacket.i32RecordCount;++i)
				{
                    ARENA_RECORDINFO info = kDeserializePacket.GetPacket<ARENA_RECORDINFO>();
					dlg.AddArenaRecordInfo(info);
				}
				
				dlg.SetArenaInfo();
			}
		}

		/// <summary>
		/// Results are shown only while a battle exists; with zero soldiers the header is read and
		/// nothing is displayed.
		/// </summary>
		public static void GS_ARENA_RESULT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_RESULT_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_RESULT_ACK>();
            if (null == Battle.BATTLE)
                return;

            TsLog.LogWarning("GS_ARENA_RESULT_ACK WinAlly : " + kRecvPacket.i8WinAlly);

			if(0 < kRecvPacket.i8NumSoldiers)
			{
				ArenaResultDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_PVP_BATTLE_RESULT) as ArenaResultDlg;
                if (null == dlg)
                    return;

				// Soldier records are gathered first, then SetResultInfo runs before
				// ShowBattleSol, so the dialog has the result before it lays out the soldiers.
				List<GS_BATTLE_RESULT_SOLDIER> collectedSol = new List<GS_BATTLE_RESULT_SOLDIER>();
				
				for(int i=0;i<kRecvPacket.i8NumSoldiers;++i)
				{
					GS_BATTLE_RESULT_SOLDIER sol = kDeserializePacket.GetPacket<GS_BATTLE_RESULT_SOLDIER>();
					collectedSol.Add(sol);
				}

                dlg.SetResultInfo(kRecvPacket);
				dlg.ShowBattleSol(collectedSol);   
			}
		}

		/// <summary>
		/// Copies the arena totals from the end-of-battle reply into the player's info;
		/// non-positive win or total values leave the stored counts unchanged.
		/// </summary>
		public static void GS_ARENA_END_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_END_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_END_ACK>();

			if (0 < kRecvPacket.i32BattleWin)
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_WinCount = kRecvPacket.i32BattleWin;

            if (0 < kRecvPacket.i32BattleTotal)
            {
                // The stored total is never set below the win count: a total of 5 with 7 wins
                // stores 7, while 9 with 7 stores 9.
                if (kRecvPacket.i32BattleTotal < kRecvPacket.i32BattleWin)
                {
                    NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TotalCount = kRecvPacket.i32BattleWin;
                }
                else
                {
                    NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TotalCount = kRecvPacket.i32BattleTotal;
                }
            }

            // Points are always overwritten, even with zero, and the result content dialog shows
            // them only when it is visible.
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Point = kRecvPacket.i32ArenaPoint;
            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_RESULT_CONTENT_DLG))
            {
                ArenaResultContentDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_RESULT_CONTENT_DLG) as ArenaResultContentDlg;
                if (null != dlg)
                    dlg.SetPointText(kRecvPacket.i32ArenaPoint);
            }
		}
		
		/// <summary>
		/// Reads last week's top ranks ahead of any dialog work, so the records are consumed
		/// whether or not the rank dialog can be obtained.
		/// </summary>
		public static void GS_ARENA_REWARDINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_REWARDINFO_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_REWARDINFO_ACK>();
			List<ARENA_TOPRANK> topRankList = new List<ARENA_TOPRANK>();
			for (int i = 0; i < kRecvPacket.i32TopRankCount; ++i)
			{
				topRankList.Add(kDeserializePacket.GetPacket<ARENA_TOPRANK>());
			}
			ArenaRankDlg RankDlg;
			
			if(!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_RANK_DLG))
			{
				RankDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_RANK_DLG) as ArenaRankDlg;
			}
			else
			{
				RankDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_RANK_DLG) as ArenaRankDlg;
			}
			
			if(null != RankDlg)
			{
				// The reward dialog is closed whenever the rank dialog is available, before the
				// ranking is shown.
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ARENA_REWARD_DLG);
				// With nobody ranked last week the dialog keeps the current ranking it asks for.
				if (0 < topRankList.Count)
					RankDlg.ShowLastWeekRankInfo(kRecvPacket.MyTopRank, topRankList);
			}
		}
		
		/// <summary>
		/// param chooses which dialog the reply is for: 1 is the reward dialog, 2 the battle result
		/// dialog and 3 the rank reward dialog. Any other value reads nothing past the header.
		/// </summary>
		public static void GS_ARENA_GET_REWARDINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_GET_REWARDINFO_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_GET_REWARDINFO_ACK>();
			if(kRecvPacket.param == 1)
			{
				ArenaRewardDlg dlg;
				dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_REWARD_DLG) as ArenaRewardDlg;
                if (null == dlg)
                    dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_REWARD_DLG) as ArenaRewardDlg;

				if(null != dlg)
					dlg.SetRewardInfo(kRecvPacket, kDeserializePacket);
			}
            else if (kRecvPacket.param == 2)
            {
                ArenaResultDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DLG_PVP_BATTLE_RESULT) as ArenaResultDlg;
                if (null != dlg)
                {
                    List<ARENA_REWARD_DATA> rewardData = new List<ARENA_REWARD_DATA>();

                    // For params 2 and 3, count reward records are read only when the target
                    // dialog is open; otherwise they stay unread.
                    for (int i = 0; i < kRecvPacket.count; ++i)
                    {
                        ARENA_REWARD_DATA Data = kDeserializePacket.GetPacket<ARENA_REWARD_DATA>();
                        rewardData.Add(Data);
                    }

                    dlg.SetTargetPointControl(rewardData);
                }
            }
            else if (kRecvPacket.param == 3)
            {
                ArenaRankRewardDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_RANK_REWARD_DLG) as ArenaRankRewardDlg;
                if (null != dlg)
                {
                    List<ARENA_REWARD_DATA> rewardData = new List<ARENA_REWARD_DATA>();

                    for (int i = 0; i < kRecvPacket.count; ++i)
                    {
                        ARENA_REWARD_DATA Data = kDeserializePacket.GetPacket<ARENA_REWARD_DATA>();
                        rewardData.Add(Data);
                    }

                    dlg.SetCurrentRewardItem(rewardData);
                }
            }
		}
		
		/// <summary>
		/// Handles the reward claim reply. The log line reads item slots 0 and 1 before the result
		/// is checked, so both arrays must hold at least two entries.
		/// </summary>
		public static void GS_ARENA_GETREWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_GETREWARD_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_GETREWARD_ACK>();
			
			TsLog.LogWarning("!!!! GS_ARENA_GETREWARD_ACK {0} : {1} , {2} : {3}, {4}", kRecvPacket.i32Result, kRecvPacket.i32ItemUnique[0],kRecvPacket.i32ItemNum[0], kRecvPacket.i32ItemUnique[1],kRecvPacket.i32ItemNum[1]);
			
			if(kRecvPacket.i32Result == 0)
			{
				// Exactly two item slots are announced, each by filling the "itemname" and "count"
				// placeholders of one notice text.
				for(int i = 0; i < 2; i++)
				{
					int itemUnique = kRecvPacket.i32ItemUnique[i];
					int count = kRecvPacket.i32ItemNum[i];
					
					string attackMsg = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref attackMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("400"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(itemUnique), "count", count);
					Main_UI_SystemMessage.ADDMessage(attackMsg, SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);

				}

				// Marks the reward as taken, then refreshes only the arena dialogs that are
				// visible, along with the bookmark, lobby and PvP notices.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ArenaReward = 1;

				if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DLG_ARENA_MAIN))
				{
					ArenaMainDlg ArenaMainDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_ARENA_MAIN) as ArenaMainDlg;
					if(ArenaMainDlg != null)
						ArenaMainDlg.SetRewardMark();
				}

				if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_RANK_DLG))
				{
					ArenaRankDlg RankDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_RANK_DLG) as ArenaRankDlg;
					if(RankDlg != null)
						RankDlg.SetRewardTexture();
				}

				if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_RANK_REWARD_DLG))
				{
					ArenaRankRewardDlg rankRewardDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_RANK_REWARD_DLG) as ArenaRankRewardDlg;

					if(null != rankRewardDlg)
						rankRewardDlg.SetRewardState(true);
				}

				NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.BATTLE);
				NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.PVP);

                PvpSelectDlg Pvpdlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PVPSELECT_DLG) as PvpSelectDlg;
                if (null != Pvpdlg)
                {
                    Pvpdlg.NoticeCheck();
                }
			}
			else
			{
				TsLog.LogError("GS_ARENA_GETREWARD_ACK  Result:{0}", kRecvPacket.i32Result);
                string msg = "";

                // Only the not-enough-points failure has its own text; all other nonzero results
                // share one generic notice.
                if(kRecvPacket.i32Result == (int)global::GAME.ArenaDefine.eARENA_GETREWARD.ARENA_GETREWARD_FAIL_WAS_NOTHAVEPOINT)
                {
                    msg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("919");
                }
                else
                {
                    msg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270");
                }

                Main_UI_SystemMessage.ADDMessage(msg, SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
			}
		}

		/// <summary>
		/// Handles the arena status reply. On success the rank data, counts, points and world name
		/// are copied into the player's info before any dialog is touched.
		/// </summary>
		public static void GS_ARENA_RANK_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_RANK_GET_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_RANK_GET_ACK>();

			if(kRecvPacket.i32Result == (int)ARENARESULT.OK)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SET_ARENA_LAST_RANK_DATA(kRecvPacket.LAST_RANK_DATA);
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SET_ARENA_LASTWEEK_RANK_DATA(kRecvPacket.LASTWEEK_RANK_DATA);

				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ArenaReward = kRecvPacket.i8GetReward;
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TotalCount = kRecvPacket.i32Arena_TotalCount;
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_WinCount = kRecvPacket.i32Arena_WinCount;
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Point = kRecvPacket.i32Arena_Point;
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_ExistTargets = kRecvPacket.bExistTargets;

                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ArenaWorldName = TKString.NEWString(kRecvPacket.WorldName);

				// When the locally held ticket count is negative, the new count is stored, the
				// lobby notice refreshes and the method returns without opening any dialog.
				if(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TicketNum < 0)
				{
                    NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TicketNum = kRecvPacket.i32ArenaTicketNum;
                    NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.PVP);
					return;
				}
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_TicketNum = kRecvPacket.i32ArenaTicketNum;

                if(NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DLG_PVP_BATTLE_RESULT) != null)
                    NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.DLG_PVP_BATTLE_RESULT);

                // If the achievement dialog is visible, only its arena rank is refreshed, and the
                // return skips the final lobby notice update.
                if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ACHIEVE_MAIN_DLG))
                {
                    AchieveMent_Main_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
                    if (dlg != null)
                        dlg.SetArenaRank();
                    return;
                }
                else
                {
                    ArenaMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DLG_ARENA_MAIN) as ArenaMainDlg;
                    if (null == dlg)
                        dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_ARENA_MAIN) as ArenaMainDlg;
                    
                    if (null != dlg)
                    {
                        // Both times are offsets in seconds from the current date; for example,
                        // 3600 left to finish puts finishTime one hour after it.
                        DateTime finishTime = PublicMethod.GetDueDate(PublicMethod.GetCurTime()).AddSeconds(kRecvPacket.i32timeLeftToFinishArena);

                        DateTime beginTime = PublicMethod.GetDueDate(PublicMethod.GetCurTime()).AddSeconds(kRecvPacket.i32timeLeftToOpenArena);

                        dlg.SetArenaFinishTime(finishTime);
                        dlg.SetArenaOpenTime(beginTime);
                        dlg.SetArenaTicketNum(kRecvPacket.i32ArenaTicketNum);
                        dlg.SetTimeLeftToChargeTicket(kRecvPacket.i32timeLeftToChargeTicket);
                        dlg.Show();
                    }
                }
			}
            else if(kRecvPacket.i32Result == (int)ARENARESULT.UNKNOWN)
            {
                if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ACHIEVE_MAIN_DLG))
                {
                    return;
                }
            }

            NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.PVP);
		}

		/// <summary>
		/// Checks whether matching is allowed: a nonzero result updates the waiting dialog and
		/// shows the failure notice, the same pair GS_ARENA_MATCH_ACK uses for a negative result.
		/// </summary>
		public static void GS_ARENA_CAN_MATCH_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_CAN_MATCH_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_CAN_MATCH_ACK>();
			if (kRecvPacket.i32Result != 0)
			{
				ArenaMatchNotifyDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_MATCH_NOTIFY) as ArenaMatchNotifyDlg;
				if (dlg != null)
					dlg.SetReceiveState(kRecvPacket.i32Result);

				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1069"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
				return;
			}

			// The player may match: the opponents are asked for as the auto battle's enemy select
			// does, and GS_ARENA_MATCH_ACK hands them to the waiting dialog.
			GS_ARENA_MATCH_REQ kPacket = new GS_ARENA_MATCH_REQ();
			// The empty request goes out under the GS_ARENA_MATCH_REQ id; its reply is dispatched
			// by name to GS_ARENA_MATCH_ACK.
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ARENA_MATCH_REQ, kPacket);
		}

		/// <summary>
		/// Passes the match log to the enemy select dialog only if it is open; otherwise the packet
		/// is read and dropped.
		/// </summary>
		public static void GS_ARENA_MATCH_LOG_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_MATCH_LOG_GET_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_MATCH_LOG_GET_ACK>();
			ArenaEnemySelectDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_ENEMY_SELECT_DLG) as ArenaEnemySelectDlg;
			if (dlg != null)
				dlg.SetMatchLog(kRecvPacket);
		}

		/// <summary>
		/// On success, batch slot i of the player's info gets BATCH_DATA[i] for every entry; on
		/// failure only an error is logged and stored data stays as it was.
		/// </summary>
		public static void GS_ARENA_SOLDIER_BATCH_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_SOLDIER_BATCH_GET_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_SOLDIER_BATCH_GET_ACK>();
			if (kRecvPacket.i32Result != 0)
			{
				TsLog.LogError("GS_ARENA_SOLDIER_BATCH_GET_ACK Result:{0}", kRecvPacket.i32Result);
				return;
			}

			for (byte i = 0; i < kRecvPacket.BATCH_DATA.Length; ++i)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetArenaBatchSolData(i, kRecvPacket.BATCH_DATA[i]);
			}
		}

		/// <summary>
		/// Stores a single batch slot at ui8BatchIndex; a nonzero result shows the generic notice
		/// and leaves the slot unchanged.
		/// </summary>
		public static void GS_ARENA_SOLDIER_BATCH_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ARENA_SOLDIER_BATCH_SET_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_ARENA_SOLDIER_BATCH_SET_ACK>();
			if (kRecvPacket.i32Result != 0)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_1);
				return;
			}

			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetArenaBatchSolData(kRecvPacket.ui8BatchIndex, kRecvPacket.BATCH_DATA);
		}

		#endregion GS HANDLER
	}

}
