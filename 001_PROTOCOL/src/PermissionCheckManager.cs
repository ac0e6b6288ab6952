/*
 * Checks a list of Android permissions loaded from a text resource one at a time, using a small
 * state machine that Update drives. PermissionCheckStart loads the list and enters CHECK_START.
 * Each step asks a Java helper on the UI thread whether the current permission is granted. A
 * granted permission advances the index; otherwise the state moves to CALL_MESSAGE_BOX, which
 * shows an explanation box whose OK requests the permission. onRequestPermissionsResult then
 * advances on AGREE, or on REJECT shows a box that quits the application. IsPermissionCheck
 * becomes true once the index passes the end of the list.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;

public class PermissionCheckManager : MonoBehaviour
{
    /// <summary>
    /// One table row: the permission name and the preload-text key for its explanation.
    /// </summary>
    struct tPermissionInfo
    {
        public string strPermissionName;
        public string strExplainTextKey;
    }

    /// <summary>
    /// Update acts only on CHECK_START and CALL_MESSAGE_BOX. NONE means the flow is waiting on the
    /// Java check, the message box or the request result.
    /// </summary>
    enum eSTATE
    {
        NONE,
        CHECK_START,
        CALL_MESSAGE_BOX,
        CALL_JAVA,
        CHECK_END,
    };


    private const string AGREE = "AGREE";
    private const string REJECT = "REJECT";
    /// <summary>
    /// Resources path of a tab-separated table whose rows begin after the line containing [TABLE].
    /// </summary>
    private const string PERMISSION_DATA_PATCH = "Mobile/PermissionCheckList";

    private static GameObject Root_GameObject;
    private static PermissionCheckManager Inst;
    private static string GameObject_Name = "PermissionCheckManager";

    private eSTATE m_eState;

    /// <summary>
    /// Starts at zero and only increases. PermissionCheckStart does not reset it.
    /// </summary>
    private int m_iCurrentPermissionCheckIDX;

    private List<tPermissionInfo> m_PermissionInfoList = new List<tPermissionInfo>();

    /// <summary>
    /// The permission named in the explanation box and passed to requestPermissions when OK is
    /// clicked.
    /// </summary>
    private string m_strCurrentPermission = string.Empty;

    public static PermissionCheckManager Instance
    {
        get
        {
            if (Inst == null)
            {
                Root_GameObject = new GameObject(GameObject_Name);
                Inst = Root_GameObject.AddComponent<PermissionCheckManager>();
            }
            return Inst;
        }
    }

    public void PermissionCheckStart()
    {
        // The list must be loaded before CHECK_START runs, because that step reads its count.
        LoadPermissionData();

        SetState(eSTATE.CHECK_START);
    }

    void LoadPermissionData()
    {
        m_PermissionInfoList.Clear();

        TextAsset textAsset = Resources.Load(PERMISSION_DATA_PATCH, typeof(TextAsset)) as TextAsset;
        StringReader stringReader = new StringReader(textAsset.text);
        string strText = stringReader.ReadLine();
        // Skips header lines up to and including the [TABLE] marker. An empty line before the
        // marker also ends this loop.
        while (!string.IsNullOrEmpty(strText))
        {
            if (strText.Contains("[TABLE]")) break;
            strText = stringReader.ReadLine();
        }
        // Rows continue until an empty line or the end of the text. For example, "A<tab>B" gives
        // name A and key B, and any further columns are ignored.
        strText = stringReader.ReadLine();
        while (!string.IsNullOrEmpty(strText))
        {
            string[] strFieleDatas = strText.Split('\t');
            int idx = 0;
            tPermissionInfo tInfo = new tPermissionInfo();
            tInfo.strPermissionName = strFieleDatas[idx++];
            tInfo.strExplainTextKey = strFieleDatas[idx++];
            AddPermissionInfoList(tInfo);
            strText = stringReader.ReadLine();
        }
    }

    void AddPermissionInfoList(tPermissionInfo tInfo)
    {
        m_PermissionInfoList.Add(tInfo);
    }

    void PermissionCheckEnd()
    {
        SetState(eSTATE.CHECK_END);
    }


    public void Update()
    {
        switch (m_eState)
        {
            case eSTATE.NONE: { } break;
            case eSTATE.CHECK_START: { CHECK_START(); } break;
            case eSTATE.CALL_MESSAGE_BOX: { CALL_MESSAGE_BOX(); } break;
        }
    }

    void CHECK_START()
    {
        // Past the last entry, or with an empty list, the pass ends and IsPermissionCheck becomes
        // true.
        if (m_iCurrentPermissionCheckIDX >= m_PermissionInfoList.Count)
        {
            PermissionCheckEnd();
            return;
        }

        // Setting NONE first stops later frames from starting the Java check again while the
        // UI-thread callback is still pending.
        SetState(eSTATE.NONE);

        checkSelfPermission(m_PermissionInfoList[m_iCurrentPermissionCheckIDX].strPermissionName);
    }

    void CALL_MESSAGE_BOX()
    {
        if( string.IsNullOrEmpty(m_strCurrentPermission) )
        {
            Debug.LogError("### PermissionCheck ### CALL_MESSAGE_BOX Permission is NULL");
            return;
        }

		MsgBoxUI msgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

		if( msgBoxUI == null )
		{
			msgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		}

        if (msgBoxUI == null)
        {
            Debug.LogError("### PermissionCheck ### CALL_MESSAGE_BOX MessageBoxForm is NULL");
            return;
        }


        // OK calls requestPermissions for the current permission. The title is preload text "2"
        // and the body is the permission's explanation.
        msgBoxUI.SetMsg(OnClickOK, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("2"), GetPermissionMessage(), eMsgType.MB_OK, 2);

        // From here the flow waits for onRequestPermissionsResult.
        SetState(eSTATE.NONE);
    }


    string GetPermissionMessage()
    {
        string strText = string.Empty;

        // If a name appears more than once, the last matching row's text is used. No match gives
        // an empty body.
        for (int i = 0; i < m_PermissionInfoList.Count; i++)
        {
            if (m_PermissionInfoList[i].strPermissionName.Equals(m_strCurrentPermission))
            {
                strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText(m_PermissionInfoList[i].strExplainTextKey);
            }
        }

        return strText;
    }

    void SetState(eSTATE eState)
    {
        m_eState = eState;

        Debug.Log(string.Format("### PermissionCheck ### SetState : {0}", eState));
    }

    void NextPermission()
    {
        SetState(eSTATE.CHECK_START);

        // The state is set before the index moves, so the next Update checks the new index or ends
        // the pass.
        m_iCurrentPermissionCheckIDX++;

        Debug.Log(string.Format("### PermissionCheck ### NextPermission : {0}", m_iCurrentPermissionCheckIDX));
    }

    /// <summary>
    /// 권한 있는지 물어보기
    /// </summary>
    void checkSelfPermission(string strPermission)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The result is applied on the Android UI thread, and Update picks up the new
                // state on a later frame.
                currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                    using (AndroidJavaObject jo = new AndroidJavaObject("com.teldetec.permissioncheck.MainActivity"))
                    {
                        if (jo.Call<bool>("checkSelfPermission", strPermission))
                        {
                            NextPermission();
                        }
                        else
                        {
                            // Records the name for the message box text and for the later
                            // permission request.
                            m_strCurrentPermission = m_PermissionInfoList[m_iCurrentPermissionCheckIDX].strPermissionName;
                            SetState(eSTATE.CALL_MESSAGE_BOX);
                        }
                    }
                }));
            }
        }
    }

    /// <summary>
    /// JAVA 에 권한요청 하기
    /// </summary>
    void requestPermissions(string strPermission)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                    using (AndroidJavaObject jo = new AndroidJavaObject("com.teldetec.permissioncheck.MainActivity"))
                    {
                        jo.Call("requestPermissions", strPermission);
                    }
                }));
            }
        }
    }

    /// <summary>
    /// 체크 리스트를 모두 체크 했는지
    /// </summary>
    public bool IsPermissionCheck()
    {
        return m_eState == eSTATE.CHECK_END;
    }

    private void OnClickOK(object obj)
    {
        requestPermissions(m_strCurrentPermission);
    }

    private void OnClickPermissionReject(object obj)
    {
        Application.Quit();
    }

    public void onRequestPermissionsResult(string strData)
    {
        // Any string other than AGREE or REJECT is ignored, which leaves the state at NONE.
        if (strData.Equals(AGREE))
        {
            NextPermission();
        }
        else if (strData.Equals(REJECT))
        {
			MsgBoxUI msgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

			if( msgBoxUI == null )
			{
				msgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			}

            if (msgBoxUI == null)
            {
                Debug.LogError("### PermissionCheck ### onRequestPermissionsResult MessageBoxForm is NULL");
                return;
            }

            // Confirming this box calls OnClickPermissionReject, which quits the application.
            msgBoxUI.SetMsg(OnClickPermissionReject, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("2"), 
                NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("59"), eMsgType.MB_OK, 2);
        }
    }
}
