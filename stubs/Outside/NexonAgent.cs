// Stands in for the Nexon agent sign-in library (NLibCs.NexonAgent: Connector, NexonAgentHandler and
// its packets) and the WELVIVIK sign-in listener (WELVIVIKListerner). There is no agent server here:
// the connector keeps its settings and handler but nothing arrives, so no token is ever verified and
// the handler is never told a sign-in succeeded.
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

		// The handler the agent's answers would go to.
		private readonly NexonAgentHandler m_kHandler;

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

		/// <summary>Hands received packets to the handler; no agent server sends any.</summary>
		public void RecvUpdate()
		{
		}

		/// <summary>Sends queued requests; nothing is queued without an agent server.</summary>
		public void SendUpdate()
		{
		}
	}
}

public class WELVIVIKListerner
{
	public enum eTOY_LOGINTYPE
	{
		TL_GUEST
	}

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
}
