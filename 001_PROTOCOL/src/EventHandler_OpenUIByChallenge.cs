/*
 * Raises OpenUIByChallenge with the given unique as sender and null arguments.
 */
using System;

public class EventHandler_OpenUIByChallenge
{
	//-- 기본 이벤트
	public event EventHandler OpenUIByChallenge;

	public void OnTrigger(object unique) {
		if (OpenUIByChallenge != null) OpenUIByChallenge(unique, null);
	}
}
