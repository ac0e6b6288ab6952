/*
 * Starts the NLibCs NexonAgent connector and runs it each frame from a single scene-persistent
 * object. Instance creates a GameObject carrying this component the first time it is read and
 * marks it DontDestroyOnLoad. One of the Init overloads starts the connector, either with URL
 * roots or with an IP and port. After that, Update drives the connector instance every frame.
 */
using UnityEngine;

public class NexonAgent_Manager : MonoBehaviour
{
    private static NexonAgent_Manager Inst;
    private static GameObject m_GameObj = null;

    public static NexonAgent_Manager Instance
    {
        get
        {
            if (Inst == null)
            {
                m_GameObj = new GameObject("NexonAgent_Manager");
                Inst = m_GameObj.AddComponent<NexonAgent_Manager>();
                DontDestroyOnLoad(m_GameObj);
            }
            return Inst;
        }
    }

    void Awake()
    {
    }


    /// URL 방식일 때 NexonAgent의 Initialize 호출 시의 파라메터 serverType 값
    public void Init(string serverName, string serverType, string localRoot, string urlRoot)
    {
        NLibCs.NexonAgent.Connector.Start(serverName, serverType, new NexonHandler(), localRoot, urlRoot);
    }
    // AccessKey 방식일 때 NexonAgent의 Initialize 호출 시의 파라메터 serverType 값
    public void Init(string serverName, string serverType, string localRoot, string connectIP, int connectPort)
    {
        NLibCs.NexonAgent.Connector.Start(serverName, serverType, connectIP, connectPort, new NexonHandler(), localRoot);
    }

    void Update()
    {
        if (null != NLibCs.NexonAgent.Connector.Instance)
        {
            // Received data is processed before sends in each frame.
            NLibCs.NexonAgent.Connector.Instance.RecvUpdate();
            NLibCs.NexonAgent.Connector.Instance.SendUpdate();
        }
    }
}
