namespace PROTOCOL.LOGIN.ID {
	internal enum eLOGIN_PACKET_ID {
		PACKET_BEGIN = 2097152,

		/// <summary>
		/// Later values count up by one from here, so inserting or reordering members changes every
		/// following message ID.
		/// </summary>
		LS_ENCRYPTKEY_NFY = PACKET_BEGIN + 1,
		LS_LOGIN_USER_REQ,		// 로그인 요청
		LS_LOGIN_USER_ACK,		// 로그인 응답
		LS_LOGOUT_USER_REQ,		// 로그아웃 요청
		LS_LOGOUT_USER_ACK,		// 로그아웃 응답

		LS_CHANNEL_LIST_REQ,	// 채널 리스트 요청
		LS_CHANNEL_LIST_ACK,	// 채널 리스트 응답
		LS_CHANNEL_INFO_REQ,	// 채널 정보 요청
		LS_CHANNEL_INFO_ACK,	// 채널 정보 응답

		LS_PLATFORM_LOGIN_REQ,	// 플랫폼 로그인 요청
		LS_PLATFORM_LOGIN_ACK,	// 플랫폼 로그인 응답

		LS_CHINA_LOGIN_REQ,		// 중국 로그인 요청

		LS_JAPAN_LOGIN_REQ,		// 일본 로그인 요청

		PACKET_END,
	}
}
