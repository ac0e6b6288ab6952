/*
 * Shows the Babel abyss floors as a scrolling list whose rows each hold five floor buttons, with
 * digit images, a per-floor state effect and a marker on the floor to challenge, plus buttons for
 * soldier info, rewards, the Babel tower and closing. SetComponent wires the controls, Show and
 * SetInfo rebuild the rows through ShowList, and SetInfo then derives the challenge floor from the
 * character's clear floor before selecting its row, setting the reward notice and attaching floor
 * effects, in that order because each later step reads the challenge floor or the built rows.
 * Update keeps the scroll arrows in step with the scroll position, a floor click opens the floor
 * info popup, and the guide methods point a separate guide window at one floor button while touch
 * scrolling is locked. Sound stays muted from SetComponent until OnClose. Two static callbacks
 * take a two-check message box and either start repeated tower battles or warn when no battle
 * speed count remains.
 */
using UnityEngine;
using System;
using GAME;
using UnityForms;
using Teldetec.Framework.Stage;

public class BabelAbyss_MainDlg : Form
{
	/// <summary>
	/// Floors per row; every row count and floor-to-row calculation below divides by this.
	/// </summary>
	const int LIST_FLOOR_COUNT = 5;
	/// <summary>
	/// Floor buttons occupy row elements 1 to 5, so slot j (0-based) uses element j+1, which
	/// ExcuteUIGuide relies on when it turns floor % 5 into an element.
	/// </summary>
	const int LIST_BUTTON_STARTINDEX = 1;
	/// <summary>
	/// Floors 1 to 9 draw their single digit at element j+6.
	/// </summary>
	const int LIST_FLOORTEXTIMG_STARTINDEX = 6;				// 1f Widget
	/// <summary>
	/// Floors 10 to 99 draw the tens digit at element j+11 and the ones digit five elements later,
	/// at j+16.
	/// </summary>
	const int LIST_FLOORTEXTIMG_STARTINDEX_TWO = 11;		// 10f Widget
	/// <summary>
	/// Elements j+21 hold the box marker that SetRoomStateEffect reveals only on the challenge
	/// floor.
	/// </summary>
	const int LIST_FLOOR_BOXNOTICE = 21;
	/// <summary>
	/// Element 0 of each row is its background, picked by row parity and the content limit.
	/// </summary>
	const int LIST_BG_INDEX = 0;
	const int SHOW_FLOOR_COUNT = 5;
	const int CHANGEMODE_REQUEST_CLEAR_FLOOR = 100;
	const int CHANGEMODE_REQUEST_CLEAR_SUBFLOOR = 5;

	/// <summary>
	/// Host control for the FX_BABEL_MAIN effect; OnBabelEffect receives that effect once it loads.
	/// </summary>
	DrawTexture			m_dtEffect;
	
	/// <summary>
	/// Holder created once by ShowList under the interactive panel; loaded main effects are
	/// reparented under it.
	/// </summary>
	GameObject			m_BabelEffect;
	
	NewListBox			m_lbFloor;
	
	Button				upButton;
	Button				downButton;
	DrawTexture			up;
	DrawTexture			down;

	Label				m_laTitle;
	DrawTexture			m_dtTitleBar;
	DrawTexture			m_dtTitleBarBG;

	UIButton			_GuideItem;
	
	Button				m_btBabelTower;
	DrawTexture			m_dtBottomRight;
	
	Button				m_btSolInfo;
	Label				m_laSolInfo;
	
	Button				m_btReward;
	Label				m_laReward;

	DrawTexture			m_dtReward_Notice;
	
	Button				m_btClose;
	Label				m_lbClose;
	
	/// <summary>
	/// One above the character's clear floor; SetInfo sets it before the methods that read it.
	/// </summary>
	short				m_nChallengeFloor;
	/// <summary>
	/// Raw CHAR_BABEL_MAXFLOOR_REWARD value; 0 is the only value that opens the reward dialog.
	/// </summary>
	short				m_nRewardFloor;
	
	/// <summary>
	/// Row index of the selected floor; keeps -1 or its earlier value when the searched floor has
	/// no row.
	/// </summary>
	short				m_nSelectindex = -1;

	bool				m_bShowGuide;
	bool				m_bLoadComplete;
	
	/// <summary>
	/// Form id of the guide window given to ShowUIGuide; 0 makes ExcuteUIGuide do nothing.
	/// </summary>
	int					m_nWinID;
	/// <summary>
	/// Floor parsed from the guide's first parameter; 0 also stops ExcuteUIGuide.
	/// </summary>
	int					m_nGuideFloor;

	public override void	InitializeComponent()
	{
		FormsManager.Instance.HideMainUI();
		
		//	UI스크립트 셋팅
		Form loadForm 		= this;												// 로드폼의 변수를 할당 	
		loadForm.Scale = true;													// 로드 폼을 HD사이즈로 보정
		loadForm.AlwaysUpdate = true;											// 윈도우 이벤트를 업데이트 상황에 상관없이 항상 수신
		UIBaseFileManager.Instance.LoadFileAll(ref loadForm, "BabelAbyss/dlg_BabelAbyss_main", G_ID.BABELABYSS_MAIN_DLG, false, true);
		ShowBlackBG(1f);
	}

	public override void	SetComponent ()
	{
		m_dtEffect = GetControl("DrawTexture_Effect") as DrawTexture;
		m_dtEffect.AddEffectLoadDelegate(OnBabelEffect);
		
		m_lbFloor = GetControl("NewListBox_floor") as NewListBox;
		m_lbFloor.SelectStyle = "Com_B_Transparent";
		// Right clicks on the list go to the same handler the floor buttons use.
		m_lbFloor.AddRightMouseDelegate(BtClickFloor);
		m_lbFloor.Reserve = false;
		m_lbFloor.AutoScroll = true;
		
		upButton = GetControl("Button_slideup") as Button;
		downButton = GetControl("Button_slidedown") as Button;
		// The slide buttons get zero-size colliders, so they act as scroll indicators with no hit
		// area.
		BoxCollider col = (BoxCollider)(upButton.gameObject.GetComponent(typeof(BoxCollider)));
		if(col != null)
			col.size = new Vector3(0,0,0);
		col = (BoxCollider)(downButton.gameObject.GetComponent(typeof(BoxCollider)));
		if(col != null)
			col.size = new Vector3(0,0,0);

		up = GetControl("DrawTexture_SlideBG01") as DrawTexture;
		down = GetControl("DrawTexture_SlideBG02") as DrawTexture;
		// Puts the down arrow 36 units below its background and 1.1 lower in z so it draws over
		// it.
		downButton.SetLocation(downButton.GetLocation().x, down.GetLocationY() + 36, downButton.GetLocation().z - 1.1f);
		
		// The list opens at the top, so only the down arrow starts visible; Update keeps this in
		// step afterwards.
		upButton.Visible = false;
		up.Visible = false;

		m_laTitle = GetControl("Label_title") as Label;
		// This and each header, bottom and button control below is moved 3 units lower in z than
		// its layout value, the same shift for each.
		m_laTitle.SetLocation(m_laTitle.GetLocationX(), m_laTitle.GetLocationY(), m_laTitle.GetLocation().z - 3f);
		m_dtTitleBar = GetControl("DrawTexture_TitleBar") as DrawTexture;
		m_dtTitleBar.SetLocation(m_dtTitleBar.GetLocationX(), m_dtTitleBar.GetLocationY(), m_dtTitleBar.GetLocation().z - 3f);

		DrawTexture			dt;
		dt = GetControl("DT_TopScreen01") as DrawTexture;
		// Both top strips are reparented to the title bar, moved 300 left and stretched to 2000
		// wide.
		dt.transform.parent = m_dtTitleBar.transform;
		dt.SetLocation(dt.GetLocationX() - 300, -dt.GetSize().y, 1f);
		dt.SetSize(2000, dt.GetSize().y);
		
		dt 			= GetControl("DT_TopScreen02") as DrawTexture;
		dt.transform.parent = m_dtTitleBar.transform;
		dt.SetLocation(dt.GetLocationX() - 300, dt.GetLocationY(), 1f);
		dt.SetSize(2000, dt.GetSize().y);

		m_dtTitleBarBG = GetControl("DrawTexture_TitleBG") as DrawTexture;
		m_dtTitleBarBG.SetLocation(m_dtTitleBarBG.GetLocationX(), m_dtTitleBarBG.GetLocationY(), m_dtTitleBarBG.GetLocation().z - 3f);
		
		m_btBabelTower = GetControl("Button_BabelTower") as Button;
		m_btBabelTower.AddValueChangedDelegate(BtnClickBabelTower);
		
		m_dtBottomRight = GetControl("DrawTexture_BottomRight") as DrawTexture;
		m_dtBottomRight.SetLocation(m_dtBottomRight.GetLocationX(), m_dtBottomRight.GetLocationY(), m_dtBottomRight.GetLocation().z - 3f);

		m_btSolInfo = GetControl("Button_soldierinfo") as Button;
		m_btSolInfo.SetLocation(m_btSolInfo.GetLocationX(), m_btSolInfo.GetLocationY(), m_btSolInfo.GetLocation().z - 3f);
		m_btSolInfo.AddValueChangedDelegate(BtClickSolInfo);
		
		m_laSolInfo = GetControl("Label_soldierinfo") as Label;
		m_laSolInfo.SetLocation(m_laSolInfo.GetLocationX(), m_laSolInfo.GetLocationY(), m_laSolInfo.GetLocation().z - 3f);

		m_btReward = GetControl("Button_reward") as Button;
		m_btReward.SetLocation(m_btReward.GetLocationX(), m_btReward.GetLocationY(), m_btReward.GetLocation().z - 3f);
		m_btReward.AddValueChangedDelegate(BtClickReward);
		
		m_laReward = GetControl("Label_babeltowerreward") as Label;
		m_laReward.SetLocation(m_laReward.GetLocationX(), m_laReward.GetLocationY(), m_laReward.GetLocation().z - 3f);
		
		m_dtReward_Notice = GetControl("DT_Notice") as DrawTexture;
		m_dtReward_Notice.SetLocation(m_dtReward_Notice.GetLocationX(), m_dtReward_Notice.GetLocationY(), m_dtReward_Notice.GetLocation().z - 3f);
	    
		m_btClose = GetControl("Button_close") as Button;
		m_btClose.SetLocation(m_btClose.GetLocationX(), m_btClose.GetLocationY(), m_btClose.GetLocation().z - 3f);
		m_btClose.AddValueChangedDelegate(BtClickClose);
		
		m_lbClose = GetControl("Label_Close") as Label;
		m_lbClose.SetLocation(m_lbClose.GetLocationX(), m_lbClose.GetLocationY(), m_lbClose.GetLocation().z - 3f);

		// Layers 1 to 4 are spread 0.2 apart in z.
		SetLayerZ( 1, -1.0f );
		SetLayerZ( 2, -1.2f );
		SetLayerZ( 3, -1.4f );
		SetLayerZ( 4, -1.6f );
			
		// The base close button sits 0.01 in front of the title bar.
		closeButton.SetLocationZ(m_dtTitleBar.GetLocation().z - 0.01f);

		SetScreenCenter();

		// Sound is muted while the dialog is open; OnClose unmutes it.
		UIDataManager.MuteSound(true);
		
		FormsManager.Instance.CloseForm( G_ID.SETTING_DLG );
	}

	public override void Show()
	{
		// Rows are rebuilt before the base form becomes visible.
		ShowList();

		base.Show();
	}
	
	public override void Update()
	{
		// Arrow visibility only changes when the list reports a scroll change.
		if ( m_lbFloor.changeScrollPos == false )
		{
			return;
		}
		
		// A position of 0.01 or less counts as the top and 1.0 or more as the bottom; between them
		// both arrows show.
		if ( 0.01f >= m_lbFloor.ScrollPosition )
		{
			upButton.Visible = false;
			up.Visible = false;
			downButton.Visible = true;
			down.Visible = true;
		}
		else if ( 1.0f <= m_lbFloor.ScrollPosition )
		{
			upButton.Visible = true;
			up.Visible = true;
			downButton.Visible = false;
			down.Visible = false;
		}
		else
		{
			upButton.Visible = true;
			up.Visible = true;
			downButton.Visible = true;
			down.Visible = true;
		}
	}

	public override void	InitData ()
	{
	}

	public override void	OnClose()
	{	
		// Clears any guide first, which also restores touch scrolling on the list.
		HideUIGuide(0);
		
		// The main UI is restored only when a character is logged in and no relogin is in
		// progress.
		if( ( 0 < NrTSingleton<NrMainSystem>.Instance.GetLatestPersonID() ) &&
			( false == NrTSingleton<NrMainSystem>.Instance.m_ReLogin ) )
		{
			FormsManager.Instance.CloseForm(G_ID.INVENTORY_DETAIL_DLG);
			FormsManager.Instance.CloseForm(G_ID.INVENTORY_DETAIL_EQUIP_DLG);
			FormsManager.Instance.CloseForm(G_ID.INVENTORY_DETAIL_SOLDIER_DLG);
			FormsManager.Instance.Main_UI_Show(FormsManager.eMAIN_UI_VISIBLE_MODE.NORMAL);
			FormsManager.Instance.CloseForm( G_ID.TROOP_INFOMATION_DLG );
		}

        UIDataManager.MuteSound(false);

		// Destroy runs at the end of the frame, so childCount stays fixed while the loop walks
		// every child by index.
		if(null != BugFixAudio.PlayOnceRoot)
		{
			int childCount = BugFixAudio.PlayOnceRoot.transform.childCount;
			for(int i = 0; i < childCount; i++)
			{
				Transform child = BugFixAudio.PlayOnceRoot.transform.GetChild(i);
                if(child != null)
                {
                    GameObject.Destroy(child.gameObject);
                }
			}
		}

		base.OnClose();
		// Runs after the base close.
		NrTSingleton<ChallengeManager>.Instance.ShowNotice();
	}
	
	public void SetInfo()
	{
		// Rows must exist before SetSelectedFloor and SetRoomStateEffect look them up.
		ShowList();
		
		// A clear floor of 11 gives a challenge floor of 12; a clear floor of 0 gives 1.
		m_nChallengeFloor = (short)(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.BabelAbyssClearFloor + 1);
		SetSelectedFloor();
		SetRewardFloor();
		
		SetRoomStateEffect();
	}
	
	public void SetSelectedFloor()
	{
		short lastFloor = NrTSingleton<BabelAbyssManager>.Instance.GetLastFloor();
		short setFloor = 1;
		// Only full rows are walked, as in ShowList; with lastFloor 50 and challenge floor 12 the
		// match is at i = 3, so row index 2 is selected.
		short m_nFloorCount = (short)(lastFloor / LIST_FLOOR_COUNT); 

		for( short i=1; i<=m_nFloorCount; ++i )
		{
			for( int j=0; j<LIST_FLOOR_COUNT; ++j )
			{
				if(setFloor == m_nChallengeFloor)
				{
					m_nSelectindex = (short)(i-1);
				}
				setFloor++;
				
				if(setFloor > lastFloor)
					break;
			}
		}
		
		m_lbFloor.SetSelectedItem(m_nSelectindex);
	}
	
	public void SetRewardFloor()
	{
		m_nRewardFloor = (short)NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail(DETAIL.CHAR_BABEL_MAXFLOOR_REWARD);
		// The notice shows only when the reward value is 0 and at least one floor is cleared, the
		// same test BtClickReward applies.
		if( 0==m_nRewardFloor && 1!=m_nChallengeFloor )
		{
			m_dtReward_Notice.Visible = true;
		}
		else
		{
			m_dtReward_Notice.Visible = false;
		}
	}

	public void OnBabelEffect(string effectKey, IUIObject control, GameObject effect, object param)
	{
		// m_BabelEffect exists here because ShowList creates it before requesting the effect.
		effect.transform.parent = m_BabelEffect.transform;
		// After the rename, the "ReadyEffecet" lookup in ShowList no longer matches this holder.
		m_BabelEffect.name = "BabelEffect";
	}
	
	/// <summary>
	/// Rebuilds every row from floor 1. A row holds LIST_FLOOR_COUNT floors and lastFloor /
	/// LIST_FLOOR_COUNT rows are built, so a lastFloor of 50 gives 10 rows. Each call restarts the
	/// tower BGM and replaces any other effect holder named "ReadyEffecet".
	/// </summary>
	public void ShowList()
	{
		m_bLoadComplete = false;
		
		m_lbFloor.Clear();
		bool bEvenLine = true;
		TsAudioManager.Instance.AudioContainer.RequestAudioClip( "BGM", "CHAOSTOWER", "START", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay), string.Empty , true);
		// A leftover holder that still carries the old name is destroyed; the current holder is
		// kept.
		GameObject readyEffecet = GameObject.Find("ReadyEffecet");
		if (readyEffecet != null && readyEffecet != m_BabelEffect)
		{
			GameObject.Destroy(readyEffecet);
		}

		if (m_BabelEffect == null)
		{
			m_BabelEffect = new GameObject("ReadyEffecet");
			m_BabelEffect.transform.parent = InteractivePanel.transform;		
			
			FormsManager.Instance.AttachEffectKey("FX_BABEL_MAIN", m_dtEffect , m_dtEffect.GetSize());
		}
		
		short lastFloor = NrTSingleton<BabelAbyssManager>.Instance.GetLastFloor();
		short setFloor = 1;
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		// Integer division: floors after the last multiple of 5 get no row, so lastFloor 52 still
		// gives 10 rows.
		short m_nFloorCount = (short)(lastFloor / LIST_FLOOR_COUNT); 

		string numAtlas = string.Empty;
		string numAtlasTwo = string.Empty;
		string numAtlasThree = string.Empty;
		
		NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo as NrMyCharInfo;
		
		for( short i=1; i<=m_nFloorCount; ++i )
		{
			string columnData = string.Empty;
			// Rows alternate between two column layouts, starting with the first for floors 1 to
			// 5.
			if(bEvenLine)
			{
				columnData = string.Format("Mobile/DLG/BabelAbyss/newlistbox_floor_columndata{0}", NrTSingleton<UIDataManager>.Instance.AddFilePath);
			}
			else
			{
				columnData = string.Format("Mobile/DLG/BabelAbyss/newlistbox_floor1_columndata{0}", NrTSingleton<UIDataManager>.Instance.AddFilePath);
			}

			m_lbFloor.SetColumnData(columnData);
			
			NewListItem listItem = new NewListItem(m_lbFloor.ColumnNum, true, "");
			listItem.m_szColumnData = columnData;
			
			// With the BABEL_ABYSS content limit active, the plain tower backgrounds replace the
			// abyss ones.
			if(false == bEvenLine)
			{
				if( false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitContent(eCONTENTSLIMIT.BABEL_ABYSS) )
				{
					listItem.SetListItemData(LIST_BG_INDEX, "UI/BabelTower/babel_abyss_main1",	true, null, null, true);
				}
				else
				{
					listItem.SetListItemData(LIST_BG_INDEX, "UI/BabelTower/babel_main1",	true, null, null, true);
				}
			}
			else
			{
				if( false == NrTSingleton<ContentsLimitManager>.Instance.IsLimitContent(eCONTENTSLIMIT.BABEL_ABYSS) )
				{
					listItem.SetListItemData(LIST_BG_INDEX, "UI/BabelTower/babel_abyss_main2",		true, null, null, true);
				}
				else
				{
					listItem.SetListItemData(LIST_BG_INDEX, "UI/BabelTower/babel_main2",		true, null, null, true);
				}
			}

			for( int j=0; j<LIST_FLOOR_COUNT; ++j )
			{
				// Every digit and marker element starts hidden; only the elements for this floor's
				// digit count are shown again.
				listItem.SetListItemData(j+LIST_FLOORTEXTIMG_STARTINDEX, false);
				listItem.SetListItemData(j+LIST_FLOORTEXTIMG_STARTINDEX_TWO, false);
				listItem.SetListItemData((j+LIST_FLOORTEXTIMG_STARTINDEX_TWO+5), false);
				listItem.SetListItemData(j+LIST_FLOOR_BOXNOTICE, false);
				
				// Floors of 100 and up draw three digits; floor 123 gives Win_Number_1,
				// Win_Number_2 and Win_Number_3.
				if(setFloor /CHANGEMODE_REQUEST_CLEAR_FLOOR >= 1)
				{
					short clearFlooroneth	= (short)(setFloor /CHANGEMODE_REQUEST_CLEAR_FLOOR);
					short clearFloortenth	= (short)((setFloor /10)%10);
					short clearFloorten		= (short)(setFloor % 10);	
					
					numAtlas		= "Win_Number_"+clearFlooroneth;
					numAtlasTwo		= "Win_Number_"+clearFloortenth;
					numAtlasThree	= "Win_Number_"+clearFloorten;
					
					listItem.SetListItemData((j+LIST_FLOORTEXTIMG_STARTINDEX+LIST_FLOORTEXTIMG_STARTINDEX_TWO), true);
					listItem.SetListItemData((j+LIST_FLOORTEXTIMG_STARTINDEX+LIST_FLOORTEXTIMG_STARTINDEX_TWO), numAtlas, null, null, null, true);
					
					listItem.SetListItemData(j+LIST_FLOORTEXTIMG_STARTINDEX_TWO, true);
					listItem.SetListItemData(j+LIST_FLOORTEXTIMG_STARTINDEX_TWO, numAtlasTwo, null, null, null, true);
					
					listItem.SetListItemData((j+LIST_FLOORTEXTIMG_STARTINDEX_TWO+5), true);
					listItem.SetListItemData((j+LIST_FLOORTEXTIMG_STARTINDEX_TWO+5), numAtlasThree, null, null, null, true);
				}
				else if(setFloor/10<=0 && setFloor%10 > 0)
				{
					numAtlas = "Win_Number_"+setFloor;	

					listItem.SetListItemData(j+LIST_FLOORTEXTIMG_STARTINDEX, true);
					listItem.SetListItemData(j+LIST_FLOORTEXTIMG_STARTINDEX, numAtlas, null, null, null, true);
				}
				else
				{
					// Floors 10 to 99; floor 37 shows Win_Number_3 at j+11 and Win_Number_7 at
					// j+16.
					short clearFloortenth	= (short)(setFloor / 10);
					short clearFloorten		= (short)(setFloor % 10);
					
					numAtlas = "Win_Number_"+clearFloortenth;
					numAtlasTwo = "Win_Number_"+clearFloorten;
					
					listItem.SetListItemData(j+LIST_FLOORTEXTIMG_STARTINDEX_TWO, true);
					listItem.SetListItemData(j+LIST_FLOORTEXTIMG_STARTINDEX_TWO, numAtlas, null, null, null, true);
					
					listItem.SetListItemData((j+LIST_FLOORTEXTIMG_STARTINDEX_TWO+5), true);
					listItem.SetListItemData((j+LIST_FLOORTEXTIMG_STARTINDEX_TWO+5), numAtlasTwo, null, null, null, true);
				}

				UIBaseInfoLoader buttonLoader = null;
				// Each button carries its floor number as a short, which BtClickFloor reads back
				// from Data.
				listItem.SetListItemData(j+LIST_BUTTON_STARTINDEX, buttonLoader, setFloor, BtClickFloor, null);

				setFloor++;
				
				if(setFloor > lastFloor)
					break;
			}

			// The row stores its 0-based index.
			listItem.Data = i-1;
			bEvenLine = !bEvenLine;
			m_lbFloor.Add(listItem);
		}
		
		m_lbFloor.RepositionItems();
	}
	
	public void SetRoomStateEffect()
	{
		short lastFloor = NrTSingleton<BabelAbyssManager>.Instance.GetLastFloor();
		short setFloor = 1;
		// Unlike ShowList, this rounds up, so a partial last row is counted.
		short m_nLineCount = (short)(lastFloor / LIST_FLOOR_COUNT); 
		if(lastFloor%LIST_FLOOR_COUNT != 0)
			m_nLineCount += 1;

		for(int i = 0; i < m_nLineCount; i++)
		{
			IUIListObject slot = m_lbFloor.GetItem(i);
			// A row index with no list item is skipped.
			if (null == slot) continue;

			for(int j = 1; j <= LIST_FLOOR_COUNT; ++j)
			{
				// Skips slots whose floor, counted as (line count − i)·5 − (5 − j), exceeds
				// lastFloor; with lastFloor 50 none are skipped and setFloor runs 1 to 50 in
				// ShowList's row order.
				if(lastFloor < (m_nLineCount-i)*LIST_FLOOR_COUNT-(LIST_FLOOR_COUNT-j))
					continue;

				int Index = j - 1;
				UIButton container = ((UIListItemContainer)slot).GetElement(Index + LIST_BUTTON_STARTINDEX) as UIButton;
				if(null != container)
				{
					string partEffectCode = string.Empty;
					
					// Below the challenge floor uses effect code 2, the challenge floor code 1,
					// higher floors code 0.
					if(m_nChallengeFloor > setFloor)
					{
						partEffectCode = NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssFloorEffectCode(2);
					}
					else if(m_nChallengeFloor == setFloor)
					{
						partEffectCode = NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssFloorEffectCode(1);

						DrawTexture boxNotice = ((UIListItemContainer)slot).GetElement(Index + LIST_FLOOR_BOXNOTICE) as DrawTexture;										
						// Only the challenge floor's box marker is made visible.
						boxNotice.Visible = true;
					}
					else
					{
						partEffectCode = NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssFloorEffectCode(0);
					}
					NrTSingleton<FormsManager>.Instance.AttachEffectKey(partEffectCode , container, container.GetSize());									
				}
				
				setFloor++;
			}
		}
	}

	public bool IsLoadComplete()
	{
		return m_bLoadComplete;
	}
	
	public void BtClickFloor(IUIObject obj)
	{
		if(null == obj)
		{
			return;
		}

		// Data must be set; for floor buttons it is the floor short from ShowList.
		if(null == obj.Data)
		{
			return;
		}

		HideUIGuide(0);

		short floor = (short)obj.Data;

		// Reports the click as "NewListBox_floor_" plus the floor, e.g. "NewListBox_floor_12",
		// before the event condition trigger fires.
		NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set(((G_ID)base.WindowID).ToString(), "NewListBox_floor_" + floor.ToString());
		NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();

		BabelAbyss_FloorInfo popupDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.DLG_BABELABYSS_INFO ) as BabelAbyss_FloorInfo;
		if(popupDlg != null)
		{
			// The popup gets the clicked floor plus this dialog's challenge and reward values.
			popupDlg.SetFloorInfo(floor, m_nChallengeFloor, m_nRewardFloor);
		}
	}
	
	public void BtClickSolInfo( IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowHide( G_ID.TROOP_INFOMATION_DLG );
		
		// The open or close sound follows the visibility left by the toggle.
		if( NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TROOP_INFOMATION_DLG).Visible )			
		{
			TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "MERCENARY-INFORMATION", "OPEN", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
		}
		else
		{
			TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "MERCENARY-INFORMATION", "CLOSE", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
		}

		SolMilitarySelectDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.SOL_MILITARY_SELECT_DLG ) as SolMilitarySelectDlg;
		if( dlg != null )
		{
			// 편성 팝업창 이미 열려있으면 닫아줌
			dlg.CloseByParent((int)G_ID.TROOP_INFOMATION_DLG);
		}

		// Sends the "solinfodlg_open" placement on every click, whether the panel opened or
		// closed.
		NrTSingleton<FiveRocksEventManager>.Instance.Placement("solinfodlg_open");
	}
	
	public void BtClickReward( IUIObject obj)
	{
		// Challenge floor 1 means nothing cleared, so there is no reward.
		if(m_nChallengeFloor == 1)
		{
			return;
		}

		// A reward value of 0 opens the daily reward dialog for the challenge floor; any other
		// value shows notify text 1128.
		if(0 == m_nRewardFloor)
		{
			BabelAbyss_DailyRewardDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.DLG_BABELABYSS_END ) as BabelAbyss_DailyRewardDlg;
			if(dlg != null)
				dlg.SetInfo(m_nChallengeFloor);
		}
		else
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1128"), SYSTEM_MESSAGE_TYPE.CENTER_1_MSG);
		}
	}
	
	public void BtnClickBabelTower(IUIObject obj)
	{
		// This dialog closes before any check, so it stays closed even when the level check fails.
		Close();

		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if(null == kMyCharInfo)
			return;
		int nMyLevel = kMyCharInfo.GetLevel();
		
		// 전투조건 체크
		int baselevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.MIN_BATTLETOM_LEVEL);
		
		// Below MIN_BATTLETOM_LEVEL, the notify text 129 is shown with its "level" parameter
		// replaced.
		if(nMyLevel < baselevel)
		{
			string str = string.Empty;
			string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129");
		
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, strText, "level",baselevel.ToString());
			Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.NOT_BATTLE_1_MSG);
			return;
		}

		int maxlevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.MAX_BABELSETTINGS_LEVEL);
		// The button toggles: if the tower setting dialog is already showing it is closed instead.
		if(false == FormsManager.Instance.IsShow(G_ID.BABELTOWER_SETTING_DLG))
		{
			// Below MAX_BABELSETTINGS_LEVEL the Babel direction plays; otherwise the hero dialog
			// opens.
			if(nMyLevel < maxlevel)
			{
				DirectionDLG direct = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.DIRECTION_DLG ) as DirectionDLG;
				if(direct!=null)
					direct.ShowDirection(DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BABEL, 1);
			}
			else
			{
				FormsManager.Instance.ShowForm(G_ID.BABELTOWER_HERO_DLG);
			}
		}
		else
		{
			FormsManager.Instance.CloseForm(G_ID.BABELTOWER_SETTING_DLG);
		}
	}

	public void BtClickClose(IUIObject obj)
	{
		Close();
		NrTSingleton<FiveRocksEventManager>.Instance.Placement("babeltower_out");
	}
	
	/// <summary>
	/// Static callback that receives the two-check message box as a plain object.
	/// </summary>
	public static void RepeatBabelStart(System.Object a_oObject)
	{
		// TB에서 나갔으면 강제로 정리
		if(Scene.CurScene == Scene.Type.TOWN)
			return;
		
		if(null == a_oObject)
			return;
		
		// Any open battle result dialogs are closed before the next run starts.
		Battle_ResultDlg_Content ui = (Battle_ResultDlg_Content)FormsManager.Instance.GetForm(G_ID.BATTLE_RESULT_CONTENT_DLG);
		if( ui != null )
		{
			ui.Close();
		}
		
		Battle_NewResultDlg Battleui = (Battle_NewResultDlg)FormsManager.Instance.GetForm(G_ID.BATTLE_RESULT);
		if( Battleui != null )
		{
			Battleui.Close();
		}
		
		MsgBoxTwoCheckUI msgbox = (MsgBoxTwoCheckUI)a_oObject;
		if(null == msgbox)
			return;
		
		NrMyCharInfo myinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if(null != myinfo)
		{
			long nBattleSpeedCount = myinfo.GetCharSubData(eCHAR_SUBDATA.BATTLE_SPEED_COUNT);
			// The fast option takes effect only with a positive battle speed count; it then goes
			// through the auto-sell dialog instead of starting the macro here.
			if(msgbox.IsFastChecked() && nBattleSpeedCount > 0)
			{
				MsgBoxAutoSellUI dlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.MSGBOX_AUTO_SELL ) as MsgBoxAutoSellUI;
				dlg.SetLoadData( msgbox.IsFastChecked(), msgbox.IsFastChecked(), msgbox.IsFriendChecked(), MsgBoxAutoSellUI.eMODE.BABEL_TOWER, false );
			}
			else
			{
				NrTSingleton<NkBabelMacroManager>.Instance.Start( false, false, false);
			}
		}
		else
		{
			NrTSingleton<NkBabelMacroManager>.Instance.Start( false, false, false);
		}

		// FloorType 2 stores the floor under the hard-mode keys; the sub floor is reset to 0
		// either way.
		if(msgbox.FloorType == 2)
		{
			UnityEngine.PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELFLOOR_HARD, msgbox.Floor);
			UnityEngine.PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR_HARD, 0);		// 0 is MAIN Floor
		}
		else
		{
			UnityEngine.PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELFLOOR, msgbox.Floor );
			UnityEngine.PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR, 0 );		// 0 is MAIN Floor
		}
	}
	
	/// <summary>
	/// Static callback that only warns, through notify text 775, when the battle speed count is 0
	/// or less.
	/// </summary>
	public static void CheckBattleSpeedCount(System.Object a_oObject)
	{
		// TB에서 나갔으면 강제로 정리
		if(Scene.CurScene == Scene.Type.TOWN)
			return;
		
		if(null == a_oObject)
			return;
		
		MsgBoxTwoCheckUI msgbox = (MsgBoxTwoCheckUI)a_oObject;
		if(null == msgbox)
			return;
		
		NrMyCharInfo myinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if(null != myinfo)
		{
			long nBattleSpeedCount = myinfo.GetCharSubData(eCHAR_SUBDATA.BATTLE_SPEED_COUNT);
			
			if(nBattleSpeedCount <= 0)
			{
				string text = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("775");
				Main_UI_SystemMessage.ADDMessage(text, SYSTEM_MESSAGE_TYPE.NOT_BATTLE_3_MSG);
			}
		}
	}
	
	// UI Guide
	public void ShowUIGuide(string param1, string param2, int winID)
	{
		// Any earlier guide is cleared before a new one is set up.
		HideUIGuide();
		
		// A non-numeric param1 leaves the guide unset.
		if(false == int.TryParse(param1, out m_nGuideFloor))
			return;

		m_bShowGuide = true;
		m_nWinID = winID;
		
		// The guide runs at once only when the list is not in ReUse mode.
		if(false == m_lbFloor.ReUse)
		{
			ExcuteUIGuide();
		}
	}

	void ExcuteUIGuide()
	{
		if(0 == m_nWinID || 0 == m_nGuideFloor)
		{
			return;
		}
		
		short lastFloor = NrTSingleton<BabelAbyssManager>.Instance.GetLastFloor();
		// Walks floors from lastFloor downward to find the row of the guided floor. Rows run from
		// floor 1 as ShowList builds them, so with lastFloor 50 and guided floor 48, i is 10 at
		// the match and the index is 9.
		short r_FloorCount = (short)(lastFloor / LIST_FLOOR_COUNT);
		
		for( short i=r_FloorCount;  i>0; i-- )
		{
			for( int RowMax = LIST_FLOOR_COUNT-1; RowMax >= 0; RowMax-- )
			{
				if(lastFloor == m_nGuideFloor)
				{
					m_nSelectindex = (short)(i-1);
					i = 0;
					break;
				}
				lastFloor--;
			}
		}
			
		float nLocation = 0f;
		// The row index maps linearly onto the scroll range; row 9 of 10 rows gives 9 / 9 = 1.0,
		// and one row leaves 0 to avoid dividing by zero.
		if(0 < m_lbFloor.LimitListNum-1)
		{
			nLocation = (float)m_nSelectindex/(float)(m_lbFloor.LimitListNum-1);
		}
		m_lbFloor.ScrollPosition = nLocation;
		m_lbFloor.SetSelectedItem(m_nSelectindex);

		UIListItemContainer item = m_lbFloor.GetSelectItem();
		if(null == item)
		{
			return;
		}
		
		// Picks the button inside the row; floor 48 gives 3, the third slot, and floor 50 gives 0,
		// mapped to 5.
		int nGuretIndex = m_nGuideFloor%5;
		if(0 == nGuretIndex)
			nGuretIndex = 5;
		
		_GuideItem = ((UIListItemContainer)item).GetElement(nGuretIndex) as UIButton;
		
		if (null != _GuideItem)
		{
			_GuideItem.EffectAni = false;
			
			UI_UIGuide guide = FormsManager.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
			if (null != guide)
			{
				// The guide is placed 80 right and 64 down from the button, in the form's
				// coordinates.
				Vector2 pos = new Vector2(GetLocationX() + _GuideItem.GetLocationX() + 80f, GetLocationY() + _GuideItem.GetLocationY() + 64f);
				guide.Move(pos, pos);
				_GuideItem.AlphaAni(1.0f, 0.5f, -0.5f);
			}
			// Touch scrolling stays off so the pointed button cannot move; HideUIGuide turns it
			// back on.
			m_lbFloor.touchScroll = false;
		}

		// Not reached when an early return fires, so the flag then stays set.
		m_bShowGuide = false;
	}
	
	public void HideUIGuide(int GuideWindowID = 0)
	{
		// Touch scrolling is restored on every call, even when no guide is active.
		m_lbFloor.touchScroll = true;
		
		if (null != _GuideItem)
		{
			// The NPC talk state and guide window are cleared only when a guide item was set.
			NrTSingleton<NkClientLogic>.Instance.SetNPCTalkState(false);
			
			UI_UIGuide guide = FormsManager.Instance.GetForm((G_ID)m_nWinID) as UI_UIGuide;
			
			if (null != guide)
				guide.CloseUI = true;
		}
		
		// Cleared here, so a second call does nothing beyond restoring touch scrolling.
		_GuideItem = null;
	}
	// ~UI Guide
}
