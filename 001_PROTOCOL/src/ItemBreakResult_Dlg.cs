/*
 * Shows the result of breaking down or disassembling an item. Each SetResult overload fills the
 * title, item icon, name and count labels from a server ack or an item, sets m_bSuccess and loads
 * the success effect bundle. The dialog can also place one animated touch hint on a named control
 * for guide windows and records their IDs, so HideTouch can ask those guide forms to close.
 * Closing the dialog fires the shared close-UI event condition.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;
using PROTOCOL.GAME;

public class ItemBreakResult_Dlg : ReduceResultDlg
{
	UnityForms.Button m_Button_Confirm2;
	
	/// <summary>
	/// A single hint button, created on first use and reused by later ShowUIGuideFix calls;
	/// HideTouch(true) drops the reference, so the next call creates a new one.
	/// </summary>
	UIButton _Touch = null;
	int _challengeQuestUnique = -1;
	/// <summary>
	/// Guide window IDs added by ShowUIGuideFix, without duplicates.
	/// </summary>
	List<int> guideWinIDList = new List<int>();

	//----------------------------------------
	// OVERRIDE
	//----------------------------------------	
	public ItemBreakResult_Dlg()
	{
		
	}

	public override void InitializeComponent()	
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "item/dlg_reduceresult", G_ID.ITEM_BREAKRESULT_DLG, true);
	}

	public override void SetComponent()
	{
		base.SetComponent();

		m_Button_Confirm2 = GetControl( "Button_Confirm2" ) as UnityForms.Button;
		m_Button_Confirm2.AddValueChangedDelegate( ClickConfirm );
	}

	public void SetResult(GS_ITEMJEWELRYBREAK_ACK pAck)
	{
		SetShowLayer(0, true);
		SetShowLayer(1, false);
		SetShowLayer(2, true);

		m_lbTitle.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2953") );		

		string sComment = string.Empty;

		// With a zero unique, the title and layers still change, but the item labels keep their
		// earlier text and m_bSuccess is not set.
		if (pAck.takeItemUnique != 0)
		{
			m_itItem.SetItemTexture(pAck.takeItemUnique);	// 결과 아이템
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sComment, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1803"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pAck.takeItemUnique));
			m_lbItem.SetText(sComment);
			// The same sComment is refilled from template 411 after the name text has already been
			// copied to m_lbItem.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sComment, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("411"), "count", pAck.takeItemNum);
			m_lbInfo.SetText(sComment);
			m_bSuccess = true;

			LoadSolComposeSuccessBundle();
		}
	}

	public void SetResult(GS_DISASSEMBLEITEM_ACK pAck)
	{		
		m_lbTitle.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2953") );

		// Only type 1 changes the layers; other types keep the current layer visibility.
		if (pAck.DisAssembleType == 1)	// Type이 1이면 강한 분해
		{
			SetShowLayer(0, true);
			SetShowLayer(1, false);
			SetShowLayer(2, true);
		}		

		string sComment = string.Empty;

		if (pAck.DestItemUnique != 0)
		{
			m_itItem.SetItemTexture(pAck.DestItemUnique); 	// 결과 아이템
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sComment, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1803"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pAck.DestItemUnique));
			m_lbItem.SetText(sComment);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sComment, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("411"), "count", pAck.DestItemNum);

			m_lbInfo.SetText(sComment);
			m_bSuccess = true;

			LoadSolComposeSuccessBundle();
		}
	}

	/// <summary>
	/// 변신 유니크키를 점령전에서 가지고 오기때문에 GS_DISASSEMBLEITEM_ACK 이걸 이용하지 않는다.
	/// </summary>
	/// <param name="pITEM">결과값으로 나온 아이템</param>
	/// <param name="resultTitle">말머리</param>
	public void SetResult(GAME.ITEM pITEM, string resultTitle)
	{
		SetShowLayer(0, true);
		SetShowLayer(1, false);
		SetShowLayer(2, true);

		m_lbTitle.SetText(resultTitle);

		string sComment = string.Empty;

		// A null or invalid item leaves the labels and m_bSuccess unchanged.
		if (pITEM != null && pITEM.IsValid())
		{
			m_itItem.SetItemTexture(pITEM);	// 결과 아이템
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sComment, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1803"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(pITEM.m_nItemUnique));
			m_lbItem.SetText(sComment);
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sComment, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("411"), "count", pITEM.m_nItemNum);
			m_lbInfo.SetText(sComment);
			m_bSuccess = true;

			LoadSolComposeSuccessBundle();
		}
	}

	void HideTouch(bool closeUI)
	{
		if (_Touch != null)
		{
			if (_Touch.gameObject != null)
			{
				_Touch.gameObject.SetActive(false);
			}
		}

		// With closeUI false, only the sprite is hidden, and _Touch and the recorded IDs are kept.
		if (!closeUI)
			return;
		
		if (guideWinIDList == null)
			return;
		
		foreach (int id in guideWinIDList)
		{
			UI_UIGuide form = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)id) as UI_UIGuide;
			if (form != null)
				form.CloseUI = true;
		}
		
		_Touch = null;
	}

	public void ShowUIGuide(string param1, string param2, int winID)
	{
		ShowUIGuideFix(param1, param2, winID, string.Empty);
	}

	/// <summary>
	/// param1 is "control,anchor,rotX,rotY"; for example "Button_Confirm2,4,0,180" puts the hint
	/// under that button with anchor 4 and euler angles x 0, y 180. winID is recorded before param1
	/// is validated.
	/// </summary>
	public void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{
		if (string.IsNullOrEmpty(param1)) return;
		
		if (guideWinIDList != null && !guideWinIDList.Contains(winID))
		{
			guideWinIDList.Add(winID);
		}
		
		string[] buf = param1.Split(',');
		
		// Anything other than exactly four fields ends the call here.
		if (buf == null || buf.Length != 4)
			return;
		
		IUIObject target = GetControl(buf[0]);
		if (target == null)
			return;
		
		if (_Touch == null)
		{
			_Touch = UICreateControl.Button("touch", "Main_I_Touch01", 196, 154);
		}
		
		if (_Touch == null)
			return;
		
		// int.Parse and the float.Parse calls below throw on non-numeric fields.
		int anchor = int.Parse(buf[1]);
		_Touch.SetAnchor((SpriteRoot.ANCHOR_METHOD)anchor);
		_Touch.PlayAni(true);
		_Touch.gameObject.SetActive(true);
		_Touch.gameObject.transform.parent = target.gameObject.transform;
		
		float xMove = 0.0f;
		float yMove = 0.0f;
		
		// param3 is "x,y" and is subtracted; "10,5" with the target at (100,50,0) gives
		// (90,45,-3), with z 3 units nearer.
		if(!string.IsNullOrEmpty(param3))
		{
			string[] movePos = param3.Split(',');
			xMove = float.Parse(movePos[0]);
			yMove = float.Parse(movePos[1]);
		}

		_Touch.transform.position = new Vector3(target.transform.position.x - xMove, target.transform.position.y - yMove, target.transform.position.z - 3.0f);
		float x = float.Parse(buf[2]);
		float y = float.Parse(buf[3]);
		_Touch.transform.eulerAngles = new Vector3(x, y, _Touch.transform.eulerAngles.z);
		
		// 버튼의 콜리더를 삭제함.
		var coll = _Touch.gameObject.GetComponent<BoxCollider>();
		if (null != coll)
		{
			// The collider is removed so the hint sprite itself takes no touch input.
			GameObject.Destroy(coll);
		}
	}	
	
	//----------------------------------------
	// 이벤트 핸들러
	//----------------------------------------
	
	public override void OnClose()
	{
		base.OnClose();
		
		// Runs after the base close, so listeners see the dialog already closed.
		NrTSingleton<EventConditionHandler>.Instance.CloseUI.OnTrigger();
	}
}
