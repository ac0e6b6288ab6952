using UnityEngine;

/// <summary>
/// Root of an event-trigger object in the map; its items look it up through GetComponentInParent.
/// </summary>
public class EventTrigger : MonoBehaviour
{
	// true while the trigger is being driven (its items hold off).
	public bool TriggerOn;
}
