using System;
using PROTOCOL;
using PROTOCOL.BASE;
using UnityEngine;

/// <summary>
/// Plays back a recorded battle fetched from the web server. A record is the battle's packet stream
/// (header and body per packet, as the game server sent it), Base64 text; it runs through
/// NrReceiveGame with Battle.Replay set. A failed download only leaves a message.
/// </summary>
public class NkBattleReplayManager
{
	private bool m_bReplay;

	private NkBattleReplayManager()
	{
	}

	/// <summary>True while a replay's packets are being played.</summary>
	public bool IsReplay
	{
		get { return m_bReplay; }
	}

	public void RequestReplayArenaBattleHttp(long i64RecordID)
	{
		RequestReplayHttp("arena", i64RecordID);
	}

	public void RequestReplayNewColosseumBattleHttp(long i64BattleUnique)
	{
		RequestReplayHttp("newcolosseum", i64BattleUnique);
	}

	public void RequestReplayKingsWarHttp(long i64LegionActionID)
	{
		RequestReplayHttp("kingswar", i64LegionActionID);
	}

	private void RequestReplayHttp(string strKind, long i64ID)
	{
		if (m_bReplay || i64ID <= 0)
			return;
		string strURL = string.Format("http://{0}/replay/{1}/{2}", NrGlobalReference.strWebPageDomain, strKind, i64ID);
		string strData;
		using (WWW kWWW = new WWW(strURL))
		{
			if (!string.IsNullOrEmpty(kWWW.error))
			{
				Debug.LogWarning("Replay download failed: " + kWWW.error);
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("382"));
				return;
			}
			strData = kWWW.text;
		}
		byte[] btData;
		try
		{
			btData = Convert.FromBase64String(strData);
		}
		catch (FormatException)
		{
			Debug.LogWarning("Replay data is not readable: " + strURL);
			return;
		}
		PlayReplay(btData);
	}

	/// <summary>Runs every complete packet of the record; a cut-off packet at the end is dropped.</summary>
	private void PlayReplay(byte[] btData)
	{
		m_bReplay = true;
		Battle.Replay = true;
		try
		{
			int index = 0;
			while (btData.Length - index >= SendPacket.HEADER_SIZE)
			{
				int nHeaderSize = 0;
				PacketHeader header = (PacketHeader)ReceivePakcet.DeserializePacket(btData, index, ref nHeaderSize, typeof(PacketHeader));
				if (header.size < 0 || index + nHeaderSize + header.size > btData.Length)
					break;
				index += nHeaderSize;
				NrReceiveGame.Receive_GamePacket(btData, index, header);
				index += header.size;
			}
		}
		finally
		{
			m_bReplay = false;
			Battle.Replay = false;
		}
	}
}
