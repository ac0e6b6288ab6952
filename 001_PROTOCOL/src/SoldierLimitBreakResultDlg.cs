/*
 * Plays the limit-break result presentation for a target soldier and the soldier used as material.
 * SetData looks up both soldiers, writes a before/after max-level line and, for an immortal
 * target, fetches the immortal card frame. It then requests the effect bundle. When that bundle
 * arrives, the effect is created at screen centre, and SuccesEffectUpdate finds its card children,
 * switches the silver or gold frames and requests the rank, portrait and grade-text textures. Each
 * request is tagged with an eSucessBundleLoadType, so SetSucessBundleImage knows which renderer to
 * fill. The dialog stays hidden until Update sees the effect animation start and then stop. Skip
 * is ignored while the animation plays, and Close destroys the effect and calls CalcData on the
 * compose main dialog.
 */
using System;
using UnityEngine;
using UnityForms;

public class SoldierLimitBreakResultDlg : Form
{
	/// <summary>
	/// The effect is placed 10 below DIRECT_UI_DEPTH, and once the animation ends the dialog is set
	/// 10 below the effect, so the two never share a depth.
	/// </summary>
	private const	float	MAINUI_DEAPTH_GAP = 10.0f;

	/// <summary>
	/// Tags passed as the bundle callback parameter. None and Max are never passed, and they have
	/// no case in SetSucessBundleImage.
	/// </summary>
	private enum eSucessBundleLoadType
	{
		eSucessBundleLoadType_None = 0,
		eSucessBundleLoadType_TargetRank,
		eSucessBundleLoadType_UseRank,
		eSucessBundleLoadType_ResultRank,
		eSucessBundleLoadType_ResultRankText,
		eSucessBundleLoadType_TargetFace,
		eSucessBundleLoadType_UseFace,
		eSucessBundleLoadType_Max,	}

	private	NkSoldierInfo	m_TargetSoldierInfo;
	private	NkSoldierInfo	m_UseSoldierInfo;

	/// <summary>
	/// Index into the limit-break table after the break, used to work out the new max level.
	/// </summary>
	private	long			m_i64LimitBreakSubDataValue;

	// 이펙트 UI Object
	private	GameObject		m_MainEffectObject;
	private	GameObject		m_SuceesEffectObject;

	private GameObject		m_SucessTargetRankObject;
	private GameObject		m_SucessUseRankObject;
	private GameObject		m_SucessResultRankObject;
	private GameObject		m_SucessResultRankTextObject;
	private GameObject		m_SucessTargetFaceObject;
	private GameObject		m_SucessUseFaceObject;

	// UI
	private	UnityForms.Label	m_LB_LimitBreak_Title;
	private	UnityForms.Label	m_LB_LimitBreak_LevelInfo;
	private	UnityForms.Button	m_BTN_Skiip;

	// Effect Check
	private	bool	m_bPlayStart	= false;
	/// <summary>
	/// Keeps Show and the depth change to once per result. Both flags are reset in Close so the
	/// dialog can be shown again.
	/// </summary>
	private	bool	m_bSetDepth		= false;
	/// <summary>
	/// Empty unless the target is immortal. SuccesEffectUpdate applies it to both cards, so an
	/// immortal material soldier with a non-immortal target gets no frame texture.
	/// </summary>
	private	string	m_strImmortalRankFrameKey			= string.Empty;

	public override void InitializeComponent()
	{
		UnityForms.Form form = this;
        base.Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Compose/DLG_LimitBreakResult", G_ID.SOLDIER_LIMITBREAK_RESULT_DLG, false, true);
		
        DonotDepthChange(UIPanelManager.DIRECT_UI_DEPTH);
    }
	
	public override void SetComponent()
	{
		m_LB_LimitBreak_Title = GetControl("LB_LimitBreak_Title") as UnityForms.Label;
		m_LB_LimitBreak_LevelInfo = GetControl("LB_LimitBreak_LevelInfo") as UnityForms.Label;

		m_LB_LimitBreak_Title.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4164") );

		m_BTN_Skiip = GetControl("BTN_Skip") as UnityForms.Button;
		m_BTN_Skiip.Click += new EZValueChangedDelegate( OnClickSkip );

		// The dialog starts hidden, and only the animation check in Update shows it.
		Hide();

		this.AlwaysUpdate = true;
	}

	public override void Close()
	{
		base.Close();

		// The compose main dialog, if open, gets CalcData after this dialog closes.
		SolComposeMainDlg form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLCOMPOSEMAIN_DLG) as SolComposeMainDlg;
		if( null != form )
		{
			form.CalcData();
		}

		// 메인이펙트
		if( null != m_MainEffectObject )
		{
			GameObject.DestroyImmediate(m_MainEffectObject);
		}

		// Runs after the effect instance is destroyed so its assets can be released.
		Resources.UnloadUnusedAssets();

		m_bPlayStart	= false;
		m_bSetDepth		= false;
	}
	
	public override void Update()
	{
		// 사진 찍을때만 있으면 되기 때문에 혹시몰라 NULL체크
		if( null != m_SuceesEffectObject )
		{
			// 이펙트 붙은 에니메이션이 실행됐는지
			Animation ani = m_SuceesEffectObject.GetComponentInChildren<Animation>();
			if( null != ani )
			{
				// For example, on one frame the animation is playing and the start flag is set. On
				// a later frame it has stopped with the flag set and the depth not yet applied, so
				// the dialog is shown once and moved in front of the effect.
				if( ani.isPlaying && m_bPlayStart == false )
				{
					m_bPlayStart = true;
				}
				else if( ani.isPlaying == false && m_bPlayStart && false == m_bSetDepth )
				{
					Show();

					// 깊이 설정
					m_bSetDepth = true;

					SetLocationZ( m_MainEffectObject.transform.localPosition.z - MAINUI_DEAPTH_GAP );
				}
			}
		}
	}

	public void SetData(long i64TargetSolID,  long i64UseSolID, long i64LimitBreakSubDataValue)
	{
		m_TargetSoldierInfo	= NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, i64TargetSolID);
		m_UseSoldierInfo	= NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, i64UseSolID);

		m_i64LimitBreakSubDataValue	= i64LimitBreakSubDataValue;

		if( null == m_TargetSoldierInfo )
		{
			Debug.LogError( string.Format( "SoldierLimitBreakResultDlg SetData #### m_TargetSoldierInfo is NULL #### SOLID : {0}", i64TargetSolID ) );
			return;
		}

		if( null == m_UseSoldierInfo )
		{
			Debug.LogError( string.Format( "SoldierLimitBreakResultDlg SetData #### m_UseSoldierInfo is NULL #### SOLID : {0}", i64UseSolID ) );
			return;
		}

		string strLimitBreakValue	= string.Empty;
		string strLimitBreakLevelValue	= string.Empty;

		int nResultMaxLevel			= 0;

		int nBeforeMaxLevel			= 0;
		int nAfterMaxLevel			= 0;

		// The before entry's bonus is already part of the current max level, so it is subtracted.
		// Example: current max 60, before bonus 5, after bonus 10 gives 60 + (10 - 5) = 65. If the
		// after entry is missing, the after value stays 0.
		SolLimitBreakData solLimitBreakDataBefore	= NrTSingleton<TableSolLimitBreak>.Instance.GetInfoByIDX( (int)m_TargetSoldierInfo.GetSolSubData( GAME.eSOL_SUBDATA.LIMIT_BREAK) );
		if( null != solLimitBreakDataBefore )
		{
			nResultMaxLevel			= (short)solLimitBreakDataBefore.GetPluseMaxLevel();
		}

		strLimitBreakValue	= NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4202");

		nBeforeMaxLevel	= m_TargetSoldierInfo.GetSolMaxLevel();
		nAfterMaxLevel	= 0;

		SolLimitBreakData solLimitBreakDataAfter	= NrTSingleton<TableSolLimitBreak>.Instance.GetInfoByIDX( (int)m_i64LimitBreakSubDataValue );
		if( null != solLimitBreakDataAfter )
		{
			nAfterMaxLevel		= nBeforeMaxLevel + ( solLimitBreakDataAfter.GetPluseMaxLevel() - nResultMaxLevel );
		}

		// Fills the count1 and count2 placeholders of interface text 4202 with the before and
		// after levels.
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strLimitBreakLevelValue, 	strLimitBreakValue, 
																						"count1", 							nBeforeMaxLevel, 
																						"count2", 							nAfterMaxLevel );

		this.m_LB_LimitBreak_LevelInfo.SetText( strLimitBreakLevelValue );

		// 프리미엄 처리 	
		string strKey			= string.Empty;

		// 키 처리
		if( m_TargetSoldierInfo.IsImmortal() )
		{
			// 불멸 오브젝트 키값 정해지면 여기서 키값을 세팅한다. 
			m_strImmortalRankFrameKey = "card_immortal";
			// 텍스쳐가 로드 되어 있지 않다면 로드 하기. 
			if (null == NrTSingleton<UIImageBundleManager>.Instance.GetTexture(m_strImmortalRankFrameKey))
			{
				strKey = string.Format("{0}", "UI/Soldier/" + m_strImmortalRankFrameKey + NrTSingleton<UIDataManager>.Instance.AddFilePath);

				TsBundle.WWWItem item = TsBundle.Holder.TryGetOrCreateBundle(strKey + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
				item.SetItemType(TsBundle.ItemType.ENUM_UNITY_ASSET);
				item.SetCallback(SetBundleImage, m_strImmortalRankFrameKey);
				TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.View, true);
			}
		}

		// 이펙트
		strKey		= string.Format( "UI/Soldier/fx_limitbreakresult{0}", NrTSingleton<UIDataManager>.Instance.AddFilePath );

		// The effect bundle is requested on every SetData. Its completion callback drives all
		// further setup.
		TsBundle.WWWItem item2		= TsBundle.Holder.TryGetOrCreateBundle(strKey + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
		item2.SetItemType(TsBundle.ItemType.ENUM_UNITY_ASSET);
		item2.SetCallback(SuccessEffectDownloadComplete, null);
		TsImmortal.bundleService.RequestDownloadCoroutine(item2, TsBundle.DownGroup.View, true);
	}
	
	void SuccessEffectDownloadComplete(TsBundle.WWWItem _item, object _param)
	{
		// 이펙트가 다 로드 되었으면 로딩창 날리기
		Main_UI_SystemMessage.CloseUI();

		// On a missing or non-GameObject asset, no effect is built for this result, so Update has
		// no new animation to wait for.
		if (null == _item.GetSafeBundle() || null == _item.GetSafeBundle().mainAsset || false == (_item.mainAsset is GameObject))
			return;

		GameObject go = _item.mainAsset as GameObject;

		// 메인이펙트
		if( null != m_MainEffectObject )
		{
			// Any earlier instance is removed so repeated results do not stack effects.
			GameObject.DestroyImmediate(m_MainEffectObject);
		}

		m_MainEffectObject = (GameObject)GameObject.Instantiate(go, Vector3.zero, Quaternion.identity);

		// Screen centre with integer division. For example, 1280x720 gives (640, 360).
		Vector2	vector2	= new Vector2( Screen.width / 2, Screen.height / 2 );

		Vector3 vec3MainEffectPos = base.GetEffectUIPos(vector2);
		vec3MainEffectPos.z = UIPanelManager.DIRECT_UI_DEPTH - MAINUI_DEAPTH_GAP;

		m_MainEffectObject.transform.position = vec3MainEffectPos;
		NkUtil.SetAllChildLayer(m_MainEffectObject, GUICamera.UILayer);
		m_MainEffectObject.SetActive(true);

		if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
		{
			NrTSingleton<IxleRenLogic>.Instance.SetEditorShaderConvert(ref m_MainEffectObject);
		}

		SuccesEffectUpdate();
	}

	public void SuccesEffectUpdate()
	{
		// These child names must exist in the effect bundle, because each lookup's gameObject is
		// used directly.
		m_SuceesEffectObject	= NkUtil.GetChild( m_MainEffectObject.transform, "fx_cut01" ).gameObject;

		GameObject TargetCardObject	= NkUtil.GetChild( m_SuceesEffectObject.transform, "card01" ).gameObject;
		GameObject UseCardObject	= NkUtil.GetChild( m_SuceesEffectObject.transform, "card02" ).gameObject;

		m_SucessTargetRankObject		= NkUtil.GetChild( TargetCardObject.transform, "rank01" ).gameObject;
		m_SucessResultRankObject		= NkUtil.GetChild( TargetCardObject.transform, "rank03" ).gameObject;				
		m_SucessResultRankTextObject	= NkUtil.GetChild( m_SuceesEffectObject.transform, "card_grade" ).gameObject;

		m_SucessUseRankObject			= NkUtil.GetChild( UseCardObject.transform, "rank02" ).gameObject;
		
		m_SucessTargetFaceObject		= NkUtil.GetChild( TargetCardObject.transform, "face01" ).gameObject;
		m_SucessUseFaceObject			= NkUtil.GetChild( UseCardObject.transform, "face02" ).gameObject;

		GameObject TargetCardRegular	= NkUtil.GetChild(TargetCardObject.transform, "premiem_card_silver").gameObject;
		GameObject TargetCardLegend		= NkUtil.GetChild(TargetCardObject.transform, "premiem_card_gold").gameObject;

		NrCharKindInfo TargetKinfInfo	= NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_TargetSoldierInfo.GetCharKind());
		// Returning here skips the frame setup and every texture request for both cards.
		if (TargetKinfInfo == null)
			return;

		if (m_TargetSoldierInfo.IsImmortal())
		{
			TargetCardLegend.SetActive(true);
			SetObjectTexture(TargetCardLegend, m_strImmortalRankFrameKey);
			TargetCardRegular.SetActive(false);
		}
		else
		{
			// Exactly one of the silver and gold frames ends up active.
			TargetCardRegular.SetActive(TargetKinfInfo.GetLegendType(m_TargetSoldierInfo.GetGrade()) != (int)GlobalDefine.eLegendCardType.Legend);
			TargetCardLegend.SetActive(TargetKinfInfo.GetLegendType(m_TargetSoldierInfo.GetGrade()) == (int)GlobalDefine.eLegendCardType.Legend);
		}

		GameObject UseCardRegular	= NkUtil.GetChild(UseCardObject.transform, "premiem_card_silver").gameObject;
		GameObject UseCardLegend	= NkUtil.GetChild(UseCardObject.transform, "premiem_card_gold").gameObject;

		NrCharKindInfo UseKinfInfo	= NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_UseSoldierInfo.GetCharKind());
		if (UseKinfInfo == null)
			return;

		if (m_UseSoldierInfo.IsImmortal())
		{
			UseCardLegend.SetActive(true);
			SetObjectTexture(UseCardLegend, m_strImmortalRankFrameKey);
			UseCardRegular.SetActive(false);
		}
		else
		{
			UseCardRegular.SetActive(UseKinfInfo.GetLegendType(m_UseSoldierInfo.GetGrade()) != (int)GlobalDefine.eLegendCardType.Legend);
			UseCardLegend.SetActive(UseKinfInfo.GetLegendType(m_UseSoldierInfo.GetGrade()) == (int)GlobalDefine.eLegendCardType.Legend);
		}

		// The key is the legend prefix plus grade + 1. A grade of 6 whose legend type is neither
		// Legend nor Immortal gives "rankl7".
		string strKey		= string.Format( "{0}{1}", GetLegendType(TargetKinfInfo, m_TargetSoldierInfo.GetGrade()), m_TargetSoldierInfo.GetGrade() + 1);
		string strTexture	= string.Format( "UI/Soldier/{0}{1}", strKey, NrTSingleton<UIDataManager>.Instance.AddFilePath );

		TsBundle.WWWItem item	= TsBundle.Holder.TryGetOrCreateBundle(strTexture + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
		item.SetItemType(TsBundle.ItemType.ENUM_UNITY_ASSET);
		item.SetCallback(SetSucessBundleImage, eSucessBundleLoadType.eSucessBundleLoadType_TargetRank);
		TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.View, true);
				
		// The result rank uses the same key as the target rank, both taken from the target's
		// current grade.
		strKey		= string.Format( "{0}{1}", GetLegendType(TargetKinfInfo, m_TargetSoldierInfo.GetGrade()), m_TargetSoldierInfo.GetGrade() + 1);
		strTexture	= string.Format( "UI/Soldier/{0}{1}", strKey, NrTSingleton<UIDataManager>.Instance.AddFilePath );

		item	= TsBundle.Holder.TryGetOrCreateBundle(strTexture + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
		item.SetItemType(TsBundle.ItemType.ENUM_UNITY_ASSET);
		item.SetCallback(SetSucessBundleImage, eSucessBundleLoadType.eSucessBundleLoadType_ResultRank);
		TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.View, true);

		strKey		= string.Format( "{0}{1}", GetLegendType(UseKinfInfo, m_UseSoldierInfo.GetGrade()), m_UseSoldierInfo.GetGrade() + 1);
		strTexture	= string.Format( "UI/Soldier/{0}{1}", strKey, NrTSingleton<UIDataManager>.Instance.AddFilePath );

		item	= TsBundle.Holder.TryGetOrCreateBundle(strTexture + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
		item.SetItemType(TsBundle.ItemType.ENUM_UNITY_ASSET);
		item.SetCallback(SetSucessBundleImage, eSucessBundleLoadType.eSucessBundleLoadType_UseRank);
		TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.View, true);

		// The costume path is used only when a costume is equipped. Otherwise an empty key goes to
		// GetPortraitFile1.
		strKey							= NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(m_TargetSoldierInfo);
		string	strCostumePortrait		= string.Empty;

		if( false == m_TargetSoldierInfo.IsCostumeEquip() )
		{
			strKey						= string.Empty;
		}

		// 캐릭 이미지 처리
		if( UIDataManager.IsUse256Texture() )
		{
			strCostumePortrait		= TargetKinfInfo.GetPortraitFile1( m_TargetSoldierInfo.GetGrade(), strKey ) + "_256";
			strKey					= "256";
		}
		else
		{
			strCostumePortrait		= TargetKinfInfo.GetPortraitFile1( m_TargetSoldierInfo.GetGrade(), strKey ) + "_512";
			strKey					= "512";
		}

		strTexture	= string.Format( "UI/Soldier/{0}/{1}{2}", strKey, strCostumePortrait, NrTSingleton<UIDataManager>.Instance.AddFilePath );

		item	= TsBundle.Holder.TryGetOrCreateBundle(strTexture + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
		item.SetItemType(TsBundle.ItemType.ENUM_UNITY_ASSET);
		item.SetCallback(SetSucessBundleImage, eSucessBundleLoadType.eSucessBundleLoadType_TargetFace);
		TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.View, true);

		strKey							= NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(m_UseSoldierInfo);
		if( false == m_UseSoldierInfo.IsCostumeEquip() )
		{
			strKey						= string.Empty;
		}

		// 캐릭 이미지 처리
		if( UIDataManager.IsUse256Texture() )
		{
			strCostumePortrait		= UseKinfInfo.GetPortraitFile1( m_UseSoldierInfo.GetGrade(), strKey ) + "_256";
			strKey					= "256";
		}
		else
		{
			strCostumePortrait		= UseKinfInfo.GetPortraitFile1( m_UseSoldierInfo.GetGrade(), strKey ) + "_512";
			strKey					= "512";
		}

		strTexture	= string.Format( "UI/Soldier/{0}/{1}{2}", strKey, strCostumePortrait , NrTSingleton<UIDataManager>.Instance.AddFilePath );

		item	= TsBundle.Holder.TryGetOrCreateBundle(strTexture + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);

		item.SetItemType(TsBundle.ItemType.ENUM_UNITY_ASSET);
		item.SetCallback(SetSucessBundleImage, eSucessBundleLoadType.eSucessBundleLoadType_UseFace);
		TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.View, true);
		
		// For grades outside the 6–21 mapping, the path is just "UI/Soldier/" plus AddFilePath.
		strTexture	=  string.Format( "UI/Soldier/{0}{1}", this.GetRankText(m_TargetSoldierInfo.GetGrade()) , NrTSingleton<UIDataManager>.Instance.AddFilePath );

		item		= TsBundle.Holder.TryGetOrCreateBundle(strTexture + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
		item.SetItemType(TsBundle.ItemType.ENUM_UNITY_ASSET);
		item.SetCallback(SetSucessBundleImage, eSucessBundleLoadType.eSucessBundleLoadType_ResultRankText);
		TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.View, true);
	}

	string GetLegendType(NrCharKindInfo kindinfo, int solgrade)
	{
		string strLegendType = string.Empty;

		if (kindinfo == null)
			return strLegendType;

		// Legend and Immortal share the "rankm" prefix, every other type gets "rankl", and a null
		// kind info gives an empty prefix.
		if (kindinfo.GetLegendType(solgrade) == (int)GlobalDefine.eLegendCardType.Legend)
		{
			strLegendType = "rankm";
		}
		else if(kindinfo.GetLegendType(solgrade) == (int)GlobalDefine.eLegendCardType.Immortal)
		{
			strLegendType = "rankm";
		}
		else
		{
			strLegendType = "rankl";
		}

		return strLegendType;
	}

	void SetSucessBundleImage(TsBundle.WWWItem _item, object _param)
	{
		if (null == _item.GetSafeBundle() || null == _item.GetSafeBundle().mainAsset)
		{
			return;
		}

		Texture2D tg = _item.GetSafeBundle().mainAsset as Texture2D;
		if (null == tg)
			return;

		// Each texture gets its own new material, and the shader name takes the same AddFilePath
		// suffix as the bundle paths.
		Material mat = new Material(Shader.Find("Transparent/Vertex Colored" + NrTSingleton<UIDataManager>.Instance.AddFilePath));

		if (null == mat)
			return;

		mat.mainTexture = tg;

		if( _param is eSucessBundleLoadType )
		{
			eSucessBundleLoadType eSucessBundleLoadType = (eSucessBundleLoadType)_param;

			GameObject obj				= null;

			switch(eSucessBundleLoadType)
			{
			case eSucessBundleLoadType.eSucessBundleLoadType_TargetRank		:	obj = m_SucessTargetRankObject;			break;
			case eSucessBundleLoadType.eSucessBundleLoadType_UseRank			:	obj = m_SucessUseRankObject;			break;
			case eSucessBundleLoadType.eSucessBundleLoadType_ResultRank		:	obj = m_SucessResultRankObject;			break;
			case eSucessBundleLoadType.eSucessBundleLoadType_TargetFace		:	obj = m_SucessTargetFaceObject;			break;
			case eSucessBundleLoadType.eSucessBundleLoadType_UseFace			:	obj = m_SucessUseFaceObject;			break;
			case eSucessBundleLoadType.eSucessBundleLoadType_ResultRankText	:	obj = m_SucessResultRankTextObject;		break;
			}

			// Untagged or unmatched requests leave obj null, so the material is dropped.
			if( null != obj && null != obj.renderer )
			{
				obj.renderer.sharedMaterial = mat;
			}
		}
	}
	
	void SetBundleImage(TsBundle.WWWItem _item, object _param)
	{
		if (null != _item.GetSafeBundle() && null != _item.GetSafeBundle().mainAsset)
		{
			Texture2D tg = _item.GetSafeBundle().mainAsset as Texture2D;

			if (null != tg)
			{
				string strKey = string.Empty;

				// Only a string parameter is used as the cache key. Anything else loads the
				// texture without caching it.
				if (_param is string)
				{
					strKey = (string)_param;
					NrTSingleton<UIImageBundleManager>.Instance.AddTexture(strKey, tg);
				}
			}
		}
	}

	string GetRankText(int solgrade)
	{
		string strRankTextKey = string.Empty;

		// Mapping: 6, 10 and 18 give "a"; 7, 11 and 19 give "s"; 8, 12 and 20 give "ss"; 9, 13 and
		// 21 give "ex". Grades 14–17 fall in range but have no case, so they also return empty.
		if( solgrade < 6 || solgrade > 21 )
		{
			return strRankTextKey;
		}

		switch( solgrade )
		{
		case 6	:	
		case 10	:	
		case 18	:	strRankTextKey = "extractgrade_a";		break;

		case 7	:	
		case 11	:	
		case 19	:	strRankTextKey = "extractgrade_s";		break;

		case 8	:	
		case 12	:	
		case 20	:	strRankTextKey = "extractgrade_ss";		break;

		case 9	:	
		case 13	:	
		case 21	:	strRankTextKey = "extractgrade_ex";		break;
		}

		return strRankTextKey;
	}

	private	void OnClickSkip(IUIObject obj)
	{
		// While the effect animation is still playing, Skip does nothing.
		Animation ani = m_SuceesEffectObject.GetComponentInChildren<Animation>();
		if( null != ani && ani.isPlaying == true )
		{
			return;
		}

		Close();
	}

	public bool SetObjectTexture( GameObject goObject, string strTextureName )
	{
		// Past this check the method returns true whether or not a cached texture was found, so
		// the result only tells whether the arguments were usable.
		if ( null == goObject || string.IsNullOrEmpty( strTextureName ) == true )
			return false;

		Texture2D image = NrTSingleton<UIImageBundleManager>.Instance.GetTexture(strTextureName);
		if (null != image)
		{
			// In Unity, reading renderer.material gives this renderer its own material instance,
			// which is then assigned back as the shared material.
			Material mat = goObject.renderer.material;
			if (null != mat)
			{
				mat.mainTexture = image;
				if (null != goObject.renderer)
				{
					goObject.renderer.sharedMaterial = mat;
					return (!string.Equals(strTextureName, string.Empty));
				}
			}
		}
		return true;
	}
}
