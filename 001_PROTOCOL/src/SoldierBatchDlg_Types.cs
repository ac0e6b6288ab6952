using System;
using UnityEngine;
using PROTOCOL;
using UnityForms;

#region SoldierBatchDlg
public partial class SoldierBatchDlg : Form
{
    /// <summary>
    /// Constants shared by the nested types of this dialog. Every INVALID_* value is -1 and marks
    /// an index or unique that has not been set. MAX_PARTY_USER_COUNT sets the length of both party
    /// arrays in PartyInfoData.
    /// </summary>
    private class ConstData
    {
        // 그리드 데이터의 관련된 ConstData
        public const float GRID_CREATE_DEPTH = -0.001f;      // 그리드 생성시 판넬보다 깊이값을 주어 판넬에 좀 더 보이도록 묻혀서 만들어지게 한다.

        public const float GRID_POSITION_STANDARD_X = 135.0f;       // 그리드 만들기 및 정리 기준 포지션

        public const float GRID_POSITION_STANDARD_Y = -100.0f;       // 그리드 만들기 및 정리 기준 포지션

        // 슬롯 데이터의 관련된 ConstData
        public const float SLOT_POSITION_GAP = 10;           // 슬롯 만들기 및 정리 기준 포지션

        public const float SLOT_POSITION_STANDARD_Y = -125.0f;       // 슬롯 만들기 및 정리 기준 포지션

        // 파티 데이터의 관련된 ConstData
		public const float	PARTY_USER_CONTROL_REVISION_GUARDIAN_ANGEL	= 70.0f;		// 수호 천사 정보 띄워줄 때 보정치
        public const float PARTY_USER_CONTROL_LOADING_ROTATE_VALUE	= 70.0f;		// 준비완료 버튼 빙글빙글 보정치!

        public const int MAX_SLOT_COUNT = 10;
        /// <summary>
        /// Sets the length of PartyInfoData.arrUserData and arrUserControl and the upper bound that
        /// GetData and GetControl check, so valid seat indices run from 0 to 3.
        /// </summary>
        public const int MAX_PARTY_USER_COUNT = 4;
        /// <summary>
        /// Length of PartyUserData.arrETC. Both the constructor and Init set every entry back to
        /// INVALID_PARTY_USER_DATA_ETC (-1).
        /// </summary>
        public const int MAX_PARTY_ETC_DATA_COUNT = 5;

        /// <summary>
        /// The layer numbers are plain ints and are not contiguous: nothing here uses 3.
        /// </summary>
        public const int LAYER_LIST_USER = 1;               // 로컬유저의 용병 리스트
        public const int LAYER_LIST_FRIEND = 2;               // 친구 계정의 용병 리스트
        public const int LAYER_MONSTER_INFO = 4;               // 몬스터 정보
        public const int LAYER_PARTY_INFO = 5;               // 파티 정보
        public const int LAYER_PARTY_GUARDIAN_ANGEL = 6;		// 파티 수호천사 선택

        /// <summary>
        /// GetData and GetControl reject any negative index, so -1 is always outside their valid
        /// range.
        /// </summary>
        public const int INVALID_GRID_IDX = -1;
        public const int INVALID_SLOT_IDX = -1;
        public const int INVALID_WEAPON_TYPE = -1;
        public const int INVALID_COMBINATION_UNIQUE = -1;
        public const int INVALID_GUARDIAN_ANGEL_UNIQUE = -1;
        public const int INVALID_PARTY_USER_DATA_ETC = -1;
        public const int INVALID_REFLASH_IDX = -1;

        /// <summary>
        /// Seat 0 holds the leader control. For that control, SetVisible leaves the ready label,
        /// status label and kick button alone, and SetRevision skips the drop-down list.
        /// </summary>
        public const int PARTY_USER_CONTROL_LEADER_INDEX = 0;
    }

	/// <summary>
	/// Groups the five pieces of one grid cell. The frame is the anchor: its Data shows whether the
	/// cell is occupied, its collider shows whether the cell is enabled, and its size is the cell
	/// size.
	/// </summary>
	private class GridControl
	{
		public UnityForms.Label       lbFightPower     = null;
		public UnityForms.DrawTexture dtBackground     = null;
		public UnityForms.DrawTexture dtFightPower     = null;
		public UnityForms.DrawTexture dtFrame          = null;
		public UnityForms.DrawTexture dtFace           = null;
		/// <summary>
		/// Stays -1 until Initialize assigns the cell's index.
		/// </summary>
		public int i32IDX = ConstData.INVALID_GRID_IDX;
		/// <summary>
		/// A cell counts as occupied when any object is attached to the frame's Data, whatever its
		/// type.
		/// </summary>
		public bool IsBatch()
		{
            return ( null != dtFrame.Data );
		}
		/// <summary>
		/// A frame without a collider always reads as disabled. This matches SetDisable, which does
		/// nothing in that case.
		/// </summary>
		public bool IsDisable()
		{
			if ( null == dtFrame.collider )
			{
				return true;
			}

			return dtFrame.collider.enabled == false;
		}
		public void SetVisible( bool _bIsVisible )
		{
			this.lbFightPower.Visible = _bIsVisible;
			this.dtBackground.Visible = _bIsVisible;
			this.dtFightPower.Visible = _bIsVisible;
			this.dtFrame.Visible = _bIsVisible;
			this.dtFace.Visible = _bIsVisible;
		}
		/// <summary>
		/// Disabling turns off the frame's collider and hides all five pieces, and enabling undoes
		/// both. With no collider, visibility is also left unchanged.
		/// </summary>
		public void SetDisable( bool _bIsDisable )
		{
			if ( null == dtFrame.collider )
			{
				return;
			}

			dtFrame.collider.enabled = !_bIsDisable;

			this.SetVisible( !_bIsDisable );
		}
		/// <summary>
		/// Parents every piece under the given root and names each one with the index so cloned
		/// cells can be told apart. It then sets the frame and background textures, hides the face
		/// and fight-power textures, and shifts every piece so the frame's local position becomes
		/// the origin.
		/// </summary>
		public void Initialize( Transform _trsRoot, int _i32IDX )
		{
            this.i32IDX = _i32IDX;

			this.lbFightPower.transform.parent = _trsRoot.transform;
			this.dtBackground.transform.parent = _trsRoot.transform;
			this.dtFightPower.transform.parent = _trsRoot.transform;
			this.dtFrame.transform.parent      = _trsRoot.transform;
			this.dtFace.transform.parent       = _trsRoot.transform;

			this.dtFrame.SetTexture( "Win_I_SolGridFrame02" );
			this.dtBackground.SetTexture( "Win_I_SolGridFrame01" );

			this.dtFace.Visible = false;
			this.dtFightPower.Visible = false;

			this.lbFightPower.name = string.Format("LB_SolPower_{0}"   , _i32IDX);
			this.dtBackground.name = string.Format("DT_GridBG_{0}"     , _i32IDX);
			this.dtFightPower.name = string.Format("DT_PowerBG_{0}"    , _i32IDX);
			this.dtFrame.name      = string.Format("DT_BoxFrame_{0}"   , _i32IDX);
			this.dtFace.name       = string.Format("DT_SolFace_{0}"    , _i32IDX);
			// The base position is read before any Reposition call because the frame is shifted
			// too. Example: frame at (20, -30) and label at (25, -10); the label ends at (5, 20)
			// and the frame at (0, 0).
			Vector3 vecBasePos = this.dtFrame.transform.localPosition;

			this.Reposition( this.lbFightPower.transform, vecBasePos );
			this.Reposition( this.dtBackground.transform, vecBasePos );
			this.Reposition( this.dtFightPower.transform, vecBasePos );
			this.Reposition( this.dtFrame.transform     , vecBasePos );
			this.Reposition( this.dtFace.transform      , vecBasePos );
		}
		public float GetWidth()
		{
			return dtFrame.width;
		}
		public float GetHeight()
		{
			return dtFrame.height;
		}
		/// <summary>
		/// Builds a new cell from instantiated copies of each piece's GameObject. Nothing is
		/// parented, named or repositioned here; Initialize does that.
		/// </summary>
		public GridControl GetClone()
		{
			GridControl NewGridCtrl = new GridControl();
			NewGridCtrl.lbFightPower = this.GetCopyControl<UnityForms.Label>(this.lbFightPower.gameObject);
			NewGridCtrl.dtBackground = this.GetCopyControl<UnityForms.DrawTexture>(this.dtBackground.gameObject);
			NewGridCtrl.dtFightPower = this.GetCopyControl<UnityForms.DrawTexture>(this.dtFightPower.gameObject);
			NewGridCtrl.dtFace       = this.GetCopyControl<UnityForms.DrawTexture>(this.dtFace.gameObject);

			NewGridCtrl.dtFrame      = this.GetCopyControl<UnityForms.DrawTexture>(this.dtFrame.gameObject );
			// The copied frame gets a BoxCollider so that IsDisable and SetDisable have a collider
			// to act on. Without one, the clone would always read as disabled.
			NewGridCtrl.dtFrame.gameObject.AddComponent<BoxCollider>();

			return NewGridCtrl;
		}
        /// <summary>
        /// Returns null for an empty cell. Because of the 'as' cast, it also returns null when Data
        /// holds something other than an NkSoldierInfo.
        /// </summary>
        public NkSoldierInfo GetSolInfo()
        {
            if ( true == this.IsBatch() )
            {
                return dtFrame.Data as NkSoldierInfo;
            }

            return null;
        }
		/// <summary>
		/// Only x and y are offset. z keeps its value, so each piece keeps its depth relative to
		/// the others.
		/// </summary>
		private void Reposition( Transform _trsTarget, Vector3 _vecBasePos )
		{
			Vector3 vecLocalPosition = _trsTarget.transform.localPosition;
			vecLocalPosition.x -= _vecBasePos.x;
			vecLocalPosition.y -= _vecBasePos.y;

			_trsTarget.transform.localPosition = vecLocalPosition;
		}
		/// <summary>
		/// Clones the whole GameObject and returns its component of type T. The result is null if
		/// the clone has no such component.
		/// </summary>
		private T GetCopyControl<T>( GameObject _Object ) where T : class
		{
            GameObject NewObject = UnityEngine.Object.Instantiate( _Object ) as GameObject;
			return NewObject.GetComponent( typeof(T) ) as T;
		}
	}

    // 용병 배치 을 이동시킬 데이터
    private enum eBATCH_SOL_STATE
    {
        eBATCH_SOL_STATE_MOVE = 0,           // 자신 위치 이동
        eBATCH_SOL_STATE_CHANGE,             // 자신 위치 맞바꿈
        eBATCH_SOL_STATE_RELEASE,            // 자신 위치 해제
		eBATCH_SOL_STATE_INSERT_ORIGIN_EMPTY,	// 원래 붙어있던 자리에 용병을 넣어주되 해당 자리가 비워진 상태면 비워둔 상태로 재배치
		eBATCH_SOL_STATE_INSERT_ORIGIN_SOLDIER,	// 원래 붙어있던 자리에 용병을 넣어주며 배치 중 다른 용병이 들어온 곳이면 해당 용병과 위치 맞바꿈
    }

    // 용병 배치 타입
    private enum eBATCH_SOL_TYPE
    {
        eBATCH_SOL_TYPE_NONE   = 0 ,         // 기본
        eBATCH_SOL_TYPE_USER       ,         // 로컬 유저
        eBATCH_SOL_TYPE_FRIEND     ,         // 친구
        eBATCH_SOL_TYPE_PARTY      ,         // 파티
        /// <summary>
        /// GUEST has the same value as FRIEND. A value of this enum cannot tell the two apart, and
        /// a switch cannot list them as separate cases.
        /// </summary>
        eBATCH_SOL_TYPE_GUEST = eBATCH_SOL_TYPE_FRIEND, // 손님(친구 용병) 목록
    }
    #region BatchSolData
    /// <summary>
    /// Records one placement: a soldier, the grid cell it occupies, and a person ID.
    /// </summary>
    private class BatchSolData
    {
        public long i64BatchPersonID = 0;
        public NkSoldierInfo SolInfo = new NkSoldierInfo();
        public int i32GridIDX = ConstData.INVALID_GRID_IDX;

        public BatchSolData()
        {
            this.SolInfo.Init();
        }
        /// <summary>
        /// Copies the grid index and person ID and takes the same SolInfo reference as the source.
        /// Both objects then see each other's changes to that soldier, and the soldier set up by
        /// Init is replaced.
        /// </summary>
        public BatchSolData( BatchSolData _Data)
        {
            this.SolInfo.Init();

            this.SolInfo = _Data.SolInfo;
            this.i32GridIDX = _Data.i32GridIDX;
            this.i64BatchPersonID = _Data.i64BatchPersonID;
        }
        /// <summary>
        /// Two placements match when both the grid index and the soldier ID are equal. The person
        /// ID is not compared.
        /// </summary>
        public bool IsEqual( BatchSolData _Data )
        {
            // index check.
            if ( this.i32GridIDX != _Data.i32GridIDX )
            {
                return false;
            }

            // checks the same the soldier. 
            if ( this.SolInfo.GetSolID() != _Data.SolInfo.GetSolID() )
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same test against a raw index and soldier. A null soldier matches only a record whose
        /// soldier ID is 0. Example: record (3, ID 0) against (3, null) gives true, but record (3,
        /// ID 5) against (3, null) gives false.
        /// </summary>
        public bool IsEqual( int _i32GridIDX, NkSoldierInfo _SolInfo )
        {
            // index check.
            if ( this.i32GridIDX != _i32GridIDX )
            {
                return false;
            }

            // checks the same the soldier. 
            if ( null == _SolInfo )
            {
                if ( this.SolInfo.GetSolID() != 0L )
                {
                    return false;
                }
            }
            else if ( this.SolInfo.GetSolID() != _SolInfo.GetSolID() )
            {
                return false;
            }

            return true;
        }
    }
    #endregion

    // 전투 준비 타입
    private enum eBATTLE_READY_STATE
    {
        eBATTLE_READY_STATE_NONE       = 0 ,// 살적, 쿨통, 쿨리, 이벤트 
        eBATTLE_READY_STATE_SOLDIER_SHORTAGE  ,// 용병 수 모자름 
        eBATTLE_READY_STATE_BATCH_CHANGE      ,// 용병 배치 변화
        eBATTLE_READY_STATE_FORCE             ,// 강제 배치
    }

    // 배치 결과 타입
    private enum eCONDITION_RESULT
    {
        eCONDITION_RESULT_NONE = 0                ,// 기본
        eCONDITION_RESULT_NULL                    ,// Null
        eCONDITION_RESULT_INJURY                  ,// 부상
        eCONDITION_RESULT_DEMIGOD                 ,// 반신
        eCONDITION_RESULT_NOT_VALID               ,// 유효하지 않음
        eCONDITION_RESULT_LIMIT_LEVEL             ,// Level 제한
        eCONDITION_RESULT_BAN_CHARKIND            ,// 캐릭터 타입 금지
        eCONDITION_RESULT_LIMIT_SOLDIER           ,// 용병 제한 수
        eCONDITION_RESULT_MULTI_CHARKIND          ,// 중복된 캐릭터 타입
        eCONDITION_RESULT_BATTLE_POSTYPE          ,// 전투 포지션 타입
        eCONDITION_RESULT_LIMIT_WEAPONTYPE        ,// 무기 타입제한
        eCONDITION_RESULT_ABNORMAL_POSTYPE        ,// 자신 배치 타입과 중복됨
        eCONDITION_RESULT_CURENT_SLOT_BATCH       ,// 현재 배치
        eCONDITION_RESULT_DIFFERENT_SLOT_BATCH    ,// 다른 슬롯 배치
        eCONDITION_RESULT_OVER_BATCH_USER_COUNT   ,// 용병의 배치 횟수 초과
        eCONDITION_RESULT_OVER_BATCH_FRIEND_COUNT ,// 친구 용병의 배치 횟수 초과
		eCONDITION_RESULT_BATCH_LIMIT_GRID		  ,// 배치 가능한 그리드 수 제한
		eCONDITION_RESULT_NEWEXPLORATION_DIE	  ,// 신 탐험 용병의 죽음!
		eCONDITION_RESULT_JOIN_MONSTERWAR		  ,// 몬스터 대전 참여 상태
        eCONDITION_RESULT_MILITARY_SOLDIER        ,// 군단 용병
        eCONDITION_RESULT_BATCH_BUFF_SOLDIER_KIND,// 타입 버프 용병 타입
        eCONDITION_RESULT_LEADER_SOLDIER          ,// 대장 직위 용병
        // Other names some callers use for the same results.
        RT_OK = eCONDITION_RESULT_NONE,
        eCONDITION_RESULT_SUCCESS = eCONDITION_RESULT_NONE,
        eCONDITION_RESULT_LIST = eCONDITION_RESULT_NONE,
        eCONDITION_RESULT_BADKIND = eCONDITION_RESULT_BAN_CHARKIND,
        eCONDITION_RESULT_WEAPONTYPE_BABEL = eCONDITION_RESULT_LIMIT_WEAPONTYPE,
        eCONDITION_RESULT_SOLDIER_DIESTATE_BY_NEWEXPLORATION = eCONDITION_RESULT_NEWEXPLORATION_DIE,
        eCONDITION_RESULT_MILITARY_POSTYPE = eCONDITION_RESULT_MILITARY_SOLDIER,
        eCONDITION_RESULT_MATCH_MYTHRAID_BUFF = eCONDITION_RESULT_BATCH_BUFF_SOLDIER_KIND,
    }
    // 조건 delegate
    private delegate eCONDITION_RESULT Conditaion( eSOLDIER_BATCH_MODE _eBatchMode, NkSoldierInfo _SolInfo );
    #region MonsterInfoData
    /// <summary>
    /// Plain holder for one monster's kind, current and maximum HP, and two text strings; all start
    /// at zero or empty.
    /// </summary>
    private class MonsterInfoData
    {
        public int i32CharKind  = 0;
        public long i64CurHP    = 0;
        public long i64MaxHP    = 0;
        public string strTip        = string.Empty;
        public string strPostScript = string.Empty;
    }
    #endregion
    #region PartyInfoData
    /// <summary>
    /// Holds the room index, the leader's person ID, and two parallel arrays indexed by seat.
    /// arrUserData holds what each seat contains and arrUserControl holds its widgets; seat 0 holds
    /// the leader control.
    /// </summary>
    private class PartyInfoData
	{
		public int i32RoomIndex       = 0;
		public long i64LeaderPersonID = 0;
		public bool bIsOnlyLeader     = true;

        public PartyUserData[] arrUserData = new PartyUserData[ ConstData.MAX_PARTY_USER_COUNT ]; 
        public PartyUserControl[] arrUserControl = new PartyUserControl[ ConstData.MAX_PARTY_USER_COUNT ]; 

        public UnityForms.Button m_btnStart = null;
        // 준비 완료 버튼
        public UnityForms.Button m_btnReady = null;

		/// <summary>
		/// Fills every seat in both arrays, so neither array has null entries. Each data entry gets
		/// its seat index before Init, because Init leaves i32Index alone.
		/// </summary>
		public PartyInfoData()
		{
			for ( int i = 0; i<this.GetMaxCount(); ++ i )
			{
                arrUserData[i] = new PartyUserData();
                arrUserData[i].i32Index = i;
                arrUserData[i].Init();

                arrUserControl[i] = new PartyUserControl();
			}
		}
		/// <summary>
		/// A seat counts as taken when its person ID is positive. The party is full only when all
		/// four seats are taken; three members gives false.
		/// </summary>
		public bool IsFull()
		{
			int i32UserCount = 0;
            for ( int i=0; i<this.arrUserData.Length; ++ i )
            {
                if ( 0 < this.arrUserData[i].i64PersonID )
                {
                    ++ i32UserCount;
                }
            }

			return ( i32UserCount >= this.GetMaxCount() );
		}
		public bool IsMyLeader()
		{
			return ( NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID == this.i64LeaderPersonID );
		}
		/// <summary>
		/// Returns false when the local person sits in no seat. GetDataByPersonID also returns null
		/// for a non-positive ID, so that case gives false too.
		/// </summary>
		public bool IsMyReady()
		{
			PartyUserData UserData = this.GetDataByPersonID( NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_PersonID );
			if ( null != UserData )
			{
				return UserData.bIsReady;
			}
			return false;
		}
		/// <summary>
		/// Empty seats (person ID 0 or less) are skipped. A party with no members therefore reads
		/// as all ready, as does any party whose seated users are all ready.
		/// </summary>
		public bool IsAllReady()
		{
            for ( int i=0; i<this.arrUserData.Length; ++ i )
            {
                if ( 0 >= this.arrUserData[i].i64PersonID )
                {
                    continue;
                }

                if ( this.arrUserData[i].bIsReady == false )
                {
                    return false;
                }
            }

			return true;
		}
		public int GetMaxCount()
		{
			return ConstData.MAX_PARTY_USER_COUNT;
		}
		/// <summary>
		/// Out-of-range indices return null instead of throwing, so callers must check for null.
		/// </summary>
		public PartyUserData GetData( int _i32Index )
		{
            if ( 0 > _i32Index || this.GetMaxCount() <= _i32Index )
            {
                return null;
            }
			return this.arrUserData[_i32Index];
		}
		/// <summary>
		/// A non-positive ID returns null at once, so empty seats with ID 0 are never matched.
		/// Otherwise the first seat holding that ID is returned.
		/// </summary>
		public PartyUserData GetDataByPersonID( long _i64PeronsID )
		{
			if ( 0 >= _i64PeronsID )
			{
				return null;
			}

            for ( int i=0; i<this.arrUserData.Length; ++ i )
            {
                if ( this.arrUserData[i].i64PersonID == _i64PeronsID )
                {
                    return this.arrUserData[i];
                }
            }

			return null;
		}
		public PartyUserControl GetControl( int _i32Index )
		{
            if ( 0 > _i32Index || this.GetMaxCount() <= _i32Index )
            {
                return null;
            }

			return this.arrUserControl[_i32Index];
		}
	}
    /// <summary>
    /// Its members serve as indexes into PartyUserData.arrETC. NONE equals
    /// INVALID_PARTY_USER_DATA_ETC, the value every entry starts with.
    /// </summary>
    private enum ePARTY_USER_DATA_ETC
	{
		ePARTY_USER_DATA_ETC_NONE			= -1,	// -1(초기값)
		ePARTY_USER_DATA_ETC_GUARD_ANGEL	= 0,	// i64Etc[0] : 수호천사 UE소유 Unique
	}

    /// <summary>
    /// Data for one party seat. A person ID of 0 or less means the seat is empty, as IsEmpty and
    /// every PartyInfoData check treat it.
    /// </summary>
    private class PartyUserData
    {
        public int i32Index      = 0;
        public long i64PersonID  = 0;
        public int i32Level      = 0;
        public int i32CharKind   = 0;
        public sbyte i8SlotType  = 0;
        public bool bIsReady     = false;
        /// <summary>
        /// Starts as 21 characters, but Init replaces it with an empty array.
        /// </summary>
        public char[] arrCharName = new char[21];
        public long[] arrETC  = new long[ConstData.MAX_PARTY_ETC_DATA_COUNT];

        /// <summary>
        /// The constructor sets only the ETC entries. Init resets the other fields, and
        /// PartyInfoData calls it right after construction.
        /// </summary>
        public PartyUserData()
        {
            for ( int i=0; i<this.arrETC.Length; ++ i )
            {
                this.arrETC[i] = (long)ConstData.INVALID_PARTY_USER_DATA_ETC;
            }
        }
        /// <summary>
        /// Clears everything except i32Index, so an emptied seat keeps its position in the arrays.
        /// </summary>
        public void Init()
        {
            this.i64PersonID = 0;
            this.i32Level = 0;
            this.i32CharKind = 0;
            this.i8SlotType = 0;
            this.arrCharName = string.Empty.ToCharArray();
            this.bIsReady = false;
            for ( int i=0; i<ConstData.MAX_PARTY_ETC_DATA_COUNT; ++ i )
            {
                this.arrETC[i] = (long)ConstData.INVALID_PARTY_USER_DATA_ETC;
            }
        }
		public bool IsEmpty()
		{
			return ( 0 >= this.i64PersonID );
		}
    }
    #endregion
    #region PartyUserControl
	/// <summary>
	/// MAX equals the number of real slot types (3), and END is an alias with the same value.
	/// </summary>
	private enum ePARTY_SLOT_TYPE
	{
		ePARTY_SLOT_TYPE_CLOSE	= 0,	// nCloseSlot :  폐션
		ePARTY_SLOT_TYPE_FRIEND,		// nFriend
		ePARTY_SLOT_TYPE_ALLUSER,		// nRandom
		ePARTY_SLOT_TYPE_MAX,
		ePARTY_SLOT_TYPE_END = ePARTY_SLOT_TYPE_MAX,
	}

    private enum ePARTY_INFO_TYPE
	{
		ePARTY_INFO_TYPE_NONE		= 0,// 기본
		ePARTY_INFO_TYPE_FRIEND,		// 친구 도우미가 수호 천사인 경우가 아님.
		ePARTY_INFO_TYPE_FRIEND_ANGEL,	// 친구 도우미가 수호 천사인 경우임!
	}

    /// <summary>
    /// Widgets for one party seat. i32Index decides whether this is the leader control, which
    /// changes what SetVisible and SetRevision touch.
    /// </summary>
    private class PartyUserControl
    {
        public int i32Index = 0;
        public UnityForms.Label lbReady = null;
        public UnityForms.Label lbStatus = null;
		public UnityForms.Label lbUserName = null;
        public UnityForms.Label lbSolCount = null;
        public UnityForms.DrawTexture dtReady = null;
		public UnityForms.DrawTexture dtLoading      = null;		// 읽는 중 뱅글뱅글 아래에 바탕화면 텍스쳐
        public UnityForms.DrawTexture dtUserBG = null;
        public UnityForms.DrawTexture dtLevelBG = null;         // 레벨 바탕화면

		public UnityForms.DrawTexture dtGuardianFace = null;	// 수호천사 UE 이미지

        public UnityForms.Button btnForcedOut = null;		// 강퇴
        public UnityForms.Button btnGuardianSelect = null;		// 수호천사 선택버튼

        public UnityForms.DropDownList ddlSlot = null;

        /// <summary>
        /// dtGuardianFace, btnGuardianSelect and ddlSlot are never shown or hidden here; leader
        /// controls also skip the three widgets inside the check.
        /// </summary>
        public void SetVisible( bool _bIsVisible )
        {
            if ( false == this.IsLeaderControl() )
            {
                this.lbReady.Visible = _bIsVisible;
                this.lbStatus.Visible = _bIsVisible;
                this.btnForcedOut.Visible = _bIsVisible;
            }
            this.dtReady.Visible = _bIsVisible;
            this.dtUserBG.Visible = _bIsVisible;
            this.dtLevelBG.Visible = _bIsVisible;
			this.dtLoading.Visible = _bIsVisible;
			        
            this.lbUserName.Visible = _bIsVisible;
            this.lbSolCount.Visible = _bIsVisible;
        }
		/// <summary>
		/// Only FRIEND_ANGEL changes anything; NONE and FRIEND leave the layout as it is. Each call
		/// subtracts the value again, and nothing records that it was already applied.
		/// </summary>
		public void SetRevision( ePARTY_INFO_TYPE _ePartyInfoType )
		{
			switch ( _ePartyInfoType )
			{
				case ePARTY_INFO_TYPE.ePARTY_INFO_TYPE_FRIEND_ANGEL:
					{
						float fRevisionValue = ConstData.PARTY_USER_CONTROL_REVISION_GUARDIAN_ANGEL;

						// 리사이징
						this.RevisionControl( this.lbReady , fRevisionValue, true, false );
						// These widgets are narrowed by 70 and keep their position; the next group
						// keeps its size and moves 70 to the left.
						this.RevisionControl( this.lbStatus , fRevisionValue, true, false );
						this.RevisionControl( this.lbUserName , fRevisionValue, true, false );
						this.RevisionControl( this.dtReady , fRevisionValue, true, false );
						this.RevisionControl( this.dtUserBG , fRevisionValue, true, false );

						// 재배치
						this.RevisionControl( this.dtLoading , fRevisionValue, false, true );
						this.RevisionControl( this.dtLevelBG , fRevisionValue, false, true );
						this.RevisionControl( this.lbSolCount , fRevisionValue, false, true );
						this.RevisionControl( this.btnForcedOut , fRevisionValue, false, true );

						// 리더 지휘관 직접조정은 DDL 처리 안함!
                        if ( false == this.IsLeaderControl() )
						{
						    this.RevisionDDL( this.ddlSlot , fRevisionValue );
                        }
					}
					break;
			}
		}
		/// <summary>
		/// Fills the status label with interface text for the slot type. Any other value, including
		/// MAX, clears the label.
		/// </summary>
		public void SetSlotStatus( ePARTY_SLOT_TYPE _eSlotType )
		{
			switch ( _eSlotType )
			{
				case ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_CLOSE:
					this.lbStatus.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("908");
					break;
				case ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_FRIEND:
					this.lbStatus.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("899");
					break;
				case ePARTY_SLOT_TYPE.ePARTY_SLOT_TYPE_ALLUSER:
					this.lbStatus.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("907");
					break;
				default:
					this.lbStatus.Text = "";
					break;
			}
		}
		public bool IsLeaderControl()
		{
			return ( ConstData.PARTY_USER_CONTROL_LEADER_INDEX == this.i32Index );
		}
		/// <summary>
		/// Narrows the drop-down and its list box by the given value, resets the list's first
		/// column, moves both left by half the value, then refreshes the viewable area. Example
		/// with 70: a width of 200 becomes 130 and x moves by -35.
		/// </summary>
		private void RevisionDDL( UnityForms.DropDownList _DDL, float _fRevisionValue )
		{
			Vector2 vSize = _DDL.viewableArea;
			_DDL.viewableArea = new Vector2( ( vSize.x - _fRevisionValue ), vSize.y );

			vSize = _DDL._ListBox.viewableArea;
			_DDL._ListBox.viewableArea = new Vector2( ( vSize.x - _fRevisionValue ), vSize.y );
			_DDL._ListBox.SetColumnRect( 0, 12, 0, (int)vSize.x, 0, SpriteText.Anchor_Pos.Middle_Left );

			Vector3 vLocalPosition = _DDL.transform.localPosition;
			_DDL.transform.localPosition = new Vector3( ( vLocalPosition.x - _fRevisionValue * 0.5f), vLocalPosition.y, vLocalPosition.z );
			vLocalPosition = _DDL._ListBox.transform.localPosition;
			_DDL._ListBox.transform.localPosition = new Vector3( ( vLocalPosition.x - _fRevisionValue * 0.5f), vLocalPosition.y, vLocalPosition.z );

			_DDL.ResizeViewableArea();
		}
		/// <summary>
		/// A null control is ignored. Resizing reduces only the width and keeps the height, so
		/// (300, 40) becomes (230, 40). Repositioning moves only local x to the left. Either step,
		/// both, or neither can run.
		/// </summary>
		private void RevisionControl( AutoSpriteControlBase _Obj, float _fRevisionValue, bool _bIsResize, bool _bIsReposition )
		{
			if ( null == _Obj )
			{
				return;
			}

			Vector3 vLocalPosition = Vector3.zero;
			if ( true == _bIsResize )
			{
				vLocalPosition.x = _Obj.GetSize().x;
				vLocalPosition.y = _Obj.GetSize().y;
				vLocalPosition.x -= _fRevisionValue;
				_Obj.SetSize( vLocalPosition.x, vLocalPosition.y );
			}
			if ( true == _bIsReposition )
			{
				vLocalPosition = _Obj.transform.localPosition;
				vLocalPosition.x -= _fRevisionValue;
				_Obj.transform.localPosition = vLocalPosition;
			}
		}
    }
    #endregion
}
#endregion
