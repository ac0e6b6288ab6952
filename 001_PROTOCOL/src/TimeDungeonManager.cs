/*
 * Singleton that caches time dungeon base rows by byte unique ID, and detail rows as one list per
 * ID with one row per level. The add methods drop repeats, so the first row seen for an ID, or for
 * an ID and level, is kept. The info handler reads a header, then open-info and play-info records
 * from the same packet, and feeds them to the main dialog. A nonzero start result becomes a
 * centred system message and closes that dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using PROTOCOL.GAME;
using PROTOCOL;
using UnityForms;

public class TimeDungeonManager : NrTSingleton<TimeDungeonManager>
{
	public static bool IsHaveData = false;

	Dictionary<byte, TIMEDUNGEON_BASE> m_DicTimeDungeon_Base;
	Dictionary<byte, List<TIMEDUNGEON_DETAIL>> m_DicTimeDungeon_Detail;
	
	
	enum eTIMEDUNGEON_ERROR
	{
		eTIMEDUNGEON_ERROR_NONE		= 0,
		eTIMEDUNGEON_ERROR_NODATA	= 1,
		eTIMEDUNGEON_ERROR_NOTIME	= 2,
		eTIMEDUNGEON_ERROR_REMAINTICKET = 3,
		eTIMEDUNGEON_ERROR_OVERCOUNT = 4,
		eTIMEDUNGEON_ERROR_MAX		= 5,
	}
	
	
	/*************************************************
	//
	// init
	//
	**************************************************/
	private TimeDungeonManager()
	{
		// Both maps are created here, so the lazy null checks below matter only if a map is later
		// set to null.
		Init();
	}

	void Init()
	{
		m_DicTimeDungeon_Base			= new Dictionary<byte, TIMEDUNGEON_BASE>();
		m_DicTimeDungeon_Detail			= new Dictionary<byte, List<TIMEDUNGEON_DETAIL>>();
	}

	/*************************************************
	//
	// data control
	//
	**************************************************/
	public void AddTimeDungeonBaseData(TIMEDUNGEON_BASE f_cTimeDungeonBaseData)
	{
		if(null == m_DicTimeDungeon_Base)
		{
			m_DicTimeDungeon_Base			= new Dictionary<byte, TIMEDUNGEON_BASE>();
		}

		// A repeated unique ID is dropped silently and the first row is kept; Dictionary.Add would
		// throw on a duplicate key.
		if (m_DicTimeDungeon_Base.ContainsKey(f_cTimeDungeonBaseData.i8TimeDungeonUnique))	return;

		m_DicTimeDungeon_Base.Add(f_cTimeDungeonBaseData.i8TimeDungeonUnique, f_cTimeDungeonBaseData);
	}

	public TIMEDUNGEON_BASE GetTimeDungeonBaseData(byte f_i8TimedungeonUnique)
	{
		// An unknown ID returns null rather than throwing.
		if(null == m_DicTimeDungeon_Base)
		{
			m_DicTimeDungeon_Base			= new Dictionary<byte, TIMEDUNGEON_BASE>();
		}
		
		if (m_DicTimeDungeon_Base.ContainsKey(f_i8TimedungeonUnique))		return m_DicTimeDungeon_Base[f_i8TimedungeonUnique];

		return null;
	}

	public void AddTimeDungeonDetailData(TIMEDUNGEON_DETAIL f_cTimeDungeonBaseData)
	{
		if(null == m_DicTimeDungeon_Detail)
		{
			m_DicTimeDungeon_Detail = new Dictionary<byte, List<TIMEDUNGEON_DETAIL>>();
		}
		// When the ID already has a list, the row is appended only if no non-null entry has the
		// same level. With levels 1 and 2 stored, adding level 2 is ignored and adding level 3
		// appends.
		if (m_DicTimeDungeon_Detail.ContainsKey(f_cTimeDungeonBaseData.i8TimeDungeonUnique))
		{
			if(null == m_DicTimeDungeon_Detail[f_cTimeDungeonBaseData.i8TimeDungeonUnique])
			{
				m_DicTimeDungeon_Detail[f_cTimeDungeonBaseData.i8TimeDungeonUnique] = new List<TIMEDUNGEON_DETAIL>();
			}


			bool l_bEqualLevel = false;

			foreach(TIMEDUNGEON_DETAIL TimedungeonData in m_DicTimeDungeon_Detail[f_cTimeDungeonBaseData.i8TimeDungeonUnique])
			{
				if(null == TimedungeonData)		continue;

				if(TimedungeonData.i8TimeDungeonLevel == f_cTimeDungeonBaseData.i8TimeDungeonLevel)
				{
					l_bEqualLevel = true;
				}
			}
			if(false == l_bEqualLevel)
			{
				m_DicTimeDungeon_Detail[f_cTimeDungeonBaseData.i8TimeDungeonUnique].Add(f_cTimeDungeonBaseData);
			}
		}
		else
		{
			// The first row for an ID starts a new list holding just that row.
			m_DicTimeDungeon_Detail.Add(f_cTimeDungeonBaseData.i8TimeDungeonUnique, new List<TIMEDUNGEON_DETAIL>());
			m_DicTimeDungeon_Detail[f_cTimeDungeonBaseData.i8TimeDungeonUnique].Add(f_cTimeDungeonBaseData);
		}
	}

	public List<TIMEDUNGEON_DETAIL> GetTimeDungeonDetailDataList(byte f_i8TimedungeonUnique)
	{
		// Each failed check returns null, not an empty list, so callers must handle null.
		if(null == m_DicTimeDungeon_Detail)				return null;
		if(false == m_DicTimeDungeon_Detail.ContainsKey(f_i8TimedungeonUnique))	return null;
		if(null == m_DicTimeDungeon_Detail[f_i8TimedungeonUnique])		return null;

		// The cached list itself is returned, so a caller changing it changes the cache.
		return m_DicTimeDungeon_Detail[f_i8TimedungeonUnique];
	}

	public TIMEDUNGEON_DETAIL GetTimeDungeonDetailData(byte f_i8TimedungeonUnique, byte f_i8TimedungeonLevel)
	{
		if(null == m_DicTimeDungeon_Detail)			return null;
		if(false == m_DicTimeDungeon_Detail.ContainsKey(f_i8TimedungeonUnique))	return null;
		if(null == m_DicTimeDungeon_Detail[f_i8TimedungeonUnique])		return null;

		// Linear scan that returns the first row at the requested level, or null if none matches.
		foreach(TIMEDUNGEON_DETAIL TimedungeonData in m_DicTimeDungeon_Detail[f_i8TimedungeonUnique])
		{
			if(null == TimedungeonData)		continue;

			if(TimedungeonData.i8TimeDungeonLevel == f_i8TimedungeonLevel)
			{
				return TimedungeonData;
			}
		}

		return null;
	}


	public int GetTimeDungeonLevelCount(byte f_i8TimedungeonUnique)
	{
		if(null == m_DicTimeDungeon_Detail)			return 0;
		if(false == m_DicTimeDungeon_Detail.ContainsKey(f_i8TimedungeonUnique))		return 0;
		if(null == m_DicTimeDungeon_Detail[f_i8TimedungeonUnique])		return 0;

		// Repeats are dropped when rows are added, so this counts distinct levels; an unknown ID
		// gives 0.
		return m_DicTimeDungeon_Detail[f_i8TimedungeonUnique].Count;
	}

	public void ShowTimeDungeonError(int f_i32TimeDungeonErrorState)
	{
		string Desc= string.Empty;
		// NONE and MAX leave Desc empty. Any code outside 0 to 5 falls to default and shows the
		// same text as NODATA.
		switch(f_i32TimeDungeonErrorState)
		{
		case (int)eTIMEDUNGEON_ERROR.eTIMEDUNGEON_ERROR_NONE:
			break;
		case (int)eTIMEDUNGEON_ERROR.eTIMEDUNGEON_ERROR_NODATA:
			Desc = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("678");
			break;
		case (int)eTIMEDUNGEON_ERROR.eTIMEDUNGEON_ERROR_NOTIME:
			Desc = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1277");
			break;
		case (int)eTIMEDUNGEON_ERROR.eTIMEDUNGEON_ERROR_REMAINTICKET:
			// The item's name, looked up by its unique, replaces the "targetname" placeholder.
			NrTSingleton<CTextParser>.Instance.ReplaceParam( ref Desc, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("168"), "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(70401));
			break;
		case (int)eTIMEDUNGEON_ERROR.eTIMEDUNGEON_ERROR_OVERCOUNT:
			Desc = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1278");
			break;
		case (int)eTIMEDUNGEON_ERROR.eTIMEDUNGEON_ERROR_MAX:
			break;
		default:
			Desc = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("678");
			break;
		}

		// Posted even when Desc is empty, and the main dialog is closed for every code.
		Main_UI_SystemMessage.ADDMessage(Desc, SYSTEM_MESSAGE_TYPE.CENTER_MSG);


		TimeDungeon_Main_Dlg l_TimeDungeon = FormsManager.Instance.GetForm(G_ID.TIMEDUNGEON_MAIN_DLG) as TimeDungeon_Main_Dlg;
		if(null != l_TimeDungeon)
		{
			l_TimeDungeon.Close();
		}
	}


	public void Send_GS_TIMEDUNGEON_INFO_REQ()
	{
		GS_TIMEDUNGEON_INFO_REQ schGS_TIMEDUNGEON_INFO_REQ=new GS_TIMEDUNGEON_INFO_REQ();

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TIMEDUNGEON_INFO_REQ, schGS_TIMEDUNGEON_INFO_REQ );
	}

	public void Recv_GS_TIMEDUNGEON_INFO_ACK(NkDeserializePacket kDeserializePacket )
	{

		// The header is read first; the following GetPacket calls read the records after it, so
		// the order of reads must match the packet layout.
		GS_TIMEDUNGEON_INFO_ACK schGS_PVP_GUILD_END_ACK = kDeserializePacket.GetPacket<GS_TIMEDUNGEON_INFO_ACK>();
		if( null == schGS_PVP_GUILD_END_ACK )										return;


		TimeDungeon_Main_Dlg l_TimeDungeon = FormsManager.Instance.GetForm(G_ID.TIMEDUNGEON_MAIN_DLG) as TimeDungeon_Main_Dlg;
		// If the dialog is closed it is loaded. If it is already open, a notice is shown and the
		// records are added to the open dialog.
		if(null == l_TimeDungeon)
		{
			l_TimeDungeon = FormsManager.Instance.LoadForm(G_ID.TIMEDUNGEON_MAIN_DLG) as TimeDungeon_Main_Dlg;
		}
		else
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1280"), SYSTEM_MESSAGE_TYPE.CENTER_MIDDLE_UP);
		}


		// Each record is read even when the dialog could not be loaded, which keeps the read
		// position right for the play records after it.
		for(int l_Count = 0; l_Count <schGS_PVP_GUILD_END_ACK.i8TimeDungeonInfoCount; l_Count++)
		{
			TIMEDUNGEON_OPENINFO l_cInfoPacket = kDeserializePacket.GetPacket<TIMEDUNGEON_OPENINFO>();
			if(null == l_cInfoPacket)			continue;

			if(null != l_TimeDungeon)
			{
				l_TimeDungeon.AddTimeDungeonInfoData(l_cInfoPacket);
			}
		}

		// Play records follow all open-info records and are counted by a separate header field.
		for(int l_Count = 0; l_Count <schGS_PVP_GUILD_END_ACK.i8TimeDungeonplayCount; l_Count++)
		{
			TIMEDUNGEON_PLAYINFO l_cPlayPacket = kDeserializePacket.GetPacket<TIMEDUNGEON_PLAYINFO>();
			if(null == l_cPlayPacket)			continue;

			if(null != l_TimeDungeon)
			{
				l_TimeDungeon.AddTimeDungeonPlayData(l_cPlayPacket);
			}
		}


		if(null != l_TimeDungeon)
		{
			// The dialog refreshes once, after all records are added.
			l_TimeDungeon.UpdateTimeDungeonData();
		}
	}


	// 타임 던전 입장 시작
	public void Recv_GS_TIMEDUNGEON_START_ACK(NkDeserializePacket kDeserializePacket)
	{

		GS_TIMEDUNGEON_START_ACK schGS_TIME_DUNGEON_START_ACK = kDeserializePacket.GetPacket<GS_TIMEDUNGEON_START_ACK>();

		if( null == schGS_TIME_DUNGEON_START_ACK)		return;

		// Zero is success, and then this handler does nothing more.
		if(0!=schGS_TIME_DUNGEON_START_ACK.i32Result)
		{
			ShowTimeDungeonError(schGS_TIME_DUNGEON_START_ACK.i32Result);
			return;
		}
	}
}
