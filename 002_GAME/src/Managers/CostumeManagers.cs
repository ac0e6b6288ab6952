using UnityForms;

/// <summary>
/// A soldier changed costume: the costume room (and the character view) are refreshed and the
/// player is told.
/// </summary>
public class CostumeWearManager
{
	private CostumeWearManager()
	{
	}

	public void Refresh(NkSoldierInfo kSolInfo)
	{
		if (kSolInfo == null)
		{
			return;
		}
		CostumeRoomRefresh(false, true);
	}

	/// <summary>Refreshes an open costume room (the character list and/or the costume list).</summary>
	public void CostumeRoomRefresh(bool bRefreshCharList, bool bRefreshCostumeList)
	{
		CostumeRoom_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COSTUMEROOM_DLG) as CostumeRoom_Dlg;
		if (kDlg != null)
		{
			kDlg.Refresh(bRefreshCharList, bRefreshCostumeList);
		}
	}

	public void ShowCostumeChangeMsg(NkSoldierInfo kSolInfo)
	{
		if (kSolInfo == null)
		{
			return;
		}
		string strMsg = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1193"), "targetname", kSolInfo.GetName());
		Main_UI_SystemMessage.ADDMessage(strMsg);
	}
}

/// <summary>A costume purchase went through: the costume room shows the new costume.</summary>
public class CostumeBuyManager
{
	private int m_iBuyCount = 0;

	private CostumeBuyManager()
	{
	}

	public void BuyCostumeEnd(PROTOCOL.GAME.GS_COSTUME_BUY_ACK kPacket)
	{
		m_iBuyCount++;
		NrTSingleton<CostumeWearManager>.Instance.CostumeRoomRefresh(false, true);
		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1192"));
	}
}
