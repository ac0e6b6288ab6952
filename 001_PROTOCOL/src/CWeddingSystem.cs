/*
 * Keeps the player's marriage record in a singleton component that is created on first access and
 * survives scene loads, and answers wedding questions from its own wedding constant and gender
 * tables. It owns one propose system, one divorce system and one wedding-room object, each
 * returned by a getter. Character-creation info is rewritten so a groom- or bride-eligible kind
 * becomes the wedding kind from the constant table and takes that kind's run speed. Attendance
 * rewards are requested by sending a packet.
 */
using UnityEngine;
using System;
using GAME;
using PROTOCOL.GAME;

public class CWeddingSystem : MonoBehaviour
{
	/// <summary>
	/// A value type, so GetWeddingInfo hands back a copy; editing that copy changes nothing stored
	/// until it is passed to SetWeddingInfo.
	/// </summary>
	public  struct WEDDING_INFO
	{
		public Int64 i64CoupleID;
		public string strCoupleName;
		public Int32 i32CoupleCharKind;
		public Int64 i64WeddingDate;

		public Int32 i32Gender;		// eGENDER
		public Int32 i32ElapsedDay; //마지막 접속으로 부터 경과일 ( 1~30 )
		
	}

	public enum eWeddingAttendanceResult
	{
		eWeddingAttendanceResult_Success,						// 성공
		eWeddingAttendanceResult_CoupleNotConnect,				// 커플 미접속상태 //
		eWeddingAttendanceResult_Error,							/// 알수 없는 에러 ///
		eWeddingAttendanceResult_IsSingle,						/// 결혼 상태가 아님 ///
		eWeddingAttendanceResult_AlreadyGet,					// 이미 오늘 받음 //
	}

	// GS_WEDDING_ATTENDANCE_REWARD_GET_ACK's result, on the scale of eWeddingAttendanceResult.
	public enum eAttendanceRewardResult
	{
		/// <summary>
		/// These values reuse the attendance results, so Success is 0 and AlreadyReceive is 4, the
		/// position of AlreadyGet.
		/// </summary>
		eAttendanceRewardResult_Success = eWeddingAttendanceResult.eWeddingAttendanceResult_Success,
		eAttendanceRewardResult_AlreadyReceive = eWeddingAttendanceResult.eWeddingAttendanceResult_AlreadyGet,
	}

	static GameObject		SYSTEM_ROOT;
	static string			GAMEOBJECT_NAME = "WeddingSystem";
	static CWeddingSystem	Inst;

	private CProposeSystem  m_ProposeSystem = new CProposeSystem();
	private CDivorceSystem  m_DivorceSystem = new CDivorceSystem();
	private CWeddingRoom    m_WeddingRoom   = new CWeddingRoom();

	WEDDING_INFO			m_tWeddingInfo = new WEDDING_INFO();

	private WeddingConstantData m_ConstantData = new WeddingConstantData();

	private WeddingGenderData m_GenderData     = new WeddingGenderData();

	public static CWeddingSystem Instance
	{
		get
		{
			// The check is on the GameObject rather than Inst, so if the root object is destroyed
			// Unity reports it as null and a fresh one is built.
			if( SYSTEM_ROOT == null )
			{
				SYSTEM_ROOT = new GameObject(GAMEOBJECT_NAME);
				Inst = SYSTEM_ROOT.AddComponent<CWeddingSystem>();
				DontDestroyOnLoad(SYSTEM_ROOT);
			}
			return Inst;		
		}
	}


	public CProposeSystem GetProposeSystem()
	{
		return m_ProposeSystem;
	}

	public CDivorceSystem GetDivorceSystem()
	{
		return m_DivorceSystem;
	}

	public CWeddingRoom GetWeddingRoom()
	{
		return m_WeddingRoom;
	}

	public void SetWeddingInfo(WEDDING_INFO tInfo)
	{
		m_tWeddingInfo = tInfo;
	}

	public WEDDING_INFO GetWeddingInfo()
	{
		return m_tWeddingInfo;
	}

	public void ClearWeddingInfo()
	{
		// Only the ID, name and date are reset; char kind, gender and elapsed day keep their old
		// values. With the ID at 0, IsMarried returns false.
		m_tWeddingInfo.i64CoupleID		= 0;
		m_tWeddingInfo.strCoupleName	= string.Empty;
		m_tWeddingInfo.i64WeddingDate	= 0;
	}

	//신랑, 신부에 따라 캐릭터 정보를 변경해준다.
	public NEW_MAKECHAR_INFO CoupleCharInfoChange(NEW_MAKECHAR_INFO tInfo)
	{
		if( tInfo == null )
		{
			return tInfo;
		}
		NEW_MAKECHAR_INFO c_tInfo = tInfo;
		c_tInfo.CharKind = CoupleCharKindChange(tInfo.CharKind);
		// Speed is looked up with the already-changed kind, so the kind must be set first.
		c_tInfo.Speed = CoupleCharSpeedChange(c_tInfo.CharKind, tInfo.Speed);
		return c_tInfo;
	}

	//신랑, 신부에 따라 캐릭터 종류를 변경해준다.
	public int CoupleCharKindChange(int i32CharKind)
	{
		int i32ChangeCharKind = i32CharKind;

		// If a kind passes both checks, the man branch wins. A kind that passes neither is
		// returned unchanged.
		bool IsMan = GetGenderData().IsGenderCheck (WeddingGenderData.eGenderType.eGenderType_Man, i32CharKind);
		bool IsWoman = GetGenderData().IsGenderCheck (WeddingGenderData.eGenderType.eGenderType_Female, i32CharKind);

		if (IsMan)
		{
			i32ChangeCharKind = GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_MAN);

		}
		else if (IsWoman)
		{
			i32ChangeCharKind = GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_WOMAN);
		}

		return i32ChangeCharKind;
	}

	//커플 캐릭터의 스피드를 가져와 변경해준다.
	private float CoupleCharSpeedChange(int i32CharKind, float fCurSpeed)
	{
		float fChangeSpeed = fCurSpeed;

		NrCharKindInfo pkInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i32CharKind);

		// When the kind has no info entry, the incoming speed is kept.
		if (pkInfo != null)
		{
			fChangeSpeed = pkInfo.GetCHARKIND_INFO().RUNSPEED;
		}

		return fChangeSpeed;
	}

	public bool IsMarried()
	{
		// Only a positive couple ID counts as married; 0 or a negative ID means single.
		return (m_tWeddingInfo.i64CoupleID > 0);
	}

	public bool IsCoupleCharKind(int i32CharKind)
	{
		bool bCouple = false;

		// Tests whether the kind already is a wedding kind. IsCoupleGender instead tests whether
		// CoupleCharKindChange would convert it.
		bCouple = (GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_MAN) == i32CharKind || GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_WOMAN) == i32CharKind);

		return bCouple;
	}

	public bool IsCoupleGender(int i32CharKind)
	{
		bool bCouple = false;
		bCouple = (GetGenderData().IsGenderCheck (WeddingGenderData.eGenderType.eGenderType_Man, i32CharKind) || GetGenderData().IsGenderCheck (WeddingGenderData.eGenderType.eGenderType_Female, i32CharKind));
		return bCouple;
	}
	
	public int GetLimitLevel()
	{
		int i32Level = 0;
		i32Level = GetConstantData().GetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDING_LEVEL);

		return i32Level;
	}

	//결혼 출석부: 보상받기 //
	public void AttendanceRewardGet()
	{
		// The request has no fields set here; the packet ID alone identifies it.
		PROTOCOL.GAME.GS_WEDDING_ATTENDANCE_REWARD_GET_REQ tMsg = new PROTOCOL.GAME.GS_WEDDING_ATTENDANCE_REWARD_GET_REQ();
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WEDDING_ATTENDANCE_REWARD_GET_REQ, tMsg);
	}

	public WeddingConstantData GetConstantData()
	{
		return m_ConstantData;
	}

	public WeddingGenderData GetGenderData()
	{
		return m_GenderData;
	}
}
