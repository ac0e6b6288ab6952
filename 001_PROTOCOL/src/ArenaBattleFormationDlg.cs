/*
 * Shows the arena pre-battle screen that compares the player's selected deck with one opponent,
 * plays a versus effect, and then asks the server to start the fight. SetComponent binds the
 * controls, opens the formation slot dialog, starts the effect download and hides the animation
 * layers. SetData fills both sides. OnClickStart runs only after both SetData and the download
 * callback have set their flags. Update then drives the sequence: StartProduction shows the effect
 * layers, EndProduction slides the attack and defence backgrounds away, and RequestArenaStart
 * sends the start packet once the slide time has passed. OnReceiveBattleFailed rewinds the screen
 * so the player can press start again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;
using UnityForms;

public class ArenaBattleFormationDlg : Form
{
	/// <summary>
	/// Opponent data from the last SetData call. EndProduction reuses it to refresh the labels, and
	/// RequestArenaStart takes the defender's PersonID from it.
	/// </summary>
	private PROTOCOL.GAME.ARENA_MATCH_TARGET_INFO m_EnemyInfoData = null;

	private Button m_StartBtn;
	private DrawTexture m_SolSaveSlotDT;

	private DrawTexture m_DT_BlindBG;
	private DrawTexture m_DT_BlindMark;

	private DrawTexture m_AtkBackgroundDT;
	private DrawTexture m_DefBackgroundDT;

	private DrawTexture m_BattleEffectDT;
	private GameObject m_BattleEffect;
	private Animation m_BattleAniComp;
	/// <summary>
	/// Time, in realtimeSinceStartup seconds, after which Update may end the effect. Zero means no
	/// pending effect when there is no effect object.
	/// </summary>
	private float m_EndEffectStartTime;
	/// <summary>
	/// Time, in realtimeSinceStartup seconds, at which Update sends the start request. Zero means
	/// no request is pending.
	/// </summary>
	private float m_EndEffectEndTime;

	private bool m_isPracticeBattleMode;
	private bool m_isOneTargetBattleMode;

	/// <summary>
	/// When set, the opponent's name, record, point and buffed power are replaced by a single
	/// interface text, and the blind textures are shown.
	/// </summary>
	private bool m_isHighTarget = false;

	/// <summary>
	/// Set by SetData and required by OnClickStart.
	/// </summary>
	private bool m_bIsSetData = false;
	/// <summary>
	/// Set by DownloadBattleEffect, even when the asset is missing, and required by OnClickStart.
	/// </summary>
	private bool m_bIsSetEffect = false;

	/// <summary>
	/// Original background locations captured in SetComponent, so OnReceiveBattleFailed can put the
	/// backgrounds back after MoveLayerWithAni has slid them off.
	/// </summary>
	private Vector3 m_AtkBackgroundPos = Vector3.zero;
	private Vector3 m_DefBackgroundPos = Vector3.zero;

	private PlayerInfo m_MeInfo = new PlayerInfo();
	private PlayerInfo m_EnemyInfo = new PlayerInfo();
	private TargetInfo m_TargetInfo = new TargetInfo();

	private DlgData Data = new DlgData();

	class PlayerInfo
	{
		/// <summary>
		/// Control handles for one formation cell. Enemy cells leave NumSlotLB, NumSlotDT and
		/// FrameDT null.
		/// </summary>
		public class SoldierInfo
		{
			public Label PowerLB;
			public Label NumSlotLB;
			public DrawTexture PowerDT;
			public DrawTexture NumSlotDT;
			public DrawTexture FrameDT;
			public ItemTexture FaceIT;
		}

		public Label NameLB;
		public Label PointLB;
		public Label RecordLB;
		public Label TotalPowerLB;
		public DrawTexture GradeDT;
		public List<SoldierInfo> Soldiers = new List<SoldierInfo>();
		/// <summary>
		/// Pre-creates MAX_DEFENSE_SOLDIER_TABLE * 2 cells, so Soldiers can be indexed directly by
		/// a battle position.
		/// </summary>
		public PlayerInfo()
		{
			for (int i = 0; i < ArenaData.MAX_DEFENSE_SOLDIER_TABLE * 2; i++)
			{
				SoldierInfo Soldierinfo = new SoldierInfo();
				Soldiers.Add(Soldierinfo);
			}
		}
	}

	class TargetInfo
	{
		public Label WinPointLB;
		public Label LosePointLB;
		public DrawTexture PointDT;

		public TargetInfo()
		{
		}

		public void TargetInfoShow(bool bShow)
		{
			WinPointLB.Visible = bShow;
			LosePointLB.Visible = bShow;
			PointDT.Visible = bShow;
		}

		/// <summary>
		/// Shows the three controls and formats the win and lose point texts. strMsg is refilled
		/// through ref for the second text.
		/// </summary>
		public void TargetInfoSet(int i32WinPoint, int i32LosePoint)
		{
			TargetInfoShow(true);

			string strMsg = string.Empty;
			string textData;
			textData = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4215");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, textData, "point", i32WinPoint);
			WinPointLB.SetText(strMsg);

			textData = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4363");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, textData, "point", i32LosePoint);
			LosePointLB.SetText(strMsg);
		}
	}

	/// <summary>
	/// Layer numbers and tuning values. Layers ContentLayerMin to ContentLayerMax (0 to 6) hold
	/// normal content. CountLayer 7 holds the effect, and AtkLayer 8 and DefLayer 9 hold the
	/// sliding backgrounds, placed nearer the camera by their negative Z.
	/// </summary>
	class DlgData
	{
		public int ContentLayerMin = 0;
		public float CountLayerZ = -10.0f; public int ContentLayerMax = 6; public int CountLayer = 7;
		public float AtkLayerZ = -11.0f; public int AtkLayer = 8;
		public float DefLayerZ = -11.0f; public int DefLayer = 9;
		public float MoveTime = 1.0f;
		public float MoveAmount = 100.0f;
		/// <summary>
		/// Seconds the versus effect is kept on screen. SetBattleEffectInfo scales the animation
		/// speed so the clip fits this time.
		/// </summary>
		public float EffectRetentionTime = 3.0f;
	}

	public override void InitializeComponent()
	{
		Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Arena/DLG_Arena_BattleFormation", G_ID.ARENA_BATTLE_FORM_DLG, true);
	}

	/// <summary>
	/// Order matters here. The Init methods must bind the controls before anything touches them,
	/// and the background positions are read only after InitDrawTexture has fetched those textures.
	/// </summary>
	public override void SetComponent()
	{
		InitPlayerInfo();
		InitSoldierInfo();
		InitTargetInfo();
		InitButton();
		InitDrawTexture();

		LoadBattleFormationSlotDlg();
		RequestEffectBundle();

		// Layer Setting
		SetLayerZ(Data.CountLayer, Data.CountLayerZ);
		SetLayerZ(Data.AtkLayer, Data.AtkLayerZ);
		SetLayerZ(Data.DefLayer, Data.DefLayerZ);

		m_AtkBackgroundPos = m_AtkBackgroundDT.GetLocation();
		m_DefBackgroundPos = m_DefBackgroundDT.GetLocation();

		// Hides layers 7 to 9 so only the normal content shows until the start button is pressed.
		ReadyProduction();
		SetScreenCenter();
		ShowBlackBG(1.0f);
		if (null != BLACK_BG)
		{
			// Clears the click handler on the black background, so tapping it does nothing.
			BLACK_BG.SetValueChangedDelegate(null);
		}
	}

	/// <summary>
	/// Two phases are polled each frame. While IsEffectPlay reports true and m_EndEffectStartTime
	/// has passed, EndProduction runs. Example: StartProduction at t=10 with an effect sets the end
	/// time to 13, so EndProduction runs on the first frame after 13 once the clip has stopped.
	/// EndProduction then sets m_EndEffectEndTime, and the else branch fires once that passes.
	/// </summary>
	public override void Update()
	{
		if (IsEffectPlay())
		{
			if (m_EndEffectStartTime < Time.realtimeSinceStartup)
			{
				EndProduction();
			}
		}
		else
		{
			if (m_EndEffectEndTime != 0.0f)
			{
				if (m_EndEffectEndTime < Time.realtimeSinceStartup)
				{
					// Reset before sending so the start packet goes out only once per production.
					m_EndEffectEndTime = 0.0f;
					RequestArenaStart();
				}
			}
		}

		base.Update();
	}

	public override void OnClose()
	{
		if (null != m_BattleEffect)
		{
			GameObject.Destroy(m_BattleEffect);

			m_BattleAniComp = null;
		}

		// "(Clone)" is the suffix Unity adds to instantiated objects, so this looks for a copy of
		// the loading effect by its scene name and removes it if one is still present.
		GameObject loading = GameObject.Find("fx_vs_loading(Clone)");
		if (null != loading)
		{
			GameObject.Destroy(loading);
		}

		CloseBattleFormationSlotDlg();

		base.OnClose();
	}

	/// <summary>
	/// Hides every player cell before refilling, so slots left empty in the current deck do not
	/// keep the faces of a previous deck.
	/// </summary>
	public void SetUserSol()
	{
		ClearSoldierInfo(m_MeInfo.Soldiers);
		SetUserData();

		SetCombination();
	}

	/// <summary>
	/// In practice mode the isHighTarget argument is ignored and the previous m_isHighTarget value
	/// is kept. The call also stores the target on the player's character info and enables the
	/// start button.
	/// </summary>
	public void SetData(PROTOCOL.GAME.ARENA_MATCH_TARGET_INFO EnemyInfo, bool isOneTargetMode, bool isPracticeBattleMode, bool isHighTarget)
	{
		if (false == isPracticeBattleMode)
		{
			m_isHighTarget = isHighTarget;
		}

		m_isOneTargetBattleMode = isOneTargetMode;
		m_isPracticeBattleMode = isPracticeBattleMode;

		SetUserSol();
		SetEnemyData(EnemyInfo);

		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo != null)
		{
			myCharInfo.SetArena_TargetInfo(EnemyInfo);
		}

		m_bIsSetData = true;
		m_StartBtn.controlIsEnabled = true;
	}

	/// <summary>
	/// Undoes the production. It hides layers 7 to 9, returns both backgrounds to the positions
	/// saved in SetComponent, rewinds every animation state to its first frame, and switches the
	/// form back to popup mode.
	/// </summary>
	public void OnReceiveBattleFailed()
	{
		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
		ReadyProduction();
		m_AtkBackgroundDT.SetLocation(m_AtkBackgroundPos.x, m_AtkBackgroundPos.y, m_AtkBackgroundPos.z);
		m_DefBackgroundDT.SetLocation(m_DefBackgroundPos.x, m_DefBackgroundPos.y, m_DefBackgroundPos.z);
		if (null != m_BattleEffect && null != m_BattleAniComp)
		{
			foreach (AnimationState animationState in m_BattleAniComp)
			{
				animationState.normalizedTime = 0.0f;
			}
		}
		ShowSceneType = FormsManager.FORM_TYPE_POPUP;
	}

	/// <summary>
	/// Adds the slot area's local position to the panel's local position and flips the sign of Y in
	/// the returned vector.
	/// </summary>
	public Vector3 GetSlotDLGPos()
	{
		float PosX = m_SolSaveSlotDT.transform.localPosition.x + InteractivePanel.transform.localPosition.x;
		float PosY = m_SolSaveSlotDT.transform.localPosition.y + InteractivePanel.transform.localPosition.y;
		float PosZ = m_SolSaveSlotDT.transform.localPosition.z + InteractivePanel.transform.localPosition.z;

		Vector3 Pos = new Vector3(PosX, -PosY, PosZ);

		return Pos;
	}

	/// <summary>
	/// Fills the player side from the selected batch. Each deck entry's ui8Position picks the cell,
	/// and its attack order is shown 1-based, so order 0 displays "1". The total power sums the
	/// fight power of every entry whose char kind is above zero.
	/// </summary>
	private void SetUserData()
	{
		string strMsg = string.Empty;
		STRING_DIC_DATA stringData;

		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo != null)
		{
			stringData = NrTSingleton<NrTextMgr>.Instance.GetSTRINGDIC("4337");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, stringData.LTEXT, "playername", NrTSingleton<NkCharManager>.Instance.GetCharName(),
                                                                                                         "servername", myCharInfo.ArenaWorldName);
			m_MeInfo.NameLB.SetText(strMsg);

			int nWin = myCharInfo.Arena_WinCount;
			// Losses are derived as total minus wins. Example: 7 wins of 10 gives 3 losses and a
			// 70 rate, and 2 of 3 gives 66 because the cast to int truncates 66.67.
			int nLose = myCharInfo.Arena_TotalCount - nWin;

			float fWinRate = 0.0f;
			if (myCharInfo.Arena_TotalCount != 0)
			{
				fWinRate = ((float)nWin / (float)myCharInfo.Arena_TotalCount);
				fWinRate *= 100.0f;
			}

			stringData = NrTSingleton<NrTextMgr>.Instance.GetSTRINGDIC("4210");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, stringData.LTEXT, "count1", nWin, "count2", nLose, "count3", (int)fWinRate);
			m_MeInfo.RecordLB.SetText(strMsg);

			int TotalArenaPoint = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(myCharInfo.Arena_Point);
			// This local Data shadows the DlgData field of the same name for the rest of the
			// method.
			ARENA_RANK_DATA Data = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Arena_Grade);

			stringData = NrTSingleton<NrTextMgr>.Instance.GetSTRINGDIC("4209");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, stringData.LTEXT, "userpoint", TotalArenaPoint);
			m_MeInfo.PointLB.SetText(strMsg);

			m_MeInfo.GradeDT = GetControl("DT_UserGrade") as DrawTexture;
			m_MeInfo.GradeDT.SetTexture(Data.RESOURCE);

			// Resets every cell to the plain frame first, so only entries with ui8UseSkill == 1
			// end up with the skill frame.
			foreach (PlayerInfo.SoldierInfo SoldierInfo in m_MeInfo.Soldiers)
			{
				SoldierInfo.FrameDT.SetTexture("Win_I_SolGridFrame02");
			}

			byte ArenaSelectBatchIndex = myCharInfo.ArenaSelectBatchIndex;
			Dictionary<ARENA_SOLDATA, NkSoldierInfo> 		dicSolInfo 	= GetMeArenaSolInfoDic(ArenaSelectBatchIndex);
			long totalPower = 0;
			foreach (KeyValuePair<ARENA_SOLDATA, NkSoldierInfo> pair in dicSolInfo)
			{
				ARENA_SOLDATA nArenaSolData = pair.Key;
				NkSoldierInfo pSolInfo		= pair.Value;

				int nCharKind = pSolInfo.GetCharKind();

				if (0 >= nCharKind) continue;

				totalPower += pSolInfo.GetFightPower();

				PlayerInfo.SoldierInfo SoldierInfo = m_MeInfo.Soldiers[(int)nArenaSolData.ui8Position];

				SoldierInfo.NumSlotLB.Text = (nArenaSolData.ui8AttackOrder + 1).ToString();
				SoldierInfo.NumSlotLB.Visible = true;
				SoldierInfo.NumSlotDT.Visible = true;

				SoldierInfo.PowerLB.Text = ANNUALIZED.Convert(pSolInfo.GetFightPower());
				SoldierInfo.PowerLB.Visible = true;
				SoldierInfo.PowerDT.Visible = true;

				NkListSolInfo solInfo = new NkListSolInfo();
				solInfo.ShowGrade = false;
				solInfo.ShowLevel = false;
				solInfo.SolCharKind = nCharKind;
				solInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(pSolInfo);

				SoldierInfo.FaceIT.SetSolImageTexure(eCharImageType.SMALL, solInfo);
				SoldierInfo.FaceIT.Visible = true;

				if (nArenaSolData.ui8UseSkill == 1)
				{
					SoldierInfo.FrameDT.SetTexture("Win_I_SolGridFrameSkillOn");
				}
			}

			stringData = NrTSingleton<NrTextMgr>.Instance.GetSTRINGDIC("4235");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, stringData.LTEXT, "userpower", ANNUALIZED.Convert(totalPower));

			m_MeInfo.TotalPowerLB.SetText(strMsg);
		}
	}

	/// <summary>
	/// Fills the opponent side from the match packet. DefenseSolInfo entries with no char kind, or
	/// with a position outside the checked range, are skipped. Cells are cleared first, so skipped
	/// positions stay hidden.
	/// </summary>
	private void SetEnemyData(PROTOCOL.GAME.ARENA_MATCH_TARGET_INFO EnemyInfoData)
	{
		if (m_isHighTarget)
		{
			m_DT_BlindBG.Visible	= true;
			m_DT_BlindMark.Visible	= true;
		}
		else
		{
			m_DT_BlindBG.Visible	= false;
			m_DT_BlindMark.Visible	= false;
		}
		
		ClearSoldierInfo(m_EnemyInfo.Soldiers);
		m_EnemyInfoData = EnemyInfoData;

		string strMsg = string.Empty;
		string resultMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("919");

		if (m_isHighTarget)
		{
			strMsg = resultMsg;
		}
		else
		{
			string textData = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4337");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, textData, "playername", TKString.NEWString(EnemyInfoData.Name), "servername", TKString.NEWString(EnemyInfoData.WorldName));
		}

		m_EnemyInfo.NameLB.SetText(strMsg);

		// With no buff, only the raw fight power is shown. Otherwise the power is scaled by
		// AttackBuff percent and picks one of two texts by the sign of the buff.
		if (EnemyInfoData.AttackBuff == 0)
		{
			string textData1 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4214");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, textData1, "enemypower", ANNUALIZED.Convert(EnemyInfoData.fightPower));
		}
		else
		{
			long nBuffFP = 0;
			// Example: power 10000 with buff 20 gives 10000 + 2000 = 12000, and buff -20 gives
			// 8000. The float product is truncated by the cast to long.
			nBuffFP = EnemyInfoData.fightPower + (long)(EnemyInfoData.fightPower * (EnemyInfoData.AttackBuff * 0.01f));

			if (m_isHighTarget)
			{
				// Zeroing the value makes the texts below show the hidden-value text from "919" in
				// place of a number.
				nBuffFP = 0;
			}
			// The text shows the buff as a magnitude, so -20 is displayed as 20, and the chosen
			// text key carries the sign.
			short nBuff = (EnemyInfoData.AttackBuff > 0) ? EnemyInfoData.AttackBuff : (short)(EnemyInfoData.AttackBuff * -1);
			if (EnemyInfoData.AttackBuff > 0)
			{
				string textData1 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4597");
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, textData1, "count1", (nBuffFP > 0) ? ANNUALIZED.Convert(nBuffFP) : resultMsg , "count2", nBuff);
			}
			else
			{
				string textData1 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4598");
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, textData1, "count1", (nBuffFP > 0) ? ANNUALIZED.Convert(nBuffFP) : resultMsg, "count2", nBuff);
			}
		}

		m_EnemyInfo.TotalPowerLB.SetText(strMsg);

		int nWin = EnemyInfoData.BattleWinCount;
		int nLose = EnemyInfoData.BattleCount - nWin;

		float fWinRate = 0.0f;
		if (EnemyInfoData.BattleCount != 0)
		{
			fWinRate = ((float)nWin / (float)EnemyInfoData.BattleCount);
			fWinRate *= 100.0f;
		}

		if (m_isHighTarget)
		{
			strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("919");
		}
		else
		{
			string textData = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4210");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, textData, "count1", nWin, "count2", nLose, "count3", (int)fWinRate);
		}

		m_EnemyInfo.RecordLB.SetText(strMsg);

		int enemyArenaPoint = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetUserArenaPoint(EnemyInfoData.Point);

		if (m_isHighTarget)
		{
			strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("919");
		}
		else
		{
			string textData = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4213");
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, textData, "enemypoint", enemyArenaPoint);
		}

		m_EnemyInfo.PointLB.SetText(strMsg);

		ARENA_RANK_DATA enemyArenaGrade = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(EnemyInfoData.Grade);
		if (enemyArenaGrade != null)
		{
			m_EnemyInfo.GradeDT.SetTexture(enemyArenaGrade.RESOURCE);
		}

		for (int i = 0; i < ArenaData.MAX_DEFENSE_SOLDIER_TABLE; i++)
		{
			if (0 >= EnemyInfoData.DefenseSolInfo[i].nCharKind) continue;
			if (0 > EnemyInfoData.DefenseSolInfo[i].nBattlePos || ArenaData.MAX_DEFENSE_SOLDIER_TABLE * 2 < EnemyInfoData.DefenseSolInfo[i].nBattlePos) continue;

			PlayerInfo.SoldierInfo SoldierInfo = m_EnemyInfo.Soldiers[(int)EnemyInfoData.DefenseSolInfo[i].nBattlePos];

			SoldierInfo.PowerLB.Text = ANNUALIZED.Convert(EnemyInfoData.DefenseSolInfo[i].nFightPower);
			SoldierInfo.PowerLB.Visible = true;
			SoldierInfo.PowerDT.Visible = true;

			NkListSolInfo solInfo = new NkListSolInfo();
			solInfo.ShowGrade = false;
			solInfo.ShowLevel = false;
			solInfo.SolCharKind = EnemyInfoData.DefenseSolInfo[i].nCharKind;
			solInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(EnemyInfoData.DefenseSolInfo[i].nCostumeUnique);

			SoldierInfo.FaceIT.SetSolImageTexure(eCharImageType.SMALL, solInfo);
			SoldierInfo.FaceIT.Visible = true;
		}

		// Win and lose points are shown only in one-target mode. Otherwise the three target
		// controls are hidden.
		if (m_isOneTargetBattleMode)
		{
			m_TargetInfo.TargetInfoSet(EnemyInfoData.WinPoint, EnemyInfoData.LosePoint);
		}
		else
		{
			m_TargetInfo.TargetInfoShow(false);
		}
	}

	/// <summary>
	/// Gathers the char kinds of the selected deck, asks the combination manager which combinations
	/// they qualify for, and shows the title of the one whose unique key matches the batch's
	/// COMBINATION_UNIQUE. The label is cleared first and stays empty if none matches. Only the
	/// first match is shown, prefixed with its state colour string.
	/// </summary>
	private void SetCombination()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo != null)
		{
			byte ArenaSelectBatchIndex = myCharInfo.ArenaSelectBatchIndex;

			ARENA_SOL_BATCH_DATA ArenaBatchSolData = myCharInfo.GetArenaBatchSolData(ArenaSelectBatchIndex);
			Dictionary<ARENA_SOLDATA, NkSoldierInfo> dicSolInfo	= GetMeArenaSolInfoDic(ArenaSelectBatchIndex);
			List<int> solUniqueList = new List<int>();

			foreach (KeyValuePair<ARENA_SOLDATA, NkSoldierInfo> pair in dicSolInfo)
			{
				NkSoldierInfo pSolInfo = pair.Value;
				solUniqueList.Add(pSolInfo.GetCharKind());
			}

			Dictionary<int, eSOLCOMBINATION_STATE> Combinationlist = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetServiceableCombinationDic(solUniqueList);

			Label labelCombination = GetControl("LB_Combination") as Label;
			labelCombination.SetText(string.Empty);

			SolCombinationInfo_Data CombinationData = null;
			foreach (KeyValuePair<int, eSOLCOMBINATION_STATE> pair in Combinationlist)
			{
				string textColor = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetTitleColorByState(pair.Value);
				CombinationData = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetSolCombinationDataByUniqeKey(pair.Key);

				if ((CombinationData != null) && (ArenaBatchSolData.COMBINATION_UNIQUE == CombinationData.m_nCombinationUnique))
				{
					string textKey = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetTextTitleKeyByUniqeKey(pair.Key);
					string textCombination = textColor + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(textKey);
					labelCombination.SetText(textCombination);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Opens the sibling slot dialog only if it is not already shown, so repeated calls do not load
	/// a second copy.
	/// </summary>
	private void LoadBattleFormationSlotDlg()
	{
		if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG))
		{
            ArenaBattleFormationSlotDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG) as ArenaBattleFormationSlotDlg;
			if (dlg != null)
			{
				dlg.Show();
			}
		}
	}

	private void CloseBattleFormationSlotDlg()
	{
		if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG))
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ARENA_BATTLE_FORMATION_SLOT_DLG);
		}
	}

	/// <summary>
	/// Merges the soldiers from the person info at index 1, skipping those with a SolID of 0 or
	/// less, with every entry of the ready list. The result is empty when either source is null.
	/// </summary>
	private List<NkSoldierInfo> GetMeSolInfoList()
	{
		List<NkSoldierInfo> solInfoList = new List<NkSoldierInfo>();
		NrPersonInfoUser pMyInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (null != pMyInfo)
		{
			NrSoldierList pSoldierList = pMyInfo.GetSoldierList();
			NkReadySolList pReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
			if (null != pSoldierList && null != pReadySolList)
			{
				foreach (NkSoldierInfo pSolInfo in pSoldierList.m_kSolInfo)
				{
					if (0 >= pSolInfo.GetSolID()) continue;
					solInfoList.Add(pSolInfo);
				}

				foreach (NkSoldierInfo pSolInfo in pReadySolList.GetList().Values)
				{
					solInfoList.Add(pSolInfo);
				}
			}
		}

		return solInfoList;
	}

	/// <summary>
	/// Linear search that returns the first soldier with a matching SolID. It returns null for a
	/// SolID of 0 or less, a null list, or no match.
	/// </summary>
	private NkSoldierInfo GetSolInfo(List<NkSoldierInfo> SolList, long SolID)
	{
		if (0 >= SolID || null == SolList) return (NkSoldierInfo)null;

		for (int i = 0; i < SolList.Count; ++i)
		{
			if (SolID == SolList[i].GetSolID())
			{
				return SolList[i];
			}
		}

		return (NkSoldierInfo)null;
	}

	/// <summary>
	/// Maps each usable entry of the batch to the owned soldier with its SolID. Entries with no
	/// SolID, a position outside the checked range, or no matching soldier are left out, so the
	/// dictionary may hold fewer entries than SOLDIER_DATA.
	/// </summary>
	private Dictionary<ARENA_SOLDATA, NkSoldierInfo> GetMeArenaSolInfoDic(byte BatchIndex)
	{
		Dictionary<ARENA_SOLDATA, NkSoldierInfo>	dicSolInfo	= new Dictionary<ARENA_SOLDATA, NkSoldierInfo>();
		NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null != pMyCharInfo)
		{
			ARENA_SOL_BATCH_DATA	ArenaBatchSolData	= pMyCharInfo.GetArenaBatchSolData(BatchIndex);

			if (null != ArenaBatchSolData)
			{
				List<NkSoldierInfo>	solInfoList = GetMeSolInfoList();

				if (null != solInfoList)
				{
					for (int i = 0; i < ArenaBatchSolData.SOLDIER_DATA.Length; ++i)
					{
						if (0 >= ArenaBatchSolData.SOLDIER_DATA[i].i64SolID) continue;
						if (0 > ArenaBatchSolData.SOLDIER_DATA[i].ui8Position || ArenaData.MAX_DEFENSE_SOLDIER_TABLE * 2 < ArenaBatchSolData.SOLDIER_DATA[i].ui8Position) continue;

						NkSoldierInfo pSolInfo	= GetSolInfo(solInfoList, ArenaBatchSolData.SOLDIER_DATA[i].i64SolID);

						if (null != pSolInfo)
						{
							dicSolInfo.Add(ArenaBatchSolData.SOLDIER_DATA[i], pSolInfo);
						}
					}
				}
			}
		}

		return dicSolInfo;
	}

	/// <summary>
	/// A deck counts as usable when any of the first MAX_DEFENSE_SOLDIER_TABLE entries of the
	/// selected batch has a nonzero SolID.
	/// </summary>
	private bool IsDeckAvaliable()
	{
		NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null == pMyCharInfo) return false;

		byte ArenaSelectBatchIndex = pMyCharInfo.ArenaSelectBatchIndex;

		ARENA_SOL_BATCH_DATA	ArenaBatchSolData	= pMyCharInfo.GetArenaBatchSolData(ArenaSelectBatchIndex);

		for (int i = 0; i < ArenaData.MAX_DEFENSE_SOLDIER_TABLE; ++i)
		{
			if (0 != ArenaBatchSolData.SOLDIER_DATA[i].i64SolID)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Sends the start request with the practice flag encoded as 1 or 0, the selected batch index,
	/// and the stored opponent's PersonID. SetData must have run first, or m_EnemyInfoData is still
	/// null.
	/// </summary>
	private void RequestArenaStart()
	{
		NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (null != pMyCharInfo)
		{
			GS_ARENA_START_REQ msg = new GS_ARENA_START_REQ();
			msg.i8PracticeBattleMode = ((m_isPracticeBattleMode == true) ? (byte)1 : (byte)0);
			msg.i8BatchIndex = pMyCharInfo.ArenaSelectBatchIndex;
			msg.i64DefensePersonID = m_EnemyInfoData.PersonID;

			PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ARENA_START_REQ, (object)msg);
		}
	}

	private void InitPlayerInfo()
	{
		m_MeInfo.NameLB = GetControl("LB_UserName") as Label;
		m_MeInfo.PointLB = GetControl("LB_UserPoint") as Label;
		m_MeInfo.RecordLB = GetControl("LB_UserRecord") as Label;
		m_MeInfo.TotalPowerLB = GetControl("LB_UserTotalPower") as Label;
		m_MeInfo.GradeDT = GetControl("DT_UserGrade") as DrawTexture;

		m_EnemyInfo.NameLB = GetControl("LB_EnemyName") as Label;
		m_EnemyInfo.PointLB = GetControl("LB_EnemyPoint") as Label;
		m_EnemyInfo.RecordLB = GetControl("LB_EnemyRecord") as Label;
		m_EnemyInfo.TotalPowerLB = GetControl("LB_EnemyTotalPower") as Label;
		m_EnemyInfo.GradeDT = GetControl("DT_EnemyGrade") as DrawTexture;
	}

	/// <summary>
	/// Binds the cell controls for both teams by formatted name, with two-digit team and cell
	/// numbers. For example, team index 1 and cell 0 give "IT_02SolFace_01". Number-slot and frame
	/// controls are bound only for the user team.
	/// </summary>
	private void InitSoldierInfo()
	{
		List<List<PlayerInfo.SoldierInfo>> SoldierInfoTable = new List<List<PlayerInfo.SoldierInfo>>();
		SoldierInfoTable.Insert((int)eARENA_TEAM_TYPE.ET_USER, m_MeInfo.Soldiers);
		SoldierInfoTable.Insert((int)eARENA_TEAM_TYPE.ET_ENEMY, m_EnemyInfo.Soldiers);

		for (int i = 0; i < SoldierInfoTable.Count; ++i)
		{
			List<PlayerInfo.SoldierInfo> SoldierInfo = SoldierInfoTable[i];

			int Index = 0;
			foreach (PlayerInfo.SoldierInfo Soldier in SoldierInfo)
			{
				if (i == (int)eARENA_TEAM_TYPE.ET_USER)
				{
					Soldier.NumSlotLB = GetControl(string.Format("LB_Num{0:D2}", Index + 1)) as Label;
					Soldier.NumSlotDT = GetControl(string.Format("DT_NumSlot{0:D2}", Index + 1)) as DrawTexture;
					Soldier.FrameDT = GetControl(string.Format("DT_{0:D2}BoxFrame_{1:D2}", (int)eARENA_TEAM_TYPE.ET_USER + 1, Index + 1)) as DrawTexture;
				}

				Soldier.FaceIT = GetControl(string.Format("IT_{0:D2}SolFace_{1:D2}", i + 1, Index + 1)) as ItemTexture;
				Soldier.PowerDT = GetControl(string.Format("DT_{0:D2}PowerBG{1:D2}", i + 1, Index + 1)) as DrawTexture;
				Soldier.PowerLB = GetControl(string.Format("LB_{0:D2}SolPower{1:D2}", i + 1, Index + 1)) as Label;

				Index++;
			}
		}

		ClearSoldierInfo(m_MeInfo.Soldiers);
		ClearSoldierInfo(m_EnemyInfo.Soldiers);
	}

	/// <summary>
	/// NumSlotLB and NumSlotDT are null-checked because enemy cells never bind them. FrameDT is
	/// left as it is.
	/// </summary>
	private void ClearSoldierInfo(List<PlayerInfo.SoldierInfo> SoldierInfoList)
	{
		foreach (PlayerInfo.SoldierInfo SoldierInfo in SoldierInfoList)
		{
			if (null != SoldierInfo.NumSlotLB)
			{
				SoldierInfo.NumSlotLB.Visible = false;
			}

			if (null != SoldierInfo.NumSlotDT)
			{
				SoldierInfo.NumSlotDT.Visible = false;
			}

			SoldierInfo.FaceIT.Visible = false;
			SoldierInfo.PowerDT.Visible = false;
			SoldierInfo.PowerLB.Visible = false;
		}
	}

	private void InitTargetInfo()
	{
		m_TargetInfo.PointDT = GetControl("DT_Point_BG") as DrawTexture;
		m_TargetInfo.WinPointLB = GetControl("LB_Winpoint") as Label;
		m_TargetInfo.LosePointLB = GetControl("LB_Losepoint") as Label;
	}

	/// <summary>
	/// The button starts disabled and is enabled by SetData.
	/// </summary>
	private void InitButton()
	{
		m_StartBtn = GetControl("Btn_Start") as Button;
		m_StartBtn.AddValueChangedDelegate(OnClickStart);
		m_StartBtn.controlIsEnabled = false;
	}

	/// <summary>
	/// The background textures load from bundles only when their controls exist. The other three
	/// controls are stored without a check.
	/// </summary>
	private void InitDrawTexture()
	{
		m_SolSaveSlotDT = GetControl("DT_SolSaveSlotArea") as DrawTexture;

		m_AtkBackgroundDT = GetControl("DT_AtkBG") as DrawTexture;
		if (null != m_AtkBackgroundDT)
		{
			m_AtkBackgroundDT.SetTextureFromBundle("ui/Arena/ArenaMatching_Atk");
		}

		m_DefBackgroundDT = GetControl("DT_DefBG") as DrawTexture;
		if (null != m_DefBackgroundDT)
		{
			m_DefBackgroundDT.SetTextureFromBundle("ui/Arena/ArenaMatching_Def");
		}

		m_BattleEffectDT = GetControl("DT_CountEffect") as DrawTexture;
		m_DT_BlindBG = GetControl("DT_BlindBG") as DrawTexture;
		m_DT_BlindMark = GetControl("DT_BlindMark") as DrawTexture;
	}

	/// <summary>
	/// Requires both the data and the effect callback to have arrived. It refuses when the current
	/// time falls between the arena finish time and the next open time, and when the deck has no
	/// soldier. StartProduction is skipped while an effect is already in progress.
	/// </summary>
	public void OnClickStart(IUIObject Obj)
	{
		if (false == m_bIsSetData) return;
		if (false == m_bIsSetEffect) return;

		DateTime curTime = PROTOCOL.PublicMethod.GetDueDate(PROTOCOL.PublicMethod.GetCurTime());
		if (curTime > ArenaMainDlg.GetArenaFinishTime()
			&& curTime < ArenaMainDlg.GetArenaOpenTime())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1068"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
			return;
		}

		if (false == IsDeckAvaliable())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("279"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
			return;
		}

		if (false == IsEffectPlay())
		{
			StartProduction();
			ShowSceneType = FormsManager.FORM_TYPE_MAIN;
		}
	}

	/// <summary>
	/// Builds a lower-cased bundle path for the versus effect and queues its download.
	/// DownloadBattleEffect receives the result.
	/// </summary>
	private void RequestEffectBundle()
	{
        string textureName = string.Format("Effect/Instant/fx_vs_loading{0}{1}", 
                                    NrTSingleton<UIDataManager>.Instance.AddFilePath,TsBundle.Option.extAsset).ToLower();

		TsBundle.WWWItem    wwwItem = TsBundle.Holder.TryGetOrCreateBundle(textureName, TsBundle.Option.IndependentFromStageStackName);

		wwwItem.SetItemType(TsBundle.ItemType.MAIN_ASSET);
		wwwItem.SetCallback(DownloadBattleEffect, null);

		TsBundle.Service    service = TsImmortal.bundleService;
		service.RequestDownloadCoroutine(wwwItem, TsBundle.DownGroup.UI, true);
	}

	/// <summary>
	/// Replaces any earlier effect instance with a fresh one. m_bIsSetEffect is set even when the
	/// asset is not a GameObject, so the start button still works, and the production then runs
	/// without an effect object.
	/// </summary>
	private void DownloadBattleEffect(TsBundle.IDownloadedItem wItem, object obj)
	{
		if (null == this) return;

		if (null != m_BattleEffect)
		{
			GameObject.Destroy(m_BattleEffect);
			m_BattleEffect = null;
		}

		GameObject effect = wItem.mainAsset as GameObject;

		if (null != effect)
		{
			SetBattleEffectInfo(effect);

			// The shader conversion runs only when the platform reports both mobile and editor.
			if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
			{
				NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_BattleEffect);
			}
		}

		m_bIsSetEffect = true;
	}

	/// <summary>
	/// Instantiates the effect inactive and places it at 50% of screen width and 42% of screen
	/// height, converted to UI space. It sets the UI layer on all children and parents the effect
	/// under the count effect texture, so it moves with that control.
	/// </summary>
	private void SetBattleEffectInfo(GameObject Effect)
	{
		if (null == Effect) return;

		m_BattleEffect = (GameObject)GameObject.Instantiate(Effect);
		if (null == m_BattleEffect) return;
		m_BattleEffect.SetActive(false);

		Vector2 vPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.42f);
		m_BattleEffect.transform.position = GetEffectUIPos(vPos);

		NkUtil.SetAllChildLayer(m_BattleEffect, GUICamera.UILayer);

		m_BattleEffect.transform.parent = m_BattleEffectDT.transform;

		// The Animation component is taken from the first child, so the prefab must have one
		// there.
		m_BattleAniComp = m_BattleEffect.transform.GetChild(0).GetComponent<Animation>();
		m_BattleAniComp.wrapMode = WrapMode.Once;

		foreach (AnimationState animationState in m_BattleAniComp)
		{
			// Speed is the clip length divided by the retention time, so a 6 second clip plays at
			// speed 2 and finishes in 3 seconds.
			animationState.speed = m_BattleAniComp.clip.length / Data.EffectRetentionTime;
			animationState.normalizedTime = 0.0f;
		}
	}

	private void ReadyProduction()
	{
		SetShowLayer(Data.CountLayer, false);
		SetShowLayer(Data.AtkLayer, false);
		SetShowLayer(Data.DefLayer, false);
	}

	/// <summary>
	/// Hides content layers 0 to 6 and shows the effect and background layers. Without an effect
	/// object the end time is set to now, so Update ends the production on a later frame without
	/// waiting.
	/// </summary>
	private void StartProduction()
	{
		for (int i = Data.ContentLayerMin; i <= Data.ContentLayerMax; ++i)
		{
			SetShowLayer(i, false);
		}

		if (m_isHighTarget)
		{
			m_DT_BlindBG.Visible	= true;
			m_DT_BlindMark.Visible	= true;
		}	

		SetShowLayer(Data.CountLayer, true);
		SetShowLayer(Data.AtkLayer, true);
		SetShowLayer(Data.DefLayer, true);

		if (null != m_BattleEffect)
		{
			m_BattleEffect.SetActive(true);
			m_EndEffectStartTime = Time.realtimeSinceStartup + Data.EffectRetentionTime;
		}
		else
		{
			m_EndEffectStartTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Clearing m_EndEffectStartTime and deactivating the effect makes IsEffectPlay report false,
	/// so Update moves on to waiting for m_EndEffectEndTime. SetData is called again to refresh
	/// both sides from the stored values.
	/// </summary>
	private void EndProduction()
	{
		m_EndEffectStartTime = 0.0f;
		if (null != m_BattleEffect)
		{
			m_BattleEffect.SetActive(false);
		}

		for (int i = Data.ContentLayerMin; i <= Data.ContentLayerMax; ++i)
		{
			SetShowLayer(i, true);
		}

		if (m_isHighTarget)
		{
			m_DT_BlindBG.Visible	= true;
			m_DT_BlindMark.Visible	= true;		
		}
		else
		{
			m_DT_BlindBG.Visible	= false;
			m_DT_BlindMark.Visible	= false;		
		}
		
		if (null != m_EnemyInfoData)
		{
			SetData(m_EnemyInfoData, m_isOneTargetBattleMode, m_isPracticeBattleMode, m_isHighTarget);
		}
		// Each background slides off by its own width plus MoveAmount (100) over MoveTime (1 s),
		// the attack one to the left and the defence one to the right.
		MoveLayerWithAni(Data.AtkLayer, Form.ChildLocation.LEFT, m_AtkBackgroundDT.width + Data.MoveAmount, Data.MoveTime);
		MoveLayerWithAni(Data.DefLayer, Form.ChildLocation.RIGHT, m_DefBackgroundDT.width + Data.MoveAmount, Data.MoveTime);
		
		// The extra 0.1 s lets the 1 s slide finish before the start request. Example: ending at
		// t=13 sends it after t=14.1.
		m_EndEffectEndTime = Time.realtimeSinceStartup + (Data.MoveTime + 0.1f);
	}

	/// <summary>
	/// With an effect object, this is true while the object is active and its animation is not
	/// playing. Without one, it is true while m_EndEffectStartTime is nonzero.
	/// </summary>
	private bool IsEffectPlay()
	{
		if (null != m_BattleEffect)
		{
			if (m_BattleEffect.activeSelf && false == m_BattleAniComp.isPlaying)
			{
				return true;
			}
		}
		else if (0.0f != m_EndEffectStartTime)
		{
			return true;
		}

		return false;
	}
}
