/*
 * A trigger condition that is always satisfied: RegisterEvent and every Update set Verify to true,
 * and it subscribes to no event.
 */
using System;
using UnityEngine;

public class EventCondition_True : EventTriggerItem_EventCondition
{
	public EventCondition_True() : base() 
	{}

	void Update()
	{
		Verify = true;
	}
	
	public override void RegisterEvent()
	{
		// 무조건 true 처리
		Verify = true;
	}

	public override void CleanEvent()
	{
	}
	
	public override bool IsVaildValue()
	{
		return true;
	}

	public override void IsVerify(object sender, EventArgs e)
	{
	}

	public override string GetComment()
	{
		return "무조건 True";
	}

}
