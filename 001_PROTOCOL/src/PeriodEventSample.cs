/*
 * Debug overlay for reward claims. Initialize creates a persistent GameObject carrying this
 * component. Each OnGUI pass draws three stacked buttons, each sending a reward-set request for
 * the special price package event under the DAILY init type, with reward types 1, 2 and 3. The
 * requests go through the player's CPeriodEventUserData, which sends the packet without changing
 * local claim records.
 */
using UnityEngine;
using GAME;
using PROTOCOL;

public class PeriodEventSample : MonoBehaviour
{
    /// <summary>
    /// Counts the buttons drawn in the current OnGUI pass and sets each button's vertical slot; it
    /// is reset at the start of every pass.
    /// </summary>
    int m_iButtonCount = 0;
    int m_iSizeX = 100;
    int m_iSizeY = 100;


    //=====================================================
    //초기화
    //=====================================================
    public static void Initialize()
    {
        GameObject _Gameobj = new GameObject("PeriodEventSample");
        _Gameobj.AddComponent<PeriodEventSample>();
        // Keeps the object alive across scene loads, so calling Initialize twice leaves two
        // overlays.
        DontDestroyOnLoad(_Gameobj);
    }

    //=====================================================
    //UI 세팅
    //=====================================================
    void OnGUI()
    {
        // Needed because Unity calls OnGUI several times per frame, for layout and repaint events;
        // without the reset the buttons would drift further down on each call.
        m_iButtonCount = 0;

        if(CreateButton(" 9100 " ) == true)
        {
            PERIOD_EVENT_USER_REWARD_DATA data = new PERIOD_EVENT_USER_REWARD_DATA();
            data.i32EventType = (int)PERIOD_EVENT_TYPE.SPECIAL_PRICE_PACKAGE;
            data.i32RewardType = 1;

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().SetRewardDataSendDB(ePERIOD_EVENT_INIT_TYPE.DAILY, data);
        }

        if (CreateButton(" 9101 ") == true)
        {
            PERIOD_EVENT_USER_REWARD_DATA data = new PERIOD_EVENT_USER_REWARD_DATA();
            data.i32EventType = (int)PERIOD_EVENT_TYPE.SPECIAL_PRICE_PACKAGE;
            data.i32RewardType = 2;

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().SetRewardDataSendDB(ePERIOD_EVENT_INIT_TYPE.DAILY, data);
        }

        if (CreateButton(" 9102 ") == true)
        {
            PERIOD_EVENT_USER_REWARD_DATA data = new PERIOD_EVENT_USER_REWARD_DATA();
            data.i32EventType = (int)PERIOD_EVENT_TYPE.SPECIAL_PRICE_PACKAGE;
            data.i32RewardType = 3;

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().SetRewardDataSendDB(ePERIOD_EVENT_INIT_TYPE.DAILY, data);
        }
    }

    //=====================================================
    //버튼 만들기
    //=====================================================
    bool CreateButton(string strButtonName)
    {
        // Buttons are 100 by 100 and stacked down the left edge: the first at y=10, the second at
        // y=110 and the third at y=210.
        bool bPress = GUI.Button(new Rect(10, 10 + m_iButtonCount * m_iSizeY, m_iSizeX, m_iSizeY), strButtonName);
        m_iButtonCount++;

        return bPress;
    }
}
