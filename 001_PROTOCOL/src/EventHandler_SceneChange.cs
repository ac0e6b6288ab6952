/*
 * Raises SceneChange with the shared Value, whose PreScene and CurScene hold the previous and
 * current Scene.Type. Callers fill both through Set before OnTrigger, and subscribers receive that
 * same object.
 */
using System;

using Teldetec.Framework.Stage;

public class EventHandler_SceneChange
{
    public event EventHandler SceneChange;
    public EventArgs_SceneChange Value = new EventArgs_SceneChange();

    public void OnTrigger()
    {
        if (SceneChange != null)
        {
            SceneChange(this, Value);
        }
    }
}

public class EventArgs_SceneChange : EventArgs
{
    public Scene.Type PreScene;
    public Scene.Type CurScene;

    public EventArgs_SceneChange()
    {

    }

    public void Set(Scene.Type prescene, Scene.Type curscene)
    {
        PreScene = prescene;
        CurScene = curscene;
    }
}
