/*
 * Shows a treasure-box reward choice as a modal form whose dimmed background does not close it on
 * tap. SetComponent must run before SetRewardItem, which fills up to three rows from a server
 * notification, stores the box id and selection number, resizes the form to fit and enables OK.
 * ClickOk sends those stored values back as a get-reward request. SendRewardItem handles the reply
 * by showing a result message and closing the form.
 */
using System;
using UnityEngine;

using PROTOCOL;
using PROTOCOL.GAME;



public class SpecialEvent_Dlg : UnityForms.Form
{
	UnityForms.ListBox m_kReputeRewardList;
	UnityForms.DrawTexture m_BGImage;
	UnityForms.Button m_Ok;
	/// <summary>
	/// Copied from the notification in SetRewardItem and sent back unchanged by ClickOk.
	/// </summary>
	int SelectNum = 0;

	/// <summary>
	/// Set by SetRewardItem from the notification and echoed in the request.
	/// </summary>
	public Int16 i16TreasureUnique;

	public SpecialEvent_Dlg()
	{

	}

	/// <summary>
	/// Removing CloseForm from the black background means a tap outside the form does not dismiss
	/// it.
	/// </summary>
	public override void InitializeComponent()
	{
		UnityForms.Form kForm = this;
		base.Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref kForm, "NpcTalk/DLG_SPECIALREWARD", G_ID.DLG4_SPECIALREWARD_DLG, true);

		this.ShowBlackBG(0.5f);

		base.SetScreenCenter();

		if (null != BLACK_BG)
		{
			BLACK_BG.RemoveValueChangedDelegate(CloseForm);
		}
	}

	public override void SetComponent()
	{
		m_kReputeRewardList = GetControl("ListBox_List") as UnityForms.ListBox;
		m_kReputeRewardList.UseColumnRect = true;
		m_kReputeRewardList.ColumnNum = 5;
		m_kReputeRewardList.LineHeight = 106.0f;
		m_kReputeRewardList.itemSpacing = 5.0f;
		m_kReputeRewardList.SelectStyle = "Win_B_ListBtn02";
		m_kReputeRewardList.AutoListBox = false;
		m_kReputeRewardList.touchScroll = false;
		// Column 0 is a 94-unit frame and column 1 an 80-unit icon inset 7 units inside it.
		// Columns 2 and 3 are two text lines to the right of the icon, at 24 and 56 from the row
		// top.
		m_kReputeRewardList.SetColumnRect(0, new Rect(6, 6, (94.0f), (94.0f)));
		m_kReputeRewardList.SetColumnRect(1, new Rect(13, 13, (80.0f), (80.0f)));
		m_kReputeRewardList.SetColumnRect(2, new Rect(108f, 24.0f, (380.0f), 24.0f), SpriteText.Anchor_Pos.Middle_Left, 24f);
		m_kReputeRewardList.SetColumnRect(3, new Rect(108f, 56.0f, (380.0f), 24.0f), SpriteText.Anchor_Pos.Middle_Left, 24f);
		m_kReputeRewardList.Reserve = false;


		// The list is later sized to hold every row, so the scroll slider is removed.
		if (m_kReputeRewardList.slider)
		{
			GameObject.Destroy(m_kReputeRewardList.slider.gameObject);
		}

		m_Ok = GetControl("Button_OK") as UnityForms.Button;
		m_Ok.AddValueChangedDelegate(ClickOk);
		// Stays disabled until SetRewardItem has filled the list, so no request goes out with
		// stale values.
		m_Ok.SetEnabled(false);

		m_BGImage = GetControl("DrawTexture_Innerbg") as UnityForms.DrawTexture;
	}

	public void ClickOk(IUIObject obj)
	{
		GS_TREASUREBOX_GETREWARD_REQ kPacket = new GS_TREASUREBOX_GETREWARD_REQ();
		kPacket.i16TreasureUnique = i16TreasureUnique;
		kPacket.i32SelectNum = SelectNum;


		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_TREASUREBOX_GETREWARD_REQ, kPacket);
	}

	public void SetRewardItem(GS_TREASUREBOX_REWARD_DLG_NFY Nfy)
	{
		m_kReputeRewardList.Clear();

		// Reads indices 0 to 2 of both item arrays, so each must hold at least three entries. A
		// null notification adds no rows, but the resize below still runs.
		for (byte i = 0; i < 3; ++i)
		{
			if (null != Nfy)
			{
				i16TreasureUnique = Nfy.i16TreasureUnique;
				SelectNum = Nfy.i32SelectNum;

				// Entries of zero or less are skipped, so the list ends up with 0 to 3 rows.
				if (Nfy.i32ItemUnique[i] > 0) //선택 보상
				{
					UIBaseInfoLoader kInfoLoader = null;

					kInfoLoader = NrTSingleton<ItemManager>.Instance.GetItemTexture(Nfy.i32ItemUnique[i]);

					string strItemName =
					NrTSingleton<ItemManager>.Instance.
							GetItemNameByItemUnique(Nfy.i32ItemUnique[i]);

					UnityForms.ListItem li = new UnityForms.ListItem();
					li.SetColumnGUIContent(0, string.Empty, "Main_T_AreaBg3");
					li.SetColumnGUIContent(1, string.Empty, kInfoLoader);
					li.SetColumnGUIContent(2, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1694"));

					string strAniItem = string.Empty;

					// Fills the itemname parameter of the interface text with the item's name,
					// then the count is appended after a space.
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strAniItem, new object[]{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1803"),
						"itemname", strItemName
					});

					strAniItem += " " + Nfy.i32ItemNum[i];
					li.SetColumnGUIContent(3, strAniItem);

					m_kReputeRewardList.Add(li);
				}
			}
		}

		//최종 사이즈 조정 

		float columnHeight = m_kReputeRewardList.LineHeight * m_kReputeRewardList.Count + m_kReputeRewardList.itemSpacing * (m_kReputeRewardList.Count - 1);

		// For two rows, columnHeight is 106*2 + 5*1 = 217, so the form becomes 85 + 217 + the OK
		// button height. With no rows, columnHeight is -5.
		float finalHeight = 85f + columnHeight + m_Ok.GetSize().y;
		SetSize(GetSize().x, finalHeight);


		// The inner background is 10 units taller than the rows it frames.
		m_BGImage.SetSize(m_BGImage.width, columnHeight + 10);
		m_kReputeRewardList.ResizeViewableArea(m_kReputeRewardList.viewableArea.x, columnHeight);
		m_kReputeRewardList.RepositionItems();

		// Keeps the OK button 11 units above the form's new bottom edge.
		m_Ok.SetLocation(m_Ok.GetLocationX(), finalHeight - m_Ok.GetSize().y - 11);
		m_Ok.SetEnabled(true);
	}

	public void SendRewardItem(GS_TREASUREBOX_GETREWARD_ACK Ack)
	{
		// Disabled as soon as a reply arrives, so the same reward cannot be requested twice.
		m_Ok.SetEnabled(false);

		// Success plays an opening sound. The full-inventory and full-slot results only show a
		// message, while the remaining results also close the form by its id.
		if (Ack.i32Result == (int)ENUM_TREASUREBOX_GETREWARD_RESULT.ENUM_TREASUREBOX_GETREWARD_RESULT_SUCCESS)
		{
			TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "ANCIENTRELIC_OPEN",
																	NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);

			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("631");

			Main_UI_SystemMessage.ADDMessage(strMessage);
		}
		else if (Ack.i32Result == (int)ENUM_TREASUREBOX_GETREWARD_RESULT.ENUM_TREASUREBOX_GETREWARD_RESULT_FULLINVEN)
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("199");

			Main_UI_SystemMessage.ADDMessage(strMessage);
		}
		else if (Ack.i32Result == (int)ENUM_TREASUREBOX_GETREWARD_RESULT.ENUM_TREASUREBOX_GETREWARD_RESULT_FULLSLOT)
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("633");

			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
		}
		else if (Ack.i32Result == (int)ENUM_TREASUREBOX_GETREWARD_RESULT.ENUM_TREASUREBOX_GETREWARD_RESULT_NO_UNIQUE)
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("632");

			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);

			NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.DLG4_SPECIALREWARD_DLG);
		}
		else if (Ack.i32Result == (int)ENUM_TREASUREBOX_GETREWARD_RESULT.ENUM_TREASUREBOX_GETREWARD_RESULT_EXPIRE)
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("634");

			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);

			NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.DLG4_SPECIALREWARD_DLG);
		}
		else
		{
			string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("634");

			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);

			NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.DLG4_SPECIALREWARD_DLG);

			// Any unlisted result code shows the same text as an expired box and is logged.
			TsLog.LogWarning("!!!!!!!!!!!!!!!!! Reward - Error {0}", Ack.i32Result);
		}

		// Reached on every branch, so the form closes whatever the result.
		Close();
	}
}
