/*
 * Holds the UI controls for one costume guide slot: images, item icon, new-item box and button.
 */
using UnityEngine;
using UnityForms;

public class COSTUMEGUIDE_SLOT
{
	public DrawTexture DT_Slot;

	public ItemTexture IT_Slot;

	public DrawTexture DT_BlackSlot;

	public DrawTexture DT_Event;

	public Box Box_New;

	public Button BT_Slot;
}
