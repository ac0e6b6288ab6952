/*
 * Raises RangeMove with the shared Value, which holds an x,y point. Callers update the point with
 * Set before OnTrigger, so every subscriber sees the same instance.
 */
using System;

/// <summary>
/// 플레이어가 포인트에 이동가능 할때 이벤트를 발생시킨다.
/// </summary>
public class EventHandler_RangeMove
{
    public EventArgs_RangeMove Value = new EventArgs_RangeMove();
    public event EventHandler RangeMove;

    public void OnTrigger()
    {
        if (RangeMove != null)
        {
            RangeMove(this, Value);
        }
    }
}

public class EventArgs_RangeMove : EventArgs
{
    public float x;
    public float y;

    public EventArgs_RangeMove()
    {

    }

    public void Set(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}
