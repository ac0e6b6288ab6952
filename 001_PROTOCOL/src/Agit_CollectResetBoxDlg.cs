/*
 * Modal dialog that shows how many agit collection resets have been used against the maximum, the
 * item cost of the next reset and the player's VIP level, and sends a reset request. SetComponent
 * binds the controls, reads the reset count and maximum from AgitCollectionManager, and caches the
 * reset data for the next reset in m_ResetInfoData. It disables OK when that data is missing or
 * the limit is reached. OnClickOk reuses the cached data to check the inventory before it sends
 * the request packet and closes.
 */
using UnityEngine;
using UnityForms;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

public class Agit_CollectResetBoxDlg : UnityForms.Form
{
	private UnityForms.Button m_btOk = null;
	private UnityForms.Button m_btCancel = null;
	private UnityForms.Label m_lbVipLv = null;
	private UnityForms.DrawTexture m_dtVIPMark = null;
	private UnityForms.Button m_btVip = null;
	private UnityForms.Label m_lbVipLabel = null;
	private UnityForms.Label m_lbResetCount = null;			// 초기화된 횟수 / 최대 초기화 횟수
	private UnityForms.Label m_lbGemCount = null;

	private byte m_i8VipLevel = 0;

	private byte	m_bResetCount = 0;				// 초기화 된 횟수
	/// <summary>
	/// Compared against the byte m_bResetCount after both widen to int, so a zero or negative
	/// maximum leaves OK disabled.
	/// </summary>
	private sbyte	m_bMaxResetCount = 0;			// 초기화 가능한 최대 횟수
	private AGIT_COLLECTION_RESET_DATA		m_ResetInfoData = null;

	public override void InitializeComponent()
	{
		UnityForms.Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/Agit/DLG_Collect_ResetBox", G_ID.NEWGUILD_AGIT_COLLECT_RESET_BOX_DLG, false, true);
		ShowBlackBG(0.5f);
		SetScreenCenter();
	}
	public override void SetComponent()
	{
		m_btOk = GetControl("Button_ok") as UnityForms.Button;
		m_btOk.Click += new EZValueChangedDelegate(OnClickOk);

		m_btCancel = GetControl("Button_Cancel") as UnityForms.Button;
		m_btCancel.Click += new EZValueChangedDelegate(OnClickCancel);

		m_lbVipLv = GetControl("LB_Lv") as UnityForms.Label;
		m_dtVIPMark = GetControl("DT_VIPMark") as UnityForms.DrawTexture;
		m_btVip = GetControl("Btn_VIP") as UnityForms.Button;
		m_btVip.Click += new EZValueChangedDelegate(OnClickVip);

		m_lbVipLabel = GetControl("Label_Label17") as UnityForms.Label;
		m_lbResetCount = GetControl("LB_Count") as UnityForms.Label;
		m_lbGemCount = GetControl("LB_SoulGem") as UnityForms.Label;

		m_bResetCount = NrTSingleton<AgitCollectionManager>.Instance.GetCollectionResetCount();
		SetVip();

		string strCount = string.Empty;
		m_bMaxResetCount = NrTSingleton<AgitCollectionManager>.Instance.GetAgitCollectMaxResetCount();
		// Fills count1 with resets done and count2 with the maximum, for example 2 and 5.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strCount,
															NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4555"),	// 현재 %{count1}/%{count2}회 초기화된 상태입니다.
															"count1",	(int)m_bResetCount,
															"count2",	m_bMaxResetCount);
		m_lbResetCount.SetText(strCount);

		// 초기화 정보 가져오기
		int nResetItemNum = 0;
		// Looks up the entry for the next reset: with 2 resets done this asks for entry 3.
		m_ResetInfoData = NrTSingleton<AgitCollectionManager>.Instance.GetResetInfoData((sbyte)(m_bResetCount + 1));
		
		
		if(m_ResetInfoData != null)
		{
			nResetItemNum = m_ResetInfoData.i32ItemNum;
		}
		else
		{
			// OnClickOk also returns early on null data, so a missing entry can never send a
			// request.
			m_btOk.SetEnabled(false);	// 초기화 정보를 못 가져온 경우 에러 방지 처리
		}

		// 리셋 가능한 횟수가 꽉찼을 경우 확인 버튼 비활성화
		if(m_bResetCount >= m_bMaxResetCount)
		{
			m_btOk.SetEnabled(false);
		}

		// Shows 0 when no reset entry was found.
		m_lbGemCount.SetText(nResetItemNum.ToString());
	}

	private void SetVip()
	{
		// When this is true the VIP controls are hidden and m_i8VipLevel keeps its default of 0.
		if (NrTSingleton<ContentsLimitManager>.Instance.IsVipExp() == true)
		{
			m_lbVipLv.Visible = false;
			m_dtVIPMark.Visible = false;
			m_btVip.Visible = false;
			m_lbVipLabel.Visible = false;
		}
		else
		{
			//신 VIP 시스템 처리 
			m_i8VipLevel = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.VipLevel;

			{
				//VIP
				string Contents = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Contents, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2790"), "level", m_i8VipLevel);

				m_lbVipLv.SetText(Contents);
			}

			{
				// The icon path comes from the VIP level and is loaded from under "UI/etc/".
				m_dtVIPMark.SetTextureFromBundle(string.Format("UI/etc/{0}", NrTSingleton<NrVipSubInfoManager>.Instance.GetIconPath(m_i8VipLevel)));
			}
		}
	}

	#region UI Event Handler

	/// <summary>
	/// Opens the China VIP dialog or the default VIP dialog, passing the cached level to either
	/// one.
	/// </summary>
	public void OnClickVip(IUIObject obj)
	{
		// VIP 정보창 띄우기
		if (NrTSingleton<ContentsLimitManager>.Instance.IsVipChina() == true)
		{
			// 중국
			China_VipInfo_DLG dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.CHINA_VIPINFO_DLG) as China_VipInfo_DLG;
			if (dlg != null)
			{
				dlg.Set_Level(m_i8VipLevel, false);
			}
		}
		else
		{
			VipInfoDlg dlg = (VipInfoDlg)NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.VIPINFO_DLG);
			if (dlg != null)
				dlg.SetLevel(m_i8VipLevel, false);
		}
	}

	public void OnClickOk(IUIObject obj)
	{
		if (m_ResetInfoData == null)
		{
			return;
		}

		// 젬 검사
		if (m_ResetInfoData.i32ItemUnique > 0 && m_ResetInfoData.i32ItemNum > 0)
		{
			// Runs only when both the item id and the count are positive. For example, a cost of 5
			// with 3 held shows the shortage message and sends nothing.
			GAME.ITEM SelectItem = NkUserInventory.instance.GetItem(m_ResetInfoData.i32ItemUnique);
			if (SelectItem == null || SelectItem.m_nItemNum < m_ResetInfoData.i32ItemNum)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("910"), SYSTEM_MESSAGE_TYPE.GOOD_MESSAGE);	// 보유 아이템이 부족합니다.
				return;
			}
		}

		// 리셋 요청 패킷
		GS_NEWGUILD_AGIT_COLLECTION_RESET_REQ kPacket = new GS_NEWGUILD_AGIT_COLLECTION_RESET_REQ();
		// Sent with no fields set, and the dialog closes at once without waiting for a reply.
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWGUILD_AGIT_COLLECTION_RESET_REQ, kPacket);
		Close();
	}
	public void OnClickCancel(IUIObject obj)
	{
		Close();
	}
	#endregion
}
