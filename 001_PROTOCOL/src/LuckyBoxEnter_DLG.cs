/*
 * Shows up to four clickable lucky bags at random spots in the dialog, each run by a per-slot
 * state machine that Update steps every frame. Set_LuckyBox claims a free slot and marks it ready.
 * Update then places and reveals it, bursts it once its show time runs out, and hides it two
 * seconds after the burst starts. Clicking a bag sends an enter request with the opener's and the
 * player's IDs and bursts that slot at once. Update stays idle until the effect bundle requested
 * in Set_Init has loaded and been cloned onto every slot.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;

public class LuckyBoxEnter_DLG : Form
{
	/// <summary>
	/// NONE means the slot is free, READY waits for Update to place it, START is shown and counting
	/// down, and END is playing the burst before the slot is freed.
	/// </summary>
	public enum eLUCKYBOX_STATE
	{
		eLUCKYBOX_STATE_NONE,
		eLUCKYBOX_STATE_READY,
		eLUCKYBOX_STATE_START,
		eLUCKYBOX_STATE_END,
	}

	public class cLuckyBox
	{
		public long					m_i64OpenPersonID;
		public long					m_i64OpenTime;
		public bool					m_bActive;
		public UnityForms.Button	m_btnLuckyBox;
		public GameObject			m_fxLuckyBox;
		public Animation			m_aniLuckyBox;
		public Material				m_matLuckyBag;
		/// <summary>
		/// Realtime stamp of when the effect was last switched on; 0 while it is off. The END state
		/// measures its two-second wait from this value.
		/// </summary>
		public float				m_fCloseTime;
		public eLUCKYBOX_STATE		m_eState;

		public cLuckyBox()
		{
			m_i64OpenPersonID = 0;
			m_i64OpenTime		= 0;
			m_bActive			= false;
			m_btnLuckyBox		= null;
			m_fxLuckyBox		= null;
			m_aniLuckyBox		= null;
			m_matLuckyBag		= null;
			m_fCloseTime		= 0;
			m_eState			= eLUCKYBOX_STATE.eLUCKYBOX_STATE_NONE;
		}

		public void Init()
		{
			m_i64OpenPersonID = 0;
			m_i64OpenTime		= 0;
			m_bActive			= false;
			m_btnLuckyBox		= null;
			m_fxLuckyBox		= null;
			m_aniLuckyBox		= null;
			m_matLuckyBag		= null;
			m_fCloseTime		= 0;
			m_eState			= eLUCKYBOX_STATE.eLUCKYBOX_STATE_NONE;
		}
		
		/// <summary>
		/// The slot index goes into the button's Data so Click_LuckyBox can find this slot again.
		/// Position and visibility are left for Update's READY step.
		/// </summary>
		public void Active_LuckyBox(long i64OpenPersonID, long i64OpenTime, int i32Index)
		{
			m_i64OpenPersonID	= i64OpenPersonID;	
			m_i64OpenTime		= i64OpenTime;
			m_bActive			= true;
			m_eState			= eLUCKYBOX_STATE.eLUCKYBOX_STATE_READY;

			if( m_btnLuckyBox != null )
			{
				m_btnLuckyBox.Data = i32Index;
			}

			if( m_matLuckyBag != null )
			{
				m_matLuckyBag.SetColor("_TintColor", new Color(1.0f, 1.0f, 1.0f, 1.0f));
			}

			if( m_btnLuckyBox != null )
			{
				m_btnLuckyBox.SetEnabled(true);
			}
		}

		/// <summary>
		/// Leaves m_eState alone, so every caller must set the next state itself.
		/// </summary>
		public void InActive_LuckyBox()
		{
			m_i64OpenPersonID	= 0;
			m_i64OpenTime		= 0;
			m_bActive			= false;

			if( m_btnLuckyBox != null )
			{
				m_btnLuckyBox.SetEnabled(false);
			}
		}

		public void Set_ButtonVisible(bool bActive)
		{
			if( m_btnLuckyBox != null )
			{
				m_btnLuckyBox.Visible = bActive;
			}
		}

		public void Set_BoxLocation(float x, float y)
		{
			if( m_btnLuckyBox != null )
			{
				m_btnLuckyBox.SetLocation(x, y);

				if( m_fxLuckyBox != null )
				{
					// Centres the effect on the button and negates y. For example, a 60x60 button
					// at (100, 40) puts the effect at (130, -70, 0).
					Vector3 pos = new Vector3(x+m_btnLuckyBox.width*0.5f, -(y+m_btnLuckyBox.height*0.5f), 0);
					m_fxLuckyBox.transform.localPosition = pos;
				}
			}
		}

		public void Set_Effect(bool bActive, string strAniname)
		{
			// If the effect clone has not loaded yet, nothing happens here and m_fCloseTime stays
			// as it was.
			if( m_fxLuckyBox != null )
			{
				if( bActive == true )
				{
					if( m_aniLuckyBox != null )
					{
						m_aniLuckyBox.Play(strAniname);
					}

					m_fCloseTime = Time.realtimeSinceStartup;
				}
				else
				{
					m_fCloseTime = 0;
				}

				m_fxLuckyBox.SetActive(bActive);
			}
		}
	}

	const int		MAX_LUCKYBOX_COUNT			= 4;
	/// <summary>
	/// Halves the dialog's width and height to form the spawn area.
	/// </summary>
	const float		CORRECT_LOCATION			= 0.5f;
	const float 	LUCKYBOX_EFFECT_TIME		= 2.0f;

	const string	LUCKYBOX_IDLE_ANIMATION		= "fx_luckybag_idle_ui";
	const string	LUCKYBOX_PANG_ANIMATION		= "fx_luckybag_ui";

	bool			m_bUpdate					= false;
	long			m_i64LuckyBoxShowTime;
	float			m_fPosX						= 0.0f;
	float			m_fPosY						= 0.0f;
	float			m_fWidth					= 0.0f;
	float			m_fHeight					= 0.0f;
	/// <summary>
	/// Slots are created in SetComponent, and the array is indexed by the same i that is stored in
	/// each button's Data.
	/// </summary>
	cLuckyBox[]		m_arrLuckyBox				= new cLuckyBox[MAX_LUCKYBOX_COUNT];

	public override void InitializeComponent()
	{
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		fileManager.LoadFileAll(ref form, "main/DLG_LuckyBag", G_ID.LUCKYBAG_ENTER_DLG, true);
		this.ShowSceneType = FormsManager.FORM_TYPE_MAIN;

		DonotDepthChange(UIPanelManager.EFFECT_UI_DEPTH);
		if( InteractivePanel != null )
		{
			BoxCollider collider = InteractivePanel.GetComponent<BoxCollider>();
			if(collider != null)
			{
				collider.enabled = false;
			}		
		}

		SetScreenCenter();
	}	

	public override void SetComponent()
	{
		// Buttons start hidden and only appear when Update's READY step places them.
		for(int i=0; i<MAX_LUCKYBOX_COUNT; ++i)
		{
			m_arrLuckyBox[i]						= new cLuckyBox();
			m_arrLuckyBox[i].Init();

			m_arrLuckyBox[i].m_btnLuckyBox			= GetControl(string.Format("Btn_LuckyBag{0}", i+1)) as UnityForms.Button;
			m_arrLuckyBox[i].m_btnLuckyBox.AddValueChangedDelegate(Click_LuckyBox);
			m_arrLuckyBox[i].m_btnLuckyBox.Visible = false;
		}

		// Runs after the buttons exist, because the bundle callback fills in the effect fields of
		// every slot.
		Set_Init();
	}

	public override void Update()
	{
		if(m_bUpdate == false)
		{
			return;
		}

		for(int i=0; i<MAX_LUCKYBOX_COUNT; ++i)
		{
			if(m_arrLuckyBox[i] == null)
			{
				continue;
			}

			switch(m_arrLuckyBox[i].m_eState)
			{
			case eLUCKYBOX_STATE.eLUCKYBOX_STATE_READY:
				{
					// The spawn area is the top-left quarter of the dialog. For example, at
					// location (0, 0) with size 800x600, x falls in 0..400 and y in 0..300.
					float x = Random.Range(m_fPosX, m_fPosX+m_fWidth);
					float y = Random.Range(m_fPosY, m_fPosY+m_fHeight);

					m_arrLuckyBox[i].Set_BoxLocation(x, y);		
					m_arrLuckyBox[i].Set_ButtonVisible(true);
					m_arrLuckyBox[i].Set_Effect(true, LUCKYBOX_IDLE_ANIMATION);

					m_arrLuckyBox[i].m_eState = eLUCKYBOX_STATE.eLUCKYBOX_STATE_START;
				}
				break;
			case eLUCKYBOX_STATE.eLUCKYBOX_STATE_START:
				{
					if(m_arrLuckyBox[i].m_bActive == true)
					{
						// Compares the difference for the stored open time against the configured
						// show time. Once it is exceeded, the bag bursts without a click.
						if(PublicMethod.GetDiffSecond(m_arrLuckyBox[i].m_i64OpenTime) > m_i64LuckyBoxShowTime)
						{
							m_arrLuckyBox[i].InActive_LuckyBox();
							m_arrLuckyBox[i].Set_ButtonVisible(false);
							m_arrLuckyBox[i].Set_Effect(true, LUCKYBOX_PANG_ANIMATION);

							m_arrLuckyBox[i].m_eState = eLUCKYBOX_STATE.eLUCKYBOX_STATE_END;
						}
					}
				}
				break;
			case eLUCKYBOX_STATE.eLUCKYBOX_STATE_END:
				{
					if(m_arrLuckyBox[i].m_fCloseTime > 0)
					{
						if(m_arrLuckyBox[i].m_fCloseTime + LUCKYBOX_EFFECT_TIME < Time.realtimeSinceStartup)
						{
							m_arrLuckyBox[i].Set_Effect(false, LUCKYBOX_IDLE_ANIMATION);
							m_arrLuckyBox[i].Set_ButtonVisible(false);

							m_arrLuckyBox[i].m_eState = eLUCKYBOX_STATE.eLUCKYBOX_STATE_NONE;
						}
					}
				}
				break;
			}			
		}
	}

	void Set_Init()
	{
		// 럭키박스 전용 시간
		m_i64LuckyBoxShowTime = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.eLUCKYBAG_TIME);

		// Taken once here, so later moves or resizes of the dialog do not change the spawn area.
		m_fPosX				= GetLocationX();
		m_fPosY				= GetLocationY();
		m_fWidth			= GetSizeX() * CORRECT_LOCATION;
		m_fHeight			= GetSizeY() * CORRECT_LOCATION;

		// Loading is asynchronous, and Set_ButtonEffect runs when the bundle arrives.
		TsBundle.WWWItem _itemL = NkEffectManager.CreateWItem("FX_LUCKYBAG_UI");
		_itemL.SetItemType(TsBundle.ItemType.Bundle);
		_itemL.SetCallback(new TsBundle.PostProcPerItem(Set_ButtonEffect), null);
		TsImmortal.bundleService.RequestDownloadCoroutine(_itemL);
	}

	/// <summary>
	/// Uses the first slot in NONE state. If all four slots are busy, the call is dropped.
	/// </summary>
	public void Set_LuckyBox(long i64OpenPersonID)
	{
		for(int i=0; i<MAX_LUCKYBOX_COUNT; ++i)
		{
			if(m_arrLuckyBox[i] == null)
			{
				continue;
			}

			if(m_arrLuckyBox[i].m_eState == eLUCKYBOX_STATE.eLUCKYBOX_STATE_NONE)
			{
				m_arrLuckyBox[i].Active_LuckyBox(i64OpenPersonID, PublicMethod.GetCurTime(), i);
				break;
			}			
		}
	}

	void Set_ButtonEffect(TsBundle.WWWItem _item, object _param)
	{
		// Each early return leaves m_bUpdate false, so no bag will ever be placed or shown.
		if (null == _item.GetSafeBundle())
			return;

		if (null == _item.GetSafeBundle().mainAsset)
			return;

		GameObject effectData = _item.GetSafeBundle().mainAsset as GameObject;

		if (null == effectData) return;

		NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref effectData);

		for(int i=0; i<MAX_LUCKYBOX_COUNT; ++i)
		{
			// Each slot gets its own clone under the interactive panel, so effects can play
			// independently.
			m_arrLuckyBox[i].m_fxLuckyBox = Instantiate(effectData) as GameObject;
			m_arrLuckyBox[i].m_fxLuckyBox.transform.parent = InteractivePanel.transform;
			m_arrLuckyBox[i].m_fxLuckyBox.transform.localPosition = Vector3.zero;
			m_arrLuckyBox[i].m_aniLuckyBox = m_arrLuckyBox[i].m_fxLuckyBox.GetComponentInChildren<Animation>();

			// The child name is matched exactly as written, trailing space included.
			Transform element = NkUtil.GetChild(m_arrLuckyBox[i].m_fxLuckyBox.transform, "luckybag ");
			if(element != null)
			{
				m_arrLuckyBox[i].m_matLuckyBag	= element.renderer.material;
			}

			m_arrLuckyBox[i].Set_Effect(false, LUCKYBOX_IDLE_ANIMATION);
		}

		m_bUpdate							= true;
	}

	void Click_LuckyBox(IUIObject Obj)
	{
		if(null == Obj)
		{
			return;
		}

		// The Data value is the slot index written in Active_LuckyBox.
		int i32Index = (int)((IEZDragDrop)Obj).Data;

		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if(null == kMyCharInfo)
		{
			return;
		}

		GS_LUCKYBOX_ENTER_REQ req = new GS_LUCKYBOX_ENTER_REQ();
		req.i64OpenPersonID			= m_arrLuckyBox[i32Index].m_i64OpenPersonID;
		req.i64EnterPersonID		= kMyCharInfo.m_PersonID;
		TKString.StringChar(NrTSingleton<NkCharManager>.Instance.GetCharName(), ref req.szEnterCharName);			
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_LUCKYBOX_ENTER_REQ, req);

		m_arrLuckyBox[i32Index].InActive_LuckyBox();
		// Going straight to END skips the START timeout. Update then hides the slot two seconds
		// after this burst and frees it.
		m_arrLuckyBox[i32Index].m_eState = eLUCKYBOX_STATE.eLUCKYBOX_STATE_END;
		m_arrLuckyBox[i32Index].Set_Effect(true, LUCKYBOX_PANG_ANIMATION);
	}
}
