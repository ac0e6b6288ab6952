using UnityEngine;
using UnityForms;

/// <summary>
/// The root object of a form: its controls hang under it and it carries the form's size.
/// </summary>
public class InteractivePanel : MonoBehaviour, IUIObject
{
	public float width;

	public float height;

	public bool draggable = true;

	/// <summary>
	/// Off: the manager leaves the panel's depth as it is.
	/// </summary>
	public bool depthChangeable = true;

	protected object m_Data;

	public object Data
	{
		get
		{
			return this.m_Data;
		}
		set
		{
			this.m_Data = value;
		}
	}

	/// <summary>
	/// Hangs an object under the panel, keeping its local position.
	/// </summary>
	public void MakeChild(GameObject obj)
	{
		Vector3 pos = obj.transform.localPosition;
		obj.transform.parent = base.transform;
		obj.transform.localPosition = pos;
	}
}
