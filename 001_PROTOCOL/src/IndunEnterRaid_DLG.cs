/*
 * Loads its layout as a topmost form that survives scene changes and starts hidden.
 */
using UnityEngine;

public class IndunEnterRaid_DLG : UnityForms.Form
{
	public override void InitializeComponent()
	{
		UnityForms.Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Indun/dlg_indunenter_raid",
			G_ID.INDUNENTER_RAID_DLG, false );

		ChangeSceneDestory = false;
		TopMost = true;
		Hide();
	}

	public override void SetComponent() 
	{ 
	}

	public override void OnClose() 
	{
		base.OnClose();
	}
	
	public override void Update()
	{
	}	
}
