// Stands in for the Nexon agent sign-in library (NLibCs.NexonAgent: Connector, NexonAgentHandler and
// its packets) and the WELVIVIK sign-in listener (WELVIVIKListerner). There is no agent server and no
// WELVIVIK service here: the only sign-in is the device's guest one, whose token the stand-in agent
// verifies (any other token fails); the answer goes to the handler as the agent's would.
namespace NLibCs.NexonAgent.PROTOCOL
{
	public enum PACKETERRORTYPE
	{
	}

	public class CN_PLAYLOCK_REWARD_ACK
	{
		public int result;
	}

	public class CN_VERIFY_WELVIVIK_TOKEN_ACK
	{
		public bool result;
		public long npSN;
	}
}

namespace NLibCs.NexonAgent
{
	using System.Collections.Generic;
	using NLibCs.NexonAgent.PROTOCOL;

	/// <summary>The game's side of the agent: it hears the agent's answers.</summary>
	public abstract class NexonAgentHandler
	{
		public abstract void OnPlaylock_Reward_REQ(CN_PLAYLOCK_REWARD_ACK packet);

		public abstract void OnWELVIVIK_Verify_Token_REQ(CN_VERIFY_WELVIVIK_TOKEN_ACK packet);

		public abstract void Occur_PacketError(PACKETERRORTYPE type);
	}

	public class Connector
	{
		private static Connector s_kInstance;

		// The handler the agent's answers go to.
		private readonly NexonAgentHandler m_kHandler;

		// Tokens waiting to be sent for verifying, and the agent's answers waiting for the handler.
		private readonly Queue<string> m_kSendTokens = new Queue<string>();
		private readonly Queue<CN_VERIFY_WELVIVIK_TOKEN_ACK> m_kReceived = new Queue<CN_VERIFY_WELVIVIK_TOKEN_ACK>();

		private Connector(NexonAgentHandler kHandler)
		{
			m_kHandler = kHandler;
		}

		/// <summary>Null until Start.</summary>
		public static Connector Instance
		{
			get { return s_kInstance; }
		}

		/// <summary>URL form: the agent is reached through urlRoot.</summary>
		public static void Start(string serverName, string serverType, NexonAgentHandler handler, string localRoot, string urlRoot)
		{
			s_kInstance = new Connector(handler);
		}

		/// <summary>Access-key form: the agent is reached at connectIP:connectPort.</summary>
		public static void Start(string serverName, string serverType, string connectIP, int connectPort, NexonAgentHandler handler, string localRoot)
		{
			s_kInstance = new Connector(handler);
		}

		/// <summary>Asks the agent to verify a WELVIVIK sign-in token; the answer comes to OnWELVIVIK_Verify_Token_REQ.</summary>
		public void RequestVerifyWELVIVIKToken(string strToken)
		{
			m_kSendTokens.Enqueue(strToken);
		}

		/// <summary>Hands received packets to the handler.</summary>
		public void RecvUpdate()
		{
			while (m_kReceived.Count > 0)
			{
				m_kHandler.OnWELVIVIK_Verify_Token_REQ(m_kReceived.Dequeue());
			}
		}

		/// <summary>Sends queued requests; the stand-in agent answers each at once.</summary>
		public void SendUpdate()
		{
			while (m_kSendTokens.Count > 0)
			{
				CN_VERIFY_WELVIVIK_TOKEN_ACK kAck = new CN_VERIFY_WELVIVIK_TOKEN_ACK();
				kAck.npSN = WELVIVIKListerner.GetGuestNpSN(m_kSendTokens.Dequeue());
				kAck.result = kAck.npSN != 0;
				m_kReceived.Enqueue(kAck);
			}
		}
	}
}

public class WELVIVIKListerner
{
	public enum eTOY_LOGINTYPE
	{
		TL_GUEST
	}

	private const string GUEST_TOKEN_PREFIX = "guest:";

	private static WELVIVIKListerner s_kInstance;

	/// <summary>Set while a linked account is being signed out.</summary>
	public static bool m_bLinkAccountLogout;

	// Without the WELVIVIK service the only sign-in there is, is the guest one.
	private eTOY_LOGINTYPE m_eAuthLoginType = eTOY_LOGINTYPE.TL_GUEST;

	public static WELVIVIKListerner instance
	{
		get
		{
			if (s_kInstance == null)
			{
				s_kInstance = new WELVIVIKListerner();
			}
			return s_kInstance;
		}
	}

	public eTOY_LOGINTYPE GetAuthLoginType()
	{
		return m_eAuthLoginType;
	}

	/// <summary>
	/// Signs in with the platform; its token goes to the agent (NLibCs.NexonAgent.Connector, started
	/// before) to be verified. The stand-in service signs the device in as its guest.
	/// </summary>
	public void Login(eTOY_LOGINTYPE eType)
	{
		m_eAuthLoginType = eType;
		NLibCs.NexonAgent.Connector.Instance.RequestVerifyWELVIVIKToken(GUEST_TOKEN_PREFIX + UnityEngine.SystemInfo.deviceUniqueIdentifier);
	}

	/// <summary>The guest account number (npSN) of a guest token of this device; 0 for any other token.</summary>
	public static long GetGuestNpSN(string strToken)
	{
		if (strToken != GUEST_TOKEN_PREFIX + UnityEngine.SystemInfo.deviceUniqueIdentifier)
		{
			return 0;
		}
		// A number kept for the device: FNV-1a of its id, made positive.
		ulong ulHash = 14695981039346656037UL;
		foreach (char c in UnityEngine.SystemInfo.deviceUniqueIdentifier)
		{
			ulHash = (ulHash ^ c) * 1099511628211UL;
		}
		return (long)(ulHash >> 1) | 1L;
	}
}
