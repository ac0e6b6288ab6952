/*
 * Handles NexonAgent response packets. It logs the play-lock reward result. On a successful token
 * verification it records the account serial, saves it to PlayerPrefs, sets the auth platform type
 * and starts login. Login goes through the mobile auth system when a mobile auth key is stored,
 * otherwise through the RequestLogin message. A failed verification reopens the login wait dialog,
 * and packet errors are ignored.
 */
using UnityEngine;
using NLibCs.NexonAgent;
using NLibCs.NexonAgent.PROTOCOL;


///<summary>
/// NexonAgentHandler로 부터 상속 받은 handler class.
///</summary>
/// 
public class NexonHandler : NexonAgentHandler
{
    /// <summary>
    /// Cast to SERVICE.eAuthPlatformType once a verification succeeds.
    /// </summary>
    private const int AUTHTYPE_WELVIVIK = 9;

    public override void OnPlaylock_Reward_REQ(CN_PLAYLOCK_REWARD_ACK packet)
    {
        Debug.Log("OnPlaylock_Reward_REQ - " + packet.result);
    }

    public override void OnWELVIVIK_Verify_Token_REQ(CN_VERIFY_WELVIVIK_TOKEN_ACK packet)
    {
        if (packet.result)
        {
            //packet.npSN에 NPID가 들어있는데, Zero면 문제가 발생한 상황.
            if (packet.npSN == 0)
            {
                Debug.LogError("OnWELVIVIK_Verify_Token_REQ - PACKET NPSN is ZERO");
                // This return also skips clearing m_bLinkAccountLogout at the end of the method.
                return;
            }
            else
            {
                //clientLogic 게스트 로그인 체크
                if (WELVIVIKListerner.instance.GetAuthLoginType() == WELVIVIKListerner.eTOY_LOGINTYPE.TL_GUEST)
                    NrTSingleton<NkClientLogic>.Instance.SetGuestLogin(true);
                else
                    NrTSingleton<NkClientLogic>.Instance.SetGuestLogin(false);

                // npSN is the account's serial number; the cash purchase checks it (m_SN).
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_SN = packet.npSN;

                // The same serial is stored as both the saved user ID and the saved password.
                PlayerPrefs.SetString(NrPrefsKey.USERID, packet.npSN.ToString());
                PlayerPrefs.SetString(NrPrefsKey.USERPW, packet.npSN.ToString());

                string sMobileAuthInfo = PlayerPrefs.GetString(NrPrefsKey.PLAYER_PREFS_MOBILEAUTHKEY);

                NrTSingleton<NkClientLogic>.Instance.AuthPlatformType = (SERVICE.eAuthPlatformType)AUTHTYPE_WELVIVIK;

                // A missing or empty stored key selects the message-based login path.
                if (string.IsNullOrEmpty(sMobileAuthInfo))
                {
                    GameMessage.MsgHandler.Handle("RequestLogin");
                }
                else
                {
                    NrMobileAuthSystem.Instance.Auth.RequestLogin();
                }
            }
        }
        else
        {
            Debug.LogError("Toy OnWELVIVIK_Verify_Token_REQ : Login Fail : " + packet.result);
            NrTSingleton<UnityForms.FormsManager>.Instance.ShowForm(G_ID.LOGIN_WAIT_DLG);
        }
        WELVIVIKListerner.m_bLinkAccountLogout = false;
    }

    public override void Occur_PacketError(PACKETERRORTYPE type)
    {
    }
}
