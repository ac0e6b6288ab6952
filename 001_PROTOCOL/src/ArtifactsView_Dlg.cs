/*
 * Implements a dialog that previews an artifact across its grades: a list of grades, stat and
 * skill labels for the chosen grade, and a rotatable 3D character that holds that grade's weapon.
 * SetSol must run first, since it loads the artifactBase and artifactDetail rows that Init, the
 * list rebuild and the skill display all dereference. SetSol also turns on the shared light and
 * requests the character bundle. The character arrives later, in CostumeCharLoadComplete, which
 * places it and ends in PlayAnim; PlayAnim applies the weapon for selectedGrade, so a grade chosen
 * before loading still shows. List clicks change selectedGrade and refresh the weapon, details,
 * highlight and skill, while Update turns the character as the mouse is dragged.
 */
using System.Collections;
using TsLibs;
using UnityForms;
using UnityEngine;
using System;
using System.Collections.Generic;

public class ArtifactsView_Dlg : Form
{
	/// <summary>
	/// Upper bound for the grade loop in UpdateArtifactsList: grade integers from
	/// eARTIFACT_UNCOTTON up to 7 are tried. It also sizes wpAntiquity.
	/// </summary>
	private const int						MAX_ARTIFACTS_COUNT = 8;

	public NewListBox						m_ListBox = null;
	public DrawTexture						m_ListItem = null;

	public Label							m_LB_ATKNum = null;
	public Label							m_LB_DEFNum = null;
	public Label							m_LB_HPNum = null;

	public Label							m_LB_SolPower = null;

	public DrawTexture						m_DT_WingsImg;

	public DrawTexture						m_DT_Artifacts_Grade;
	
	public Button							m_Btn_ArtifactsSkill;
	public DrawTexture						m_DT_Artifacts_SkillIcon;
	public Label							m_LB_Artifacts_SkillName = null;
	
	/// <summary>
	/// SetSol sets this to the max-level detail row of the eARTIFACT_EX grade. Its grade is the
	/// threshold that decides list elements 7 and 8.
	/// </summary>
	ARTIFACT_DETAIL artifactDetail = null;
	/// <summary>
	/// The level-1 base row of m_artifactUnique. It supplies the character kind, the skill unique
	/// and the skill tooltip for every grade.
	/// </summary>
	ARTIFACT_BASE artifactBase = null;
	
	int										m_artifactUnique = 0;
	/// <summary>
	/// Kept between Init calls; only Init(true) resets it, and list clicks change it. PlayAnim
	/// reads it once the character has loaded.
	/// </summary>
	GAME.eARTIFACTS_GRADE					selectedGrade;
	
	/// <summary>
	/// UpdateDetailInfo sets this from the chosen grade's max-level base row, so it must run before
	/// Skill and OnClickSkill read it.
	/// </summary>
	byte nSelectedSkillLevel = (byte)1;
	
	public GameObject[] wpAntiquity = new GameObject[MAX_ARTIFACTS_COUNT];

	/// <summary>
	/// One-shot flag: when it is set, the next list rebuild scrolls to the top instead of keeping
	/// the previous scroll offset, and then the flag clears.
	/// </summary>
	bool	PosZero = false;
	float	localPosition = 0f;

	private GameObject _goPrefab;
	public GameObject _CostumeChar;
	/// <summary>
	/// Static, so one light object is shared by every instance: SetLight creates it once and later
	/// reactivates it, and OnClose only deactivates it.
	/// </summary>
	private static Light _directionLight = null;

	public override void InitializeComponent()
	{
		Form frm = this;
		
		Scale = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref frm, "Artifacts/DLG_ArtifactsView", G_ID.ARTIFACTSVIEW_DLG, false, true);
		
		Draggable = false; // 드래그가능여부
	}

	/// <summary>
	/// The skill icon, skill name and icon box are reparented under the skill button so they move
	/// with it. A mouse-down on DT_MainBG starts the drag that CharacterRotation uses.
	/// </summary>
	public override void SetComponent()
	{
		m_ListBox = GetControl("NLB_ArtifactsList") as NewListBox;
		m_ListBox.Reserve = false;
		m_ListBox.AddValueChangedDelegate(OnClickAntiquityList);

		m_ListItem = GetControl("DrawTexture_CharView") as DrawTexture;

		m_LB_ATKNum = GetControl("LB_ATKNum") as Label;
		m_LB_DEFNum = GetControl("LB_DEFNum") as Label;
		m_LB_HPNum = GetControl("LB_HPNum") as Label;
		m_LB_SolPower = GetControl("LB_SolPower") as Label;

		m_DT_WingsImg = GetControl("DT_ArtifactsImg") as DrawTexture;

		m_DT_Artifacts_Grade = GetControl("DT_Artifacts_Grade") as DrawTexture;
		
		m_Btn_ArtifactsSkill = GetControl("Btn_ArtifactsSkill") as Button;
		m_Btn_ArtifactsSkill.AddValueChangedDelegate(OnClickSkill);
		
		m_DT_Artifacts_SkillIcon = GetControl("DT_Artifacts_SkillIcon") as DrawTexture;
		m_DT_Artifacts_SkillIcon.transform.parent = m_Btn_ArtifactsSkill.transform;

		m_LB_Artifacts_SkillName = GetControl("LB_Artifacts_SkillName") as Label;
		m_LB_Artifacts_SkillName.transform.parent = m_Btn_ArtifactsSkill.transform;

		GetControl("DT_Artifacts_SkillIcon_Box").transform.parent = m_Btn_ArtifactsSkill.transform;

		DrawTexture dtCharEventTouch = GetControl("DT_MainBG") as DrawTexture;
		dtCharEventTouch.AddMouseDownDelegate(OnCharTouch);

		dtCharEventTouch.SetTextureFromBundle("ui/soldier/WingsBG");
		
		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	public override void Update()
	{
		CharacterRotation();
		base.Update();
	}
	
	public override void OnClose()
	{
		NkInputManager.IsInputMode = true;
		HideLight();
		
		base.OnClose();
	}

	/// <summary>
	/// open=true resets the selection to the first grade; otherwise the list and details are
	/// redrawn for the current selection. artifactBase must already be set by a successful SetSol.
	/// </summary>
	public void Init(bool open = false)
	{
		if(open)
		{
			selectedGrade = GAME.eARTIFACTS_GRADE.eARTIFACT_UNCOTTON;
		}

		UpdateArtifactsList(selectedGrade);
		UpdateDetailInfo(selectedGrade);

		Skill();
	}

	/// <summary>
	/// Returns false, with no light or character set up, if either data row is missing. On success
	/// the character loads asynchronously, so _CostumeChar stays null until CostumeCharLoadComplete
	/// runs.
	/// </summary>
	public bool SetSol(int unique)
	{
		m_artifactUnique = unique;
		
		artifactDetail = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData_MaxLevelByGrade(GAME.eARTIFACTS_GRADE.eARTIFACT_EX);
		
		if(artifactDetail == null)
		{
			return false;
		}
		
		artifactBase = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData(m_artifactUnique, 1);

		if(artifactBase == null)
		{
			return false;
		}

		SetLight();
		SetChar();
		
		return true;
	}

	/// <summary>
	/// Grades below the first are clamped up to it. The current scroll offset is saved before Clear
	/// so the rebuilt list returns to the same place.
	/// </summary>
	void UpdateArtifactsList(GAME.eARTIFACTS_GRADE grade)
	{
		if(grade < GAME.eARTIFACTS_GRADE.eARTIFACT_UNCOTTON)
		{
			grade = GAME.eARTIFACTS_GRADE.eARTIFACT_UNCOTTON;
		}

		localPosition = m_ListBox.ScrollPosition;
		if(PosZero)
		{
			localPosition = 0;
			PosZero = false;
		}

		m_ListBox.Clear();

		for (int i = (int)GAME.eARTIFACTS_GRADE.eARTIFACT_UNCOTTON; i < MAX_ARTIFACTS_COUNT; i++)
		{
			// Grades with no image data are skipped, so a row's index can differ from its grade.
			// For that reason each item keeps its grade in Data.
			ARTIFACT_IMG data = NrTSingleton<ArtifactsManager>.Instance.GetArtifcatImgData(artifactBase.i32ArtifactCharKind, (GAME.eARTIFACTS_GRADE)i);
			if(data == null)
			{
				continue;
			}
			
			NewListItem item = new NewListItem(m_ListBox.ColumnNum, true);
			item.Data = i;
			item.SetListItemData(2, data.strArtifactImageKey, (System.Object)true);
			item.SetListItemData(3, false); // off
			item.SetListItemData(4, false);
			item.SetListItemData(5, false);
			// Element 6 is the selection marker, shown only on the row for the requested grade.
			item.SetListItemData(6, i == (int)grade ? true : false);
			
			// Elements 7 and 8 are set only for grades whose integer is above the grade of the
			// EX-grade detail row loaded in SetSol.
			item.SetListItemData(7, (int)artifactDetail.eArtifactGrade < i ? true : false);
			item.SetListItemData(8, (int)artifactDetail.eArtifactGrade < i ? true : false);
			item.SetListItemData(9, true);
			
			item.SetListItemData(12, GetGradeToString((GAME.eARTIFACTS_GRADE)i));
			
			ARTIFACT_DETAIL tmpDetail = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData_MaxLevelByGrade((GAME.eARTIFACTS_GRADE)i);
			
			if(tmpDetail != null)
			{
				// Shown only when that grade has a detail row. For example, i8ArtifactLevel 30
				// gives "~Lv.30".
				item.SetListItemData(14, string.Format("~Lv.{0}", tmpDetail.i8ArtifactLevel));
			}
			
			m_ListBox.Add(item);
		}
		
		// Items are repositioned before the saved offset is restored, so the scroll applies to the
		// final layout.
		m_ListBox.RepositionItems();
		m_ListBox.ScrollListTo(localPosition);
	}
	
	public void OnClickAntiquityList(IUIObject obj)
	{
		NewListBox list = obj as NewListBox;
		
		if (obj == null || list == null || list.SelectedItem == null || list.SelectedItem.Data == null)
			return;
		
		// Item Data holds the grade integer set in UpdateArtifactsList, so this cast gets the
		// grade back whatever the row's position.
		int grade = (int)list.SelectedItem.Data;
		selectedGrade = (GAME.eARTIFACTS_GRADE)grade;

		UpdateSolWeapon(grade);
		UpdateDetailInfo((GAME.eARTIFACTS_GRADE)grade);
		
		// Only the selection marker (element 6) is toggled on each row, with no rebuild, so the
		// scroll and other elements are untouched.
		for(int i = 0; i < m_ListBox.Count; ++i)
		{
			UIListItemContainer uiListItem = m_ListBox.GetItem(i);
			
			if(uiListItem == null)
				continue;
			
			uiListItem.GetElement(6).gameObject.SetActive((int)uiListItem.data == grade ? true : false);
		}
		
		Skill();
	}
	
	/// <summary>
	/// Does nothing until the character has loaded. The grade is used directly as an index into the
	/// weapon component's wpAntiquity.
	/// </summary>
	void UpdateSolWeapon(int grade)
	{
		if (_CostumeChar == null)
		{
			return;
		}

		ArtifactsWeapon wp = _CostumeChar.GetComponent<ArtifactsWeapon>();
		if (wp != null)
		{
			wp.UseWeapon(grade);
			AttachWeaponBillboard(wp.wpAntiquity[grade]);
		}
	}
	
	/// <summary>
	/// StartCoroutine runs the coroutine up to its first yield at once, and all the work comes
	/// before that yield, so the effects are hidden within this call.
	/// </summary>
	public void HideSolWeaponEffect()
	{
		NmMainFrameWork.GetMainFrameWork().StartCoroutine(HideSolWeaponEffectCo());
	}

	/// <summary>
	/// First disables mesh renderers and particle systems through the whole character hierarchy,
	/// then deactivates the sub-objects listed by NmActiveGameObject on each active weapon object.
	/// ShowSolWeaponEffectCo mirrors this with true.
	/// </summary>
	private IEnumerator HideSolWeaponEffectCo()
	{
		SetShowEffect(_CostumeChar.transform, false);
		
		ArtifactsWeapon wp = _CostumeChar.GetComponent<ArtifactsWeapon>();
		if (wp != null)
		{
			GameObject[] antiquityList = wp.wpAntiquity;
			for(int i = 0; i < antiquityList.Length; ++i)
			{
				GameObject obj = antiquityList[i];
				
				if(obj != null && obj.activeInHierarchy)
				{
					NmActiveGameObject activeObj = obj.GetComponent<NmActiveGameObject>();
					
					if(activeObj != null)
					{
						foreach(GameObject subObj in activeObj.GameObjectList)
						{
							subObj.SetActive(false);
						}
					}
				}
			}
		}
		
		yield return null;
	}
	
	public void ShowSolWeaponEffect()
	{
		NmMainFrameWork.GetMainFrameWork().StartCoroutine(ShowSolWeaponEffectCo());
	}
	
	private IEnumerator ShowSolWeaponEffectCo()
	{
		SetShowEffect(_CostumeChar.transform, true);
		
		ArtifactsWeapon wp = _CostumeChar.GetComponent<ArtifactsWeapon>();
		if (wp != null)
		{
			GameObject[] antiquityList = wp.wpAntiquity;
			for(int i = 0; i < antiquityList.Length; ++i)
			{
				GameObject obj = antiquityList[i];
				
				if(obj != null && obj.activeInHierarchy)
				{
					NmActiveGameObject activeObj = obj.GetComponent<NmActiveGameObject>();
					
					if(activeObj != null)
					{
						foreach(GameObject subObj in activeObj.GameObjectList)
						{
							subObj.SetActive(true);
						}
					}
				}
			}
		}
		
		yield return null;
	}
	

	/// <summary>
	/// Points the billboards in every sub-object listed by the weapon's NmActiveGameObject at the
	/// shared billboard target.
	/// </summary>
	private void AttachWeaponBillboard(GameObject obj)
	{
		if(obj == null)
		{
			return;
		}
		
		NmActiveGameObject activeObj = obj.GetComponent<NmActiveGameObject>();
		
		if(activeObj != null)
		{
			foreach(GameObject subObj in activeObj.GameObjectList)
			{
				SetCharBillboardCamera(subObj);
			}
		}
	}
	
	/// <summary>
	/// Returns before changing any label if SetSol never found the detail row. The image and grade
	/// texture are set before the later lookups, so they update even when the stat rows are
	/// missing.
	/// </summary>
	void UpdateDetailInfo(GAME.eARTIFACTS_GRADE grade)
	{
		string strPreText = string.Empty;
		
		if(grade < GAME.eARTIFACTS_GRADE.eARTIFACT_UNCOTTON)
		{
			grade = GAME.eARTIFACTS_GRADE.eARTIFACT_UNCOTTON;
		}
		
		if(artifactDetail == null)
		{
			return;
		}
		
		ARTIFACT_IMG data = NrTSingleton<ArtifactsManager>.Instance.GetArtifcatImgData(artifactBase.i32ArtifactCharKind, grade);
		if(data != null)
		{
			m_DT_WingsImg.SetTextureFromBundle(data.strArtifactImageKey);
		}

		m_DT_Artifacts_Grade.SetTexture(GetGradeToString(grade));
		
		ARTIFACT_DETAIL detailInfo = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData_MaxLevelByGrade(grade);
		
		if(detailInfo == null)
		{
			return;
		}
		
		// Stats come from the base row at the chosen grade's max level, not from the level-1
		// artifactBase.
		ARTIFACT_BASE baseInfo = NrTSingleton<ArtifactsManager>.Instance.GetArtifactBaseData(m_artifactUnique, detailInfo.i8ArtifactLevel);
		
		if(baseInfo == null)
		{
			return;
		}

		if(detailInfo != null)
		{
			nSelectedSkillLevel = (byte)baseInfo.i8ArtifactSkillLevel;
			
			// Each bonus is scaled by 0.01 and put into the same interface text template as
			// count1. For example, i32ArtifactATKBonus 1250 shows as 12.5. strPreText is
			// overwritten through ref for each of the three labels.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strPreText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5384"),
			                                                "count1", (float)(baseInfo.i32ArtifactATKBonus * 0.01f));
			
			m_LB_ATKNum.Text = strPreText;

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strPreText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5384"),
			                                                "count1", (float)(baseInfo.i32ArtifactDEFBonus * 0.01f));
			m_LB_DEFNum.Text = strPreText;

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strPreText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5384"),
			                                                "count1", (float)(baseInfo.i32ArtifactHPBonus * 0.01f));
			m_LB_HPNum.Text = strPreText;
		}
	}

	/// <summary>
	/// Maps a grade to a grade texture key; any unlisted grade falls back to the eARTIFACT_UNCOTTON
	/// key. The list rows and m_DT_Artifacts_Grade both use it.
	/// </summary>
	string GetGradeToString(GAME.eARTIFACTS_GRADE grade)
	{
		switch (grade)
		{
			case GAME.eARTIFACTS_GRADE.eARTIFACT_UNCOTTON:
				return "Win_I_WorrGradeD";
			case GAME.eARTIFACTS_GRADE.eARTIFACT_RARE:
				return "Win_I_WorrGradeC";
			case GAME.eARTIFACTS_GRADE.eARTIFACT_UNIQUE:
				return "Win_I_WorrGradeB";
			case GAME.eARTIFACTS_GRADE.eARTIFACT_EPIC:
				return "Win_I_WorrGradeA";
			case GAME.eARTIFACTS_GRADE.eARTIFACT_HERO:
				return "Win_I_WorrGradeS";
			case GAME.eARTIFACTS_GRADE.eARTIFACT_LEGEND:
				return "Win_I_WorrGradeSS";
			case GAME.eARTIFACTS_GRADE.eARTIFACT_EX:
				return "Win_I_WorrGradeEX";
			default:
				return "Win_I_WorrGradeD";
		}
	}

	/// <summary>
	/// The skill unique always comes from the level-1 artifactBase while the level comes from
	/// nSelectedSkillLevel, so only the level text changes across grades. If either skill row is
	/// missing, the previous name and icon stay.
	/// </summary>
	void Skill()
	{
		BATTLESKILL_BASE battleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase((int)artifactBase.i32ArtifactSkillUnique);
		BATTLESKILL_DETAIL battleSkillDetail = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillDetail((int)artifactBase.i32ArtifactSkillUnique, (int)nSelectedSkillLevel);

		if (battleSkillDetail == null || battleSkillBase == null) {
			return;
		}
		
		string strTemp = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strTemp, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1292"), "skillname", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase.m_strTextKey), "skilllevel", nSelectedSkillLevel);
		m_LB_Artifacts_SkillName.Text = strTemp;

		m_DT_Artifacts_SkillIcon.SetTexture(NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIconTexture(battleSkillBase.m_nSkillUnique));
	}
	
	/// <summary>
	/// Opens the skill detail form and passes it the artifact's skill unique, its tooltip and the
	/// level for the currently selected grade.
	/// </summary>
	public void OnClickSkill(IUIObject obj)
	{
		SolDetail_Skill_Dlg skillInfo = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDETAIL_SKILL_DLG) as SolDetail_Skill_Dlg;
		if(skillInfo != null)
		{
			skillInfo.SetLocationZ_DepthChange(-600, false);
			skillInfo.SetArtifactSkill(artifactBase.i32ArtifactSkillUnique, artifactBase.strSkillToolTip, (int)nSelectedSkillLevel);
		}
	}
	
	
	/// <summary>
	/// A zero _v3TouchStart means no drag is active; OnCharTouch sets it and a mouse release clears
	/// it. A drag across the full screen width turns the character 360 degrees. For example, on a
	/// 1280-pixel screen a 320-pixel move to the left adds 90 degrees to the yaw captured at touch
	/// time. Moves of 5 pixels or less are ignored.
	/// </summary>
	void CharacterRotation()
	{
		if (_CostumeChar == null)
		{
			return;
		}
		
		Vector3 v3MousePoint = Input.mousePosition;
		
		if (	NkInputManager.GetMouseButton(0)
		    &&	_v3TouchStart != Vector3.zero
		    &&	_v3TouchStart != v3MousePoint)
		{
			if (	v3MousePoint != Vector3.zero
			    &&	Mathf.Abs(_v2TouchStart.x - v3MousePoint.x) > 5)
			{
				_fTempAngle = (360f * ((_v2TouchStart.x - v3MousePoint.x) / Screen.width));
				
				// Quaternion.Lerp clamps its factor to 1, so once Time.time reaches 10 seconds the
				// result is exactly the target angle.
				Quaternion quat = Quaternion.Lerp(Quaternion.identity,
				                                  Quaternion.AngleAxis(_fAngle + _fTempAngle, Vector3.up),
				                                  Time.time * 0.1f);
				
				_CostumeChar.transform.rotation = quat;
			}
		}
		else if (	NkInputManager.GetMouseButtonUp(0)
		         &&	v3MousePoint != Vector3.zero)
		{
			_v3TouchStart = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Saves the current yaw in _fAngle so the drag rotates relative to it. Only the x of
	/// _v2TouchStart is read later.
	/// </summary>
	public void OnCharTouch(IUIObject obj)
	{
		if (_CostumeChar == null)
		{
			return;
		}
		
		Vector3 v3MousePoint = Input.mousePosition;
		if (v3MousePoint != Vector3.zero)
		{
			_v2TouchStart = new Vector2(v3MousePoint.x, Screen.height - v3MousePoint.y);
			_v3TouchStart = v3MousePoint;
			_fAngle = _CostumeChar.transform.rotation.eulerAngles.y;
		}
	}
	
	/// <summary>
	/// Reuses the static light if it exists; otherwise it creates a directional light at the
	/// origin. Both paths apply _lightIntense.
	/// </summary>
	void SetLight()
	{
		if (_directionLight != null)
		{
			_directionLight.gameObject.SetActive(true);
			SetLightIntense();
			return;
		}
		GameObject newLight = new GameObject(_costumeLightObjName);
		_directionLight = newLight.AddComponent<Light>();
		_directionLight.transform.position = Vector3.zero;
		_directionLight.transform.rotation = Quaternion.identity;
		_directionLight.type = LightType.Directional;
		SetLightIntense();
	}
	
	void SetLightIntense()
	{
		if (_directionLight == null)
		{
			return;
		}
		
		float intensity = _lightIntense;
		_directionLight.intensity = intensity;
	}
	
	void HideLight()
	{
		if (_directionLight == null)
		{
			return;
		}
		
		_directionLight.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// changeChar destroys the current character and loads it again. Otherwise an existing
	/// character is kept and no bundle is requested. m_Scale always comes from the
	/// eARTIFACT_UNCOTTON image data.
	/// </summary>
	public void SetChar(bool changeChar = false)
	{
		if (changeChar)
		{
			GameObject.Destroy(_CostumeChar);
			_CostumeChar = null;
		}
		
		if (_CostumeChar != null)
		{
			return;
		}
		
		ARTIFACT_IMG data = NrTSingleton<ArtifactsManager>.Instance.GetArtifcatImgData(artifactBase.i32ArtifactCharKind, GAME.eARTIFACTS_GRADE.eARTIFACT_UNCOTTON);
		if(data != null)
		{
			m_Scale = data.fScale;
		}
		
		NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(artifactBase.i32ArtifactCharKind);
		if (charKindInfo == null)
		{
			return;
		}
		string strCharPath = "Char/" + charKindInfo.GetBundlePath();
		
		NrTSingleton<NkBundleCallBack>.Instance.RequestBundleCallBackRunTime(
			strCharPath,
			NkBundleCallBack.BattlePreLoadingChar,
			new NkBundleParam.funcParamBundleCallBack(CostumeCharLoadComplete),
			null,
			false);
	}
	
	/// <summary>
	/// Stops if the download was cancelled or has no bundle or main asset. A missing
	/// ArtifactsWeapon is added before FirstWeaponIndex(1) is called.
	/// </summary>
	public void CostumeCharLoadComplete(ref TsBundle.IDownloadedItem bundle, object paramobj)
	{
		if (bundle == null || bundle.isCanceled)
		{
			return;
		}
		
		if (bundle.GetSafeBundle() == null)
		{
			Debug.LogWarning("wItem.mainAsset is null -> Path = {0}" + bundle.assetPath);
			return;
		}
		
		if (bundle.GetSafeBundle().mainAsset == null)
		{
			return;
		}
		
		_goPrefab = bundle.GetSafeBundle().mainAsset as GameObject;
		_CostumeChar = (GameObject)Instantiate(_goPrefab);
		_CostumeChar.SetActive(true);
		
		ArtifactsWeapon wp = _CostumeChar.GetComponent<ArtifactsWeapon>();
		
		if (wp == null)
		{
			wp = _CostumeChar.AddComponent<ArtifactsWeapon>();
		}
		
		if (wp != null)
		{
			wp.FirstWeaponIndex(1);
		}
		
		// Layer and parent are set before the transform, because InitCharTransform applies offsets
		// to localPosition under the panel. PlayAnim comes last, and it applies the selected
		// grade's weapon.
		SetCostumeCharLayer();
		AttachCharInCostumeRoom();
		
		SetCharBillboardCamera(_CostumeChar);
		InitCharTransform();
		RestoreCharShader();
		
		SetParticleEffectSize();
		PlayAnim();
	}
	
	/// <summary>
	/// Disables every collider under the character and moves the whole hierarchy to the UI layer.
	/// Neither happens if the "UI Camera" object or its child camera is missing.
	/// </summary>
	void SetCostumeCharLayer()
	{
		GameObject targetChar = _CostumeChar;
		if (targetChar == null)
		{
			return;
		}
		
		GameObject uiCamera = GameObject.Find("UI Camera");
		if (uiCamera == null)
		{
			return;
		}
		
		Camera camComponent = uiCamera.GetComponentInChildren<Camera>();
		if (camComponent == null)
		{
			return;
		}
		
		Collider[] arrColliders = targetChar.GetComponentsInChildren<Collider>();
		foreach (Collider col in arrColliders)
		{
			col.enabled = false;
		}
		
		NkUtil.SetAllChildLayer(targetChar, GUICamera.UILayer);
	}
	
	void AttachCharInCostumeRoom()
	{
		if (InteractivePanel == null)
		{
			return;
		}
		
		if (_CostumeChar == null)
		{
			return;
		}
		
		_CostumeChar.transform.parent = InteractivePanel.transform;
	}
	
	/// <summary>
	/// Aims every FX_BB_MakeBillboard under the object at the shared billboard target. Nothing
	/// changes if no target can be made.
	/// </summary>
	void SetCharBillboardCamera(GameObject targetObj)
	{
		if (targetObj == null)
		{
			return;
		}
		
		FX_BB_MakeBillboard[] arrBillboards = targetObj.GetComponentsInChildren<FX_BB_MakeBillboard>();
		if (arrBillboards == null)
		{
			return;
		}
		
		Transform targetTrans = GetBillboardTargetObj();
		
		if (targetTrans == null)
		{
			return;
		}
		
		foreach (FX_BB_MakeBillboard bb in arrBillboards)
		{
			if (bb == null)
			{
				continue;
			}
			
			bb.target = targetTrans;
		}
	}
	
	/// <summary>
	/// The target is found by name or created once, then cached. Each call moves it to the
	/// character's local position with z reduced by 1000.
	/// </summary>
	private Transform GetBillboardTargetObj()
	{
		if (_CostumeChar == null)
		{
			return null;
		}
		
		if (_effectBillboardTargetObj == null)
		{
			GameObject existingCamera = GameObject.Find("BillBoardTarget");
			
			if (existingCamera != null)
			{
				_effectBillboardTargetObj = existingCamera.transform;
			}
		}
		
		if (_effectBillboardTargetObj == null)
		{
			_effectBillboardTargetObj = new GameObject().transform;
			_effectBillboardTargetObj.transform.name = "BillBoardTarget";
		}
		
		NkUtil.SetAllChildLayer(_effectBillboardTargetObj.gameObject, GUICamera.UILayer);
		_effectBillboardTargetObj.localPosition 
			= new Vector3(_CostumeChar.transform.localPosition.x,
		              _CostumeChar.transform.localPosition.y,
		              _CostumeChar.transform.localPosition.z - 1000);
		
		return _effectBillboardTargetObj;
	}
	
	/// <summary>
	/// These fields are shared by the helper methods below.
	/// </summary>
	private Transform									_effectBillboardTargetObj = null;
	
	/// <summary>
	/// The base scale is multiplied by m_Scale; for example, m_Scale 0.8 gives a uniform scale of
	/// 144.
	/// </summary>
	float												_charScale = 180.0f;
	float												_charRotationY = 180.0f;
	
	public float										m_Scale = 1.0f;

	string												_idleAni = "bstay1";
	
	string												_costumeLightObjName = "CharLight";
	
	float												_lightIntense = 0.55f;
	
	public float										m_MoveX = 0.0f;
	public float										m_MoveY = 0.0f;
	
	Vector3												_v3TouchStart = Vector3.zero;
	Vector2												_v2TouchStart = Vector2.zero;
	float												_fTempAngle = 0.0f;
	float												_fAngle = 0.0f;
	
	/// <summary>
	/// x is the horizontal centre of m_ListItem. y is that texture's bottom raised by the skill
	/// button height, and z is 400 less than the panel's local z. m_MoveX and m_MoveY are then
	/// added in local space, and the character is turned to face 180 degrees.
	/// </summary>
	void InitCharTransform()
	{
		GameObject targetChar = _CostumeChar;
		if (targetChar == null)
		{
			return;
		}
		
		DrawTexture dtChar = m_ListItem;
		Vector3 vecPos = dtChar.GetLocation();
		vecPos.x = dtChar.transform.position.x + (dtChar.GetSize().x / 2);
		vecPos.y = -(Mathf.Abs(dtChar.transform.position.y) + dtChar.GetSize().y - m_Btn_ArtifactsSkill.GetSize().y);
		vecPos.z = InteractivePanel.transform.localPosition.z - 400;
		targetChar.transform.position = vecPos;
		
		targetChar.transform.localPosition = new Vector3(targetChar.transform.localPosition.x + m_MoveX,
		                                                 targetChar.transform.localPosition.y + m_MoveY,
		                                                 targetChar.transform.localPosition.z);
		
		float calculateScale = GetCalculateCharScale();
		targetChar.transform.localScale = new Vector3(calculateScale, calculateScale, calculateScale);
		targetChar.transform.localRotation = Quaternion.Euler(0, _charRotationY, 0);
	}
	
	private float GetCalculateCharScale()
	{
		return _charScale * m_Scale;
	}
	
	/// <summary>
	/// Reassigns each shared material's shader by looking it up by name with Shader.Find. Because
	/// these are shared materials, every renderer that uses them is affected.
	/// </summary>
	private void RestoreCharShader()
	{
		GameObject targetChar = _CostumeChar;
		if (targetChar == null)
		{
			return;
		}
		
		Renderer[] ms = targetChar.GetComponentsInChildren<Renderer>(true);
		foreach (Renderer m in ms)
		{
			if (m == null || m.sharedMaterials == null)
			{
				continue;
			}
			
			for (int i = 0; i < m.sharedMaterials.Length; i++)
			{
				if (m.sharedMaterials[i] == null)
				{
					continue;
				}
				
				m.sharedMaterials[i].shader = Shader.Find(m.sharedMaterials[i].shader.name);
			}
		}
	}
	
	private void SetParticleEffectSize()
	{
		if (_CostumeChar == null)
		{
			return;
		}
	}
	
	/// <summary>
	/// Recursively sets mesh renderers and particle systems on the target and all its descendants
	/// to the given visibility.
	/// </summary>
	private void SetShowEffect(Transform _trsTarget, bool _bIsShow)
	{
		MeshRenderer mrTrail = _trsTarget.GetComponent<MeshRenderer>();
		if (null != mrTrail)
		{
			mrTrail.enabled = _bIsShow;
			mrTrail.gameObject.SetActive(_bIsShow);
		}
		ParticleSystem particleMesh = _trsTarget.GetComponent<ParticleSystem>();
		if (null != particleMesh)
		{
			particleMesh.renderer.enabled = _bIsShow;
			particleMesh.gameObject.SetActive(_bIsShow);
		}
		for (int i = 0; i < _trsTarget.childCount; i++)
		{
			SetShowEffect(_trsTarget.GetChild(i), _bIsShow);
		}
	}
	
	/// <summary>
	/// Size, speed and gravity are multiplied in place, so each call scales them again. PlayAnim
	/// reaches this only when no animation is playing.
	/// </summary>
	private void UpdateParticleEffectSize(Transform _trsTarget)
	{
		ParticleSystem particle = _trsTarget.GetComponent<ParticleSystem>();
		if (null != particle)
		{
			particle.startSize *= GetCalculateCharScale();
			particle.startSpeed *= GetCalculateCharScale();
			particle.gravityModifier *= GetCalculateCharScale();
		}
		for (int i = 0; i < _trsTarget.childCount; i++)
		{
			UpdateParticleEffectSize(_trsTarget.GetChild(i));
		}
	}
	
	/// <summary>
	/// Leaves at once if an animation is already playing, which also skips the particle scaling and
	/// weapon update.
	/// </summary>
	public void PlayAnim()
	{
		if (_CostumeChar == null)
		{
			return;
		}
		
		Animation anim = _CostumeChar.GetComponent<Animation>();
		if (anim == null)
		{
			return;
		}
		
		if (anim.isPlaying)
		{
			return;
		}
		
		anim.Play(_idleAni);
		
		UpdateParticleEffectSize(_CostumeChar.transform);
		UpdateSolWeapon((int)selectedGrade);
	}
	
	/// <summary>
	/// Shows or hides the loaded character; does nothing before it has loaded.
	/// </summary>
	public void ShowHideChar(bool show)
	{
		if (_CostumeChar == null)
		{
			return;
		}
		
		_CostumeChar.SetActive(show);
	}
}
