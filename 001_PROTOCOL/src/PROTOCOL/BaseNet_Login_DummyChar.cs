/*
 * Receives login-server traffic for one dummy client: ReceiveBuffer walks a byte buffer packet by
 * packet, reading each header and handing the body to Receive_GamePacket_DummyChar, which calls
 * the matching NrReceiveLogin_DummyChar handler by reflection. Update registration is keyed by
 * SocketID and outgoing sockets go to the dummy's packet sender, so SocketID and DUMMY_CHAR need
 * setting before the base class calls these overrides.
 */
using System;

namespace PROTOCOL
{
    public class BaseNet_Login_DummyChar : BaseNet_Login
    {

        private DummyChar m_DummyChar = null;
        private int m_iSocketID = -1;
        // constructor -------------------------------------------------------------------------------------------
        public BaseNet_Login_DummyChar()
        {
        }

        public int SocketID
        {
            get { return m_iSocketID; }
            set { m_iSocketID = value; }
        }

        public DummyChar DUMMY_CHAR
        {
            get { return m_DummyChar; }
            set { m_DummyChar = value; }
        }

        #region Function ------------------------------------------------------------------------------

        protected override void AddUpdateFunc()
        {
            NrTSingleton<NrUpdateProcessor>.Instance.AddUpdateDummyChar(NetUpdate, m_iSocketID);
        }
        
        protected override void DellUpdateFunc()
        {
            NrTSingleton<NrUpdateProcessor>.Instance.DellUpdateDummyChar(NetUpdate, m_iSocketID);
        }

        /// <summary>
        /// Throws if DUMMY_CHAR was never set, since the socket is passed straight to its packet
        /// sender.
        /// </summary>
        protected override void SetSendSocket(System.Net.Sockets.Socket socket)
        {
            m_DummyChar.PACKET_SENDER.SetSocket(socket);
        }
        #endregion Function ------------------------------------------------------------------------------

        #region Recv Functions ----------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the index just past the last packet consumed; a packet whose header plus body
        /// would run past totalSize stops the loop with index still on its header, leaving it for a
        /// later call. Example: totalSize 30, 4-byte headers, bodies of 10 and 12 bytes: index goes
        /// 0, 4, 14, 18, 30 and 30 is returned.
        /// </summary>
        protected override int ReceiveBuffer(byte[] btBuffer, int index, int totalSize)
        {
            int WantReceiveBufferSize = 0;       // 현재 Packet에서 읽어들여야 하는 Byte 수
            int RemainBufferSize = 0;           // 현재 Packet에서 읽어들이고 남은 나머지 Buffer Byte
            int HeaderSize = 0;

            while (true)
            {
                PROTOCOL.BASE.PacketHeader header = (PROTOCOL.BASE.PacketHeader)ReceivePakcet.DeserializePacket(btBuffer, index, ref HeaderSize, typeof(PROTOCOL.BASE.PacketHeader));
                    
                if (index + (int)header.size + HeaderSize > totalSize)
                    break;

                index += HeaderSize;
                // The handler's read count must equal header.size for the walk to stay aligned on
                // packet boundaries.
                WantReceiveBufferSize = PROTOCOL.BaseNet_Login_DummyChar.Receive_GamePacket_DummyChar(btBuffer, index, header, m_DummyChar);

                // The handler read a different byte count, so its read count cannot be trusted. The
                // body is skipped by header.size and the remaining bytes are left for the next call.
                if (header.size != WantReceiveBufferSize)
                {
                    UnityEngine.Debug.LogWarning("Err :Receive_GamePacket Not Match  : " + header.type + "Detail-SizeInfo:" + header.size + " != " + WantReceiveBufferSize);
                    WantReceiveBufferSize = (int)header.size;
                    // 이 패킷의 본문만 건너뜀.
                    index += WantReceiveBufferSize;
                    break;
                }

                RemainBufferSize = totalSize - (WantReceiveBufferSize + index);

                // A packet ending exactly at totalSize finishes the buffer; otherwise the loop
                // reads the next header at the advanced index.
                if (WantReceiveBufferSize + index >= totalSize)
                {
                    if (RemainBufferSize != 0)
                    {
                        UnityEngine.Debug.Log("Packet End Remain:" + RemainBufferSize);
                    }
                    index += WantReceiveBufferSize;
                    break;
                }
                index += WantReceiveBufferSize;
            }
            return index;
        }

        /// <summary>
        /// Returns how many body bytes the handler read, or 0 when the type is not a login packet
        /// ID or has no Recv_ method; ReceiveBuffer then sees the mismatch and skips the body by
        /// header.size, unless that size is also 0.
        /// </summary>
        public static int Receive_GamePacket_DummyChar(byte[] btBuffer, int index, PROTOCOL.BASE.PacketHeader header, DummyChar dummyChar)
        {
            int WantReceiveBufferSize = 0;       // 현재 Packet에서 읽어들여야 하는 Byte 수

            if (System.Enum.IsDefined(typeof(PROTOCOL.LOGIN.ID.eLOGIN_PACKET_ID), header.type) == true)
            {
                String strPacketName = "Recv_" + System.Enum.GetName(typeof(PROTOCOL.LOGIN.ID.eLOGIN_PACKET_ID), header.type);
                
                System.Reflection.MethodInfo Method = typeof(NrReceiveLogin_DummyChar).GetMethod(strPacketName, new Type[] { typeof(NkDeserializePacket), typeof(DummyChar) });
                if (Method != null)
                {
                    NkDeserializePacket kDeserializePacket = new NkDeserializePacket(btBuffer, index);
                    object[] objData = new System.Object[] { kDeserializePacket, dummyChar };
                    // Handlers are static, so no target object is passed; an exception thrown
                    // inside one comes out wrapped by reflection and is not caught here.
                    Method.Invoke(null, objData);

                    WantReceiveBufferSize = kDeserializePacket.TotalReadByte;
                }
                else
                {
                    UnityEngine.Debug.LogWarning("DONT FIND METHOD :(T)" + strPacketName + "(F)" + strPacketName);
                }
            }

            return WantReceiveBufferSize;
        }
        #endregion Recv Functions ------------------------------------------------------------------------------

    }
}
