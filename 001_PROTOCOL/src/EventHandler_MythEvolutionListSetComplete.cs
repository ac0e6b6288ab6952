/*
 * Fires callback with null sender and arguments when anything is subscribed.
 */
using System;

public class EventHandler_MythEvolutionListSetComplete
{
	//-- 기본 이벤트
	public event EventHandler callback;

	public void OnTrigger() {
		if (callback != null) callback(null, null);
	}
}
