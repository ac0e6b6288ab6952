using UnityEngine;
using UnityForms;

/// <summary>
/// The data a control carries for drag-and-drop and for its click handlers.
/// </summary>
public interface IEZDragDrop
{
	object Data { get; set; }
}

public interface IUIListObject : IUIObject
{
}

public interface IKeyFocusable
{
}

public delegate void EZEffectLoadDelegate(string effectKey, IUIObject control, GameObject effect, object param);

public delegate void EZReUseScrollDelegate(IUIObject obj, int index);

public delegate void EZGameObjectDelegate(IUIObject control, GameObject obj);

public delegate void YesDelegate(object a);

public delegate void NoDelegate(object a);

public delegate void AlwaysInvokeDelegate(object a);
