/*
 * Drives a recruit dialog that reuses the base special-recruit layout with most controls disabled
 * and one premium-recruit path kept. A click whose data is 10 opens a yes/no message box;
 * confirming closes the box and feeds a fixed soldier record to SolRecruitAfter. Guide windows can
 * be placed over a named button or list box. Their form IDs go onto a stack, so HideUIGuide can
 * close the latest one and CloseUIGuide can close them all, including on dialog close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpecialRecruit_Dlg_ChallengeQuest : SpecialRecruitDlg
{
	private UnityForms.NewListBox _GuideItemListContainer;

	private UIButton _GuideItem;

	/// <summary>
	/// Holds the form IDs of guide windows opened by ShowUIGuideFix: HideUIGuide pops one, and
	/// CloseUIGuide drains it.
	/// </summary>
	private Stack<int> guideWindowStack = new Stack<int>();

	/// <summary>
	/// Starts at -1; the property below only stores and returns it, and nothing in this class reads
	/// it.
	/// </summary>
	private int _challengeQuestUnique = -1;

	public int _ChallengeQuestUnique
	{
		set
		{
			this._challengeQuestUnique = value;
		}
		get
		{
			return this._challengeQuestUnique;
		}
	}

	public SpecialRecruit_Dlg_ChallengeQuest()
	{
	}

	public override void InitializeComponent()
	{
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		UnityForms.Form form = this;
		form.TopMost = true;
		fileManager.LoadFileAll(ref form, "Item/dlg_SpecialRecruit", G_ID.SPECIALRECRUIT_CHALLENGEQUEST_DLG, true);
		base.ShowBlackBG(1f);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		base.SetComponent();
		// Runs after the base setup, so these disable and hide settings are applied last.
		this.DummySet();
	}

	public override void OnClose()
	{
		base.OnClose();
		// Closes the top guide first; CloseUIGuide then pops and closes any still left and clears
		// the cached controls.
		this.HideUIGuide(0);
		this.CloseUIGuide();
	}

	private void DummySet()
	{
		this.m_tbTab.Control_Tab[1].controlIsEnabled = false;
		this.m_btRecruit11.controlIsEnabled = false;
		this.m_lRecruitNotice01.Visible = false;
		this.m_btRecruit.SetButtonTextureKey("Win_B_NewBtnOrange");
		this.m_btSpecialRecruit.SetEnabled(false);
	}

	/// <summary>
	/// Empty overrides make these base actions do nothing in this dialog.
	/// </summary>
	protected override void SetNormalRecruit()
	{
	}

	protected override void OnClickGoods(IUIObject obj)
	{
	}

	protected override void OnClickShop(IUIObject obj)
	{
	}

	protected override void OnClickTimeShop(IUIObject obj)
	{
	}

	protected override void OnClickPremiumRecruit(IUIObject obj)
	{
		if (obj == null || obj.Data == null)
		{
			return;
		}
		// Only a control whose data is 10 goes on to the voucher prompt.
		if ((int)obj.Data != 10)
		{
			return;
		}
		ITEM_MALL_ITEM itemVoucherData = base.GetItemVoucherData(9010);
		if (itemVoucherData == null)
		{
			return;
		}
		// Stays empty until ReplaceParam fills it from message box text "78", with the user's name
		// and the voucher's item text substituted; the name stays empty if no user character is
		// found.
		string message = string.Empty;
		string charName = string.Empty;
		NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (nrCharUser != null)
		{
			NrPersonInfoUser nrPersonInfoUser = nrCharUser.GetPersonInfo() as NrPersonInfoUser;
			if (nrPersonInfoUser != null)
			{
				charName = nrPersonInfoUser.GetCharName();
			}
		}
		MsgBoxUI msgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBoxUI != null)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
				"charname",
				charName,
				"targetname",
				NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(itemVoucherData.m_strTextKey)
			});
			// The OK click does not close the box; MsgBoxChallengeQuestEvent closes it itself
			// before running MsgBoxOKEvent.
			msgBoxUI.OkEventImmediatelyClose = false;
			NrTSingleton<ItemMallItemManager>.Instance.CheckMsgBox = msgBoxUI;
			msgBoxUI.SetMsg(new YesDelegate(this.MsgBoxChallengeQuestEvent), msgBoxUI, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("845"), message, eMsgType.YES_NO);
			msgBoxUI.ShowItemMallPolicy(false);
		}
		else
		{
			// Shown only when the message box form could not be loaded.
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"));
		}
	}

	private void MsgBoxChallengeQuestEvent(object EventObject)
	{
		// Finds the open dialog through FormsManager instead of using this instance; if the dialog
		// is not open, nothing happens.
		SpecialRecruit_Dlg_ChallengeQuest specialRecruit_Dlg_ChallengeQuest = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.SPECIALRECRUIT_CHALLENGEQUEST_DLG) as SpecialRecruit_Dlg_ChallengeQuest;
		if (specialRecruit_Dlg_ChallengeQuest != null)
		{
			MsgBoxUI msgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			if (msgBoxUI != null)
			{
				msgBoxUI.Close();
			}
			specialRecruit_Dlg_ChallengeQuest.MsgBoxOKEvent();
		}
	}

	public void MsgBoxOKEvent()
	{
		// Builds a soldier record with fixed kind, grade and ID, plus an NkSoldierInfo with the
		// same kind, and passes both to SolRecruitAfter.
		GAME.SOLDIER_INFO soldierInfo = new GAME.SOLDIER_INFO();
		soldierInfo.CharKind = 1004;
		soldierInfo.Grade = 5;
		soldierInfo.SolID = 1234567L;
		NkSoldierInfo nkSoldierInfo = new NkSoldierInfo();
		nkSoldierInfo.SetCharKind(1004);
		PROTOCOL.NrReceiveGame.SolRecruitAfter(soldierInfo, null, 1, 21, null, false, nkSoldierInfo);
		this.CloseUIGuide();
	}

	public override void Update()
	{
		base.Update();
		// Runs every frame, so any notice the base update shows is hidden again and the button
		// texture is reset.
		if (this.m_lRecruitNotice01.Visible)
		{
			this.m_lRecruitNotice01.Visible = false;
			this.m_btRecruit.SetButtonTextureKey("Win_B_NewBtnOrange");
		}
		this.m_Notice.Visible = false;
		this.m_Notice2.Visible = false;
	}

	public void ShowUIGuide(string param1, string param2, int winID)
	{
		this.ShowUIGuideFix(param1, param2, winID, string.Empty);
	}

	public void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{
		// Stays null when param1 names a button directly; then the guide is placed with a fixed
		// +80 offset and no anchor.
		string[] guideParams = null;
		this._GuideItem = (base.GetControl(param1) as UIButton);
		if (this._GuideItem == null)
		{
			// A non-button name must be "control,anchor,x,y"; any other count returns before
			// anything is pushed.
			guideParams = param1.Split(new char[]
			{
				','
			});
			if (guideParams == null || guideParams.Length != 4)
			{
				return;
			}
			this._GuideItem = (base.GetControl(guideParams[0]) as UIButton);
		}
		// The ID is pushed even if no guide form or control is found, so a later Hide or Close
		// still pops it.
		this.guideWindowStack.Push(winID);
		this.m_nWinID = winID;
		if (null != this._GuideItem)
		{
			UI_UIGuide uiGuide = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)this.m_nWinID) as UI_UIGuide;
			if (uiGuide != null)
			{
				this._GuideItem.EffectAni = false;
				// Non-null here means four parts: anchor type, then touch x and y.
				if (guideParams != null && guideParams.Length > 0)
				{
					int anchorType = int.Parse(guideParams[1]);
					float offsetX = 0f;
					float offsetY = 0f;
					// Optional "x,y" offsets in param3 are subtracted: dialog at 50, button at
					// 100, offset 20 gives x = 50+100+280-20 = 410.
					if (!string.IsNullOrEmpty(param3))
					{
						string[] offsets = param3.Split(new char[]
						{
							','
						});
						offsetX = float.Parse(offsets[0]);
						offsetY = float.Parse(offsets[1]);
					}
					Vector2 position = new Vector2(base.GetLocationX() + this._GuideItem.GetLocationX() + 280f - offsetX, base.GetLocationY() + this._GuideItem.GetLocationY() - 10f - offsetY);
					uiGuide.Move(position, position);
					float x = float.Parse(guideParams[2]);
					float y = float.Parse(guideParams[3]);
					uiGuide.SetTouchAnchorAndRot((SpriteRoot.ANCHOR_METHOD)anchorType, x, y);
				}
				else
				{
					Vector2 position2 = new Vector2(base.GetLocationX() + this._GuideItem.GetLocationX() + 80f, base.GetLocationY() + this._GuideItem.GetLocationY() - 10f);
					uiGuide.Move(position2, position2);
				}
			}
		}
		else
		{
			// Only reached with split parameters, so the first part is tried as a list box instead
			// of a button.
			this._GuideItemListContainer = (base.GetControl(guideParams[0]) as UnityForms.NewListBox);
			this.m_nWinID = winID;
			if (null != this._GuideItemListContainer)
			{
				UI_UIGuide listGuide = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)this.m_nWinID) as UI_UIGuide;
				if (listGuide != null)
				{
					if (guideParams != null && guideParams.Length > 0)
					{
						int listAnchorType = int.Parse(guideParams[1]);
						float listOffsetX = 0f;
						float listOffsetY = 0f;
						if (!string.IsNullOrEmpty(param3))
						{
							string[] listOffsets = param3.Split(new char[]
							{
								','
							});
							listOffsetX = float.Parse(listOffsets[0]);
							listOffsetY = float.Parse(listOffsets[1]);
						}
						// The position adds the local offset of the first item in the normal
						// recruit list; the list must have an item, or item is used while null.
						UIListItemContainer item = this.m_nlbNormalRecruit.GetItem(0);
						Vector2 position3 = new Vector2(base.GetLocationX() + this._GuideItemListContainer.GetLocationX() + 280f + item.gameObject.transform.localPosition.x - listOffsetX, base.GetLocationY() + this._GuideItemListContainer.GetLocationY() - 10f - listOffsetY - item.gameObject.transform.localPosition.y);
						listGuide.Move(position3, position3);
						float x2 = float.Parse(guideParams[2]);
						float y2 = float.Parse(guideParams[3]);
						listGuide.SetTouchAnchorAndRot((SpriteRoot.ANCHOR_METHOD)listAnchorType, x2, y2);
					}
				}
				else
				{
					TsLog.LogError(" UI_UIGuide == NULL ", new object[0]);
				}
			}
			else
			{
				Debug.LogError("_GuideItem == NULL");
			}
		}
	}

	public void HideUIGuide(int GuideWindowID = 0)
	{
		if (this.guideWindowStack != null && this.guideWindowStack.Count > 0)
		{
			// Zero pops and closes the latest guide; any other ID closes that window but leaves
			// the stack unchanged.
			if (GuideWindowID == 0)
			{
				GuideWindowID = this.guideWindowStack.Pop();
			}
			UI_UIGuide uiGuide = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)GuideWindowID) as UI_UIGuide;
			if (uiGuide != null)
			{
				uiGuide.CloseUI = true;
				uiGuide.Close();
			}
		}
		// Logs on every call, even when the stack was empty and nothing closed.
		TsLog.LogError("HideUIGuide WindowID : {0} ", new object[]
		{
			GuideWindowID
		});
	}

	public void CloseUIGuide()
	{
		// Pops every stacked ID and closes each guide form that still exists, then drops both
		// cached controls.
		if (this.guideWindowStack != null && this.guideWindowStack.Count > 0)
		{
			while (this.guideWindowStack.Count > 0)
			{
				int guideWindowID = this.guideWindowStack.Pop();
				UI_UIGuide uiGuide = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)guideWindowID) as UI_UIGuide;
				if (uiGuide != null)
				{
					uiGuide.CloseUI = true;
					uiGuide.Close();
				}
			}
		}
		this._GuideItem = null;
		this._GuideItemListContainer = null;
	}
}
