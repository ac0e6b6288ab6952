/*
 * Shows a reward popup either for one mileage tier or for a ranking reward. SetComponent binds the
 * controls by name and hides the "received" marker and the claim button. A caller then passes data
 * to SetMileageReward or SetTopReward. Each fills the title and lists up to five reward items.
 * SetMileageReward also uses the character's mileage totals to choose whether the received marker,
 * the claim button or the notice is shown. Clicking a list row opens that item's info, and the
 * claim button sends a request packet and closes the dialog.
 */
using UnityEngine;
using UnityForms;

public class MileageReward_DLG : Form
{
	Button m_Btn_Close;
	Label m_LB_Title;
	Label m_LB_Notice;
	DrawTexture m_DT_Reward_Get;
	Label m_LB_Reward_Get;

	NewListBox m_NLB_mileage_item;
	Button		m_BT_Reward;

	public MileageReward_DLG()
	{
	}

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref m_Form, "item/item_summon/dlg_mileage_item", G_ID.MILEAGE_REWARD, true);		
	}

	public override void SetComponent()
	{
		m_Btn_Close = GetControl("Btn_Close") as Button;
		m_Btn_Close.AddValueChangedDelegate( CloseForm );

		m_LB_Title = GetControl("LB_Title") as Label;

		m_LB_Notice = GetControl("LB_Notice") as Label;

		m_DT_Reward_Get = GetControl("DT_Reward_Get") as DrawTexture;
		m_DT_Reward_Get.SetLocationZ(-1f);
		m_LB_Reward_Get = GetControl("LB_Reward_Get") as Label;
		m_LB_Reward_Get.SetLocationZ(-1.1f);

		m_DT_Reward_Get.Visible = false;
		m_LB_Reward_Get.Visible = false;

		m_NLB_mileage_item = GetControl("NLB_mileage_item") as NewListBox;
		m_NLB_mileage_item.Reserve = false;
		m_NLB_mileage_item.AddValueChangedDelegate( OnMileageRewardItemClick );

		m_BT_Reward = GetControl("BT_Reward") as Button;
		m_BT_Reward.AddValueChangedDelegate(OnClickMileageReward);
		// The claim button starts hidden and disabled, and only SetMileageReward turns it on, once
		// the points are enough.
		m_BT_Reward.Visible = false;
		m_BT_Reward.SetEnabled(false);

		SetScreenCenter();
		ShowBlackBG(0.5f);
		
		InitComponent();
	}
	
	public override void Update()
	{	

	}

	void InitComponent()
	{
		
	}

	public void SetMileageReward( GACHA_MILEAGE mileageData )
	{
		// Null data closes the dialog at once, so no label or list is filled. In both texts below,
		// the "count" placeholder is filled with the tier index i8MileageIDX.
		if( null == mileageData )
		{
			Close();
			return;
		}

		string buf = string.Empty;

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref buf,
		NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5210"),
			"count", mileageData.i8MileageIDX);

		m_LB_Title.SetText(buf);

		buf = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref buf,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("525"),
			"count", mileageData.i8MileageIDX);

		m_LB_Notice.SetText(buf);

		m_NLB_mileage_item.Clear();

		// There are five fixed reward slots, and the arrays must hold at least five entries. A
		// slot is skipped when its unique or its count is zero or less. For example, if slot 1 has
		// count 0, only slots 0, 2, 3 and 4 are added, and the list closes the gap.
		for( int index = 0; index < 5 ; index++ )
		{
			if( 0 >= mileageData.i32GetItemUnique[index] || 
				0 >= mileageData.i32GetItemNum[index] )
			{
				continue;
			}

			GAME.ITEM item = new GAME.ITEM();
			item.Init();
			item.m_nItemUnique = mileageData.i32GetItemUnique[index];
			item.m_nItemNum = mileageData.i32GetItemNum[index];

			NewListItem listItem = new NewListItem(m_NLB_mileage_item.ColumnNum, true);

			listItem.SetListItemData(1, item, null);
			listItem.SetListItemData(2, false);

			// The item is stored on the row so OnMileageRewardItemClick can read it back from the
			// selected row.
			listItem.Data = item;

			m_NLB_mileage_item.Add(listItem);
		}

		m_NLB_mileage_item.RepositionItems();

		// 총 획득 포인트
		long lMyTotalMileagePoint = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_POINT_TOTAL);
		// 최근 지급 받은 포인트
		long lRecentGetMileageID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_REWARD_MAX);

		// 최근 지급 받은 아이디와 현재 마일리지 보상 받을 아이디가 같으면 수령완료
		if( lRecentGetMileageID >= mileageData.i8MileageIDX)
		{
			// The highest claimed tier is compared with this tier. For example, a highest claimed
			// tier of 3 against tier 2 counts as already claimed, so only the received marker
			// shows.
			m_DT_Reward_Get.Visible = true;
			m_LB_Reward_Get.Visible = true;
			m_LB_Notice.Visible = false;

			m_BT_Reward.Visible = false;
			m_BT_Reward.SetEnabled(false);
		}
		// 보상 받을 수 있는 경우 버튼 활성화하고 아닐 상황에 따라서 요구량과 현재 포인트 표기
		else 
		{
			// The tier can be claimed when the total reaches the need. With a need of 500, a total
			// of 500 enables the button, while 499 hides it and shows the notice.
			if( lMyTotalMileagePoint >= mileageData.i32NeedMileagePoint )
			{
				m_DT_Reward_Get.Visible = false;
				m_LB_Reward_Get.Visible = false;

				m_BT_Reward.Visible = true;
				m_BT_Reward.SetEnabled(true);

				m_LB_Notice.Visible = false;
			}
			else
			{
				m_DT_Reward_Get.Visible = false;
				m_LB_Reward_Get.Visible = false;

				m_BT_Reward.Visible = false;
				m_BT_Reward.SetEnabled(false);

				m_LB_Notice.Visible = true;
			}
		}
	}

	public void SetTopReward( RANKING_REWARD mileageData )
	{
		// Builds the same item list from a ranking reward, but it sets the title to an empty
		// string. It always hides the received marker and the claim button and shows the notice.
		// The notice text is not set here, so it keeps whatever text it already had.
		if( null == mileageData )
		{
			Close();
			return;
		}

		string buf = string.Empty;

		m_LB_Title.SetText(buf);

		m_NLB_mileage_item.Clear();

		for( int step = 0; step < 5; step++)
		{
			if( 0 >= mileageData.i32GetItemUnique[step] || 
				0 >= mileageData.i32GetItemNum[step] )
			{
				continue;
			}

			GAME.ITEM item = new GAME.ITEM();
			item.Init();
			item.m_nItemUnique = mileageData.i32GetItemUnique[step];
			item.m_nItemNum = mileageData.i32GetItemNum[step];

			NewListItem listItem = new NewListItem(m_NLB_mileage_item.ColumnNum, true);

			listItem.SetListItemData(1, item, null);
			listItem.SetListItemData(2, false);

			listItem.Data = item;

			m_NLB_mileage_item.Add(listItem);
		}

		m_NLB_mileage_item.RepositionItems();

		// 총 획득 포인트
		long lMyTotalMileagePoint = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_POINT_TOTAL);
		// 최근 지급 받은 포인트
		long lRecentGetMileageID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.MILEAGE_REWARD_MAX);

		m_DT_Reward_Get.Visible = false;
		m_LB_Reward_Get.Visible = false;

		m_BT_Reward.Visible = false;
		m_BT_Reward.SetEnabled(false);

		m_LB_Notice.Visible = true;
	}

	void OnMileageRewardItemClick( IUIObject obj )
	{
		if( null == m_NLB_mileage_item.SelectedItem )
		{
			return;
		}

		GAME.ITEM item = m_NLB_mileage_item.SelectedItem.Data as GAME.ITEM;

		if( null == item)
		{
			return;
		}

		// The info popup is opened against this dialog's window ID, with a zero offset.
		Protocol_Item.Item_ShowItemInfo((G_ID)WindowID, item, Vector3.zero);
	}

	void OnClickMileageReward( IUIObject obj )
	{
		// The request is sent with no fields set, and the dialog closes right away without waiting
		// for a reply.
		PROTOCOL.GAME.GS_GACHA_MILEAGE_REQ recvData = new PROTOCOL.GAME.GS_GACHA_MILEAGE_REQ();

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GACHA_MILEAGE_REQ, recvData);

		Close();
	}
}
