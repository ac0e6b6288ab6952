/*
 * Lets the local player pick a waiting soldier from a slot list, by clicking or by dragging, and
 * summon it into the colosseum battle. SetComponent builds the slot array and a pool of
 * placeholder objects, SetWaitSolList fills the slots from server data, and Update polls the mouse
 * to start drags. A selection writes the soldier id into Battle.BATTLE's shared BattleBatch and
 * sets REQUEST_ORDER to SOLDIER_CALL; a drag also loads the character model onto a pooled
 * placeholder. When the server confirms a call, ReceiveSoldierCall compacts the list, raises the
 * call count and blocks further summons for that turn.
 */
using System;
using UnityEngine;


using PROTOCOL;
using PROTOCOL.GAME;

using GAME;

using UnityForms;

public class Battle_NewColosseumWaitSolDlg : Form 
{
	#region Private Variables
	/// <summary>
	/// Number of soldiers confirmed as called. It shrinks the part of the slot list that is scanned
	/// and is compared against the per-battle maximum.
	/// </summary>
	private byte m_ui8SoldierCallCount = 0;
	/// <summary>
	/// Turn number of the last confirmed call. IsCanSolSummons refuses another summon while the
	/// battle is still on this turn.
	/// </summary>
	private int m_i32ChangeSoldierTurn = 0;
	/// <summary>
	/// While this is true, every summon attempt is refused. The first-turn message is shown only
	/// when no later check also fails.
	/// </summary>
	private bool m_bIsFirstTurnSummonLimit = true;
	#endregion

	#region UI Control Variables
	private Label m_lbCallCount = null;
	private DrawTexture m_dtSoldierCover = null;
	/// <summary>
	/// Slot texture clicked last, so that a second click on the same slot cancels the selection.
	/// </summary>
	private ItemTexture m_itLastClickSolItem = null;
	#endregion

	#region ETC UI Variables
	private Battle_NewColosseumWaitSolData[] m_WaitSolDataArr = null;
	/// <summary>
	/// Slot currently being placed. While it is set, no new drag can start.
	/// </summary>
	private Battle_NewColosseumWaitSolData m_SelectWaitSolData = null;
	private Camera m_UICamera = null;
	private GameObject m_SolBatchRoot = null;
	/// <summary>
	/// Index of the next unused entry in m_SolDummyBatchRoot. It only grows, so each placeholder is
	/// used at most once.
	/// </summary>
	private byte m_SolDummyBatchRootCount = 0;
	private GameObject[] m_SolDummyBatchRoot = null;
	/// <summary>
	/// Seconds the left button has been held over a slot. GetMouseDownTime adds to it, and it is
	/// reset when the button is released.
	/// </summary>
	private float m_MouseDownTime = 0.0f;
	#endregion

	#region Properites
	public bool IsFirstTurnSummonLimit
	{
		get
		{
			return m_bIsFirstTurnSummonLimit;
		}
		set { m_bIsFirstTurnSummonLimit = value; }
	}
	#endregion

	#region Functions
	public override void InitializeComponent()
	{
		Scale = true;
		TopMost = true;

		Form kFormInstance = this as Form;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(
		                                                     ref kFormInstance,
		                                                     "Battle/DLG_Newcolosseum_WaitSolList",
		                                                     (int)G_ID.BATTLE_NEWCOLOSSEUM_WAITLIST_DLG,
		                                                     false, true);

		ShowSceneType = FormsManager.FORM_TYPE_MAIN;
	}

	public override void SetComponent()
	{
		// The slot count comes from TUTORIAL_GAME_BATTLE_WAIT_SOL_COUNT, and a result of -1 is
		// treated as no slots.
		int i32MaxWaitSolCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.TUTORIAL_GAME_BATTLE_WAIT_SOL_COUNT);
		if (-1 == i32MaxWaitSolCount)
			i32MaxWaitSolCount = 0;

		m_WaitSolDataArr = new Battle_NewColosseumWaitSolData[i32MaxWaitSolCount];

		for (int i = 0; i < m_WaitSolDataArr.Length; ++i)
		{
			m_WaitSolDataArr[i] = new Battle_NewColosseumWaitSolData();

			// Control names are numbered from 1: two digits for most controls (for example
			// "IT_Char01") but one digit for the demigod icon ("DT_Demigod_icon1").
			m_WaitSolDataArr[i].Check = GetControl(string.Format("DT_Check{0:D2}", (i + 1))) as DrawTexture;
			m_WaitSolDataArr[i].Soldier = GetControl(string.Format("IT_Char{0:D2}", (i + 1))) as ItemTexture;
			m_WaitSolDataArr[i].Background = GetControl(string.Format("DT_CharBG{0:D2}", (i + 1))) as DrawTexture;
			m_WaitSolDataArr[i].DemiGodIcon = GetControl(string.Format("DT_Demigod_icon{0:D1}", (i + 1))) as DrawTexture;

			// The portrait, check mark and icon are parented under the background so they follow
			// its transform when the slot moves.
			m_WaitSolDataArr[i].Soldier.transform.parent = m_WaitSolDataArr[i].Background.transform;
			m_WaitSolDataArr[i].Check.transform.parent = m_WaitSolDataArr[i].Background.transform;
			m_WaitSolDataArr[i].DemiGodIcon.transform.parent = m_WaitSolDataArr[i].Background.transform;
			m_WaitSolDataArr[i].Check.Visible = false;
		}

		m_lbCallCount = GetControl("LB_UseSolNum") as Label;

		m_i32ChangeSoldierTurn = 0;

		// GetMouseRay uses this camera to hit-test the slots against the mouse.
		m_UICamera = GameObject.Find("UI Camera").GetComponent<Camera>();

		// 인형소환수를 보낸 횟수
		SetSoldierCallCount(m_ui8SoldierCallCount);

		m_dtSoldierCover = GetControl("DT_AlphaBG") as DrawTexture;
		// Clicking the cover only reports why summoning is unavailable. The cover is hidden during
		// replays.
		m_dtSoldierCover.AddValueChangedDelegate(OnClickCover);
		m_dtSoldierCover.Visible = !Battle.Replay;

		// Placed models sit under a root created inside the battle scene's root object. If that
		// scene root is not found, m_SolBatchRoot stays null.
		GameObject AddRootBatchObject = TsSceneSwitcher.Instance._GetSwitchData_RootSceneGO(TsSceneSwitcher.ESceneType.BattleScene);
		if (null != AddRootBatchObject)
		{
			m_SolBatchRoot = new GameObject("SoldierBatchCharRoot");
			m_SolBatchRoot.transform.parent = AddRootBatchObject.transform;		
		}

		byte ui8MaxWaitSolCount = (byte)NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.GAME_BATTLE_SOLDIER_CALL_MAX_COUNT);
		// One placeholder is made per allowed call. Each stays under the dialog panel until
		// SetMakeSol takes it.
		m_SolDummyBatchRoot = new GameObject[ui8MaxWaitSolCount];

		for (byte ui8WaitSolIndex = 0; ui8WaitSolIndex < ui8MaxWaitSolCount; ++ui8WaitSolIndex)
		{
			m_SolDummyBatchRoot[ui8WaitSolIndex] = new GameObject("SolReadyBatch");		
			m_SolDummyBatchRoot[ui8WaitSolIndex].transform.parent = InteractivePanel.transform;
		}
	}

	public override void Update()
	{
		if (Visible == false)
			return;

		if (Battle.BATTLE == null)
			return;

		if (Battle.Replay)
			return;
			
		if (m_SelectWaitSolData != null)
		{
			// When the battle clears the batch's soldier id, the selection and its check mark are
			// dropped so a new selection can start.
			if (Battle.BATTLE.BattleBatch.m_SolID == 0)
			{
				m_SelectWaitSolData.Check.Visible = false;
				m_SelectWaitSolData = null;

				m_itLastClickSolItem = null;
			}
		}			
		
		// Starting a drag and handling the drop run only during the local player's turn.
		if (Battle.BATTLE.CurrentTurnAlly != Battle.BATTLE.MyAlly)
			return;
		
		if (m_SelectWaitSolData == null)
		{
			// A drag can begin only when nothing is selected. DragSolidierCall then validates the
			// slot and starts loading the model.
			m_SelectWaitSolData = GetDragBattleWaitSolData();
			if (m_SelectWaitSolData != null)
			{
				DragSolidierCall(m_SelectWaitSolData.Soldier);
			}
		}

		// Releasing the button resets the hold timer. If a model is being dragged and the button
		// is released over any form, the placement is cancelled and the requested order is
		// cleared.
		if (NkInputManager.GetMouseButtonUp(0))
		{
			m_MouseDownTime = 0.0f;

			if (null != Battle.BATTLE.BattleBatch.m_goChar)
			{
				if (NrTSingleton<FormsManager>.Instance.IsMouseOverForm() == true)
				{
					Battle.BATTLE.BattleBatch.Init();
					Battle.BATTLE.REQUEST_ORDER = eBATTLE_ORDER._MIN;
				}
			}
		}
		base.Update();
	}

	/// <summary>
	/// Refuses silently during replays, with no battle, or outside a running colosseum room. The
	/// remaining checks run in order: already called this turn, not my turn, call limit reached.
	/// The first one that fails sets the message and overrides the first-turn message, which
	/// applies only when none of them fails.
	/// </summary>
	private bool IsCanSolSummons(bool bIsOutputNotify)
	{
		if (Battle.Replay)
			return false;

		if (AvaliableManager.IsNullptr(Battle.BATTLE))
			return false;

		if (Battle.BATTLE.BattleRoomtype != eBATTLE_ROOMTYPE.NEWCOLOSSEUM_PLAYING)
			return false;

		string strOutputNotify = string.Empty;

		byte ui8MaxSelectSlotCount = (byte)NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.GAME_BATTLE_SOLDIER_CALL_MAX_COUNT);

		if (m_bIsFirstTurnSummonLimit == true)
		{
			strOutputNotify = "1212";
		}

		if (m_i32ChangeSoldierTurn == Battle.BATTLE.m_nTurnCount)
		{
			strOutputNotify = "1094";
		}
		else if (Battle.BATTLE.MyAlly != Battle.BATTLE.CurrentTurnAlly)
		{
			strOutputNotify = "1103";
		}		
		else if (m_ui8SoldierCallCount >= ui8MaxSelectSlotCount)
		{
			strOutputNotify = "1101";
		}

		// If any message is set, the summon is refused, whether or not the message is shown.
		if (string.Empty != strOutputNotify)
		{
			if (bIsOutputNotify == true)
			{
				Main_UI_SystemMessage.ClearText();
				Main_UI_SystemMessage.ADDMessage(
				                                 NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(
				                                                                                    strOutputNotify),
				                                 SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// Builds a rect whose corner is the control's world position and whose size is its box
	/// collider, and negates y on both the rect and the mouse so the area runs downward. For
	/// example, a control at (10, 5) with size (4, 3) covers y from -5 to -2, so a mouse at y 3
	/// (-3) is inside. Controls without a BoxCollider never match.
	/// </summary>
	private bool IsInsideControl(AutoSpriteControlBase Control)
	{
		Vector3 vControlPos = Control.transform.position;

		BoxCollider BoxColl = Control.collider as BoxCollider;
		if (null == BoxColl)
			return false;

		Rect rControlArea = new Rect();
		rControlArea.x = vControlPos.x;
		rControlArea.y = (-vControlPos.y);
		rControlArea.width = BoxColl.size.x;
		rControlArea.height = BoxColl.size.y;

		Vector2 vMosuePos = GetMouseRay(m_UICamera).origin;
		vMosuePos.y = (-vMosuePos.y);

		if (true == rControlArea.Contains(vMosuePos))
			return true;

		return false;
	}

	private Battle_NewColosseumWaitSolData GetDragBattleWaitSolData()
	{
		// The result is kept as int, so a negative difference stays below zero and ends the
		// search.
		int ui8ShowMaxWaitSolCount = m_WaitSolDataArr.Length - m_ui8SoldierCallCount - 1;

		// Zero or less returns null; for example, 5 slots and 4 calls give 0.
		if (0 >= ui8ShowMaxWaitSolCount)
			return null;

		if (m_SelectWaitSolData != null)
			return null;

		// Called soldiers are moved to the end of the array, so only the front is scanned: with 5
		// slots and 2 calls, indexes 0 to 2.
		for (int i = 0; i <= ui8ShowMaxWaitSolCount; ++i)
		{
			// Because of &&, GetMouseDownTime runs only while the mouse is over a slot, so the
			// hold time grows only then. Holding for 0.05 seconds turns the press into a drag.
			if (true == IsInsideControl(m_WaitSolDataArr[i].Soldier) &&
				0.05f <= GetMouseDownTime())
			{
				return m_WaitSolDataArr[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Uses the costume bundle when one is set, otherwise the kind's own bundle, under
	/// "Char/Player/" for general-attribute kinds and "char/" otherwise. It scales the next pooled
	/// placeholder by GetScale()/10 (15 gives 1.5), makes it BattleBatch's dragged object and
	/// requests the bundle, whose callback receives BattleBatch. Nothing happens for an unknown
	/// kind or once every placeholder is used.
	/// </summary>
	private void SetMakeSol(long i64SolID, int i32CharKind, int i32CostumeUnique)
	{
		string strCostumeBundlePath = string.Empty;
		if (0 != i32CostumeUnique)
		{
			strCostumeBundlePath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeBundlePath(i32CostumeUnique);
		}

		NrCharKindInfo kCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i32CharKind);
		if (kCharKindInfo == null)
		{
			return;
		}

		string strAddCharPath = string.Empty;
		string strAddCharName = kCharKindInfo.GetBundlePath();
		if (kCharKindInfo.IsATB(1L, CHARKIND_INFO.eATB_IDX.ATB_GENERAL))
		{
			if (null != strCostumeBundlePath && !string.IsNullOrEmpty(strCostumeBundlePath.ToString()))
			{
				strAddCharName = strCostumeBundlePath.ToString();	  
			}

			strAddCharPath = "Char/Player/" + strAddCharName;
		}
		else
		{
			if (null != strCostumeBundlePath && !string.IsNullOrEmpty(strCostumeBundlePath.ToString()))
			{
				strAddCharName = strCostumeBundlePath.ToString();	  
			}

			strAddCharPath = "char/" + strAddCharName;
		}

		float fAddScale = kCharKindInfo.GetScale() / 10.0f;
		fAddScale *= 1.0f;

		byte ui8MaxWaitSolCount = (byte)NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.GAME_BATTLE_SOLDIER_CALL_MAX_COUNT);

		if (null != m_SolDummyBatchRoot &&
			ui8MaxWaitSolCount > m_SolDummyBatchRootCount)
		{
			// The placeholder is renamed to the soldier id and moved under the battle-scene root.
			m_SolDummyBatchRoot[m_SolDummyBatchRootCount].name = i64SolID.ToString();
			m_SolDummyBatchRoot[m_SolDummyBatchRootCount].transform.parent = m_SolBatchRoot.transform;
			m_SolDummyBatchRoot[m_SolDummyBatchRootCount].transform.localScale = new Vector3(fAddScale, fAddScale, fAddScale);

			Battle.BATTLE.BattleBatch.m_goChar = m_SolDummyBatchRoot[m_SolDummyBatchRootCount];
			Battle.BATTLE.BattleBatch.m_SolID = i64SolID;
			NrTSingleton<NkBundleCallBack>.Instance.RequestBundleCallBackRunTime(strAddCharPath,
				 NkBundleCallBack.NPCBundleStackName,
				 LoadSupportCharFromUI,
				 Battle.BATTLE.BattleBatch);

			// The counter only advances inside the bound check, so it never passes the maximum.
			++m_SolDummyBatchRootCount;
		}
	}

	private Ray GetMouseRay(Camera SelectCamera)
	{
		if (null == SelectCamera)
			return new Ray();

		Ray ResultRay = new Ray();
		ResultRay = SelectCamera.ScreenPointToRay(NkInputManager.mousePosition);

		return ResultRay;
	}

	private float GetMouseDownTime()
	{
		// Frame time is added on every call while the button is held, so the total depends on how
		// often this is called.
		if (NkInputManager.GetMouseButton(0))
		{
			m_MouseDownTime += Time.deltaTime;
		}
			
		return m_MouseDownTime;
	}

	public void SetWaitSolList(NEWCOLOSSEUM_BATTLE_WAIT_SOL_DATA WaitSolData)
	{
		// Ten packet entries are read. SetWaitSolData skips entries whose kind is empty and
		// indexes past the slot array.
		for (byte ui8DataIndex = 0; ui8DataIndex < 10; ++ui8DataIndex)
		{
			SetWaitSolData(ui8DataIndex, WaitSolData);
		}
	}

	private void SetSoldierCallCount(byte ui8CallCount)
	{
		string strCallCount = string.Empty;
		// Fills "count1" and "count2" in interface text "603" with the calls made and the allowed
		// maximum.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCallCount, 
		                                                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603"),
		                                                  "count1", ui8CallCount,
		                                                  "count2", NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.GAME_BATTLE_SOLDIER_CALL_MAX_COUNT));
		m_lbCallCount.Text = strCallCount;
	}

	private void SetWaitSolData(byte ui8Index, NEWCOLOSSEUM_BATTLE_WAIT_SOL_DATA WaitSolData)
	{
		// Slots whose base kind is zero or negative are left untouched.
		if (0 >= WaitSolData.i32BaseCharKind[ui8Index])
			return;

		if (ui8Index >= m_WaitSolDataArr.Length)
			return;

		NkListSolInfo kSolInfoData = new NkListSolInfo();
		kSolInfoData.ShowCombat = false;
		kSolInfoData.ShowGrade = false;
		kSolInfoData.SolGrade = -1;
		kSolInfoData.SolCharKind = WaitSolData.i32BaseCharKind[ui8Index];
		// A non-negative costume id is used as it is. A negative one is used negated only in
		// replays (-37 becomes 37); otherwise the slot keeps its previous CostumeUnique and shows
		// no costume portrait.
		if (0 <= WaitSolData.i64CostumeUnique[ui8Index])
		{
			kSolInfoData.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(
				(int)WaitSolData.i64CostumeUnique[ui8Index]);
			m_WaitSolDataArr[ui8Index].CostumeUnique = WaitSolData.i64CostumeUnique[ui8Index];
		}
		else
		{
			if (Battle.Replay)
			{
				kSolInfoData.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(
					(int)(-WaitSolData.i64CostumeUnique[ui8Index]));
				m_WaitSolDataArr[ui8Index].CostumeUnique = (int)(-WaitSolData.i64CostumeUnique[ui8Index]);
			}
		}

		m_WaitSolDataArr[ui8Index].Soldier.SetSolImageTexure(eCharImageType.WINDOW, kSolInfoData, false);
		

		m_WaitSolDataArr[ui8Index].Soldier.AddValueChangedDelegate(OnClickSoldier);
		// Soldier.Data holds the slot index that the click and drag handlers read back;
		// RepositionWaitSolItem keeps it equal to Index.
		m_WaitSolDataArr[ui8Index].Soldier.Data = ui8Index;

		m_WaitSolDataArr[ui8Index].Index = ui8Index;
		m_WaitSolDataArr[ui8Index].SolID = WaitSolData.i64SolID[ui8Index];
		m_WaitSolDataArr[ui8Index].BaseCharKind = WaitSolData.i32BaseCharKind[ui8Index];
		m_WaitSolDataArr[ui8Index].DemiGodCharKind = WaitSolData.i32DemiGodCharKind[ui8Index];

		// A demigod kind of 0 gets the event-soldier frame; any other value gets the demigod
		// frame.
		if (WaitSolData.i32DemiGodCharKind[ui8Index] == 0)
		{
			m_WaitSolDataArr[ui8Index].Background.SetTexture("Win_I_EventSol");
		}
		else
		{
			m_WaitSolDataArr[ui8Index].Background.SetTexture("Win_I_DemigodFrame");
		}

		UIBaseInfoLoader kLoader = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(WaitSolData.i32DemiGodCharKind[ui8Index]);
		if (kLoader != null)
		{
			m_WaitSolDataArr[ui8Index].DemiGodIcon.SetTexture(kLoader);
		}
	}

	private Battle_NewColosseumWaitSolData FindWaitSolData(long i64SolID)
	{
		// Linear search by SolID, returning the first match or null.
		for (int i = 0; i < m_WaitSolDataArr.Length; ++i)
		{
			if (i64SolID == m_WaitSolDataArr[i].SolID)
				return m_WaitSolDataArr[i];
		}

		return null;
	}

	private bool RepositionWaitSolItem(long i64SolID)
	{
		Battle_NewColosseumWaitSolData kWaitSolData = FindWaitSolData(i64SolID);
		if (AvaliableManager.IsNullptr(kWaitSolData))
			return false;

		// Index of the last slot still listed before this call is counted.
		byte ui8WaitSolCount = (byte)(m_WaitSolDataArr.Length - m_ui8SoldierCallCount - 1);

		if (0 >= ui8WaitSolCount)
			return false;

		// Walking from the end back to the called slot, each later slot takes its predecessor's
		// position, read before the predecessor itself moves. With 5 slots, no earlier calls and
		// slot 1 called, slots 4, 3 and 2 take the positions of 3, 2 and 1.
		for (byte ui8Index = ui8WaitSolCount; ui8Index > kWaitSolData.Index; --ui8Index)
		{
			Vector3 kPosition = m_WaitSolDataArr[ui8Index - 1].GetPosition();
			m_WaitSolDataArr[ui8Index].SetPosition(kPosition);
		}

		// The called entry is then swapped step by step to the end. Each entry moved forward has
		// Index and Soldier.Data lowered by one to match its new place; in the example, the others
		// end at 1 to 3 and the called entry at 4.
		for (byte ui8Index = kWaitSolData.Index; ui8Index < ui8WaitSolCount; ++ui8Index)
		{
			Battle_NewColosseumWaitSolData kWaitSolInfo = m_WaitSolDataArr[ui8Index];
			m_WaitSolDataArr[ui8Index] = m_WaitSolDataArr[ui8Index + 1];
			m_WaitSolDataArr[ui8Index + 1] = kWaitSolInfo;

			byte ui8WaitSolDataIndex = (byte)(m_WaitSolDataArr[ui8Index].Index - 1);
			m_WaitSolDataArr[ui8Index].Index = ui8WaitSolDataIndex;
			m_WaitSolDataArr[ui8Index].Soldier.Data = ui8WaitSolDataIndex;
		}
		// The called entry, now last, is hidden.
		m_WaitSolDataArr[ui8WaitSolCount].Background.Visible = false;
		m_WaitSolDataArr[ui8WaitSolCount].DemiGodIcon.Visible = false;

		return true;
	}

	private void OnClickSoldier(IUIObject Obj)
	{
		if (false == IsCanSolSummons(true))
			return;		

		// Any allowed click first clears a pending placement.
		Battle.BATTLE.BattleBatch.Init();
		Battle.BATTLE.REQUEST_ORDER = eBATTLE_ORDER._MIN;

		if (m_SelectWaitSolData != null)
		{
			m_SelectWaitSolData.Check.Visible = false;
		}

		ItemTexture pkTexture = AvaliableManager.GetObject<ItemTexture>(Obj);
		// Clicking the slot clicked last cancels the selection. Any other slot gets the check
		// mark, becomes the selection and requests SOLDIER_CALL without a drag model.
		if (pkTexture == m_itLastClickSolItem)
		{
			m_itLastClickSolItem = null;
			return;
		}
		m_itLastClickSolItem = pkTexture;

		byte ui8Index = AvaliableManager.GetObject<byte>(Obj.Data);
		m_WaitSolDataArr[ui8Index].Check.Visible = true;

		m_SelectWaitSolData = m_WaitSolDataArr[ui8Index];
		Battle.BATTLE.BattleBatch.m_SolID = m_WaitSolDataArr[ui8Index].SolID;
		Battle.BATTLE.REQUEST_ORDER = PROTOCOL.GAME.eBATTLE_ORDER.SOLDIER_CALL;
	}

	private void OnClickCover(IUIObject Obj)
	{
		IsCanSolSummons(true);
	}

	private void DragSolidierCall(IUIObject Obj)
	{
		if (false == IsCanSolSummons(true))
			return;

		int i32MaxWaitSolCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.TUTORIAL_GAME_BATTLE_WAIT_SOL_COUNT);
		if (-1 == i32MaxWaitSolCount)
			i32MaxWaitSolCount = 0;

		byte ui8Index = AvaliableManager.GetObject<byte>(Obj.Data);
		// The slot index must be below the slot count, and the soldier id and kind must be
		// non-zero.
		if (0 > ui8Index || i32MaxWaitSolCount <= ui8Index)
			return;

		long i64SolID = m_WaitSolDataArr[ui8Index].SolID;
		if (0 == i64SolID)
			return;

		int i32CharKind = m_WaitSolDataArr[ui8Index].BaseCharKind;
		if (0 == i32CharKind)
			return;

		int i32CostumeUnique = (int)m_WaitSolDataArr[ui8Index].CostumeUnique;		

		// Only positive ids must belong to the local character's soldiers; negative ids skip this
		// check.
		if (0 < m_WaitSolDataArr[ui8Index].SolID)
		{
			NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (kMyCharInfo == null)
				return;

			NkSoldierInfo kSoldierInfo = kMyCharInfo.GetSoldierInfoBySolID(i64SolID);
			if (kSoldierInfo == null)
				return;
		}
			
		SetMakeSol(i64SolID, i32CharKind, i32CostumeUnique);
		Battle.BATTLE.BattleBatch.m_SolID = i64SolID;
		Battle.BATTLE.REQUEST_ORDER = PROTOCOL.GAME.eBATTLE_ORDER.SOLDIER_CALL;

		m_WaitSolDataArr[ui8Index].Check.Visible = true;		
	}

	private void LoadSupportCharFromUI(ref TsBundle.IDownloadedItem wItem, object obj)
	{
		// Handles the bundle load requested by SetMakeSol, attaching the model to the placeholder
		// held in BattleBatch.
		if (wItem.isCanceled)
			return;

		if (!wItem.canAccessAssetBundle)
			return;

		if (null == obj)
			return;

		BattleBatchCharInfo kBatchInfo = obj as BattleBatchCharInfo;
		if (null == kBatchInfo)
			return;

		GameObject goAddChar = kBatchInfo.m_goChar;
		if (goAddChar == null)
			return;

		TsPositionFollowerTerrain kTPFT = goAddChar.GetComponent<TsPositionFollowerTerrain>();
		if (kTPFT == null)
		{
			kTPFT = goAddChar.AddComponent<TsPositionFollowerTerrain>();
			kTPFT.enabled = true;
		}

		GameObject goCharObj = wItem.mainAsset as GameObject;
		GameObject goAddCharObj = UnityEngine.Object.Instantiate(goCharObj) as GameObject;
		// The prefab's own local scale is saved and restored after parenting, because setting a
		// parent keeps the world scale and changes localScale.
		Vector3 localScale = goAddCharObj.transform.localScale;

		if (NrTSingleton<NrPlatform>.Instance.IsMobile &&
			NrTSingleton<NrPlatform>.Instance.IsEditor)
		{
			NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref goAddCharObj);
		}

		goAddCharObj.transform.parent = goAddChar.transform;
		goAddCharObj.transform.localPosition = Vector3.zero;
		goAddCharObj.transform.localScale = localScale;
		if (Battle.BATTLE.MyAlly == eBATTLE_ALLY.RIGHT)
		{
			// Models for the right-side ally are turned to face the other way.
			goAddCharObj.transform.forward = -goAddCharObj.transform.forward;
		}

		var animation = goAddCharObj.GetComponentInChildren<UnityEngine.Animation>();
		if (animation != null)
		{
			// Plays the battle stand clip if present, otherwise the first clip whose name contains
			// "bstay1".
			if (animation.GetClip(eCharAnimationType.STAND_BATTLE.ToString().ToLower()) != null)
			{
				animation.Play(eCharAnimationType.STAND_BATTLE.ToString().ToLower());
			}
			else
			{
				foreach (AnimationState state in animation)
				{
					if (state.clip.name.Contains("bstay1"))
					{
						animation.Play(state.clip.name);
						break;
					}
				}
			}
		}

		// If the selection was cleared while loading, or the button was released before loading
		// finished, the placement is reset. Only a drag that is still held plays the pick-up
		// sound.
		if (kBatchInfo.m_SolID == 0)
		{
			kBatchInfo.Init();
		}
		else
		{
			if (false != Input.GetMouseButton(0))
			{
				TsAudioManager.Instance.AudioContainer.RequestAudioClip(
					"UI_SFX",
					"PLUNDER",
					"HERO-OUT",
					NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
			}
			else
			{
				kBatchInfo.Init();
			}
		}
	}

	public void ReceiveActionTurnChange()
	{
		if (Battle.Replay)
			return;

		if (AvaliableManager.IsNullptr(Battle.BATTLE))
			return;

		// 주인공을 선택해 놨다면 선택해제
		if (0 != Battle.BATTLE.BattleBatch.GetSolID())
			Battle.BATTLE.BattleBatch.Init();

		// The cover is shown exactly when a summon is not allowed, and no message is output here.
		m_dtSoldierCover.Visible = !IsCanSolSummons(false);
	}

	public void ReceiveSoldierCall(long i64SolID)
	{
		// Called on server confirmation; an id found in no slot changes nothing.
		if (false == RepositionWaitSolItem(i64SolID))
			return;

		if (!Battle.Replay)
		{
			m_dtSoldierCover.Visible = true;
		}

		SetSoldierCallCount(++m_ui8SoldierCallCount);

		// Recording the turn blocks another summon until m_nTurnCount changes.
		m_i32ChangeSoldierTurn = Battle.BATTLE.m_nTurnCount;
	}

	public void RequestSoldierCall(long i64SolID, int i32GridePos = -1)
	{		
		GS_NEWCOLOSSEUM_SOLDIER_CALL_REQ kSoldierCallData = new GS_NEWCOLOSSEUM_SOLDIER_CALL_REQ();
		kSoldierCallData.i64SolID = i64SolID;
		// i32GridePos is -1 unless the caller passes a position.
		kSoldierCallData.i32GridePos = i32GridePos;
		
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_SOLDIER_CALL_REQ, kSoldierCallData);
	}
	#endregion
}
