/*
 * Runs the dialog where the player spends owned material items to raise the selected soldier's
 * artifact experience. Init reads the artifact's level detail and works out how many uses are
 * allowed, and the controls change m_itemUseCount within that range. After each change,
 * SetItemCountReferenceVariable redraws the labels and both bars. OnClickExpUp sends the request
 * and loads a screen effect, and OnEffectLoad places that effect on the main artifacts dialog and
 * then closes this one. SetComponent must run before Init, because Init writes to the labels that
 * SetComponent looks up.
 */
using GAME;
using System;
using UnityEngine;
using UnityForms;

public class ArtifactsExpUpDlg : Form
{
	private HorizontalSlider m_pbrExpUpCount;

	private Button m_btnMinus;

	private Button m_btnPlus;

	private Label m_lbNum;

	private Button m_btnNum;

	private Label m_lbMyPowderNum;

	private Label m_lbUsePowderNum;

	private Label m_lbExpUPCount;

	private ProgressBar m_pbrExpResult;

	private Button m_btnExpUP;

	private Label m_lbNotice;

	private Label m_lbExpResultNum;

	private Button m_btnClose;

	/// <summary>
	/// Number of uses the player has chosen. Each use costs detail.i32EXPUP_NeedItemNum material
	/// items, and the value is kept between 0 and m_useMaxCount.
	/// </summary>
	private int m_itemUseCount;

	/// <summary>
	/// Upper limit for m_itemUseCount, set by SetUseItemCount.
	/// </summary>
	private int m_useMaxCount;

	private NkSoldierInfo m_selectedSolInfo;

	/// <summary>
	/// Level data for the artifact's current level. It gives the material item unique and how many
	/// items one use costs.
	/// </summary>
	private ARTIFACT_DETAIL detail;

	public ArtifactsExpUpDlg()
	{
	}

	public override void InitializeComponent()
	{
		Form form = this;
		this.Scale = true;
		this.TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Artifacts/DLG_ArtifactsExpUPBox", G_ID.ARTIFACTSEXP_DLG, false, true);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
		this.Draggable = false;
	}

	public void Init(NkSoldierInfo selectedSolInfo)
	{
		this.m_selectedSolInfo = selectedSolInfo;
		this.detail = NrTSingleton<ArtifactsManager>.Instance.GetArtifactDetailData(this.m_selectedSolInfo.GetArtifactInfo().i8ArtifactsLevel);
		// If no detail exists for this level, the dialog is left with default values and its
		// labels are never filled in.
		if (this.detail == null)
		{
			return;
		}
		this.SetUseItemCount();
		string empty = string.Empty;
		// Fills the notice template, giving one use as costing i32EXPUP_NeedItemNum items.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5257"),
			"count",
			this.detail.i32EXPUP_NeedItemNum,
			"count1",
			1
		});
		this.m_lbNotice.Text = empty;
		this.m_lbMyPowderNum.Text = string.Format("{0:##,##0}", this.GetOwnExpMaterialNum());
		this.SetItemCountReferenceVariable(true);
	}

	public override void SetComponent()
	{
		this.m_pbrExpUpCount = (base.GetControl("PB_Count") as HorizontalSlider);
		// The slider ranges from 0 to 1 and stands for m_itemUseCount / m_useMaxCount.
		// OnChangeSlide turns it back into a count.
		this.m_pbrExpUpCount.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnChangeSlide));
		this.m_pbrExpUpCount.Value = 0f;
		this.m_btnMinus = (base.GetControl("Btn_Minus") as Button);
		this.m_btnMinus.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnValueMinus));
		this.m_btnPlus = (base.GetControl("Btn_Plus") as Button);
		this.m_btnPlus.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnValuePlus));
		this.m_lbNum = (base.GetControl("LB_Num") as Label);
		this.m_btnNum = (base.GetControl("Btn_Num") as Button);
		this.m_btnNum.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickNumPad));
		this.m_lbMyPowderNum = (base.GetControl("LB_MyPowderNum") as Label);
		this.m_lbUsePowderNum = (base.GetControl("LB_PowderNum") as Label);
		this.m_lbExpUPCount = (base.GetControl("LB_ExpUpCount") as Label);
		this.m_pbrExpResult = (base.GetControl("PB_Exp") as ProgressBar);
		this.m_pbrExpResult.Value = 0f;
		this.m_btnExpUP = (base.GetControl("Btn_ExpUp") as Button);
		this.m_btnExpUP.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickExpUp));
		this.m_lbNotice = (base.GetControl("LB_Notice") as Label);
		this.m_lbExpResultNum = (base.GetControl("LB_ExpResultNum") as Label);
		this.m_btnClose = (base.GetControl("Btn_Close") as Button);
		this.m_btnClose.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickClose));
	}

	public override void OnClose()
	{
		// Before this dialog closes, the parent artifacts dialog, if it is open, is told to show
		// its weapon effect again.
		ArtifactsDlg artifactsDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
		if (artifactsDlg != null)
		{
			artifactsDlg.ShowSolWeaponEffect();
		}
		base.OnClose();
	}

	private void SetUseItemCount()
	{
		// The limit is the smaller of two values. One is how many full uses the owned material can
		// pay for. The other is 100 minus the uses already stored in the artifact's experience.
		// For example, owning 250 items at 10 per use gives 25, and experience 800 gives 100 - 80
		// = 20, so the limit is 20. This keeps the result value in SetItemCountReferenceVariable
		// at 100 or below.
		this.m_useMaxCount = (int)Mathf.Floor((float)this.GetOwnExpMaterialNum() / (float)this.detail.i32EXPUP_NeedItemNum);
		int num = 100 - (int)(this.m_selectedSolInfo.GetArtifactInfo().i64ArtifactsEXP / (long)this.detail.i32EXPUP_NeedItemNum);
		if (num < this.m_useMaxCount)
		{
			this.m_useMaxCount = num;
		}
		// Every time the limit is recalculated, the chosen count starts again from zero.
		this.m_itemUseCount = 0;
	}

	private void SetItemCountReferenceVariable(bool bSetProgressBar = true)
	{
		if (bSetProgressBar)
		{
			// Change callbacks are turned off while the slider is set from code, so that
			// OnChangeSlide does not run again and recompute the count.
			this.m_pbrExpUpCount.CallChangeDelegate = false;
			// A limit of zero would make the division below fail, so the slider is simply placed
			// at 0.
			if (this.m_useMaxCount == 0)
			{
				this.m_pbrExpUpCount.Value = 0f;
			}
			else
			{
				this.m_pbrExpUpCount.Value = (float)this.m_itemUseCount / (float)this.m_useMaxCount;
			}
			this.m_pbrExpUpCount.CallChangeDelegate = true;
		}
		this.m_lbNum.Text = this.m_itemUseCount.ToString();
		// Shows the total items to be spent, which is uses times items per use, with thousands
		// separators.
		this.m_lbUsePowderNum.Text = string.Format("{0:##,##0}", this.m_itemUseCount * this.detail.i32EXPUP_NeedItemNum);
		string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3731");
		string empty = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			textFromInterface,
			"count",
			this.m_itemUseCount
		});
		this.m_lbExpUPCount.Text = empty;
		// The resulting value is the chosen uses plus the uses already stored in the experience.
		// The bar reads it out of 100, so 5 chosen plus 80 stored puts the bar at 0.85.
		int num = this.m_itemUseCount + (int)(this.m_selectedSolInfo.GetArtifactInfo().i64ArtifactsEXP / (long)this.detail.i32EXPUP_NeedItemNum);
		textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3696");
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			textFromInterface,
			"count",
			(float)num
		});
		this.m_lbExpResultNum.Text = empty;
		this.m_pbrExpResult.Value = (float)num / 100f;
	}

	private int GetOwnExpMaterialNum()
	{
		// Gives 0 when the material is not in the inventory, which then sets m_useMaxCount to 0.
		ITEM item = NkUserInventory.instance.GetItem(this.detail.i32EXPUP_NeedItemUnique);
		if (item != null)
		{
			return item.m_nItemNum;
		}
		return 0;
	}

	private void OnClickExpUp(IUIObject obj)
	{
		// If no uses have been chosen, an error message is shown instead of sending a request.
		// TopMost is turned off only for the time it takes to add that message.
		if (this.m_itemUseCount <= 0)
		{
			Main_UI_SystemMessage.m_bUseTopMost = false;
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("994"), SYSTEM_MESSAGE_TYPE.MESSAGE_ERROR);
			Main_UI_SystemMessage.m_bUseTopMost = true;
			return;
		}
		PROTOCOL.GAME.GS_ARTIFACT_EXPUP_REQ gS_ARTIFACT_EXPUP_REQ = new PROTOCOL.GAME.GS_ARTIFACT_EXPUP_REQ();
		gS_ARTIFACT_EXPUP_REQ.i64SolID = this.m_selectedSolInfo.GetSolID();
		gS_ARTIFACT_EXPUP_REQ.i32ArtifactUnique = this.m_selectedSolInfo.GetArtifactInfo().i32ArtifactsUnique;
		// The experience sent is uses times items per use.
		gS_ARTIFACT_EXPUP_REQ.i64ArtifactEXP = (long)(this.detail.i32EXPUP_NeedItemNum * this.m_itemUseCount);
		NrTSingleton<ArtifactsManager>.Instance.Send_GS_ARTIFACT_EXPUP_REQ(gS_ARTIFACT_EXPUP_REQ);
		// Loads the whiteout effect bundle in the background. The dialog closes only from
		// OnEffectLoad, so if the effect fails to load, the dialog stays open.
		string assetpath = string.Format("{0}", "effect/instant/fx_whiteout_ui" + NrTSingleton<UIDataManager>.Instance.AddFilePath);
		TsBundle.WWWItem wWWItem = TsBundle.Holder.TryGetOrCreateBundle(assetpath + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
		wWWItem.SetItemType(TsBundle.ItemType.__WWW_ASSET);
		wWWItem.SetCallback(new TsBundle.PostProcPerItem(this.OnEffectLoad), null);
		TsImmortal.bundleService.RequestDownloadCoroutine(wWWItem, TsBundle.DownGroup.NON_PENDING, true);
	}

	private void OnEffectLoad(TsBundle.WWWItem _item, object _param)
	{
		// Each null check stops early, with no sound played and the dialog left open.
		if (_item.GetSafeBundle() == null)
		{
			return;
		}
		if (_item.GetSafeBundle().mainAsset == null)
		{
			return;
		}
		GameObject gameObject = _item.GetSafeBundle().mainAsset as GameObject;
		if (gameObject == null)
		{
			return;
		}
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "WING_EVOLUTION", "EXP", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
		GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
		ArtifactsDlg artifactsDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
		if (artifactsDlg == null)
		{
			return;
		}
		// The effect is placed at the screen centre, mapped into the artifacts dialog's UI space.
		// It sits 1000 units nearer on z so it draws in front of that dialog.
		Vector2 screen_position = new Vector2((float)(Screen.width / 2), (float)(Screen.height / 2));
		Vector3 effectUIPos = artifactsDlg.GetEffectUIPos(screen_position);
		effectUIPos.z = artifactsDlg.GetLocation().z - 1000f;
		gameObject2.transform.position = effectUIPos;
		NkUtil.SetAllChildLayer(gameObject2, GUICamera.UILayer);
		artifactsDlg.InteractivePanel.MakeChild(gameObject2);
		if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
		{
			NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref gameObject2);
		}
		// EffectAutoClose is added to the spawned effect before this dialog closes.
		gameObject2.AddComponent<EffectAutoClose>();
		this.Close();
	}

	private void OnValueMinus(IUIObject obj)
	{
		// The count cannot go below zero.
		if (this.m_itemUseCount < 1)
		{
			return;
		}
		this.m_itemUseCount--;
		this.SetItemCountReferenceVariable(true);
	}

	private void OnValuePlus(IUIObject obj)
	{
		// The count cannot go above m_useMaxCount.
		if (this.m_useMaxCount <= this.m_itemUseCount)
		{
			return;
		}
		this.m_itemUseCount++;
		this.SetItemCountReferenceVariable(true);
	}

	private void OnClickNumPad(IUIObject obj)
	{
		InputNumberDlg inputNumberDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INPUTNUMBER_DLG) as InputNumberDlg;
		if (inputNumberDlg == null)
		{
			return;
		}
		inputNumberDlg.SetCallback(new Action<InputNumberDlg, object>(this.OnNumPadInputData), null, new Action<InputNumberDlg, object>(this.OnCloseNumPad), null);
		// The number pad's lowest value is 1, so it cannot set a count of zero.
		inputNumberDlg.SetMinMax(1L, (long)this.m_useMaxCount);
		inputNumberDlg.SetNum((long)this.m_itemUseCount);
		// The number pad is moved 2 units nearer on z so it draws above this dialog.
		inputNumberDlg.SetLocation(inputNumberDlg.GetLocationX(), inputNumberDlg.GetLocationY(), base.GetLocation().z - 2f);
	}

	private void OnNumPadInputData(InputNumberDlg a_cForm, object a_oObject)
	{
		int num = (int)a_cForm.GetNum();
		// The number entered is clamped to the limit again before it is stored.
		if (this.m_useMaxCount < num)
		{
			num = this.m_useMaxCount;
		}
		this.m_itemUseCount = num;
		this.SetItemCountReferenceVariable(true);
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);
	}

	private void OnCloseNumPad(InputNumberDlg a_cForm, object a_oObject)
	{
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INPUTNUMBER_DLG);
	}

	private void OnChangeSlide(IUIObject obj)
	{
		// Rounds down, so a slider at 0.5 with a limit of 7 gives 3. The count only changes when
		// this result differs from the current count.
		int num = (int)Mathf.Floor(this.m_pbrExpUpCount.Value * (float)this.m_useMaxCount);
		if (num == this.m_itemUseCount)
		{
			return;
		}
		if (this.m_useMaxCount < num)
		{
			num = this.m_useMaxCount;
		}
		this.m_itemUseCount = num;
		// Passes false so the slider the user is dragging is not snapped to a count step.
		this.SetItemCountReferenceVariable(false);
	}

	private void OnClickClose(IUIObject obj)
	{
		this.Close();
	}
}
