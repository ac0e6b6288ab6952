/*
 * Shows a full-screen reveal effect when a soldier is gained or promoted. Either load method
 * stores the soldier data and both grades, saves the audio mute state, and requests the effect
 * bundle. When the bundle arrives, EvolutionSuccess instantiates it and SetTextureBundle requests
 * the portrait and rank textures. Update and WaitAdventCo then move eBUNDLEDOWN through the listed
 * states, and OnClickNext lets a background click skip ahead. OnClose restores audio and destroys
 * the effect.
 */
using System.Collections;
using UnityEngine;
using UnityForms;
using GAME;

public class Immortal_Evolution_Success_DLG : Form
{
	/// <summary>
	/// Values are reached in declaration order; eBUNDLE_NONE lasts until SetTextureBundle switches
	/// to downloading.
	/// </summary>
	enum eBUNDLEDOWNSTATE
	{
		eBUNDLE_NONE = 0,
		eBUNDLE_DOWNING,
		eBUNDLE_DOWNCOMPLTE,
		eBUNDLE_DOWNCOMPLTE_WAIT,
		eBUNDLE_SKIP,
		eBUNDLE_SKIP_WAIT,
		eBUNDLE_OK
	};
//	eBUNDLE_NONE ==> eBUNDLE_DOWNING ==> eBUNDLE_DOWNCOMPLTE ==> eBUNDLE_DOWNCOMPLTE_WAIT ==> eBUNDLE_SKIP ==> eBUNDLE_SKIP_WAIT ==> eBUNDLE_OK

	eBUNDLEDOWNSTATE	eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_NONE;
	
	/// <summary>
	/// Instance of the effect prefab, replaced on each bundle callback and destroyed in OnClose.
	/// </summary>
	GameObject	rootEffectGameObject = null;
	/// <summary>
	/// Child named "immortal_advent", hidden on load and shown once both textures are cached.
	/// </summary>
	GameObject	goImmotal_avent = null;
	/// <summary>
	/// Child named "skip_immortal", whose "face" and "rank" children receive the downloaded
	/// textures.
	/// </summary>
	GameObject	goSkip_Immortal = null;
	string		FaceImageKey = string.Empty;
	/// <summary>
	/// Built as "rankm" plus the change grade, e.g. grade 5 gives "rankm5".
	/// </summary>
	string		ChangeRankImageKey = string.Empty;

	/// <summary>
	/// Used for the gacha path; it is read whenever m_pkSolinfo is null.
	/// </summary>
	SOLDIER_INFO	m_SOLDIER_INFO;
	/// <summary>
	/// When non-null, character kind and grade are read from here instead of m_SOLDIER_INFO.
	/// </summary>
	NkSoldierInfo	m_pkSolinfo;
	/// <summary>
	/// Portrait lookups use this value minus one, e.g. base grade 3 passes 2.
	/// </summary>
	byte		m_bBaseGrade;
	byte		m_bChangeGrade;

	/// <summary>
	/// Gates Update; set after the effect is spawned and cleared when the state reaches eBUNDLE_OK.
	/// </summary>
	bool		bEffectUpdate = false;

	DrawTexture nameBack;
	FlashLabel solName;

	/// <summary>
	/// Animation whose clip length WaitAdventCo waits out.
	/// </summary>
	Animation	animWait = null;

	public override void InitializeComponent() 
	{ 
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolRecruitSuccess", G_ID.IMMORTAL_EVOLUTION_SUCCESS_DLG, false); 

		TopMost = true;
		DonotDepthChange( UIPanelManager.DIRECT_UI_DEPTH ); 
	}
	
	public override void SetComponent() 
	{ 
		// Name label and its backing stay hidden until the skip phase reveals them.
		solName = GetControl( "FlashLabel_SolName01" ) as FlashLabel; solName.Visible = false;
		nameBack = GetControl( "DrawTexture_SolNameBK" ) as DrawTexture; nameBack.Visible = false;

		SetShowLayer(0, false);		//	배경제거
		DonotDepthChange( UIPanelManager.DIRECT_UI_DEPTH );
		ShowBlackBG( 1.0f );

		if (null != BLACK_BG)
		{
			// The background click no longer closes the form directly; it advances the sequence
			// through OnClickNext instead.
			BLACK_BG.RemoveValueChangedDelegate( CloseForm );
			BLACK_BG.gameObject.transform.localPosition = new Vector3(BLACK_BG.gameObject.transform.localPosition.x, BLACK_BG.gameObject.transform.localPosition.y, 300.0f);
			BLACK_BG.AddValueChangedDelegate( OnClickNext );
		}

		float fHalfWidth = GUICamera.width/2f;

		// A label at least half the screen wide is placed at x 0. Otherwise x is half width minus
		// label width plus 50, e.g. 640 - 400 + 50 = 290 for a 1280-wide camera and a 400-wide
		// label.
		if( solName.width >= fHalfWidth  )
		{
			solName.SetLocation( 0, ( GUICamera.height / 2 ) + ( solName.height * 0.66f ) );
			nameBack.SetLocation( 0, ( GUICamera.height / 2 ) + ( nameBack.height / 2 ) + 12 );
		}
		else if( solName.width < fHalfWidth )
		{
			solName.SetLocation( fHalfWidth - solName.width + 50, ( GUICamera.height / 2 ) + ( solName.height * 0.66f ) );
			nameBack.SetLocation( fHalfWidth - nameBack.width + 50, ( GUICamera.height / 2 ) + ( nameBack.height / 2 ) + 12 );
		}
	}

	//
	// 해당 함수는 캐릭터 획득시 뿌려지는 Effect 와 UI 출력
	//
	public void LoadImmortal_Gacha( SOLDIER_INFO pkSolinfo, byte i8BaseGrade, byte i8ChangeGrade )
	{
		// 소울 캐릭터 획득시 나오는 UI 닫기
		SolRecruitSuccessDlg _Dlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.SOLRECRUIT_SUCCESS_DLG ) as SolRecruitSuccessDlg;
		// Closes the recruit success dialog so the two do not show at once.
		if( _Dlg != null ) {
			_Dlg.Close();
		}

		// The saved mute state is restored in OnClose, which also unmutes BGM.
		TsAudio.StoreMuteAllAudio();
		TsAudio.SetMuteAudioType( EAudioType.BGM, true );
		TsAudio.RefreshAllMuteAudio();

		m_SOLDIER_INFO	= pkSolinfo;
		m_bBaseGrade	= i8BaseGrade;
		m_bChangeGrade	= i8ChangeGrade;
		
		string strPath = string.Format( "{0}", "Effect/Instant/fx_immortal_advent" + NrTSingleton<UIDataManager>.Instance.AddFilePath );

		TsBundle.WWWItem _WWWItem = TsBundle.Holder.TryGetOrCreateBundle(strPath + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);

		_WWWItem.SetItemType( TsBundle.ItemType.ASSET_BUNDLE );
		// EvolutionSuccess runs when the download finishes; no parameter is passed.
		_WWWItem.SetCallback( EvolutionSuccess, null );

		TsImmortal.bundleService.RequestDownloadCoroutine(
			_WWWItem, TsBundle.DownGroup.DEFAULT, true);
	}

	//
	// 해당 함수는 캐릭터 영웅 승급시 뿌려지는 Effect 와 UI 출력
	//
	public void LoadImmortal_Evolurion( NkSoldierInfo pkSolinfo, byte i8BaseGrade, byte i8ChangeGrade )
	{
		// Unlike the gacha path, BGM is not muted here.
		TsAudio.StoreMuteAllAudio();
		TsAudio.RefreshAllMuteAudio();

		m_pkSolinfo		= pkSolinfo;
		m_bBaseGrade	= i8BaseGrade;
		m_bChangeGrade	= i8ChangeGrade;
		
		string strPath = string.Format( "{0}", "Effect/Instant/fx_immortal_advent" + NrTSingleton<UIDataManager>.Instance.AddFilePath );

		TsBundle.WWWItem _WWWItem = TsBundle.Holder.TryGetOrCreateBundle(strPath + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);

		_WWWItem.SetItemType( TsBundle.ItemType.ASSET_BUNDLE );
		_WWWItem.SetCallback( EvolutionSuccess, null );

		TsImmortal.bundleService.RequestDownloadCoroutine(
			_WWWItem, TsBundle.DownGroup.DEFAULT, true);
	}

	void EvolutionSuccess(TsBundle.WWWItem _item, object _param)
	{
		Main_UI_SystemMessage.CloseUI();

		//본 UI가 강제로 닫혀진 경우 체크.
		if( null == this )													return;
		// Returns if the dialog has already closed, so no effect is spawned afterwards.
		if( false == NrTSingleton<FormsManager>.Instance.IsShow( G_ID.IMMORTAL_EVOLUTION_SUCCESS_DLG) ) return; 

		if( null != _item.GetSafeBundle() && null != _item.GetSafeBundle().mainAsset )
		{			
			GameObject effectPrefabObject = _item.mainAsset as GameObject;
			if( null == effectPrefabObject )											return;

			// Destroys any earlier instance so repeated callbacks leave only one effect.
			if( null != rootEffectGameObject )											GameObject.Destroy( rootEffectGameObject );

			rootEffectGameObject = (GameObject)GameObject.Instantiate( effectPrefabObject, Vector3.zero, Quaternion.identity );
			if( null == rootEffectGameObject )											return;

			if( null == this )
			{
				GameObject.DestroyImmediate( rootEffectGameObject );
				return;
			}

			// Centres the effect on screen, converted through GetEffectUIPos, with z set 60 below
			// the dialog depth.
			Vector2 returnVec = new Vector2((float)( Screen.width / 2 ), (float)( Screen.height / 2 ));
			Vector3 kCameraPosition = base.GetEffectUIPos( returnVec );
			kCameraPosition.z = UIPanelManager.DIRECT_UI_DEPTH - 60.0f;
			rootEffectGameObject.transform.position = kCameraPosition;

			// Moves every child onto the UI layer so the GUI camera renders it.
			NkUtil.SetAllChildLayer(rootEffectGameObject, GUICamera.UILayer);
			rootEffectGameObject.SetActive(true);

			// 이펙트용 이미지 Bundle 다운로드 시작.
			SetTextureBundle();

			// 이펙트용 이미지 업데이트 시작.
			bEffectUpdate = true;

			// Shader conversion runs only when a mobile platform is run in the editor.
			if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
			{
				NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert( ref rootEffectGameObject );
			}

			rootEffectGameObject.AddComponent<EventTrigger_EndEffect>();

			// 내츄럴 전환 이펙트 오브젝트 저장.
			goImmotal_avent = NkUtil.GetChild( rootEffectGameObject.transform, "immortal_advent" ).gameObject;
			// Update activates it once both textures are cached.
			goImmotal_avent.SetActive( false );

			// 스킵 이펙트 오브젝트 저장.
			goSkip_Immortal = NkUtil.GetChild( rootEffectGameObject.transform, "skip_immortal" ).gameObject;

			// The start sound plays as soon as the effect is in place.
			TsAudioManager.Container.RequestAudioClip(
				"UI_SFX", 
				"IMMORTAL_ADVENT", 
				"START", 
				NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
		}
	}

	/// <summary>
	/// Resolves the portrait and rank texture keys, requests any that are not cached, then enters
	/// the downloading state.
	/// </summary>
	void SetTextureBundle()
	{
		int			nCharKind;
		
		if( m_pkSolinfo != null )
		{
			nCharKind = m_pkSolinfo.GetCharKind();
		}
		else
		{
			nCharKind = m_SOLDIER_INFO.CharKind;
		}

		// 소환사 정보에 캐릭터 종류가 없을시
		NrCharKindInfo		pkCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(nCharKind);
		// An unknown kind returns with the state still eBUNDLE_NONE, so neither Update nor
		// OnClickNext takes any branch.
		if( pkCharKindInfo == null )
		{
			return;
		}

		byte	bCharGrade;

		if (m_pkSolinfo != null)
		{
			bCharGrade = m_pkSolinfo.GetGrade();
		}
		else
		{
			bCharGrade = m_SOLDIER_INFO.Grade;
		}

		string	strPotraitFileName;

		// The portrait file gets a "_256" or "_512" suffix, depending on the texture size setting.
		if (UIDataManager.IsUse256Texture())
		{
			strPotraitFileName = pkCharKindInfo.GetPortraitFile1(bCharGrade, string.Empty) + "_256";
		}
		else
		{
			strPotraitFileName = pkCharKindInfo.GetPortraitFile1(bCharGrade, string.Empty) + "_512";
		}

		string strKindPortraitFile  = GameMessage.MsgHandler.HandleReturn<string>("PortraitFileName", nCharKind, m_bBaseGrade - 1);
		// Returns early as well, leaving the state at eBUNDLE_NONE.
		if( string.Empty == strKindPortraitFile )
		{
			return;
		}

		// 의상 처리 코드
		if( !string.IsNullOrEmpty(strPotraitFileName) )
		{
			string strKindPotraitCostumeFileName = GameMessage.MsgHandler.HandleReturn<string>(
				"PortraitCostumeFileName", nCharKind, m_bBaseGrade - 1, strPotraitFileName);

			// A non-empty costume file name replaces the plain portrait name.
			if( !string.IsNullOrEmpty(strKindPotraitCostumeFileName) )
			{
				strKindPortraitFile = strKindPotraitCostumeFileName;
			}
		}
		
		FaceImageKey = strKindPortraitFile;
		
		// The portrait is requested only if the image manager does not already hold it.
		if( null == NrTSingleton<UIImageBundleManager>.Instance.GetTexture(FaceImageKey) )
		{
			NrTSingleton<UIImageBundleManager>.Instance.RequestCharImage( 
												FaceImageKey, 
												eCharImageType.CIT_PORTRAIT, 
												SetBundleImage );
		}

		ChangeRankImageKey	= "rankm" + m_bChangeGrade.ToString();
		
		if( null == NrTSingleton<UIImageBundleManager>.Instance.GetTexture(ChangeRankImageKey) )
		{
			string strPath = string.Format( "{0}", "UI/Soldier/" + ChangeRankImageKey + NrTSingleton<UIDataManager>.Instance.AddFilePath );
			
			TsBundle.WWWItem _WWWItem = TsBundle.Holder.TryGetOrCreateBundle(strPath + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);

			_WWWItem.SetItemType( TsBundle.ItemType.ASSET_BUNDLE );
			// The key is passed as the parameter so that SetBundleImage stores the texture under
			// it.
			_WWWItem.SetCallback( SetBundleImage, ChangeRankImageKey );

			TsImmortal.bundleService.RequestDownloadCoroutine(
				_WWWItem, TsBundle.DownGroup.DEFAULT, true);
		}

		// Set even when both textures were already cached, so Update applies them on the next
		// frame.
		eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_DOWNING;
	}

	public override void Update()
	{
		if( bEffectUpdate && rootEffectGameObject != null)
		{
			if( eBUNDLEDOWN == eBUNDLEDOWNSTATE.eBUNDLE_DOWNING )
			{
				// Waits, frame after frame, until both textures are cached.
				if( null != NrTSingleton<UIImageBundleManager>.Instance.GetTexture(FaceImageKey) &&
					null != NrTSingleton<UIImageBundleManager>.Instance.GetTexture(ChangeRankImageKey) )
				{
					GameObject goFace = null;		//	초상화
					GameObject goRank = null;		//	등급

					if( goSkip_Immortal != null )
					{
						// 소울 머터리얼 적용
						goFace = NkUtil.GetChild( goSkip_Immortal.transform, "face" ).gameObject;
						if( goFace != null )
						{
							Texture2D pkTexture2D = NrTSingleton<UIImageBundleManager>.Instance.GetTexture(FaceImageKey);
							if( pkTexture2D != null )
							{
								// Each quad gets its own new material using the transparent
								// vertex-coloured shader, with the platform suffix added to its
								// name.
								Material _Mat = new Material( Shader.Find( "Transparent/Vertex Colored" + NrTSingleton<UIDataManager>.Instance.AddFilePath ) );
								if( _Mat != null )
								{
									_Mat.mainTexture = pkTexture2D;

									if( null != goFace.renderer )
										goFace.renderer.sharedMaterial = _Mat;
								}
							}
						}

						// 소울 머터리얼 적용( 등근변경 )
						goRank = NkUtil.GetChild( goSkip_Immortal.transform, "rank" ).gameObject;
						if( goRank != null )
						{
							Texture2D pkTexture2D = NrTSingleton<UIImageBundleManager>.Instance.GetTexture(ChangeRankImageKey);
							if( pkTexture2D != null )
							{
								Material _Mat = new Material( Shader.Find( "Transparent/Vertex Colored" + NrTSingleton<UIDataManager>.Instance.AddFilePath ) );
								if( _Mat != null )
								{
									_Mat.mainTexture = pkTexture2D;

									if( null != goRank.renderer )
										goRank.renderer.sharedMaterial = _Mat;
								}
							}
						}
					}

					// Advances even when goSkip_Immortal is missing and no material was applied.
					eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_DOWNCOMPLTE;

					if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
					{
						NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert( ref rootEffectGameObject );
					}
				}
			}
			else if( eBUNDLEDOWN == eBUNDLEDOWNSTATE.eBUNDLE_DOWNCOMPLTE )
			{
				// The state advances only if an Animation is found; otherwise this branch repeats
				// every frame.
				if( goImmotal_avent != null )
				{
					goImmotal_avent.SetActive( true );

					Animation AnimEft = goImmotal_avent.GetComponent<Animation>();
					if( AnimEft != null )
					{
						animWait = AnimEft;
						// The coroutine runs on the main framework object rather than on this
						// form.
						NmMainFrameWork.GetMainFrameWork().StartCoroutine( WaitAdventCo() );
						
						eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_DOWNCOMPLTE_WAIT;
					}
				}
			}
			else if( eBUNDLEDOWN == eBUNDLEDOWNSTATE.eBUNDLE_SKIP )
			{
				if( goSkip_Immortal != null )
				{
					Animation AnimEftSkip = goSkip_Immortal.GetComponent<Animation>();
					if( AnimEftSkip != null )
					{
						animWait = AnimEftSkip;
						NmMainFrameWork.GetMainFrameWork().StartCoroutine( WaitAdventCo() );

						eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_SKIP_WAIT;

                        // The name label is filled from the same kind source that SetTextureBundle
                        // used.
                        NrCharKindInfo pkCharKindInfo =
							NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(
							    m_pkSolinfo != null ? m_pkSolinfo.GetCharKind() : m_SOLDIER_INFO.CharKind);
						if( pkCharKindInfo != null )
						{
							nameBack.SetLocation( nameBack.GetLocationX(), nameBack.GetLocationY(), -61 );
							nameBack.Visible = true;
							solName.SetLocation( solName.GetLocationX(), solName.GetLocationY(), -62 );
							solName.Visible = true;

							string str = string.Empty;
							// Interface text 2535 is a template whose "solname" parameter is
							// replaced with the character name.
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2535"),
								"solname",	pkCharKindInfo.GetName());
							solName.SetFlashLabel( str );
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Waits for the clip length plus six frames, then advances according to the state it finds at
	/// that point.
	/// </summary>
	IEnumerator WaitAdventCo()
	{
		if (animWait == null)	yield break;

		yield return new WaitForSeconds( animWait.clip.length );
		
		yield return null;		//	몇프레임 지연해 적용(가시화 지연처리)
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;

		// If a click has already moved the state on, and it is neither wait state, the coroutine
		// ends without changing anything.
		if( eBUNDLEDOWN == eBUNDLEDOWNSTATE.eBUNDLE_DOWNCOMPLTE_WAIT )
		{
			goSkip_Immortal.SetActive( true );
			// The skip object gets one frame to activate before Update sees eBUNDLE_SKIP and
			// starts its animation.
			yield return null;

			eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_SKIP;
			animWait = null;
		}
		else if( eBUNDLEDOWN == eBUNDLEDOWNSTATE.eBUNDLE_SKIP_WAIT )
		{
			// From here a background click closes the form.
			bEffectUpdate = false;
			eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_OK;
		}
	}

	/// <summary>
	/// Each click moves the sequence one step: advent wait to skip, skip wait to done, done to
	/// close.
	/// </summary>
	void OnClickNext(IUIObject obj)
	{
		// Before the effect has loaded, clicks are ignored.
		if( goImmotal_avent == null )	return;
		if( goSkip_Immortal == null )	return;

		if( eBUNDLEDOWN == eBUNDLEDOWNSTATE.eBUNDLE_DOWNCOMPLTE_WAIT )
		{
			Animation anim = goImmotal_avent.GetComponent<Animation>();
			
			if( anim != null )
			{
				// A normalized time of 1 jumps the clip to its end.
				anim[anim.clip.name].normalizedTime = 1.0f;

				goSkip_Immortal.SetActive( true );
				eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_SKIP;
			}
		}
		else if( eBUNDLEDOWN == eBUNDLEDOWNSTATE.eBUNDLE_SKIP_WAIT )
		{
			Animation anim = goSkip_Immortal.GetComponent<Animation>();
			
			if( anim != null )
			{
				anim[anim.clip.name].normalizedTime = 1.0f;

				bEffectUpdate = false;
				eBUNDLEDOWN = eBUNDLEDOWNSTATE.eBUNDLE_OK;
			}
		}
		else if( eBUNDLEDOWN == eBUNDLEDOWNSTATE.eBUNDLE_OK )
		{
			Close();
		}
	}
	
	/// <summary>
	/// Stores the downloaded texture under the key passed as the parameter; nothing is stored if
	/// the parameter is not a string.
	/// </summary>
	void SetBundleImage(TsBundle.WWWItem _item, object _param)
	{
		if( null != _item.GetSafeBundle() && null != _item.GetSafeBundle().mainAsset )
		{			
			Texture2D _texture = _item.GetSafeBundle().mainAsset as Texture2D;
			if( null != _texture )
			{
				string stName = string.Empty;

				if( _param is string )
				{
					stName = (string)_param;		
					NrTSingleton<UIImageBundleManager>.Instance.AddTexture( stName, _texture );
				}
			}
		}
	}	
	
	/// <summary>
	/// Refreshes the myth evolution main dialog if it is open, restores audio and removes the
	/// effect before closing.
	/// </summary>
	public override void OnClose()
	{
		// 영웅 승급 UI 갱신		
		Myth_Evolution_Main_DLG MythEvolutionSuccessDLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
		
		if( MythEvolutionSuccessDLG != null )
		{
			MythEvolutionSuccessDLG.SetIMMORTALITY();
		}

		TsAudio.RestoreMuteAllAudio();
		TsAudio.RefreshAllMuteAudio();
		TsAudio.SetMuteAudioType( EAudioType.BGM, false );
		
		if( rootEffectGameObject != null )
		{
			GameObject.Destroy(rootEffectGameObject);
		}
		
		base.OnClose();
	}
}
