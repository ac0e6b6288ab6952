/*
 * Shows the arena lineup of the player's own soldiers as one slot per attack order, and lets
 * battle code mark each slot's state. SetComponent binds the per-slot controls and builds one
 * effect container per slot, then Initialize fills the slots from the character's current arena
 * batch. After that, callers look slots up by character kind to show or hide several things: the
 * active-skill effect, the finished, dead and stunned overlays, and the attack-target number.
 * m_i32SelectBatchIndex holds the slot whose effect is currently shown, and m_lstTargetBUID
 * gathers the battle IDs of characters marked as targets.
 */
using System;
using System.Collections.Generic;
using UnityForms;
using GAME;

public class Battle_Arena_BatchSolDlg : Form
{
	UnityForms.Label m_LB_PlayerName = null;
	/// <summary>
	/// One container GameObject per slot; the loaded emergency effect is reparented under it so the
	/// effect can be toggled through the container.
	/// </summary>
	protected UnityEngine.GameObject[] m_ActiveSolEffect = new UnityEngine.GameObject[GameDefine.ARNEA_BATCH_SOLDIER];
	Battle_BatchSolData[] BatchSolData = new Battle_BatchSolData[GameDefine.ARNEA_BATCH_SOLDIER];
	List<short> m_lstTargetBUID = new List<short>();
	/// <summary>
	/// Slot index whose active effect is on, or -1 when no slot is selected.
	/// </summary>
	int m_i32SelectBatchIndex = -1;


	public override void InitializeComponent ()
	{
		Form f = this;
		base.ShowSceneType = FormsManager.FORM_TYPE_MAIN;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll (ref f, "Battle/DLG_Arena_Battle_Active_SolList", G_ID.ARENA_BATTLE_ACTIVE_SOL_DLG, false);
	}
	
	public override void SetComponent ()
	{
		for (int i = 0; i < GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			BatchSolData[i] = new Battle_BatchSolData();
			// Layout control names are built with i+1, so slots are 1-based in the layout but
			// 0-based in these arrays.
			BatchSolData[i].m_DT_SolFrame = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("DT_SolFrame",(i+1).ToString()) ) as UnityForms.DrawTexture;
			BatchSolData[i].m_DT_SolImg = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("DT_SolImg",(i+1).ToString()) ) as UnityForms.DrawTexture;
			BatchSolData[i].m_IT_ActiveSol = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("IT_ActiveSol",(i+1).ToString()) ) as UnityForms.ItemTexture;
			BatchSolData[i].m_DT_FinishSol = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("DT_FinishSol",(i+1).ToString()) ) as UnityForms.DrawTexture;
			BatchSolData[i].m_DT_StunIconSol = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("DT_StunIconl",(i+1).ToString()) ) as UnityForms.DrawTexture;
			BatchSolData[i].m_DT_DieSol = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("DT_DieSol",(i+1).ToString()) ) as UnityForms.DrawTexture;
			BatchSolData[i].m_DT_DieMark = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("DT_DieMark",(i+1).ToString()) ) as UnityForms.DrawTexture;
			BatchSolData[i].m_DT_DemiGodIcon = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("DT_arena_demigod_icon",(i+1).ToString()) ) as UnityForms.DrawTexture;
			BatchSolData[i].m_BattleTarget = new Battle_Target();
			BatchSolData[i].m_BattleTarget.m_LB_AttackTarget = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("LB_AttackTarget",(i+1).ToString()) ) as UnityForms.Label;
			BatchSolData[i].m_BattleTarget.m_DT_AttackTarget = GetControl( NrTSingleton<UIDataManager>.Instance.GetString("DT_AttackTarget",(i+1).ToString()) ) as UnityForms.DrawTexture;
			// Target markers start hidden; SetAttackTarget shows them.
			BatchSolData[i].m_BattleTarget.m_LB_AttackTarget.Visible = false;
			BatchSolData[i].m_BattleTarget.m_DT_AttackTarget.Visible = false;

			BatchSolData[i].m_IT_ActiveSol.AddEffectLoadDelegate( OnActiveEffect );

			m_ActiveSolEffect[i] = new UnityEngine.GameObject("ActiveEffecet");
			m_ActiveSolEffect[i].transform.parent = InteractivePanel.transform;
			// The slot index i is passed as the effect parameter, and OnActiveEffect casts it back
			// to int to find the matching container.
			NrTSingleton<FormsManager>.Instance.AttachEffectKey("FX_UI_EMERGENCY" ,BatchSolData[i].m_IT_ActiveSol, BatchSolData[i].m_IT_ActiveSol.GetSize() , i );
		}

		m_LB_PlayerName = GetControl( "LB_PlayerName" ) as UnityForms.Label;

		// Anchors the dialog at the bottom-left: x is 0 and y is the screen height minus the
		// dialog height.
		SetLocation( 0 , (GUICamera.height - GetSizeY() ) );
		
		// Runs last, because it writes to the controls bound above.
		Initialize();

	}

	public override void Show()	
	{
		base.Show();
	}

	public override void OnClose()
	{
		for(int i=0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			// Destroying a container also destroys the effect that OnActiveEffect parented under
			// it.
			if(m_ActiveSolEffect[i] != null)
				UnityEngine.Object.Destroy( m_ActiveSolEffect[i] );
		}

		base.OnClose();
	}

	/// <summary>
	/// Fills slots in attack order and packs them, so slot i does not always equal attack order i.
	/// </summary>
	void Initialize()
	{
		NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (kMyInfo == null )
			return ;

		kMyInfo.RefreshArenaBatchSolData(); // 출전 설정 해준다.

		// The batch to show is chosen by the ARENA_BATCHINDEX character sub-data.
		GAME.ARENA_SOL_BATCH_DATA SolBatchData = kMyInfo.GetArenaBatchSolData((byte)kMyInfo.GetCharSubData (eCHAR_SUBDATA.ARENA_BATCHINDEX));
		// When there is no batch, nothing is filled and the player name label keeps its default
		// text.
		if(SolBatchData != null)
		{
			int i = 0;
			GAME.ARENA_SOLDATA SoldierData = null;

			for(int iAttackOrder = 0; iAttackOrder < GameDefine.ARNEA_BATCH_SOLDIER; ++iAttackOrder)
			{
				// Example: with soldiers at orders 0 and 2 only, order 0 goes to slot 0, order 2
				// goes to slot 1, and slot 2 is filled as empty below.
				SoldierData = GetArenaSolBatchData(SolBatchData , iAttackOrder);	

				if(SoldierData == null)
					continue;
				if(SoldierData.kSolData == null)
					continue;

				// A ui8UseSkill of 1 picks a different frame texture from every other value.
				if(SoldierData.ui8UseSkill==1)
				{
					BatchSolData[i].m_DT_SolFrame.SetTexture("Win_I_EventSol");
				}
				else
				{
					BatchSolData[i].m_DT_SolFrame.SetTexture("Win_T_ItemEmpty02");
				}

				
				string strFileName = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(SoldierData.kSolData);
				BatchSolData[i].m_DT_SolImg.SetTexture ( eCharImageType.SMALL
				                               		  , SoldierData.kSolData.GetCharKind ()
				                               		  , (int)SoldierData.kSolData.GetGrade()
				                               		  , strFileName);
				// Stored so the kind-based lookups below (SetActiveSol, SetDieSol and the others)
				// can find this slot.
				BatchSolData[i].m_i32CharKind = SoldierData.kSolData.GetCharKind ();
				
				UIBaseInfoLoader kLoader = NrTSingleton<DemigodManager>.Instance.Get_NatureUpdateIconTexture(SoldierData.kSolData);
				if(null == kLoader)
				{
					BatchSolData[i].m_DT_DemiGodIcon.Visible = false;
				}
				else
				{
					BatchSolData[i].m_DT_DemiGodIcon.SetTexture(kLoader);
				}
				
				++i;
			}

			// 남아있는 값을 채워주자
			for(int j = i; j < GameDefine.ARNEA_BATCH_SOLDIER; ++j)
			{
				// Slots left after the packed soldiers get the empty frame and a hidden portrait.
				BatchSolData[j].m_DT_SolFrame.SetTexture("Win_T_ItemEmpty02");
				BatchSolData[j].m_DT_SolImg.Visible = false;
			}

			// Resets every finished, dead and stun overlay before the battle starts.
			SetActiveClearSol();

			string lbString = string.Empty;
			// Fills the playername and servername parameters of interface text 4337 to build the
			// label text.
			NrTSingleton<CTextParser>.Instance.ReplaceParam ( ref lbString, new object[]{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface ("4337"),
				"playername",	NrTSingleton<NkCharManager>.Instance.GetCharName(),
				"servername",	kMyInfo.ArenaWorldName} );
			m_LB_PlayerName.SetText ( lbString );
		}
	}

	/// <summary>
	/// Returns the soldier whose ui8AttackOrder equals iAttackOrder, skipping entries with no
	/// kSolData; if several match, the last one scanned wins, and null comes back when none does.
	/// </summary>
	public GAME.ARENA_SOLDATA GetArenaSolBatchData(GAME.ARENA_SOL_BATCH_DATA SolBatchData , int iAttackOrder)
	{
		GAME.ARENA_SOLDATA SolData = null;

		// 순서가 같은 놈을 찾자 하드코딩 OTL
		for(int i = 0; i < GameDefine.ARNEA_BATCH_SOLDIER; ++i) {

			if(null == SolBatchData.SOLDIER_DATA[i].kSolData)
				continue;

			if(SolBatchData.SOLDIER_DATA[i].ui8AttackOrder == iAttackOrder) {

				SolData = SolBatchData.SOLDIER_DATA[i];
			}
		}

		return SolData;
	}

	public void OnActiveEffect( string effectKey, IUIObject control , UnityEngine.GameObject effect ,System.Object param)
	{
		// param is the slot index passed to AttachEffectKey in SetComponent.
		int iIndex = (int)param;
		if( m_ActiveSolEffect[iIndex] == null)
			return;

		effect.transform.parent = m_ActiveSolEffect[iIndex].transform;
		m_ActiveSolEffect[iIndex].name = "ActiveEffecet";
		// Effects start hidden; SetActiveSol turns a slot's container on.
		m_ActiveSolEffect[iIndex].SetActive(false);
	}
	
	// 액티브 스킬 사용을 하면 effect로 알려줌
	public bool GetActiveSol(int i32CharKind)
	{
		// Finds the first slot with this kind and returns true only if that slot is the current
		// selection; an unknown kind returns false.
		bool bEffect = false;
		for(int i = 0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			if( BatchSolData[i].m_i32CharKind == i32CharKind)
			{
				if(m_i32SelectBatchIndex == i)
				{
					bEffect = true;
				}
				break;
			}
		}

		return bEffect;
	}

	/// <summary>
	/// Turns on the matching slot's effect and clears its finished marker, turns off the previously
	/// selected slot's effect, then records the new selection.
	/// </summary>
	public void SetActiveSol(int i32CharKind)
	{
		for(int i = 0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			if( BatchSolData[i].m_i32CharKind == i32CharKind)
			{
				if(m_ActiveSolEffect[i] != null)
				{
					m_ActiveSolEffect[i].SetActive(true);
					SetActiveEndSol(i ,false);
					if(m_i32SelectBatchIndex >=0)
					{
						m_ActiveSolEffect[m_i32SelectBatchIndex].SetActive(false);
					}
					m_i32SelectBatchIndex = i;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Hides every slot's effect and marks the selected slot as finished. The selection index is
	/// kept, so GetActiveSol still reports it until SetTurnClearSol resets it.
	/// </summary>
	public void SetActiveEffetClear()
	{
		for(int i = 0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			m_ActiveSolEffect[i].SetActive(false);
		}

		if(m_i32SelectBatchIndex >=0)
		{
			SetActiveEndSol(m_i32SelectBatchIndex ,true);
		}
	}

	/// <summary>
	/// Toggles the finished overlay of one slot by index; negative indexes are ignored.
	/// </summary>
	public void SetActiveEndSol(int iIndex,bool bShow)
	{
		if(iIndex<0 || iIndex>GameDefine.ARNEA_BATCH_SOLDIER)
			return;

		BatchSolData[iIndex].m_DT_FinishSol.Visible = bShow;
	}

	/// <summary>
	/// Kinds of zero or below are ignored. Showing the death overlays also turns off the slot's
	/// active effect and stun icon.
	/// </summary>
	public void SetDieSol(int i32CharKind,bool bShow)
	{
		if(i32CharKind<=0)
			return;

		for(int i = 0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			if( BatchSolData[i].m_i32CharKind == i32CharKind)
			{
				BatchSolData[i].m_DT_DieSol.Visible = bShow;
				BatchSolData[i].m_DT_DieMark.Visible = bShow;

				if(bShow)
				{
					m_ActiveSolEffect[i].SetActive(false);
					BatchSolData[i].m_DT_StunIconSol.Visible = false;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Stun and fear each pick their own icon texture. Any other state keeps whatever icon texture
	/// was set before but still shows it. Hiding ignores the state.
	/// </summary>
	public void SetAbnormalSol(int i32CharKind,bool bShow,eBATTLE_CHARSTATEATB eATB)
	{
		if(i32CharKind<=0)
			return;

		for(int i = 0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			if( BatchSolData[i].m_i32CharKind == i32CharKind)
			{
				if(bShow)
				{
					switch(eATB)
					{
					case eBATTLE_CHARSTATEATB.eBATTLE_CHARSTATEATB_STUN:

						BatchSolData[i].m_DT_StunIconSol.SetTexture("Win_I_ArenaSkillIcon01");
						break;
					case eBATTLE_CHARSTATEATB.eBATTLE_CHARSTATEATB_FEAR:
						BatchSolData[i].m_DT_StunIconSol.SetTexture("Win_I_ArenaSkillIcon04");
						break;
					}
				}
				BatchSolData[i].m_DT_StunIconSol.Visible = bShow;



				break;
			}
		}
	}
	/// <summary>
	/// Hides the four status overlays on every slot but leaves the active effects as they are.
	/// </summary>
	public void SetActiveClearSol()
	{
		for(int i = 0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			BatchSolData[i].m_DT_FinishSol.Visible = false;
			BatchSolData[i].m_DT_DieSol.Visible = false;
			BatchSolData[i].m_DT_DieMark.Visible = false;
			BatchSolData[i].m_DT_StunIconSol.Visible = false;
		}

	}
	
	/// <summary>
	/// Ends a turn: every effect and finished marker is hidden and the selection goes back to -1.
	/// </summary>
	public void SetTurnClearSol()
	{
		for(int i = 0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			m_ActiveSolEffect[i].SetActive(false);
			SetActiveEndSol (i , false);
		}
		m_i32SelectBatchIndex = -1;
	}

	/// <summary>
	/// Shows the slot's target marker with index as its text and records the BUID of the player's
	/// own battle character of that kind. The marker is always shown, whatever bShow holds. Each
	/// BUID is stored only once.
	/// </summary>
	public void SetAttackTarget( int i32CharKind,bool bShow,int index)
	{
		if(i32CharKind<=0)
			return;

		for(int i = 0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			if( BatchSolData[i].m_i32CharKind == i32CharKind)
			{
				BatchSolData[i].m_BattleTarget.m_LB_AttackTarget.Visible = true;
				BatchSolData[i].m_BattleTarget.m_DT_AttackTarget.Visible = true;


				BatchSolData[i].m_BattleTarget.m_LB_AttackTarget.SetText(index.ToString());

				NkBattleChar kChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByKind_Ally( i32CharKind , eBATTLE_ALLY.BATTLE_ALLY_MY);
				if(kChar != null)
				{
					if(!m_lstTargetBUID.Contains( kChar.GetBUID() ))
					{
						m_lstTargetBUID.Add( kChar.GetBUID() );
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Finds the soldier by ID in the current batch and uses its attack order as the slot index. It
	/// swaps that slot's portrait to the new kind with grade 0 and no costume path, and stores the
	/// kind so that later kind lookups hit this slot.
	/// </summary>
	public void SetAdventSoldier( long i64SolID, int i32CharKind)
	{
		NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if( kMyInfo == null)
			return;

		GAME.ARENA_SOL_BATCH_DATA SolBatchData = kMyInfo.GetArenaBatchSolData((byte)kMyInfo.GetCharSubData ( eCHAR_SUBDATA.ARENA_BATCHINDEX ));
		if( SolBatchData == null)
			return;

		for(int i=0; i<GameDefine.ARNEA_BATCH_SOLDIER; ++i)
		{
			if( i64SolID != SolBatchData.SOLDIER_DATA[i].i64SolID)
				continue;

			byte index = SolBatchData.SOLDIER_DATA[i].ui8AttackOrder;

			if(0 > index || GameDefine.ARNEA_BATCH_SOLDIER <= index)
				continue;

			BatchSolData[ (int)index].m_DT_SolImg.SetTexture ( eCharImageType.SMALL
				                               		  , i32CharKind
				                               		  , 0
				                               		  , string.Empty);
			BatchSolData[ (int)index].m_i32CharKind = i32CharKind;
			break;
		}
	}

	/// <summary>
	/// True when SetAttackTarget has recorded this battle ID.
	/// </summary>
	public bool IsTargetChar(short _i16BUID)
	{
		return m_lstTargetBUID.Contains(_i16BUID);
	}
}
