/*
 * Runs the arena battle control panel, which holds the attack-order button, the anger gauge and
 * the demigod gauge. SetComponent binds the controls and builds the demigod gauge with its shader,
 * hides the demigod layer, sends a demigod point request, then places the panel and sets up the
 * anger gauge and the target-button count. Each frame, Update matches the button's look to the
 * battle's target-check state. Anger points are kept within the cap and drawn as a bar that grows
 * upward from the bottom of its background. Demigod points are stored per battle ID through
 * SetDemigodPointGage, and UpdateDemiGodGauge reads them to draw the cutout gauge and the
 * full-gauge effect.
 */
using UnityEngine;
using System.Collections.Generic;
using Teldetec.Memory;
using UnityForms;
using GAME;

/// <summary>
/// Holds the number label and marker texture that show an attack target for one arena slot.
/// </summary>
internal class Battle_Target
{	
	public UnityForms.DrawTexture m_DT_AttackTarget = null;
	public UnityForms.Label m_LB_AttackTarget = null;
}

public class Battle_Arena_ControlDlg : Form
{
	class ConstData
	{
		/// <summary>
		/// Layer index passed to SetShowLayer to show or hide the demigod gauge controls together.
		/// </summary>
		public const int DemigodLayer = 1;
	}

	UnityForms.DrawTexture	m_DT_NeedAngerPrg = null;
	UnityForms.DrawTexture	m_DT_AngerFrame = null;
	UnityForms.DrawTexture	m_DT_AngerBG = null;
	UnityForms.Label        m_LB_AttackOrderCount = null;
	UnityForms.Label 		m_LB_AngerNum = null;
	UnityForms.Button 		m_BTN_AttackOrder = null;

	/// <summary>
	/// Target-button count; BtnAttackOrder does nothing while it is zero or below.
	/// </summary>
	int m_MaxTargetButtonCount = 0;
	int	m_nMaxAngryPoint = 1000;
	int	m_nNowGetAngerlyPoint = 0;		//획득한 분노 
	/// <summary>
	/// Full pixel height of the anger bar, taken from the background height in InitArenaGUIData.
	/// </summary>
	float m_fAngerProgressHeight = 0.0f;
	private float m_fBeforeAngerPercent = -1.0f;//분노 게이지 변하지 않으면 갱신 해주지 않는다.

	// angel 게이지
	UnityForms.DrawTexture m_dtDemigodChangeCover = null;
	/// <summary>
	/// Demigod gauge controls; the gauge uses a cutout shader whose _Cutoff value shows how much of
	/// the gauge is filled.
	/// </summary>
	UnityForms.DrawTexture m_dtDemigodSoldierIcon = null;
	UnityForms.DrawTexture m_dtDemigodChangeGauge = null;
	UnityForms.DrawTexture m_dtDemigodChangeBG = null;
	/// <summary>
	/// Demigod points keyed by battle ID (BUID), written by SetDemigodPointGage and read by
	/// UpdateDemiGodGauge.
	/// </summary>
	Dictionary<short, int> m_dicDemiGodPoint = new Dictionary<short, int>();
	/// <summary>
	/// Effect delivered to OnDemiGodAdventEffect; UpdateDemiGodGauge shows nothing while it is
	/// null.
	/// </summary>
	private GameObject m_objDemigodEffect = null;

	public override void InitializeComponent ()
	{
		Form f = this;
		base.ShowSceneType = FormsManager.FORM_TYPE_MAIN;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll (ref f, "Battle/DLG_ArenaBattle_Control", G_ID.ARENA_BATTLE_CONTROL_DLG, false);
	}
	
	public override void SetComponent ()
	{
		m_DT_AngerFrame = GetControl("DT_AngerFrame") as DrawTexture;
		m_LB_AngerNum = GetControl("LB_AngerNum") as Label;
		m_DT_AngerBG = GetControl("DT_AngerBG") as DrawTexture;
		m_DT_NeedAngerPrg = GetControl("DT_AngerGage") as DrawTexture;
		m_BTN_AttackOrder = GetControl("BTN_AttackOrder") as Button;
		m_BTN_AttackOrder.AddValueChangedDelegate(BtnAttackOrder);
		m_LB_AttackOrderCount = GetControl("LB_AttackOrderCount") as Label; 

		m_dtDemigodChangeCover = GetControl("DT_AngelSkillcon_No_use_Demi") as DrawTexture;
		m_dtDemigodChangeGauge = GetControl("DT_Angelpoint_Gauge_Demi") as DrawTexture;
		m_dtDemigodSoldierIcon = GetControl("DT_AngelSkillIcon_Demi") as DrawTexture;
		m_dtDemigodChangeBG = GetControl("DT_AngelSkillIcon_BG_Dime") as DrawTexture;

		// Registered before CreateDemigodGauge requests the effect on this same control.
		m_dtDemigodChangeBG.AddEffectLoadDelegate( OnDemiGodAdventEffect );

		CreateDemigodGauge();
		SetShowLayer(ConstData.DemigodLayer, false);

		// The request goes out before InitArenaGUIData clears the point dictionary.
		RequestDemiGodPointAll();

		InitArenaGUIData();
	}

	public override void Update()
	{
		// Runs every frame, so the button's look always follows the battle's target-check flag.
		if( Battle.BATTLE.GetCheckTargetBt() )
		{
			m_BTN_AttackOrder.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		}
		else
		{
			m_BTN_AttackOrder.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		
		base.Update();
	}

	public override void Show()	
	{
		base.Show();
	}

	public void AttackOrderCount(int iCount)
	{
		m_MaxTargetButtonCount = iCount;
		m_LB_AttackOrderCount.SetText(iCount.ToString());
	}

	/// <summary>
	/// Example: with a bar height of 200 and 250 of 1000 points, the bar is 50 high and moves down
	/// by 150, so its bottom stays level with the background's bottom.
	/// </summary>
	public void SetArenaAngryText ()
	{		
		ArenaAngryLabelUpdate(m_nNowGetAngerlyPoint.ToString());
	
		float fPercent = 0.0f;
		if( m_nNowGetAngerlyPoint == m_nMaxAngryPoint )
		{
			fPercent = m_fAngerProgressHeight;
		}
		else
		{
			fPercent = m_fAngerProgressHeight * ((float)m_nNowGetAngerlyPoint/(float)m_nMaxAngryPoint);
		}
		
		
		// The -1 starting value makes the first call always resize the bar; after that, resizing
		// happens only when the height changes.
		if(m_fBeforeAngerPercent != fPercent)
		{
			m_DT_NeedAngerPrg.SetSize( m_DT_NeedAngerPrg.GetSize().x, fPercent);
			m_DT_NeedAngerPrg.SetLocation(m_DT_NeedAngerPrg.GetLocationX(),
			                              m_DT_AngerBG.GetLocationY()+(m_fAngerProgressHeight - m_DT_NeedAngerPrg.GetSize().y));
			m_fBeforeAngerPercent = fPercent;
		}		
	}

	/// <summary>
	/// Adds a signed amount and keeps the result between 0 and the cap.
	/// </summary>
	public void AddArenaAngerlyPoint(int AngerlyPoint )
	{
		m_nNowGetAngerlyPoint += AngerlyPoint;
		if(m_nNowGetAngerlyPoint >= m_nMaxAngryPoint)
		{
			m_nNowGetAngerlyPoint = m_nMaxAngryPoint;
		}
		if(m_nNowGetAngerlyPoint < 0)
		{
			m_nNowGetAngerlyPoint = 0;
		}
		SetArenaAngryText();
	}

	/// <summary>
	/// Caps only the upper end; a negative value is stored as given.
	/// </summary>
	public void SetArenaAngerlyPoint(int AngerlyPoint)
	{
		if(AngerlyPoint >= m_nMaxAngryPoint)
		{
			AngerlyPoint = m_nMaxAngryPoint;
		}
		m_nNowGetAngerlyPoint = AngerlyPoint;
		SetArenaAngryText();
	}

	/// <summary>
	/// Hides the layer first, so any early return leaves the gauge hidden. The points are read by
	/// the battle character's BUID, and the icon comes from the linked knight soldier's kind.
	/// </summary>
	public void UpdateDemiGodGauge(int i32CharKind)
	{
		DisableDemiGodGauge();
		NkBattleChar kChar = GetUserDemiGodBattleChar(i32CharKind);
		if(null == kChar)
			return;

		if(null == kChar.GetSoldierInfo())
			return;

		NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if(null == myChar)
			return;

		NkSoldierInfo solInfo = myChar.Get_DemigodKnights(kChar.GetSoldierInfo().GetDemigodKnight_KnightSolID());
		if(null == solInfo)
			return;

		int max = NrTSingleton<DemigodManager>.Instance.Get_DemigodConstant(eDEMIGOD_CONSTANT.DEMIGOD_CONSTANT_INCREASENATURE_TOP);
		// A max of zero would make the ratio below divide by zero, so the gauge stays hidden
		// instead.
		if(0 == max)
			return;

		if(null == m_objDemigodEffect)
			return;

		SetShowLayer(ConstData.DemigodLayer, true);

		short nKindCode = kChar.GetBUID();
	
		// Successively smaller z offsets from the background give a fixed stacking order: gauge,
		// then icon, then cover.
		m_dtDemigodChangeGauge.SetLocationZ(m_dtDemigodChangeBG.GetLocation().z - 2.5f);
		m_dtDemigodSoldierIcon.SetLocationZ(m_dtDemigodChangeBG.GetLocation().z - 2.6f);
		m_dtDemigodChangeCover.SetLocationZ(m_dtDemigodChangeBG.GetLocation().z - 2.7f);

		UIBaseInfoLoader SolIconTex = NrTSingleton<DemigodManager>.Instance.Get_AdventIconTexture ( solInfo.GetCharKind () )as UIBaseInfoLoader;
		if(null != SolIconTex)
		{
			m_dtDemigodSoldierIcon.SetTexture(SolIconTex);
		}
		
		int iPoint = 0;
		int iMaxPoint = max;
		if(m_dicDemiGodPoint.ContainsKey(nKindCode))
		{
			iPoint = m_dicDemiGodPoint[nKindCode];
		}
		
		// When full, the cover is removed and the effect runs; otherwise the cover stays and the
		// effect is off.
		bool bFull = (iPoint >= iMaxPoint);
		m_dtDemigodChangeCover.Visible = !bFull;
		m_objDemigodEffect.SetActive(bFull);


		
		m_dtDemigodChangeGauge.Visible = !(0 == iPoint);
		// Example: 30 of 100 points gives a cutoff of 0.7. A full or overfull gauge gives 0 or
		// less, which is raised to 0.001.
		float fCutoff = 1.0f - (float)iPoint /(float)iMaxPoint;
		if(0.0f >= fCutoff)
			fCutoff = 0.001f;
		m_dtDemigodChangeGauge.renderer.material.SetFloat( "_Cutoff", fCutoff);
	}

	public void DisableDemiGodGauge()
	{
		SetShowLayer(ConstData.DemigodLayer, false);
	}

	/// <summary>
	/// Inserts or overwrites the point value for a battle ID.
	/// </summary>
	public void SetDemigodPointGage(short _i16BUID, int _i32DemigodPoint)
	{
		if(m_dicDemiGodPoint.ContainsKey(_i16BUID))
		{
			m_dicDemiGodPoint[_i16BUID] = _i32DemigodPoint;
		}
		else
		{
			m_dicDemiGodPoint.Add(_i16BUID, _i32DemigodPoint);
		}
	}

	void InitArenaGUIData()
	{
		// Anchors the panel at the bottom-right of the screen.
		SetLocation( GUICamera.width - GetSizeX(), GUICamera.height - GetSizeY());

		UnityEngine.Texture2D tex2D = CResources.Load(NrTSingleton<UIDataManager>.Instance.FilePath+"Texture/ArenaAngerBG") as UnityEngine.Texture2D;
		if(null != tex2D)
		{
			m_DT_AngerFrame.SetTexture(tex2D);
		}

		m_LB_AngerNum.SetText (m_nNowGetAngerlyPoint.ToString());
		m_fAngerProgressHeight = m_DT_AngerBG.GetSize().y;

		// Sets fixed z values of 39 and 37 so the bar draws in a set order against its background.
		m_DT_AngerBG.SetLocation(m_DT_AngerBG.GetLocationX() ,m_DT_AngerBG.GetLocationY() , 39 );
		m_DT_NeedAngerPrg.SetLocation(m_DT_NeedAngerPrg.GetLocationX() ,m_DT_NeedAngerPrg.GetLocationY() , 37 );

		// The text animation component must be added before SetArenaAngryText, because
		// ArenaAngryLabelUpdate stops with an error when it is missing.
		ArenaAngryTextAniSetting();
		SetArenaAngryText();

		BATTLE_CONSTANT_Manager cManager = BATTLE_CONSTANT_Manager.GetInstance();
		m_MaxTargetButtonCount = (int)cManager.GetValue(eBATTLE_CONSTANT.ARENA_MAX_TARGET_BT);
		// A constant of zero falls back to 3 buttons.
		if(m_MaxTargetButtonCount == 0)
			m_MaxTargetButtonCount = 3;

		Battle.BATTLE.SetTargetBtCount(m_MaxTargetButtonCount);
		AttackOrderCount(m_MaxTargetButtonCount);
		
		m_dicDemiGodPoint.Clear();
	}
	
	void BtnAttackOrder(IUIObject Obj)
	{
		// Clicks count only in the target-select room state and only while the button count is
		// positive.
		if(Battle.BATTLE.GetBattleRoomState() != eBATTLE_ROOM_STATE.BATTLE_TARGET_SELECT)
			return;

		if(m_MaxTargetButtonCount <= 0)
			return;

		Battle.BATTLE.ClickCheckTargetBt();
	}
	
	/// <summary>
	/// Resets the step animation before setting the new value; without the component the text is
	/// not updated.
	/// </summary>
	void ArenaAngryLabelUpdate(string angry)
	{		
		UILabelStepByStepAni textAni = m_LB_AngerNum.GetComponent<UILabelStepByStepAni>();
		if(textAni == null)
		{
			UnityEngine.Debug.LogError("ERROR, Battle_Control_Dlg.cs, ArenaAngryLabelUpdate(), textAni is Null");
			return;
		}
		textAni.Clear();
		m_LB_AngerNum.SetText(angry);
	}
	
	void ArenaAngryTextAniSetting()
	{
		if(m_LB_AngerNum == null)
		{
			UnityEngine.Debug.LogError("ERROR, Battle_Control_Dlg.cs, ArenaAngryTextAniSetting(), m_LB_AngerNum is Null");
			return;
		}
		// Adds a new UILabelStepByStepAni component on each call.
		UILabelStepByStepAni textAni =  m_LB_AngerNum.transform.gameObject.AddComponent<UILabelStepByStepAni>();
		textAni._loopTime = -1;//무한루프
		textAni._loopInterval = 0.01f;
		textAni._nextValueStopInterval = 0.1f;
		
		textAni._reverse = true;
		textAni._changePartUpdate = true; //바뀐 부분만 Update
		
		textAni._useComma = false;
	}

	/// <summary>
	/// If the cutout shader can't be found, the method returns before the texture is set and before
	/// any effect is requested from here.
	/// </summary>
	void CreateDemigodGauge()
	{
		Shader sd = Shader.Find("Unlit/Transparent Cutout");
		if(null == sd)
			return;

		UIBaseInfoLoader kNewLoader;
		kNewLoader = new UIBaseInfoLoader();
		kNewLoader.Initialize();
		kNewLoader = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary( "Win_I_Demigod_Gauge" );
		m_dtDemigodChangeGauge.SetTexture( kNewLoader );
		
		m_dtDemigodChangeGauge.renderer.material.shader = sd;

		Vector3 pos = Vector3.zero;
		pos.x = m_dtDemigodChangeBG.width * 0.5f;
		pos.y = -(m_dtDemigodChangeBG.height * 0.5f);
		pos.z = m_dtDemigodChangeBG.GetLocation().z - 0.1f;
		Vector3 scale = Vector3.one;
		scale.x = m_dtDemigodChangeBG.width;
		scale.y = m_dtDemigodChangeBG.height;
		
		// Requests the fire effect on the background control; the effect-load delegate registered
		// in SetComponent receives it.
		NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("effect/instant/fx_button_fire_green" + NrTSingleton<UIDataManager>.Instance.AddFilePath , 
		                                       m_dtDemigodChangeBG , m_dtDemigodChangeBG.GetSize() , null );
	}

	/// <summary>
	/// Keeps the loaded effect for UpdateDemiGodGauge, moves it 1000 lower on local z, and
	/// recolours its named children. Children that are missing are skipped.
	/// </summary>
	private void OnDemiGodAdventEffect( string _strKey, IUIObject _Control, UnityEngine.GameObject _Effect, object _Param)
	{
		if(null == _Effect)
			return;

		m_objDemigodEffect = _Effect;
		Vector3 vPos = m_objDemigodEffect.transform.localPosition;
		vPos.z = vPos.z - 1000;
		
		m_objDemigodEffect.transform.localPosition = vPos;


		const int nEffectSize = 5;
		const int nAlphaCount = 2;
		UnityEngine.Transform[] aryTransEffect = new UnityEngine.Transform[nEffectSize];
		aryTransEffect[0] = NkUtil.GetChild(_Effect.transform, "fx_ring");
		aryTransEffect[1] = NkUtil.GetChild(_Effect.transform, "fx_ring_01");
		aryTransEffect[2] = NkUtil.GetChild(_Effect.transform, "fx_ring_02");
		aryTransEffect[3] = NkUtil.GetChild(_Effect.transform, "fx_fire_01");
		aryTransEffect[4] = NkUtil.GetChild(_Effect.transform, "fx_fire_02");
		UnityEngine.Color[] aryColor = new UnityEngine.Color[nEffectSize];
		aryColor[0] = new UnityEngine.Color(0.9764706f, 0.7843137f, 0.2980392f, 1.0f);
		aryColor[1] = new UnityEngine.Color(0.7294118f, 0.5058824f, 0.1490196f, 0.2156862f);
		aryColor[2] = new UnityEngine.Color(0.5921569f, 0.4627451f, 0.2901961f, 0.1019608f);
		aryColor[3] = new UnityEngine.Color(0.4352941f, 0.2313726f, 0.0470588f, 0.3450981f);
		aryColor[4] = new UnityEngine.Color(0.7098039f, 0.4823529f, 0.1098039f, 0.4705882f);
		for(int i=0; i<nEffectSize; ++i)
		{
			if(null == aryTransEffect[i])
				continue;

			// Indexes 0 to 2 (the ring children) are tinted through _TintColor; the fire children
			// set material.color directly.
			if(i <= nAlphaCount)
			{
				aryTransEffect[i].gameObject.renderer.material.SetColor("_TintColor" ,aryColor[i]);
			}
			else
			{
				aryTransEffect[i].gameObject.renderer.material.color = aryColor[i];
			}
		}
	}

	/// <summary>
	/// Demigod 포인트 요청(All)
	/// </summary>
	void RequestDemiGodPointAll()
	{
		// Sends an empty demigod point request packet.
		PROTOCOL.GAME.GS_DEMIGOD_POINT_REQ kReq = new PROTOCOL.GAME.GS_DEMIGOD_POINT_REQ();
		PROTOCOL.SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_DEMIGOD_POINT_REQ, kReq);
	}

	/// <summary>
	/// 전투 캐릭터중에서 이 캐릭터가 유저것이면 배틀 캐릭터 반환
	/// </summary>
	/// <param name="i32CharKind"></param>
	/// <returns></returns>
	NkBattleChar GetUserDemiGodBattleChar(int i32CharKind)
	{
		// Returns the first non-enemy battle character that has soldier info of the given kind, or
		// null when none is found.
		NkBattleChar[] charArr = NrTSingleton<NkBattleCharManager>.Instance.GetCharArray();
		for(int i=0; i<charArr.Length; ++i)
		{
			if(null == charArr[i])
				continue;

			if(charArr[i].Ally == eBATTLE_ALLY.BATTLE_ALLY_ENEMY)
				continue;
			
			if(null == charArr[i].GetSoldierInfo())
				continue;

			if(charArr[i].GetSoldierInfo().GetCharKind() != i32CharKind)
				continue;

			return charArr[i];
		}

		return null;
	}
}
