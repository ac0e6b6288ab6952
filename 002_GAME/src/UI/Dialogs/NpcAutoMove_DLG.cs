using UnityForms;

/// <summary>
/// NPC shortcut: with the new NPC talk, choosing an NPC opens its talk window at once instead of
/// walking to it.
/// </summary>
public class NpcAutoMove_DLG : Form
{
	public static void NewNPCClick(int i32CharKind)
	{
		NpcTalkUI_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NPC_TALK_DLG) as NpcTalkUI_DLG;
		if (dlg != null)
		{
			dlg.SetNpcID(i32CharKind, 0);
		}
	}
}
