/*
 * Relays OnTrigger to callback subscribers, if any, with null sender and arguments.
 */
using UnityEngine;
using System;

public class EventHandler_WorldMapModeClickHandler
{
	//-- 기본 이벤트
	public event EventHandler callback;

	public void OnTrigger() {
		if (callback != null) callback(null, null);
	}
}
