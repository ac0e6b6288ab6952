using UnityEngine;

/// <summary>
/// What every control, list row and form panel offers to the handlers that receive it.
/// </summary>
public interface IUIObject : IEZDragDrop
{
	GameObject gameObject { get; }

	Transform transform { get; }
}
