namespace SERVICE
{
	/// <summary>The service (region/publisher) a build is made for; LOCAL is this build's.</summary>
	public enum eSERVICE_AREA
	{
		LOCAL = 0,
		SERVICE_KOREA_TEST,
		SERVICE_GLOBAL_R,
		SERVICE_BAND,
		SERVICE_BAND_TEST,
		SERVICE_BAND_TAIWAN,
		GALRAREX_TEST
	}

	/// <summary>What a one-time web key is asked for.</summary>
	public enum eOTPRequestType
	{
		eOTP_REQUESTTYPE_ENTER = 0,
		EOTP_REQUEST_TYPE_LINK,
		REQUEST_DELETE_CHAR,
		REQUEST_CUSTOMER_CENTER,
		REQUEST_CUSTOMER_REPLY
	}

	/// <summary>The sign-in platform of the account (NexonHandler casts 9 for WELVIVIK).</summary>
	public enum eAuthPlatformType
	{
		NONE = 0,
		WELVIVIK = 9
	}
}
