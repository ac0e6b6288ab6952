/*
 * Pairs a button with an item texture for one slot.
 */
using UnityForms;

//-----------------------------------------------------------------------------
public class SELECTTICKET_SLOT
{
	#region Public Variables

	public Button BT_Slot;
	public ItemTexture IT_Slot;
	
	#endregion Public Variables
}
