using UnityEngine;

/// <summary>
/// Counts a label's number up (or down) to its new value step by step; the settings of the count.
/// </summary>
public class UILabelStepByStepAni : MonoBehaviour
{
	public int _loopTime;

	public float _loopInterval;

	public float _nextValueStopInterval;

	public bool _reverse;

	public bool _changePartUpdate;

	public bool _useComma;

	public void Clear()
	{
		this._loopTime = 0;
		this._loopInterval = 0f;
		this._nextValueStopInterval = 0f;
		this._reverse = false;
		this._changePartUpdate = false;
		this._useComma = false;
	}
}
