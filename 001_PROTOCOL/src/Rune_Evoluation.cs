/*
 * Two rune evolution dialogs. RuneEvolution_Dlg_ChallengeQuest is built on RuneEvolution_Dlg: it
 * loads its own layout, leaves only the first tab usable and fills the rune list with one
 * hard-coded item. It also places guide overlay forms beside named controls and records each guide
 * form's ID on a stack, so HideUIGuide and CloseUIGuide can close them later.
 * RuneEvolution_Progress_Dlg drives repeated reinforce attempts on the open RuneEvolution_Dlg and
 * switches that dialog into AutoMode. Each result passed to AddResult prints a numbered line and
 * then either ends the run or sets a flag. Update answers that flag by sending the next request
 * CHECK_TIME seconds later.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using PROTOCOL;
using PROTOCOL.GAME;

using GAME;
using UnityForms;



public class RuneEvolution_Dlg_ChallengeQuest : RuneEvolution_Dlg
{


  
	/// <summary>
	/// _GuideItem is the button currently highlighted by a guide, and _ButtonZ keeps its z from
	/// before highlighting so HideUIGuide can restore it. m_nWinID is the form ID of the guide most
	/// recently shown.
	/// </summary>
	UnityForms.NewListBox _GuideItemListContainer = null;
	UIButton _GuideItem = null;
	float _ButtonZ = 0.0f;
	int m_nWinID = 0;


	
        GAME.ITEM m_DummyItem = new GAME.ITEM();
        /// <summary>
        /// Guide form IDs in the order ShowUIGuideFix opened them. HideUIGuide pops one ID and
        /// CloseUIGuide pops all of them.
        /// </summary>
        Stack<int> guideWindowStack = new Stack<int>();

        public GAME.ITEM DummyItem
        {
            get { return m_DummyItem; }
            set { m_DummyItem = value; }
        }
		
	public override void InitializeComponent()
	{
            UnityForms.Form form = this;
            form.TopMost = true;
            NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/itemskill/dlg_RuneEvolution", G_ID.RUNEEVOLUTION_CHALLENGEQUEST_DLG, true);

	}

	/// <summary>
	/// Runs the base setup first, then hides the sort drop-down and removes OnChangeSortSolList
	/// from it so it no longer re-sorts. The list is filled last.
	/// </summary>
	public override void SetComponent()
	{
            
            base.SetComponent();

            m_DropDownList_DropDownList1 = GetControl("DropDownList_DropDownList1") as DropDownList;
            m_DropDownList_DropDownList1.RemoveValueChangedDelegate(OnChangeSortSolList);
            m_ListBox_DropDownList1.Visible = false;
            m_DropDownList_DropDownList1.Visible = false;

            InitDummyData();
	}

	
	/// <summary>
	/// Guide forms are closed before the base close, so none stays on screen after this dialog is
	/// gone.
	/// </summary>
	public override void OnClose()
	{
		CloseUIGuide();
		base.OnClose();
	}

        /// <summary>
        /// Disables every tab from index 1 upward, so only tab 0 stays usable. It then rebuilds
        /// both the item list and the list box from one fabricated item.
        /// </summary>
        public void InitDummyData()
        {
            // TabOn
            for (int i = 1; i < m_ToolBar_tab.Count; i++ )
            {
                m_ToolBar_tab.Control_Tab[i].controlIsEnabled = false;
            }

            // SetData
            m_NLB_RuneInvenList.Clear();
            m_InvenItemLIst.Clear();
            m_DummyItem.Init();
            m_DummyItem.m_nItemID = 99999999;
            m_DummyItem.m_nItemNum = 1;
            m_DummyItem.m_nItemPos = 0;
            m_DummyItem.m_nPosType = 1;

            m_DummyItem.m_nItemUnique = 9001;
            m_DummyItem.m_nLock = 0;
            m_DummyItem.m_nOption[0] = 0;
            m_DummyItem.m_nOption[1] = 0;
            m_DummyItem.m_nOption[2] = 6;
            m_DummyItem.m_nOption[3] = 1;
            m_DummyItem.m_nOption[4] = 3507;	// 기원석으로 설정함.
            m_DummyItem.m_nOption[5] = 1;
            m_DummyItem.m_nOption[7] = 0;
            m_DummyItem.m_nOption[6] = 3525;	// 각인석으로 설정함.
            m_DummyItem.m_nOption[9] = 1;
            m_DummyItem.m_nDurability = 100;

            // The list stores the m_DummyItem object itself, so a later InitDummyData call
            // overwrites the fields of whatever object DummyItem holds at that time.
            m_InvenItemLIst.Add(m_DummyItem);
            
            if (m_InvenItemLIst.Count > 0)
            {
                for (int i = 0; i < m_InvenItemLIst.Count; i++)
                {
                    // Each row is created with the list box's column count and filled by
                    // SetItemColum, which is given the item's index.
                    UnityForms.NewListItem item = new UnityForms.NewListItem(m_NLB_RuneInvenList.ColumnNum, true);
                    SetItemColum(m_InvenItemLIst[i], i, ref item);
                    m_NLB_RuneInvenList.Add(item);
                }
                // Layout is recomputed once, after all rows have been added.
                m_NLB_RuneInvenList.RepositionItems();
            }
            else
            {
                m_LB_Notice.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3514"));//TEXTID_20140521
                m_LB_Notice.Visible = true;
            }
        }



        /// <summary>
        /// With no argument, HideUIGuide pops and closes the most recently opened guide before the
        /// reinforce effect plays.
        /// </summary>
        public void OnReinforceConfirm()
        {
            HideUIGuide();
            ReinforceEffect(null);
        }


        /// <summary>
        /// Hands a default-constructed ack to the result dialog, so that dialog shows whatever an
        /// empty packet contains. No server reply is involved.
        /// </summary>
        public void SetRunEvolutionResult()
        {
            GS_ITEMSKILL_REINFORCE_ACK dummyPacket = new GS_ITEMSKILL_REINFORCE_ACK();
            RuneEvolution_Result_Dlg pResult = (NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.RUNEEVO_RESULT)) as RuneEvolution_Result_Dlg;
            if (pResult != null)
            {
                pResult.SetItemSkillReinforceData(dummyPacket);
            }
        }




	/// <summary>
	/// Passes an empty offset string, so ShowUIGuideFix applies no extra offset.
	/// </summary>
	public void ShowUIGuide(string param1, string param2, int winID)
	{
		ShowUIGuideFix(param1, param2, winID, string.Empty);
	}


	/// <summary>
	/// param1 is either a control name or four comma-separated fields: control, anchor, width rate,
	/// height rate. param3 is an optional "x,y" offset and needs both fields. With the four-field
	/// form, the guide's X is dialog X + control X + 280 − offsetX. For example, dialog 100,
	/// control 50 and param3 "20,5" give X = 410.
	/// </summary>
	public  void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{		
		string[] strLocation = null;
		
		_GuideItem = GetControl(param1) as UIButton;
		if(null == _GuideItem)
		{
			strLocation = param1.Split(',');
			// A name that matches no control and does not split into exactly four fields exits
			// here, before anything is pushed on the stack.
			if(null == strLocation || 4 != strLocation.Length)
			{
				return;
			}
			
			_GuideItem = GetControl(strLocation[0]) as UIButton;
		}
		
		// The ID is pushed before the guide form is looked up. A form that turns out not to exist
		// still leaves its ID on the stack.
		guideWindowStack.Push(winID);
		m_nWinID = winID;
		
		if (null != _GuideItem)
		{		
			UI_UIGuide pGuide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
			
			if(null != pGuide)
			{
				_GuideItem.EffectAni = false;

				
				if(null != strLocation && 0 < strLocation.Length)
				{
					// Field 1 is cast to SpriteRoot.ANCHOR_METHOD. Fields 2 and 3 become the width
					// and height rates passed with it.
					int anchor = int.Parse(strLocation[1]);
					float offsetX = 0f;
					float offsetY = 0f;
					if(!string.IsNullOrEmpty(param3))
					{
						string[] strOffset = param3.Split(',');
						offsetX = float.Parse(strOffset[0]);
						offsetY = float.Parse(strOffset[1]);
					}
					
					Vector2 v2Move = new Vector2(this.GetLocationX() + _GuideItem.GetLocationX() + 280f - offsetX, this.GetLocationY() + _GuideItem.GetLocationY() - 10f - offsetY);
					pGuide.Move(v2Move, v2Move);
					float anchorWidthRate = float.Parse(strLocation[2]);
					float anchorHeightRate = float.Parse(strLocation[3]);
					pGuide.SetTouchAnchorAndRot((SpriteRoot.ANCHOR_METHOD)anchor, anchorWidthRate, anchorHeightRate);
				}
				else
				{
					// A control found by its plain name gets a fixed +80 shift in X, and its
					// anchor is left unchanged.
					Vector2 v2First = new Vector2(this.GetLocationX() + _GuideItem.GetLocationX() + 80.0f, this.GetLocationY() + _GuideItem.GetLocationY() - 10.0f);
					pGuide.Move(v2First, v2First);
				}
					
				// Saves the button's z, then sets it to one less than the guide form's z measured
				// relative to this dialog. HideUIGuide restores the saved value.
				_ButtonZ = _GuideItem.GetLocation().z;
				_GuideItem.SetLocationZ(pGuide.GetLocation().z - this.GetLocation().z - 1f);
				
				// Starts an alpha animation on the highlighted button, which HideUIGuide stops and
				// resets to full alpha.
				_GuideItem.AlphaAni(1.0f, 0.8f , -0.5f);
			}
		}	
		else
		{
			// Reached when the first field names a list box instead of a button.
			_GuideItemListContainer = GetControl(strLocation[0]) as UnityForms.NewListBox;
			m_nWinID = winID;
			
			if (null != _GuideItemListContainer)
			{		
				UI_UIGuide pGuide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
				
				if(null != pGuide)
				{
					if(null != strLocation && 0 < strLocation.Length)
					{
						int anchor = int.Parse(strLocation[1]);
						float offsetX = 0f;
						float offsetY = 0f;
						if(!string.IsNullOrEmpty(param3))
						{
							string[] strOffset = param3.Split(',');
							offsetX = float.Parse(strOffset[0]);
							offsetY = float.Parse(strOffset[1]);
						}
						
						// 최상위 아이템 한개만 표시.
						UIListItemContainer pItem = m_NLB_RuneInvenList.GetItem(0);
						Vector2 v2Move = new Vector2(this.GetLocationX() + _GuideItemListContainer.GetLocationX() + 280f + pItem.gameObject.transform.localPosition.x - offsetX,
													 this.GetLocationY() + _GuideItemListContainer.GetLocationY() - 10f - offsetY - pItem.gameObject.transform.localPosition.y);
						pGuide.Move(v2Move, v2Move);
						float anchorWidthRate = float.Parse(strLocation[2]);
						float anchorHeightRate = float.Parse(strLocation[3]);
						pGuide.SetTouchAnchorAndRot((SpriteRoot.ANCHOR_METHOD)anchor, anchorWidthRate, anchorHeightRate);
					}
						
					_ButtonZ = _GuideItemListContainer.gameObject.transform.localPosition.z;
				}
				else
				{
					TsLog.LogError(" UI_UIGuide == NULL ");
				}
			}
			else
			{
				Debug.LogError("_GuideItem == NULL");
			}
		}	
    }	
	
	
	
	/// <summary>
	/// Restores the highlighted button. With the default 0 it pops the newest ID and closes that
	/// guide. A non-zero ID closes that form but leaves the stack unchanged.
	/// </summary>
	public void HideUIGuide(int GuideWindowID = 0)
	{
		if (null != _GuideItem)
		{
			_GuideItem.SetLocationZ(_ButtonZ);
			_GuideItem.StopAni();
			_GuideItem.AlphaAni(1f, 1f , 0.0f);	
		}	
		
		if(null != guideWindowStack && 0 < guideWindowStack.Count)
		{
			if(0 == GuideWindowID)
			{
				GuideWindowID = guideWindowStack.Pop();
			}
			
			UI_UIGuide pGuide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)GuideWindowID) as UI_UIGuide;
			if ( null != pGuide )
			{
				// CloseUI is set before Close, here and in CloseUIGuide, every time a guide form
				// is closed.
				pGuide.CloseUI = true;
				pGuide.Close();
			}
		}
		TsLog.LogError("HideUIGuide WindowID : {0} ",GuideWindowID);
	}
	
	/// <summary>
	/// Pops and closes every recorded guide form, then clears both control references so a later
	/// HideUIGuide does not touch a stale button.
	/// </summary>
	public void CloseUIGuide()
	{
		if(null != guideWindowStack && 0 < guideWindowStack.Count)
		{
			while (0 < guideWindowStack.Count)
			{
				int GuideWindowID = guideWindowStack.Pop();
				UI_UIGuide pGuide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)GuideWindowID) as UI_UIGuide;
				if ( null != pGuide )
				{
					pGuide.CloseUI = true;
					pGuide.Close();
				}
			}
		}	
		
		_GuideItem = null;
		_GuideItemListContainer = null;
	}
	

}

public class RuneEvolution_Progress_Dlg : UnityForms.Form
{
        /// <summary>
        /// The delay between receiving a result and sending the next request, compared against
        /// Time.realtimeSinceStartup.
        /// </summary>
        private const float CHECK_TIME = 0.5f;	// 패킷을 보낸후 체크하는 시간.
        private UnityForms.DrawTexture m_dtResultBG = null;
        private UnityForms.ChatLabel _clResultText = null;
        private UnityForms.Button m_btnClose = null;
        private UnityForms.Button m_btnCancel = null;
        GAME.ITEM m_SelectItem = null;
        RuneEvolution_Dlg pDlg = null;

        /// <summary>
        /// m_ReceiveTime is when the last result arrived. m_bReceivePacket is set by AddResult when
        /// another round should run and is cleared by Update. m_bStop is set by cancel. Count
        /// numbers the printed lines.
        /// </summary>
        private float m_ReceiveTime = 0.0f;
        private int GroupUnique = 0;
        private int SkillLevel = 0;
        private int Count = 0;
        private bool m_bReceivePacket = false;
        private bool m_bStop = false;
	

        public RuneEvolution_Progress_Dlg()
        {
        }

	public override void InitializeComponent()
	{
            UnityForms.Form form = this;
            form.TopMost = true;
            NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/itemskill/dlg_RuneEvolution_Progress", G_ID.RUNEEVOLUTION_PROGRESS_DLG, true);
	}

	/// <summary>
	/// Finds the main rune dialog, turns its AutoMode on and centres this dialog horizontally at
	/// the main dialog's Y. For example, a camera width of 1280 and a dialog width of 600 give X =
	/// 340.
	/// </summary>
	public override void SetComponent()
	{
            m_dtResultBG = GetControl("DT_ImBoxBG") as UnityForms.DrawTexture;
            m_btnClose = GetControl("Button_Close") as UnityForms.Button;
            m_btnClose.AddValueChangedDelegate(CloseForm);

            m_btnCancel = GetControl("Button_cancel") as UnityForms.Button;
            m_btnCancel.AddValueChangedDelegate(Click_Cancle);

            _clResultText = GetControl("CL_Progress") as UnityForms.ChatLabel;
            pDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RUNEEVOLUTION_DLG) as RuneEvolution_Dlg;
            if (pDlg != null)
            {
                pDlg.AutoMode = true;
                SetLocation(GUICamera.width / 2f - GetSizeX() / 2f, pDlg.GetLocationY());
            }
            
            // While a run is in progress only Cancel is shown. Close appears once the run ends.
            ShowCloseButton(false);

            // CloseForm is removed from the half-opaque black background, so tapping outside does
            // not close the dialog mid-run.
            this.ShowBlackBG(0.5f);
            if (BLACK_BG != null)
                BLACK_BG.RemoveValueChangedDelegate(CloseForm);
	}

	/// <summary>
	/// Once m_bStop is set, nothing more is sent. Otherwise one request goes out CHECK_TIME after a
	/// flagged result, and the flag is cleared so exactly one request follows each result.
	/// </summary>
	public override void Update()
	{
            base.Update();
            if (m_bStop) return;
            if (m_bReceivePacket)
            {
                if (m_ReceiveTime + CHECK_TIME < Time.realtimeSinceStartup)
                {
                    pDlg.SendReinforceDataToServer(1);
                    m_bReceivePacket = false;
                }
            }
	}

        /// <summary>
        /// Turns the main dialog's AutoMode back off and refreshes it, undoing what SetComponent
        /// turned on.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();
            if (pDlg != null)
            {
                pDlg.AutoMode = false;
                pDlg.RefreshData();
            }
        }

        /// <summary>
        /// Handles one reinforce result. The item is the main dialog's SendItem or, failing that,
        /// the item matching pPacket.i64BaseItemID in the selected soldier's equipment. If the main
        /// dialog is gone, this dialog closes itself. If no item is found, the Close button is
        /// shown.
        /// </summary>
        public void AddResult(GS_ITEMSKILL_REINFORCE_ACK pPacket)
        {
            if (pDlg == null)
            {
                pDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RUNEEVOLUTION_DLG) as RuneEvolution_Dlg;
                if (pDlg == null)
                {
                    Close();
                    return;
                }
            }
            
            m_SelectItem = pDlg.SendItem;

            if (m_SelectItem == null)
            {
                RuneEvolution_Dlg pDlg2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RUNEEVOLUTION_DLG) as RuneEvolution_Dlg;
                if (pDlg2 != null)
                {
                    NrCharUser pCUserChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
                    if (pCUserChar == null)
                    {
                        return;
                    }

                    NkSoldierInfo kSoldierInfo = pCUserChar.GetPersonInfo().GetSoldierInfoFromSolID(pDlg2.GetItemSelectSolID());

                    if (kSoldierInfo != null)
                    {
                        m_SelectItem = kSoldierInfo.GetEquipItemInfo().GetItemFromItemID(pPacket.i64BaseItemID);
                    }
                }
                else
                {
                    CloseForm(null);
                    return;
                }
            }

            if (m_SelectItem == null)
            {
                ShowCloseButton(true);
                return;
            }

            GAME.ITEM WishItem = new GAME.ITEM();
            WishItem.Set(m_SelectItem);
            string param = string.Empty;
            int CurSkill = SkillLevel;
            bool bBreak = false;

            ITEMINFO kItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(m_SelectItem.m_nItemUnique);
            // This local hides the GroupUnique field, and it is the value used for the
            // reinforce-data lookup and the material check below.
            int GroupUnique = NrTSingleton<ItemManager>.Instance.GetItemQuailtyLevel(m_SelectItem.m_nItemUnique);
            bool isNewItem = false;

            if (kItemInfo.IsItemATB(131072L) || kItemInfo.IsItemATB(524288L))	//  방어구 무기
            {
                isNewItem = true;
            }

            SkillLevel = isNewItem ? m_SelectItem.m_nOption[9] : m_SelectItem.m_nOption[5];
            SkillLevel = pPacket.SkillLevel;
            CurSkill = SkillLevel;

            // CurSkill is the level before the attempt and SkillLevel the level after it. For
            // example, a packet level of 5 gives "4 -> 5" on success, "5 -> 5" on failure and "6
            // -> 5" on destruction. Unknown types zero both levels, which selects the error line
            // below.
            switch (pPacket.RessultType)
            {
                case 0:	// 성공
                    {
                        CurSkill = SkillLevel - 1;
                        break;
                    }
                case -4:// 재화 부족
                case -3:// 빈자리 부족
                case -1:	// 실패
                    {
                        CurSkill = SkillLevel;
                        break;
                    }
                case -2:  // 파괴
                    {
                        CurSkill = SkillLevel + 1;
                        break;
                    }
                default:
                    {
                        CurSkill = 0;
                        SkillLevel = 0;
                        break;
                    }
            }

            ITEMSKILLREINFORCE reinforceData = NrTSingleton<ITEMSKILLREINFORCE_Manager>.Instance.GetItemskillReinforceData(GroupUnique, CurSkill);
            if (reinforceData == null)
            {
                TsLog.LogError("ReinforceData == null GroupUnique : {0} SkillLevel :{1}: ", GroupUnique, CurSkill);
                // Returns before a line is printed or a next round is scheduled.
                return;
            }

            string strParam = string.Empty;

            float rate = 0.0f;
            // rate is the success chance as 100 − nFailrate. For char kind 395, m_nOption[1]/100
            // is added. For example, nFailrate 30 and option 250 give 72.5. The result is capped
            // at 100.
            if (pDlg.p_nCharKind == 395)
            {
                float increaseRate = (m_SelectItem.m_nOption[1] / 100.0f);
                rate = 100.0f - reinforceData.nFailrate + increaseRate;
            }
            else
            {
                rate = 100 - reinforceData.nFailrate;
            }


            if (rate > 100.0f)
            {
                rate = 100.0f;
            }


            if (CurSkill != 0 && SkillLevel != 0)
            {
                if (pPacket.RessultType == 0)
                {
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref param, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5188"), "count", CurSkill, "count1", SkillLevel, "count2", rate);//성공 CurSkill Lv -> SkillLevel
                    TsAudioManager.Container.RequestAudioClip("UI_SFX", "ETC", "TEXT_SUCCESS", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
                }
                else
                {
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref param, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5187"), "count", CurSkill, "count1", SkillLevel, "count2", rate);//등급 CurSkill -> SkillLevel
                    TsAudioManager.Container.RequestAudioClip("UI_SFX", "ETC", "TEXT_FAIL", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
                }
            }
            else
            {
                param = string.Format("Error : {0} ", pPacket.RessultType);
            }

            if (pPacket.RessultType == -3)	//빈자리가 부족 합니다.
            {
                bBreak = true;
            }

            // Count is incremented before printing, so lines are numbered from 1.
            _clResultText.PushText(string.Format("{0} : {1} ", ++Count, param), (GAME.ITEM)null, false);

            // Update measures CHECK_TIME from this moment.
            m_ReceiveTime = Time.realtimeSinceStartup;	// 패킷 수신 시간 저장.

            // The run stops on result type −3, on reaching WishMaxSkill, or when
            // CheckReinforceNeedItem reports missing materials. Its last argument is true once
            // SkillLevel is at or above DOWN_SKILLLEVEL. In every other case the next round is
            // scheduled.
            if (bBreak)
            {
                _clResultText.PushText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5194"), (GAME.ITEM)null, false);
                ShowCloseButton(true);
            }
            else if (SkillLevel == pDlg.WishMaxSkill)
            {
                _clResultText.PushText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5184"), (GAME.ITEM)null, false);
                ShowCloseButton(true);
            }
            else if (false == pDlg.CheckReinforceNeedItem(GroupUnique, SkillLevel, SkillLevel >= pDlg.DOWN_SKILLLEVEL ? true : false))
            {
                if (pDlg.NeedItemUnique > 0)
                {
                    int UniqueID = pDlg.NeedItemUnique;
                    if (pDlg.NeedItemUnique > 0)
                    {
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref param, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5185"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pDlg.NeedItemUnique));//재료부족
                    }
                    else
                    {
                        param = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5195");
                    }
                    _clResultText.PushText(param, (GAME.ITEM)null, false);
                }
                ShowCloseButton(true);
            }
            else
            {
                m_bReceivePacket = true;
            }

            // The main dialog is refreshed after every handled result, whether the run continues
            // or ends.
            pDlg.RefreshData();
        }

        /// <summary>
        /// Cancel and Close are always shown in opposite states.
        /// </summary>
        private void ShowCloseButton(bool bShow)
        {
            m_btnCancel.Visible = !bShow;
            m_btnClose.Visible = bShow;
        }


        /// <summary>
        /// Stops any further scheduled sends and swaps Cancel for Close. It does not close the
        /// dialog itself.
        /// </summary>
        public void Click_Cancle(IUIObject obj)
        {
            m_bStop = true;
            _clResultText.PushText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5193"), (GAME.ITEM)null, false);
            ShowCloseButton(true);
        }
}
