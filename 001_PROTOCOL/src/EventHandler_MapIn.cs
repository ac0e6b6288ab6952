using System;

/// <summary>
/// 맵에 게임캐릭터가 들어와서 인터페이스가 초기화되면 이벤트 발생
/// </summary>
public class EventHandler_MapIn
{
    public event EventHandler MapIn;

    public void OnTrigger()
    {
        if (MapIn != null)
        {
            // The sender is this handler and the args are null, so listeners get no data.
            MapIn(this, null);
        }
    }
}
