/*
 * Handles login-server packets for a dummy client: an encryption-key notice answers with a login
 * request, and the login answer either reports failure or stores the issued credentials and moves
 * the dummy to the game server. The handlers are found by name through reflection, so each must
 * stay public static, named Recv_ plus the packet ID, and take a deserializer and a DummyChar.
 */
using System;
using PROTOCOL;
using PROTOCOL.LOGIN;


/// <summary>
/// DummyClient와 연동되어 로그인 처리를 하는 파일
/// </summary>
public class NrReceiveLogin_DummyChar
{
    public NrReceiveLogin_DummyChar()
    {
    }

    public static void Recv_LS_ENCRYPTKEY_NFY(NkDeserializePacket kDeserializePacket, DummyChar dummyChar)
    {
        LS_ENCRYPTKEY_NFY kRecvPacket = kDeserializePacket.GetPacket<LS_ENCRYPTKEY_NFY>();

        if (dummyChar == null)
        {
            UnityEngine.Debug.LogError("ERROR, Recv_LS_ENCRYPTKEY_NFY() dummyChar Is Null");
            return;
        }

        // The send keys from this notice go to the dummy's own sender before the login request
        // below is sent through it.
        dummyChar.PACKET_SENDER.SetEncryptKey(kRecvPacket.ui8Key1_send, kRecvPacket.ui8Key2_send, false);

        LS_LOGIN_USER_REQ kSendPacket = new LS_LOGIN_USER_REQ();

        // The account ID is converted by NkUtil.ConvertStrToByteBase64 and the password is passed
        // through SetSHA1Hash, both written into fixed packet fields.
        String pstrResultID = NkUtil.ConvertStrToByteBase64(dummyChar.USER_ID);
        TKString.StringChar(pstrResultID, ref kSendPacket.szEncAccountID);

        NkUtil.SetSHA1Hash(dummyChar.USER_PASSWORD, ref kSendPacket.szPassword);

        kSendPacket.nAuthPlatformType = NrTSingleton<NkClientLogic>.Instance.GetAuthPlatformType();
        kSendPacket.nPlayerPlatformType = NrTSingleton<NkClientLogic>.Instance.GetPlayerPlatformType();
        kSendPacket.nStoreType = NrTSingleton<NkClientLogic>.Instance.GetStoreType();

        dummyChar.PACKET_SENDER.SendObject((int)PROTOCOL.LOGIN.ID.eLOGIN_PACKET_ID.LS_LOGIN_USER_REQ, kSendPacket);
    }

    public static void Recv_LS_LOGIN_USER_ACK(NkDeserializePacket kDeserializePacket, DummyChar dummyChar)
    {
        LS_LOGIN_USER_ACK kRecvPacket = kDeserializePacket.GetPacket<LS_LOGIN_USER_ACK>();

        if (dummyChar == null)
        {
            UnityEngine.Debug.LogError("ERROR, Recv_LS_LOGIN_USER_ACK() dummyChar  Is Null");
            return;
        }
        
        // 로그인 사용자 인증 실패
        if ((int)LOGIN_USER_ACK_RESULT.LOGIN_USER_ACK_SUCCESS != kRecvPacket.Result)
        {
            String szMessage = String.Empty;
            // An invalid user ID shows Message5 and every other failure shows Message2; the login
            // connection is then closed and no game connection is attempted.
            if (kRecvPacket.Result == (int)LOGIN_USER_ACK_RESULT.LOGIN_USER_ACK_INVALID_USERID)
                szMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("Message5");
            else
                szMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("Message2");

            Main_UI_SystemMessage.ADDMessage(szMessage);
            dummyChar.QuitLoginNetwork();
            return;
        }    

        // Credentials are saved before the login connection is dropped; a failed game-server
        // connect is only logged.
        dummyChar.m_DummyGameChar.m_kCharAccountInfo.m_szAuthKey = TKString.NEWString(kRecvPacket.szAuthKey);
        dummyChar.m_DummyGameChar.m_kCharAccountInfo.m_nSerialNumber = kRecvPacket.nSerialNumber;

        dummyChar.QuitLoginNetwork();
        bool bResult = dummyChar.ConnectGameServer();
        if (!bResult)
        {
            UnityEngine.Debug.LogError("ERROR, Connect WorldServer. IP : " + NrTSingleton<NrMainSystem>.Instance.m_strWorldServerIP + ", Port : " + NrTSingleton<NrMainSystem>.Instance.m_nWorldServerPort);
        }
    }
}
