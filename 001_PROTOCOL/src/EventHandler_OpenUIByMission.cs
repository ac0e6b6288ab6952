/*
 * Relays a mission-driven UI opening to EventCondition_OpenUIByMission, with the mission unique
 * carried in the sender slot. That condition subscribes in RegisterEvent and unsubscribes in
 * CleanEvent. It sets Verify only when the unique matches and its parent EventTrigger exists and
 * is not already on.
 */
using UnityEngine;
using System;

public class EventHandler_OpenUIByMission
{
	//-- 기본 이벤트
	public event EventHandler OpenUIByMission;

	public void OnTrigger(object unique) {
		if (OpenUIByMission != null) OpenUIByMission(unique, null);
	}
}

public class EventCondition_OpenUIByMission : EventTriggerItem_EventCondition
{
	public bool bVerify = false;
	public int _challengeUnique = -1;
	
	public EventCondition_OpenUIByMission() : base() 
	{}

	public override void RegisterEvent()
	{
		NrTSingleton<EventConditionHandler>.Instance.OpenUIByMission.OpenUIByMission += this.IsVerify;
	}
	
	public override void CleanEvent()
	{
		NrTSingleton<EventConditionHandler>.Instance.OpenUIByMission.OpenUIByMission -= this.IsVerify;
	}

	public override bool IsVaildValue()
	{
		if (_challengeUnique < 0)
			return false;

		return true;
	}

	public override void IsVerify(object unique, EventArgs e)
	{
		// The sender must be a boxed short, because unboxing any other type throws
		// InvalidCastException.
		short _unique_info = (short)unique;

		if (_challengeUnique != _unique_info)
			return;

		// 상위 EventTrigger 가 없거나 TriggerOn 이 true(제어 중)일 때는 처리 중지.
		EventTrigger trigger = gameObject.GetComponentInParent<EventTrigger>();
		if (trigger == null || trigger.TriggerOn)
		{
			return;
		}

		bVerify = Verify = true;
	}

	public override string GetComment()
	{
		return "미션 Unique : " + _challengeUnique + " 클릭해서 UI를 열었을 때";
	}
}
