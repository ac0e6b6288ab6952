using PROTOCOL;
using System;
using UnityEngine;
using UnityForms;

/// <summary>
/// Dialog that picks a sweep count, capped by morale, the per-run limit, owned sweep tickets and
/// the hard stage's remaining plays, and then requests the sweep battle.
/// </summary>
public class AdventureSweepDlg : Form
{
    //! 남은 사투 횟수 리소스
    Label m_lbSweepBattleCount = null;
    //! 사투 소탕 티켓 개수 리소스
    Label m_lbSweepBattleTicketCount = null;
    //! 닫기 버튼 리소스
    Button m_btClose = null;
    //! 소탕 버튼 리소스
    Button m_btOpenSweepBattle = null;
    //! 사투 카운트 + 버튼 리소스
    Button m_btSweepBattleCountPlus = null;
    //! 사투 카운트 - 버튼 리소스
    Button m_btSweepBattleCountMinus = null;
    //! 소탕 강제 종료 체크 박스 리소스
    CheckBox m_cbForceClose = null;
    //! HorizontalSlider 리소스
    HorizontalSlider m_hsSweepBattleCount = null;

    //! 모험 유니크 번호
    int m_i32QuestUnique = 0;
    //! 모험 모드 타입
    GAME.eADVENTURE_MODE m_eAdventureMode = GAME.eADVENTURE_MODE.eADVENTURE_MODE_MAX;
    //! 현재 사투 카운트
    int m_i32CurSweepBattleCount = 0;
    //! 사투 최대 카운트
    int m_i32MaxSweepBattleCount = 0;
    //! 모럴 제한 카운트
    int m_i32MoraleLimitCount = 0;
    //! 사투 제한 카운트
    int m_i32SweepBattleLimitCount = 0;
    //! 사투 소탕 티켓 개수
    int m_i32SweepBattleTicketCount = 0;


    public override void InitializeComponent()
    {
        Form frm = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref frm, "QuestList/DLG_Adventure_Sweep", G_ID.ADVENTURE_SWEEP_DLG, false);

        ShowBlackBG(0.5f);
        DonotDepthChange(GetLocationZ() - NrTSingleton<AdventureManager>.Instance.ModeChageDepth); // 모험모드일경우 depth가 변경(changedepth) --> 방향키에의해 선택시 복잡 하므로 변경되지 않도록 설정함
        SetScreenCenter();
    }

    //! 컴포넌트 설정
    public override void SetComponent()
    {
        m_btClose = GetControl("Button_Exit") as Button;
        m_btOpenSweepBattle = GetControl("BT_Sweep") as Button;
        m_btSweepBattleCountPlus = GetControl("BT_Plus") as Button;
        m_btSweepBattleCountMinus = GetControl("BT_Minus") as Button;

        // Data holds the step that OnClickChangeSweepBattleCount adds: +1 or -1.
        m_btSweepBattleCountPlus.Data = (int)1;
        m_btSweepBattleCountMinus.Data = (int)-1;

        m_btClose.AddValueChangedDelegate(OnClickClose);
        m_btOpenSweepBattle.AddValueChangedDelegate(OnClickOpenSweepBattle);
        m_btSweepBattleCountPlus.AddValueChangedDelegate(OnClickChangeSweepBattleCount);
        m_btSweepBattleCountMinus.AddValueChangedDelegate(OnClickChangeSweepBattleCount);

        m_lbSweepBattleCount = GetControl("LB_Count") as Label;
        m_lbSweepBattleTicketCount = GetControl("LB_SweepNum") as Label;

        m_cbForceClose = GetControl("CB_SweepEnd") as CheckBox;

        m_hsSweepBattleCount = GetControl("HSlider01") as HorizontalSlider;
        m_hsSweepBattleCount.AddValueChangedDelegate(OnClickSweepBattleCountSlider);
    }

    // 데이터 초기화  
    public void Initialize(GAME.eADVENTURE_MODE _eAdventureMode, int _i32QuestUnique)
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
            return;

        m_eAdventureMode = _eAdventureMode;
        m_i32QuestUnique = _i32QuestUnique;


        // Read only here; Refresh recomputes the other caps but keeps this one.
        m_i32SweepBattleLimitCount = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eCC_ADVENTURE_ONCE_SWEEP_BATTLECOUNT);

        UpdateMaxSweepBattleCount();
        // The picked count starts at the maximum.
        UpdateSweepBattleCountLabel(m_i32MaxSweepBattleCount);
    }

	/// <summary>
	/// 다시 세팅을 한다
	/// </summary>
    public void Refresh()
    {
        UpdateMaxSweepBattleCount();

		// Brings the pick down to the new maximum when it exceeds it; a pick that still fits is
		// left as it is.
		if(m_i32CurSweepBattleCount > m_i32MaxSweepBattleCount)
		{
			UpdateSweepBattleCountLabel(m_i32MaxSweepBattleCount);
		}
    }

    //! 최대 소탕 횟수를 갱신한다
    private void UpdateMaxSweepBattleCount()
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
        {
            m_i32MaxSweepBattleCount = 0;
            return;
        }

        m_i32MoraleLimitCount = GetMoraleLimitCount();
        m_i32SweepBattleTicketCount = GetSweepBattleTicketCount();

        m_lbSweepBattleTicketCount.Text = m_i32SweepBattleTicketCount.ToString();

        // Normal mode has no daily cap, so int.MaxValue drops out of the Min below; hard mode uses
        // daily max minus plays, floored at 0, e.g. 5 - 7 gives 0.
        int i32NormalPlayCount = int.MaxValue;
        if (m_eAdventureMode == GAME.eADVENTURE_MODE.eADVENTURE_MODE_HARD)
        {
            int i32DailyMaxPlayCount = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eCC_ADVENTURE_HARD_PLAYCOUNT);
            i32NormalPlayCount = i32DailyMaxPlayCount - kMyCharInfo.GetPlayerAdventure_PlayCount((byte)m_eAdventureMode, m_i32QuestUnique);
            i32NormalPlayCount = Math.Max(0, i32NormalPlayCount);
        }

        // The maximum is the smallest of the four caps; e.g. morale 12, limit 10, tickets 4,
        // remaining plays 3 gives 3.
        m_i32MaxSweepBattleCount = Math.Min(m_i32MoraleLimitCount, m_i32SweepBattleLimitCount);                     // 모럴 제한 카운트 및 사투 제한 카운트
        m_i32MaxSweepBattleCount = Math.Min(m_i32MaxSweepBattleCount, m_i32SweepBattleTicketCount);                 // 가지고 있는 사투 소탕 티켓 개수
        m_i32MaxSweepBattleCount = Math.Min(m_i32MaxSweepBattleCount, i32NormalPlayCount);      // 일반 모험 횟수 및 하드 모험 횟수
    }
    //! 사투 횟수를 갱신한다
    //! \param	생성할 사투 싸움 횟수
    private void UpdateSweepBattleCountLabel(int _i32BattleCount)
    {
        m_i32CurSweepBattleCount = _i32BattleCount;
        m_lbSweepBattleCount.Text = m_i32CurSweepBattleCount.ToString();
        UpdateSweepBattleCountSlider();
    }

    //! 사투 횟수를 Slider value 를 갱신한다
    private void UpdateSweepBattleCountSlider()
    {
        float fValue = 0f;
        // A maximum of 0 leaves the slider at 0 instead of dividing by zero; e.g. 3 of 6 gives
        // 0.5.
        if (0 < m_i32MaxSweepBattleCount)
        {
            fValue = (float)m_i32CurSweepBattleCount / (float)m_i32MaxSweepBattleCount;
        }
        fValue = Math.Max(fValue, 0f);
        fValue = Math.Min(fValue, 1f);
        m_hsSweepBattleCount.Value = fValue;
        m_hsSweepBattleCount.defaultValue = fValue;
    }

    //! 가지고 있는 사투 소탕 티켓 개수 얻기
    //! \return	사투 소탕 티켓 개수
    private int GetSweepBattleTicketCount()
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
            return 0;

        return (int)kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.eCS_ADVENTURE_SWEEP_ITEM_COUNT);
    }

    //! 모럴 게이지에 따른 모럴 제한 개수 얻기
    //! \return	모럴 소탕 횟수
    private int GetMoraleLimitCount()
    {
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == kMyCharInfo)
            return 0;

        ADVENTURE_INFO kAdventureInfo = NrTSingleton<AdventureManager>.Instance.GetAdventureInfo(m_eAdventureMode, m_i32QuestUnique);
        if (null == kAdventureInfo)
            return 0;

        // A missing or non-positive morale cost allows 0 runs and avoids dividing by zero.
        if (0 >= kAdventureInfo.i32NeedMoreale)
            return 0;

        // Integer division drops partial runs; e.g. 25 points at 10 per run gives 2.
        return kMyCharInfo.Adventure_RepeatPoint / kAdventureInfo.i32NeedMoreale;
    }

    //! 닫기 버튼 클릭 이벤트
    void OnClickClose(IUIObject _Obj)
    {
        CloseForm(null);
    }

    //! 소탕 버튼 클릭 이벤트
    void OnClickOpenSweepBattle(IUIObject _Obj)
    {
        ADVENTURE_ROOM_INFO kAdventureRoomInfo = new ADVENTURE_ROOM_INFO();
        kAdventureRoomInfo.eBattleType = eADVENTURE_BATTLE_TYPE.eABT_SWEEP_BATTLE;
        kAdventureRoomInfo.i32QuestUnique = m_i32QuestUnique;
        kAdventureRoomInfo.i32BattleCount = m_i32CurSweepBattleCount;
        kAdventureRoomInfo.bIsForceClose = m_cbForceClose.IsChecked();
        kAdventureRoomInfo.bIsFriendBattle = false;
        kAdventureRoomInfo.bIsSpeedBattle = false;
        kAdventureRoomInfo.ui8Difficulty = (byte)m_eAdventureMode;

        // IsCanBattle decides whether to send; the count itself is not checked here, so 0 is
        // passed through.
        if (NrTSingleton<AdventureManager>.Instance.IsCanBattle(kAdventureRoomInfo) == false)
        {
            return;
        }

        NrTSingleton<AdventureManager>.Instance.RequestAdventureBattle(kAdventureRoomInfo);
    }

    //! 사투 카운트 1회 증가/ 감소 클릭 이벤트
    void OnClickChangeSweepBattleCount(IUIObject _Obj)
    {
        int i32ChangeCount = (int)(_Obj as IEZDragDrop).Data;
        // A step of 0 changes nothing.
        if (0 == i32ChangeCount)
            return;
        int i32CurBattleCount = m_i32CurSweepBattleCount + i32ChangeCount;
        i32CurBattleCount = Math.Max(i32CurBattleCount, 0);
        // The count is kept within 0 and the maximum; only the slider is moved here.
        i32CurBattleCount = Math.Min(i32CurBattleCount, m_i32MaxSweepBattleCount);
        m_i32CurSweepBattleCount = i32CurBattleCount;

        UpdateSweepBattleCountSlider();
    }

    void OnClickSweepBattleCountSlider(IUIObject _Obj)
    {
        // Converts the slider fraction back to a count; Math.Round rounds halves to even, e.g. 0.5
        // * 5 = 2.5 gives 2.
        int i32CurBattleCount = (int)Math.Round(m_hsSweepBattleCount.Value * m_i32MaxSweepBattleCount);
        i32CurBattleCount = Math.Max(i32CurBattleCount, 0);
        i32CurBattleCount = Math.Min(i32CurBattleCount, m_i32MaxSweepBattleCount);
        m_i32CurSweepBattleCount = i32CurBattleCount;
        m_lbSweepBattleCount.Text = m_i32CurSweepBattleCount.ToString();
    }
}
