/*
 * Shows the result of an item draw as an animated card reveal, for either one item or eleven.
 * SetItemGachaList takes the result list, picks the one- or eleven-item mode from its size and
 * starts a timed state machine in m_eEffectState. Update polls that state against
 * PublicMethod.GetCurTime(). Effects are requested on the background texture or on the card
 * buttons, and their load callbacks, OnCallBackEffect and OnCallBackCardEffect, move the state on
 * and build each item's picture, name and grade marks. Once cards can be opened, clicks or the
 * all-open sequence reveal them; the back button then closes the form, and OnClose refreshes the
 * recruit dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;
using GAME;
using PROTOCOL;
using TsBundle;

public class ItemGacha_Result_DLG : Form
{
	//해당 이펙트는 관리툴 수정이 없으면 건드리지 마세요

	private const string ONTIME_INTRO = "fx_direct_premium";
	/// <summary>
	/// Names of children inside the single-draw effect object, together with ONTIME_INTRO above.
	/// OnCallBackEffect turns on the intro child first, then one reward child chosen by the item's
	/// draw type.
	/// </summary>
	private const string ONTIME_GEM = "card_item_gem";
	private const string ONTIME_NORMAL = "skip_nomal";
	private const string ONTIME_LEGEND = "card_item_legend";
	private const string ONTIME_ARTIFACT = "card_item_artifacts";
	private const string ONTIME_IMMORTAL = "card_item_immortal";

	/// <summary>
	/// Child names of the card-front effects under each card slot in the eleven-draw layout, chosen
	/// by draw type in OnCallBackCardEffect. As in the single draw, LEGEND maps to the gem name and
	/// MYTH to the legend name.
	/// </summary>
	private const string FRONT_ITEMGEM = "card_item_gem";
	private const string FRONT_ITEMLEGEND = "card_item_legend";
	private const string FRONT_ITEMNORMAL = "fx_gacha_ui_normal";
	private const string FRONT_ITEMARTIFACT = "card_item_artifacts";
	private const string FROMT_ITEMIMMORTAL = "card_item_immortal";
	private const string BACK_ITEMNORMAL = "fx_plan_cardback";
	private const string BACK_ITEMSPECIAL = "fx_plan_special_Back";
	/// <summary>
	/// Number of card slots, buttons and name labels. It is also the exact result count that
	/// selects eleven-card mode; a list of any size other than 1 or 11 closes the form.
	/// </summary>
	private const int ITEMGACHA_REWARDCOUNT = 11;

	/// <summary>
	/// Display mode picked from the result count in SetItemGachaList. If it is still NONE after
	/// that call, the list had an unsupported size.
	/// </summary>
	private enum eITEMGACHAEFFECT_TYPE
	{
		NONE = 0,
		ONE,
		ELEVEN,
		END,
	}

	/// <summary>
	/// Compared with ITEMGACHAINFO.i8GachaType, cast to byte, to pick effects and badge textures. A
	/// value beyond IMMORTAL falls to the final else of each comparison chain.
	/// </summary>
	private enum eITEMGACHA_TYPE
	{
		NORMAL = 0,
		LEGEND,
		MYTH,
		ARTIFACT,
		IMMORTAL,
		END
	}

	/// <summary>
	/// Reveal steps in order. OnClickCard compares states numerically, so cards accept clicks only
	/// from OPENPOSSIBLE onward, and reordering the members would change which states allow
	/// opening.
	/// </summary>
	private enum eITEMGACHA_STATE
	{
		NONE = 0,
		INTRO,
		INTROEFFECT,
		REWARD,
		REWARDEFFECT,
		EFFECTEND,
		OPENPOSSIBLE,
		FORCEOPEN,
		ALLOPEN,
		END,
	}
	/// <summary>
	/// Stored in m_BT_Onemore.data to tell OnClickOneMore which cost source and which request to
	/// use. SetComponent sets ELEVENTIME, and SetRankingItemGachaType switches it to
	/// ELEVENTIMERANKING.
	/// </summary>
	public enum eITEMGACHATYPE
	{
		ELEVENTIME = 0,
		ELEVENTIMERANKING,
		END,
	}
	
	/// <summary>
	/// Filled only by SetRankingItemGachaType. OnClickOneMore reads it only in ranking mode, and
	/// the same call turns that mode on.
	/// </summary>
	private RANK_CONTROL_DATA	RankControlData = null;

	/// <summary>
	/// Current reveal step. Update, both effect callbacks, card clicks, the all-open button and the
	/// skip handler all write it.
	/// </summary>
	private eITEMGACHA_STATE			m_eEffectState = eITEMGACHA_STATE.NONE;
	private eITEMGACHAEFFECT_TYPE		m_eITEMGACHATYPE = eITEMGACHAEFFECT_TYPE.NONE;
	/// <summary>
	/// Results as received. In eleven mode, entries 2 and 10 are swapped on arrival; after that,
	/// index i belongs to card button i.
	/// </summary>
	private List<GAME.ITEMGACHAINFO>	m_ListGachaResultItem = null;

	/// <summary>
	/// Time of the last state change, in GetCurTime units. While in REWARD, Update waits this time
	/// plus m_i64GachaEffectTimeGap, which is 4 in both modes; while in EFFECTEND it waits this
	/// time plus 3.
	/// </summary>
	private long m_i64GachaEffectTime = 0;
	private long m_i64GachaEffectTimeGap = 0;

	/// <summary>
	/// Last effect object handed to OnCallBackEffect. The single-draw result step reuses it, and
	/// the eleven-draw result step destroys it before requesting the card loop.
	/// </summary>
	private GameObject m_GOEffectObj = null;

	/// <summary>
	/// Card indices already opened, with no duplicates because SetOpenCardIndex filters them.
	/// Reaching 11 entries ends the reveal.
	/// </summary>
	private List<int> m_ListOpenCardIDX = null;
	private long m_i64GachaCardOpenTime = 0;
	/// <summary>
	/// Pace of the all-open sequence. The gap starts at 0, so Update opens one card on every call;
	/// ShowAllCardOpen raises it to 1 just before the last card.
	/// </summary>
	private long m_i64GachaCardOpenTimeGap = 0;

	/// <summary>
	/// Set by the skip button so that the REWARD wait in Update passes at once.
	/// </summary>
	private bool m_isIntroSkip = false;

	//View Component
	private DrawTexture m_DT_Gachaback = null;
	private Button m_BT_Gachaback = null;
	private Button m_BT_Allopen = null;
	private Button m_BT_Ok = null;
	private Button m_BT_Onemore = null;
	private Label m_LB_Cost = null;
	private DrawTexture m_DT_Soulgem = null;

	//Card
	private Button[] m_btcard = null;
	private Label[] m_lCharname = null;

	/// <summary>
	/// Loads the card-open layout into this form under its dialog ID.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "Item/DLG_Cardopen", G_ID.ITEMGACHA_RESULT_DLG, true);
	}

	/// <summary>
	/// Finds the controls by name and wires their delegates. BT_Ok and the background button both
	/// close the form, but the background button stays disabled until Update reaches ALLOPEN.
	/// </summary>
	public override void SetComponent()
	{
		m_BT_Allopen = GetControl("BT_Allopen") as Button;
		m_BT_Allopen.AddValueChangedDelegate(OnClickAllOpen);

		m_BT_Ok = GetControl("BT_Ok") as Button;
		m_BT_Ok.AddValueChangedDelegate(CloseForm);

		m_BT_Onemore = GetControl("BT_Onemore") as Button;
		m_BT_Onemore.data = eITEMGACHATYPE.ELEVENTIME;
		m_BT_Onemore.AddValueChangedDelegate(OnClickOneMore);

		m_LB_Cost = GetControl("LB_Cost") as Label;
		m_DT_Soulgem = GetControl("DT_Soulgem") as DrawTexture;

		m_DT_Gachaback = GetControl("DT_Gachaback") as DrawTexture;
		// Effects attached to the background report back through OnCallBackEffect, and that
		// callback drives most of the reveal.
		m_DT_Gachaback.AddEffectLoadDelegate(OnCallBackEffect);

		m_BT_Gachaback = GetControl("BT_Gachaback") as Button;
		m_BT_Gachaback.AddValueChangedDelegate(CloseForm);
		m_BT_Gachaback.SetEnabled(false);

		m_btcard = new Button[ITEMGACHA_REWARDCOUNT];
		m_lCharname = new Label[ITEMGACHA_REWARDCOUNT];
		// Control names use two-digit, one-based numbers, so i = 0 looks up BT_Card01 and
		// LB_CharName01. The index stored in data is read back by OnClickCard to find the matching
		// result entry.
		for(int i = 0; i < ITEMGACHA_REWARDCOUNT; i++)
		{
			m_btcard[i] = GetControl(string.Format("BT_Card{0}", (i + 1).ToString("00"))) as Button;
			m_btcard[i].data = i;
			m_btcard[i].EffectAni = false;
			m_btcard[i].AddValueChangedDelegate(OnClickCard);
			m_btcard[i].AddEffectLoadDelegate(OnCallBackCardEffect);

			m_lCharname[i] = GetControl(string.Format("LB_CharName{0}", (i + 1).ToString("00"))) as Label;
			// Labels stay hidden until their card or the single reward is shown.
			m_lCharname[i].Visible = false;
		}

		SetScreenCenter();
		ShowBlackBG(1f);
		
		// Gives the form empty result and opened-card lists before SetItemGachaList replaces the
		// result list.
		InitComponent();
	}

	/// <summary>
	/// Polls the time-based steps once per frame. The checks are separate ifs, so one call can pass
	/// through several steps. For example, in single mode the REWARD block calls ShowReward_Result,
	/// which can set ALLOPEN, and the last block then finishes the reveal in the same call.
	/// </summary>
	public override void Update()
	{
		//인트로 이펙트
		if(eITEMGACHA_STATE.INTRO == m_eEffectState)
		{
			// SetItemGachaList sets this time to the current time, so this wait normally passes on
			// the first call.
			if(PublicMethod.GetCurTime() < m_i64GachaEffectTime)
				return;

			m_eEffectState = eITEMGACHA_STATE.INTROEFFECT;
			ShowReward_Intro();
		}
		if(eITEMGACHA_STATE.REWARD == m_eEffectState)
		{
			// With the skip flag set, REWARD moves on at once. OnClickSkipEffect also resets the
			// timestamp when it enters this state.
			if(PublicMethod.GetCurTime() < m_i64GachaEffectTime + m_i64GachaEffectTimeGap && m_isIntroSkip == false)
				return;

			m_eEffectState = eITEMGACHA_STATE.REWARDEFFECT;
			ShowReward_Result();
		}
		if(eITEMGACHA_STATE.EFFECTEND == m_eEffectState)
		{
			// Cards stay unclickable for 3 time units after the card layout appears; after that,
			// layer 1 is shown and cards can be opened.
			if(PublicMethod.GetCurTime() < m_i64GachaEffectTime + 3)
				return;

			m_eEffectState = eITEMGACHA_STATE.OPENPOSSIBLE;
			SetShowLayer(1, true);
		}
		if(eITEMGACHA_STATE.FORCEOPEN == m_eEffectState)
		{
			// Each open in the all-open sequence restarts this timer. While the gap is 0, the next
			// card opens on the following call.
			if(PublicMethod.GetCurTime() < m_i64GachaCardOpenTime + m_i64GachaCardOpenTimeGap)
				return;
			m_i64GachaCardOpenTime = PublicMethod.GetCurTime();

			ShowAllCardOpen();
		}
		if(eITEMGACHA_STATE.ALLOPEN == m_eEffectState)
		{
			// Final step: hides layer 1, shows layer 2 and enables the background button, which
			// closes the form.
			m_eEffectState = eITEMGACHA_STATE.END;
			SetShowLayer(1, false);
			SetShowLayer(2, true);
			m_BT_Gachaback.SetEnabled(true);
		}
	}

	/// <summary>
	/// After closing, tells the recruit dialog, if it is open, to refresh its free-draw data and
	/// mark its draw action finished. When its static ranking flag is set, it also requests ranking
	/// data.
	/// </summary>
	public override void OnClose()
	{
		base.OnClose();
		SpecialRecruitDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;
		if(null != dlg)
		{
			dlg.RefreshFreeItemGachaData();
			dlg.SetItemGachaState_ActionFinish();

			if(SpecialRecruitDlg.bRankingOpen == true)
				dlg.Send_GS_ITEM_GACHA_RANKING_DATA_REQ();
		}
	}

	private void InitComponent()
	{
		m_ListGachaResultItem = new List<GAME.ITEMGACHAINFO>();
		m_ListOpenCardIDX = new List<int>();

		// Layers 1, 2 and 5 start hidden. Update shows layer 1 once cards can be opened and swaps
		// it for layer 2 at the end.
		SetShowLayer(1, false);
		SetShowLayer(2, false);
		SetShowLayer( 5, false );
	}

	/// <summary>
	/// Requests the intro effect for the current mode on the background control; the loaded effect
	/// arrives in OnCallBackEffect while the state is INTROEFFECT. The single draw uses the
	/// background's size, the eleven draw the full GUI camera size.
	/// </summary>
	private void ShowReward_Intro()
	{
		if(m_eITEMGACHATYPE == eITEMGACHAEFFECT_TYPE.ONE)
			NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("ui/item/fx_card_item" + NrTSingleton<UIDataManager>.Instance.AddFilePath, m_DT_Gachaback, m_DT_Gachaback.GetSize(), null);

		if(m_eITEMGACHATYPE == eITEMGACHAEFFECT_TYPE.ELEVEN)
			NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("effect/instant/fx_gacha_ui_01" + NrTSingleton<UIDataManager>.Instance.AddFilePath, m_DT_Gachaback, new Vector2(GUICamera.width, GUICamera.height), null);
	}

	/// <summary>
	/// Closes the skip button, then starts the result display. For one item it calls
	/// OnCallBackEffect directly with the intro effect already loaded, because the reward children
	/// live in that same object. For eleven it destroys the intro effect, sets the background
	/// texture and requests the card loop effect, whose load callback lays out the cards.
	/// </summary>
	private void ShowReward_Result()
	{
		SkipButtonDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SKIPBUTTON_DLG) as SkipButtonDlg;
		if(null != dlg)
			dlg.Close();

		if(m_eITEMGACHATYPE == eITEMGACHAEFFECT_TYPE.ONE)
		{
			OnCallBackEffect(string.Empty, null, m_GOEffectObj, null);
		}
		else if(m_eITEMGACHATYPE == eITEMGACHAEFFECT_TYPE.ELEVEN)
		{
			if(m_GOEffectObj != null)
				GameObject.DestroyImmediate(m_GOEffectObj);

			//카드 뒷면 이펙트
			
			m_DT_Gachaback.SetTextureFromBundle("ui/soldier/background");
			NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("ui/item/fx_gacha_item_02_card_loop" + NrTSingleton<UIDataManager>.Instance.AddFilePath, m_DT_Gachaback, m_DT_Gachaback.GetSize(), null);
		}
	}
	
	/// <summary>
	/// Runs when the skip button is pressed: moves to REWARD with the skip flag set and the time
	/// reset, so the next Update starts the result step without waiting.
	/// </summary>
	public void OnClickSkipEffect()
	{
		m_isIntroSkip = true;
		m_eEffectState = eITEMGACHA_STATE.REWARD;
		m_i64GachaEffectTime = PublicMethod.GetCurTime();
		
		SkipButtonDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SKIPBUTTON_DLG) as SkipButtonDlg;
		if(null != dlg)
			dlg.Close();
	}
	
	/// <summary>
	/// Handles a loaded background effect according to mode and state. In INTROEFFECT it starts the
	/// intro, moves to REWARD and opens the skip button; in REWARDEFFECT it builds the result
	/// display. In any other state it only stores the effect.
	/// </summary>
	private void OnCallBackEffect(string effectKey, IUIObject control, GameObject effect, object param)
	{
		m_GOEffectObj = effect;
		
		if(eITEMGACHAEFFECT_TYPE.ONE == m_eITEMGACHATYPE)	//단일뽑기
		{
			// The single draw uses no card buttons, so all eleven are hidden.
			for(int i = 0; i < ITEMGACHA_REWARDCOUNT; i++)
			{
				m_btcard[i].Visible = false;
			}

			if(m_eEffectState == eITEMGACHA_STATE.INTROEFFECT)
			{
				//Intro 이펙트 출력
				Transform tEff = effect.transform.FindChild(ONTIME_INTRO);
				// Without the intro child the method returns here, and the state stays
				// INTROEFFECT.
				if(null == tEff)
					return;
			
				tEff.gameObject.SetActive(true);
				
				// Starts the REWARD wait that Update measures.
				m_eEffectState = eITEMGACHA_STATE.REWARD;
				m_i64GachaEffectTime = PublicMethod.GetCurTime();
				
				//스킵버튼
				SkipButtonDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SKIPBUTTON_DLG) as SkipButtonDlg;
				if(null != dlg)
				{
					dlg.m_onClickEvent = OnClickSkipEffect;
					dlg.SetLocationZ(-700);
					dlg.m_posZ = -700;
				}
			}
			else if(m_eEffectState == eITEMGACHA_STATE.REWARDEFFECT)
			{
				//Intro 이펙트 종료
				Transform tInstro = effect.transform.FindChild(ONTIME_INTRO);
				if(null == tInstro)
					return;
			
				tInstro.gameObject.SetActive(false);

				//지급 아이템따라 Reward 이펙트 출력
				
				GAME.ITEMGACHAINFO kItem = m_ListGachaResultItem[0];
								
				// Picks the reward child by draw type. LEGEND uses the gem child and MYTH the
				// legend child, and any unknown type falls back to the gem child.
				Transform tOntimeEffect = null;
				if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.NORMAL)
					tOntimeEffect = effect.transform.FindChild(ONTIME_NORMAL);
				else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.LEGEND)
					tOntimeEffect = effect.transform.FindChild(ONTIME_GEM);
				else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.MYTH)
					tOntimeEffect = effect.transform.FindChild(ONTIME_LEGEND);
				else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.ARTIFACT)
					tOntimeEffect = effect.transform.FindChild(ONTIME_ARTIFACT);
				else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.IMMORTAL)
					tOntimeEffect = effect.transform.FindChild(ONTIME_IMMORTAL);
				else
					tOntimeEffect = effect.transform.FindChild(ONTIME_GEM);

				// The item picture goes under the reward child's object named face.
				GameObject goItemContainer = NkUtil.GetChild(tOntimeEffect, "face").gameObject;
				if(null != goItemContainer)
				{
					string strBundleName = TKString.NEWString(kItem.strBundleName);

					// An empty bundle name or "0" means the item's own icon is used: the
					// container's renderer is removed and a 290x290 DrawTexture with the icon is
					// added as a child. Otherwise the bundle is downloaded, and
					// SetBundleTextureImage later puts its texture on the container's renderer.
					if(string.IsNullOrEmpty(strBundleName) || strBundleName == "0")
					{
						Renderer oldRender = goItemContainer.GetComponent<Renderer>();
						if(oldRender != null)
						{
							GameObject.Destroy(oldRender);
						}

						GameObject goItemImage = new GameObject("ITEMGACHAIMAGE");
						goItemImage.layer = LayerMask.NameToLayer("GUI");

						DrawTexture dtItemImage = goItemImage.AddComponent<DrawTexture>();
						dtItemImage.SetSize(290, 290);
						dtItemImage.SetTexture(NrTSingleton<ItemManager>.Instance.GetItemTexture(kItem.i32ItemUnique));

						goItemImage.transform.parent = goItemContainer.transform;
						goItemImage.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
						goItemImage.transform.localPosition = new Vector3(0f, 0f, 0.2f);
					}
					else
					{
						string sFilePath = string.Format("{0}", strBundleName + NrTSingleton<UIDataManager>.Instance.AddFilePath);
						WWWItem bundleItem = TsBundle.Holder.TryGetOrCreateBundle(sFilePath + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);
						bundleItem.SetItemType(ItemType.NON_ARCHIVED);
						bundleItem.SetCallback(SetBundleTextureImage, goItemContainer);
						TsImmortal.bundleService.RequestDownloadCoroutine(bundleItem, DownGroup.RUNTIME, true);
					}

					// Name label 0 is reused as the caption of the single item and is reparented
					// under the face object.
					m_lCharname[0].SetSize(200, m_lCharname[0].GetSize().y);
					m_lCharname[0].MaxWidth = 250;
					m_lCharname[0].SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
					m_lCharname[0].SetCharacterSize(27.0f);
					string kValue = string.Empty;
					// For more than one piece, interface text 5237 is filled with the item name
					// and count; otherwise only the name is shown.
					if(kItem.i32ItemNum > 1)
					{
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kValue, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5237"),
							"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.i32ItemUnique), "count", kItem.i32ItemNum);
					}
					else
					{
						kValue = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.i32ItemUnique);
					}
					m_lCharname[0].SetText(kValue);
					m_lCharname[0].transform.parent = goItemContainer.transform;
					m_lCharname[0].transform.localPosition = new Vector3(0.136f, -0.213f, 0f);
					m_lCharname[0].transform.localRotation = new Quaternion(0, 180f, 0, 0f);
					m_lCharname[0].Visible = true;

					//Season Number
					ITEMINFO kItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(kItem.i32ItemUnique);
					// A positive star grade gets a round badge, textured by draw type, above the
					// picture, with the grade drawn as number sprites inside it.
					if(kItemInfo != null && kItemInfo.m_nStarGrade > 0)
					{
						GameObject goItemSeason = new GameObject("ITEMGACHASEASON");
						goItemSeason.layer = LayerMask.NameToLayer("GUI");

						DrawTexture dtItemSeason = goItemSeason.AddComponent<DrawTexture>();
						if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.NORMAL)
							dtItemSeason.SetTextureKey("Win_B_PvPButtonBGnew");
						else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.LEGEND)
							dtItemSeason.SetTextureKey("Win_B_PvPButtonBGnew");
						else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.MYTH)
							dtItemSeason.SetTextureKey("Win_B_Yellow_Circle");
						else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.ARTIFACT)
							dtItemSeason.SetTextureKey("Win_B_Red_Circle");
						else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.IMMORTAL)
							dtItemSeason.SetTextureKey("Win_B_Yellow_Circle");
						else
							dtItemSeason.SetTextureKey("Win_B_PvPButtonBGnew");

						dtItemSeason.SetSize(100, 100);
				
						dtItemSeason.transform.parent = goItemContainer.transform;
						dtItemSeason.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
						dtItemSeason.transform.localPosition = new Vector3(0f, 0.24f, 0f);

						// Grades of 10 or more use two sprites taken from the first and second
						// characters; grade 12, for example, gives Win_Number_1 and Win_Number_2.
						// Lower grades use one sprite, so grade 7 gives Win_Number_7.
						if(10 <= kItemInfo.m_nStarGrade)
						{
							GameObject[] goItemSeasonNumSplit = new GameObject[2];
							goItemSeasonNumSplit[0] = new GameObject("SeasonMark_0");
							goItemSeasonNumSplit[1] = new GameObject("SeasonMark_1");
							goItemSeasonNumSplit[0].layer = LayerMask.NameToLayer("GUI");
							goItemSeasonNumSplit[1].layer = LayerMask.NameToLayer("GUI");

							DrawTexture[] dtItemSeasonNum = new DrawTexture[2];
							dtItemSeasonNum[0] = goItemSeasonNumSplit[0].AddComponent<DrawTexture>();
							dtItemSeasonNum[1] = goItemSeasonNumSplit[1].AddComponent<DrawTexture>();
							dtItemSeasonNum[0].SetSize(28, 48);
							dtItemSeasonNum[1].SetSize(28, 48);

							string sGrade = kItemInfo.m_nStarGrade.ToString();
							dtItemSeasonNum[0].SetTextureKey("Win_Number_" + sGrade.ToString().Substring(0, 1));
							dtItemSeasonNum[1].SetTextureKey("Win_Number_" + sGrade.ToString().Substring(1, 1));
							dtItemSeasonNum[0].SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
							dtItemSeasonNum[1].SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
							dtItemSeasonNum[0].gameObject.transform.parent = goItemSeason.transform;
							dtItemSeasonNum[1].gameObject.transform.parent = goItemSeason.transform;
							dtItemSeasonNum[0].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
							dtItemSeasonNum[1].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
							dtItemSeasonNum[0].gameObject.transform.localPosition = new Vector3(7.5f, 20.0f, -0.01f);
							dtItemSeasonNum[1].gameObject.transform.localPosition = new Vector3(-15.0f, 20.0f, 0.05f);
							dtItemSeasonNum[0].DeleteSpriteText();
							dtItemSeasonNum[1].DeleteSpriteText();
						}
						else
						{
							GameObject goItemSeasonNum = new GameObject("SeasonMark_0");
							goItemSeasonNum.layer = LayerMask.NameToLayer("GUI");

							DrawTexture dtItemSeasonNum = new DrawTexture();

							dtItemSeasonNum = goItemSeasonNum.AddComponent<DrawTexture>();
							dtItemSeasonNum.Visible = true;
                            dtItemSeasonNum.SetSize(28, 48);

							string sGrade = kItemInfo.m_nStarGrade.ToString();
							dtItemSeasonNum.SetTextureKey("Win_Number_" + sGrade);
							dtItemSeasonNum.SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);

							dtItemSeasonNum.gameObject.transform.parent = goItemSeason.transform;

							dtItemSeasonNum.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
							dtItemSeasonNum.gameObject.transform.localPosition = new Vector3(-4.5f, 20.0f, 0.1f);
							dtItemSeasonNum.DeleteSpriteText();
						}
					}
					else if(kItemInfo != null &&
					        NrTSingleton<JewelryManager>.Instance.IsJewelryItem(kItemInfo.m_nItemUnique) &&
					        !NrTSingleton<JewelryManager>.Instance.IsLegendJewelry(kItemInfo.m_nItemUnique))
					{
						// Items without a star grade that are jewelry but not legend jewelry get a
						// 50x50 grade icon named from their jewelry rank instead.
						GameObject goItemGrade = new GameObject("ITEMGACHAGRADE");
						goItemGrade.layer = LayerMask.NameToLayer("GUI");
						
						DrawTexture dtItemGrade = goItemGrade.AddComponent<DrawTexture>();
						dtItemGrade.SetSize(50, 50);
	
						dtItemGrade.transform.parent = goItemContainer.transform;
						dtItemGrade.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
						dtItemGrade.transform.localPosition = new Vector3(0f, 0.234f, 0.2f);

						eITEM_RANK_TYPE gradeNum = NrTSingleton<JewelryManager>.Instance.GetJewelryGrade(kItemInfo.m_nItemUnique);
						dtItemGrade.SetTexture("Win_I_WorrGrade" + ItemManager.ChangeRankToString((int)gradeNum));
					}
				}

				// Shows the reward and goes straight to ALLOPEN, because a single draw has no
				// cards to open.
				tOntimeEffect.gameObject.SetActive(true);
				m_eEffectState = eITEMGACHA_STATE.ALLOPEN;
			}
		}
		else if(eITEMGACHAEFFECT_TYPE.ELEVEN == m_eITEMGACHATYPE)	//11연뽑기
		{
			//카드 칸 고정물
			GameObject goReward = null;
			// Child 0 of the eleven-draw effect is the card frame that both states use.
			goReward = effect.transform.GetChild(0).gameObject;
			if(goReward == null)
				return;
			
			if(m_eEffectState == eITEMGACHA_STATE.INTROEFFECT)
			{
				//Reward 이펙트 출력
				m_eEffectState = eITEMGACHA_STATE.REWARD;
				// Starts the REWARD wait that Update measures.
				m_i64GachaEffectTime = PublicMethod.GetCurTime();

				// 유물이 나온 경우에만 연출이 있습니다.
				if(true == IsItemGachaReward_CheckArtifact())
				{
					// Plays only when the results include an artifact: it plays the first
					// animation state whose name differs from the name of the Animation
					// component's object.
					Animation showAni = goReward.GetComponentInChildren<Animation>();
					if(showAni != null)
					{
						foreach(AnimationState ani in showAni)
						{
							if(showAni.name != ani.name)
							{
								showAni.clip = ani.clip;
								showAni.Play();
								break;
							}
						}
					}
				}

				//스킵버튼
				SkipButtonDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SKIPBUTTON_DLG) as SkipButtonDlg;
				// The skip button is placed at z -700 and calls OnClickSkipEffect when pressed.
				if(null != dlg)
				{
					dlg.m_onClickEvent = OnClickSkipEffect;
					dlg.SetLocationZ(-700);
					dlg.m_posZ = -700;
				}
			}
			else if(m_eEffectState == eITEMGACHA_STATE.REWARDEFFECT)
			{
				effect.transform.localPosition = 
					new Vector3(effect.transform.localPosition.x, effect.transform.localPosition.y, -200);

				//Reward 이펙트 출력
				GameObject goCard = goReward.transform.GetChild(0).gameObject;
				if(goCard == null)
					return;	
			
				// Each slot card_01 to card_11 receives card button i, which is parented to it and
				// offset by half the slot's BoxCollider size. Children 0 and 1 are two alternative
				// looks: MYTH and ARTIFACT show child 1, and every other type shows child 0.
				for(int i = 0; i < ITEMGACHA_REWARDCOUNT; i++)						
				{
					Transform tCard = NkUtil.GetChild(goCard.transform, string.Format("card_{0}", (i + 1).ToString("00")));
					if(tCard == null)
						continue;

					BoxCollider BC1 = tCard.GetComponent<BoxCollider>();
					
					if(BC1 == null)
						continue;	
					
					m_btcard[i].transform.parent = tCard;
					m_btcard[i].SetLocation(BC1.size.x / 2f, -BC1.size.y / 2f);

					GAME.ITEMGACHAINFO kItem = m_ListGachaResultItem[i];

					tCard.GetChild(0).gameObject.SetActive(false);
					tCard.GetChild(1).gameObject.SetActive(false);

					if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.NORMAL)
						tCard.GetChild(0).gameObject.SetActive(true);
					else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.LEGEND)
						tCard.GetChild(0).gameObject.SetActive(true);
					else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.MYTH)
						tCard.GetChild(1).gameObject.SetActive(true);
					else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.ARTIFACT)
						tCard.GetChild(1).gameObject.SetActive(true);
					else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.IMMORTAL)
						tCard.GetChild(0).gameObject.SetActive(true);
					else
						tCard.GetChild(0).gameObject.SetActive(true);

					BC1.enabled = false;

					// The state becomes EFFECTEND as soon as one slot is set up. If no slot or
					// collider is found, it stays REWARDEFFECT.
					m_eEffectState = eITEMGACHA_STATE.EFFECTEND;
					m_i64GachaEffectTime = PublicMethod.GetCurTime();
				}
			}
		}
	}

	/// <summary>
	/// Opens one card and does nothing before OPENPOSSIBLE. The button is disabled so it cannot
	/// open twice, and its index is recorded; the eleventh distinct index moves the state to
	/// ALLOPEN. The open effect is requested with the index as its parameter, and
	/// OnCallBackCardEffect reads it.
	/// </summary>
	private void OnClickCard(IUIObject obj)
	{
		if((int)m_eEffectState < (int)eITEMGACHA_STATE.OPENPOSSIBLE)
			return;

		if(obj == null)
			return;
		
		int nCardIDX = (int)((IEZDragDrop)obj).Data;
		
		Button bt1 = obj.gameObject.GetComponent<Button>();
		
		bt1.SetEnabled(false);
		
		SetOpenCardIndex(nCardIDX);

		if(m_ListOpenCardIDX.Count >= ITEMGACHA_REWARDCOUNT)
			m_eEffectState = eITEMGACHA_STATE.ALLOPEN;		
		
		NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("ui/item/fx_gacha_item_02_card_open" + NrTSingleton<UIDataManager>.Instance.AddFilePath, bt1, bt1.GetSize(), nCardIDX);
		// 카드 오픈 사운드 연출
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "GACHACARD", "OPEN", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
	}

	/// <summary>
	/// Builds a card's front once its open effect loads. The effect's grandparent is the card slot,
	/// and both of the slot's first two children are hidden before the parameter check. The
	/// parameter is the card index from OnClickCard and picks the result entry.
	/// </summary>
	private void OnCallBackCardEffect(string effectKey, IUIObject control, GameObject effect, object param)
	{
		//카드 칸 고정물
		GameObject goCard = effect.transform.parent.gameObject.transform.parent.gameObject;
		
		//뒷면 1d, 앞면 2d 구분 이펙트 출력
		goCard.transform.GetChild(0).gameObject.SetActive(false);
		goCard.transform.GetChild(1).gameObject.SetActive(false);
		
		if(param == null)
			return;

		int nCardIDX = (int)param;

		GAME.ITEMGACHAINFO kItem = m_ListGachaResultItem[nCardIDX];

		// Picks the front child with the same type mapping as the single draw, except that unknown
		// types use the normal front. The constants contain no format placeholders, so
		// string.Format returns each name unchanged.
		Transform tOntimeEffect = null;
		if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.NORMAL)
			tOntimeEffect = NkUtil.GetChild(goCard.transform, string.Format(FRONT_ITEMNORMAL, "_", (nCardIDX + 1).ToString("00")));
		else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.LEGEND)
			tOntimeEffect = NkUtil.GetChild(goCard.transform, string.Format(FRONT_ITEMGEM, "_", (nCardIDX + 1).ToString("00")));
		else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.MYTH)
			tOntimeEffect = NkUtil.GetChild(goCard.transform, string.Format(FRONT_ITEMLEGEND, "_", (nCardIDX + 1).ToString("00")));
		else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.ARTIFACT)
			tOntimeEffect = NkUtil.GetChild(goCard.transform, string.Format(FRONT_ITEMARTIFACT, "_", (nCardIDX + 1).ToString("00")));
		else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.IMMORTAL)
			tOntimeEffect = NkUtil.GetChild(goCard.transform, string.Format(FROMT_ITEMIMMORTAL, "_", (nCardIDX + 1).ToString("00")));
		else
			tOntimeEffect = NkUtil.GetChild(goCard.transform, string.Format(FRONT_ITEMNORMAL, "_", (nCardIDX + 1).ToString("00")));
		
		// The picture goes under fx_plan_face. The rule is the same as in the single draw, but the
		// fallback icon is 150x150 and the renderer is disabled rather than removed.
		GameObject goItemContainer = NkUtil.GetChild(tOntimeEffect, "fx_plan_face").gameObject;
		if(null != goItemContainer)
		{
			string strBundleName = TKString.NEWString(kItem.strBundleName);
			if(string.IsNullOrEmpty(strBundleName) || strBundleName == "0")
			{
				goItemContainer.renderer.enabled = false;
				GameObject goItemImage = new GameObject("ITEMGACHAIMAGE");
				goItemImage.layer = LayerMask.NameToLayer("GUI");
				
				DrawTexture dtItemImage = goItemImage.AddComponent<DrawTexture>();
				dtItemImage.SetSize(150, 150);
				dtItemImage.SetTexture(NrTSingleton<ItemManager>.Instance.GetItemTexture(kItem.i32ItemUnique));
			
				goItemImage.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
				goItemImage.transform.parent = goItemContainer.transform;
				goItemImage.transform.localPosition = Vector3.zero;
			}	
			else
			{
				string sFilePath = string.Format("{0}", strBundleName + NrTSingleton<UIDataManager>.Instance.AddFilePath);

				WWWItem bundleItem = TsBundle.Holder.TryGetOrCreateBundle(sFilePath + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName);

				bundleItem.SetItemType(ItemType.NON_ARCHIVED);
				bundleItem.SetCallback(SetBundleTextureImage, goItemContainer);
				TsImmortal.bundleService.RequestDownloadCoroutine(bundleItem, DownGroup.RUNTIME, true);
			}
		}
		
		// The card's name label is reparented under fx_card_name, and its text follows the same
		// single-or-count rule as the single draw.
		GameObject goCharName = NkUtil.GetChild(tOntimeEffect, "fx_card_name").gameObject;
		if(null != goCharName)
		{
			m_lCharname[nCardIDX].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
			m_lCharname[nCardIDX].autoResize = true;

			string kValue = string.Empty;
			if(kItem.i32ItemNum > 1)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kValue, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5237"),
					"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.i32ItemUnique), "count", kItem.i32ItemNum);
			}
			else
			{
				kValue = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.i32ItemUnique);
			}
			m_lCharname[nCardIDX].SetText(kValue);
			m_lCharname[nCardIDX].transform.parent = goCharName.transform;
			m_lCharname[nCardIDX].transform.localPosition = new Vector3(-0.2f, 0.31f, 0f);
			m_lCharname[nCardIDX].Visible = true;
		}
		
		// Results whose mile type equals MILE_TYPE get a 40x40 mail mark at the picture's upper
		// corner.
		if(null != goItemContainer && kItem.i8MileType == (int)MILE_EFFECT_TYPE.MILE_TYPE)
		{
			GameObject goMailMark = new GameObject( "Letter" );
			DrawTexture dtMailMark = goMailMark.AddComponent<DrawTexture>();	
						
			// 레터박스 텍스쳐
			dtMailMark.SetUseBoxCollider(false );
			
			dtMailMark.gameObject.layer = GUICamera.UILayer;
			
			dtMailMark.autoResize = false;
			dtMailMark.width = 40;
			dtMailMark.height = 40;						

			dtMailMark.SetTextureKey( "Win_I_Sendmail_01" );
			
			// 앵커 방식 설정
			dtMailMark.SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
			
			// 회전 			
			dtMailMark.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			
			dtMailMark.gameObject.transform.parent = goItemContainer.transform;
			dtMailMark.gameObject.transform.localPosition = new Vector3( 0.18f, 0.18f, -0.001f);
			dtMailMark.DeleteSpriteText();
			dtMailMark.Visible = true;
			
		}

		// Grade marks go under season_number, which is first moved and scaled to 300. Badge and
		// digit sizes are smaller than in the single draw: a 50x50 badge and 14x24 digits.
		GameObject goIcon = NkUtil.GetChild(tOntimeEffect, "season_number").gameObject;
		if(null != goIcon)
		{
			goIcon.transform.localPosition = new Vector3(-3, 238, goIcon.transform.localPosition.z);
			goIcon.transform.localScale = new Vector3(300, 300, 1);
			
			ITEMINFO kItemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(kItem.i32ItemUnique);
			if(kItemInfo != null && kItemInfo.m_nStarGrade > 0)
			{
				GameObject goItemSeason = new GameObject("ITEMGACHASEASON");
				goItemSeason.layer = LayerMask.NameToLayer("GUI");
				
				DrawTexture dtItemSeason = goItemSeason.AddComponent<DrawTexture>();
				if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.NORMAL)
					dtItemSeason.SetTextureKey("Win_B_PvPButtonBGnew");
				else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.LEGEND)
					dtItemSeason.SetTextureKey("Win_B_PvPButtonBGnew");
				else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.MYTH)
					dtItemSeason.SetTextureKey("Win_B_Yellow_Circle");
				else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.ARTIFACT)
					dtItemSeason.SetTextureKey("Win_B_Red_Circle");
				else if(kItem.i8GachaType == (byte)eITEMGACHA_TYPE.IMMORTAL)
					dtItemSeason.SetTextureKey("Win_B_Yellow_Circle");
				else
					dtItemSeason.SetTextureKey("Win_B_PvPButtonBGnew");
				
				dtItemSeason.SetSize(50, 50);
				
				dtItemSeason.transform.parent = goIcon.transform;
				dtItemSeason.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
				dtItemSeason.transform.localPosition = new Vector3(0f, 0f, -0.001f);

				// Uses the same digit split as the single draw, two sprites for grades of 10 or
				// more, placed at y -4 and 7.
				if(10 <= kItemInfo.m_nStarGrade)
				{
					GameObject[] goItemSeasonNumSplit = new GameObject[2];
					goItemSeasonNumSplit[0] = new GameObject("SeasonMark_0");
					goItemSeasonNumSplit[1] = new GameObject("SeasonMark_1");
					goItemSeasonNumSplit[0].layer = LayerMask.NameToLayer("GUI");
					goItemSeasonNumSplit[1].layer = LayerMask.NameToLayer("GUI");
					
					DrawTexture[] dtItemSeasonNum = new DrawTexture[2];
					dtItemSeasonNum[0] = goItemSeasonNumSplit[0].AddComponent<DrawTexture>();
					dtItemSeasonNum[1] = goItemSeasonNumSplit[1].AddComponent<DrawTexture>();
					dtItemSeasonNum[0].SetSize(14, 24);
					dtItemSeasonNum[1].SetSize(14, 24);
					string sGrade = kItemInfo.m_nStarGrade.ToString();
					dtItemSeasonNum[0].SetTextureKey("Win_Number_"+sGrade.ToString().Substring(0, 1));
					dtItemSeasonNum[1].SetTextureKey("Win_Number_"+sGrade.ToString().Substring(1, 1));

					dtItemSeasonNum[0].SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
					dtItemSeasonNum[1].SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
					dtItemSeasonNum[0].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
					dtItemSeasonNum[1].transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
					dtItemSeasonNum[0].gameObject.transform.parent = goItemSeason.transform;
					dtItemSeasonNum[1].gameObject.transform.parent = goItemSeason.transform;
					dtItemSeasonNum[0].gameObject.transform.localPosition = new Vector3(-10, -4, -0.001f);
					dtItemSeasonNum[1].gameObject.transform.localPosition = new Vector3(-10, 7, -0.001f);
					dtItemSeasonNum[0].DeleteSpriteText();
					dtItemSeasonNum[1].DeleteSpriteText();
				}
				else
				{
					GameObject goItemSeasonNum = new GameObject("SeasonMark_0");
					goItemSeasonNum.layer = LayerMask.NameToLayer("GUI");
					
					DrawTexture dtItemSeasonNum = new DrawTexture();
					
					dtItemSeasonNum = goItemSeasonNum.AddComponent<DrawTexture>();
					dtItemSeasonNum.Visible = true;
					dtItemSeasonNum.SetSize(14, 24);
					string sGrade = kItemInfo.m_nStarGrade.ToString();
					dtItemSeasonNum.SetTextureKey("Win_Number_"+sGrade);
					dtItemSeasonNum.SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
					dtItemSeasonNum.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
					dtItemSeasonNum.gameObject.transform.parent = goItemSeason.transform;
					dtItemSeasonNum.gameObject.transform.localPosition = new Vector3(-10, 2, -0.001f);
					dtItemSeasonNum.DeleteSpriteText();
				}
			
			}
			else if(kItemInfo != null &&
			        NrTSingleton<JewelryManager>.Instance.IsJewelryItem(kItemInfo.m_nItemUnique) &&
			        !NrTSingleton<JewelryManager>.Instance.IsLegendJewelry(kItemInfo.m_nItemUnique))
			{
				// Non-legend jewelry without a star grade gets a 20x20 grade icon from its jewelry
				// rank.
				GameObject goItemGrade = new GameObject("ITEMGACHAGRADE");
				goItemGrade.layer = LayerMask.NameToLayer("GUI");
				
				DrawTexture dtItemGrade = goItemGrade.AddComponent<DrawTexture>();
				dtItemGrade.SetSize(20, 20);

				dtItemGrade.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
				dtItemGrade.transform.parent = goIcon.transform;
				dtItemGrade.transform.localPosition = new Vector3(0, 0, -10);
				
				eITEM_RANK_TYPE gradeNum = NrTSingleton<JewelryManager>.Instance.GetJewelryGrade(kItemInfo.m_nItemUnique);
				dtItemGrade.SetTexture("Win_I_WorrGrade" + ItemManager.ChangeRankToString((int)gradeNum));
			}
		}



		//카드 뒤집어지는 이펙트
		if(nCardIDX == 2)
		{
			// Card 2 holds the entry moved there in SetItemGachaList, so its front is enlarged by
			// 0.3 on x and y.
			Vector3 v4Scale = tOntimeEffect.localScale;
			v4Scale.x += 0.3f;
			v4Scale.y += 0.3f;
			tOntimeEffect.localScale = v4Scale;
		}
		tOntimeEffect.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Download callback. If the bundle's main asset is a Texture2D, it is applied through a new
	/// vertex-colored transparent material on the target object's renderer. In eleven mode the x
	/// scale is negated, which mirrors the image.
	/// </summary>
	private void SetBundleTextureImage(WWWItem _item, object _param)
	{
		if(null != _item.GetSafeBundle() && null != _item.GetSafeBundle().mainAsset)
		{
			Texture2D thisTex = _item.GetSafeBundle().mainAsset as Texture2D;
			if(null != thisTex)
			{
				GameObject goItemIm = _param as GameObject;
				if(goItemIm == null)
					return;

				Material mat = new Material(Shader.Find("Transparent/Vertex Colored" + NrTSingleton<UIDataManager>.Instance.AddFilePath));
				
				if(null != mat)
				{
					mat.mainTexture = thisTex;
					if(null != goItemIm.renderer)
					{								
						goItemIm.renderer.sharedMaterial = mat;	
						if(eITEMGACHAEFFECT_TYPE.ELEVEN == m_eITEMGACHATYPE)
						{
							goItemIm.transform.localScale = new Vector3(-goItemIm.transform.localScale.x, 
																		goItemIm.transform.localScale.y, 
																		goItemIm.transform.localScale.z);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides layer 1 and leaves the opening of the remaining cards to the FORCEOPEN step in Update.
	/// </summary>
	private void OnClickAllOpen(IUIObject obj)
	{
		SetShowLayer(1, false);
		//카드 순차적으로 모두오픈
		m_eEffectState = eITEMGACHA_STATE.FORCEOPEN;
	}
	
	/// <summary>
	/// Adds IDX only once, so the count reaches 11 only when every card has been opened.
	/// </summary>
	private void SetOpenCardIndex(int IDX)
	{
		if(m_ListOpenCardIDX.Contains(IDX) == false)
			m_ListOpenCardIDX.Add(IDX);
	}

	/// <summary>
	/// Opens the lowest unopened card other than 2, one per call, through the button's change
	/// delegate, to which SetComponent added OnClickCard. When only card 2 may remain, the first
	/// such call sets the gap to 1 and returns, so card 2 opens after a pause; the next call opens
	/// it if needed and sets ALLOPEN.
	/// </summary>
	private void ShowAllCardOpen()
	{
		for(int i = 0; i < ITEMGACHA_REWARDCOUNT; i++)
		{
			if(m_ListOpenCardIDX.Contains(i) == false)
			{
				if(i == 2)
					continue;

				m_btcard[i].CallChangeDelegate();
				return;
			}
		}

		if(m_i64GachaCardOpenTimeGap != 1)
		{
			m_i64GachaCardOpenTime = PublicMethod.GetCurTime();
			m_i64GachaCardOpenTimeGap = 1;
			return;
		}

		if(m_ListOpenCardIDX.Contains(2) == false)
			m_btcard[2].CallChangeDelegate();

		m_eEffectState = eITEMGACHA_STATE.ALLOPEN;
	}

	/// <summary>
	/// Offers one more eleven draw. The cost item and amount come from common constants, or from
	/// RankControlData when the button holds ELEVENTIMERANKING.
	/// </summary>
	private void OnClickOneMore(IUIObject obj)
	{
		int nItemUnique = 0;
		int nNeedCount = 0;
		int nMyCount = 0;
		
		nItemUnique = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ELEVEN_TIME_GACHA_SPEND_ITEM_U);
		nNeedCount = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.ELEVEN_TIME_GACHA_SPEND);
		nMyCount = NkUserInventory.GetInstance().Get_First_ItemCnt(nItemUnique);

		eITEMGACHATYPE kType = (eITEMGACHATYPE)(int)((IEZDragDrop)obj).Data;
		if(kType == eITEMGACHATYPE.ELEVENTIMERANKING)
		{
			nItemUnique = RankControlData.m_i32TenItemUnique;
			nNeedCount = RankControlData.m_i32TenNeed;
			nMyCount = NkUserInventory.GetInstance().Get_First_ItemCnt(nItemUnique);			
		}

		// Returns with no message when the cost settings are not positive or the player owns none
		// of the item. Owning some, but fewer than needed, shows notify text 168 naming the item.
		if(nItemUnique <=0 || nNeedCount <= 0 || nMyCount <= 0 )
			return ;
		
		if( nNeedCount > nMyCount)		// 아이템 없으면 
		{
			string kStr = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStr, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("168"),
			                                               "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nItemUnique));
			
			Main_UI_SystemMessage.ADDMessage(kStr, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			return ;
		}
		
		// The confirmation text is message box 78, filled with the name of character 1 and
		// interface text 5191.
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		
		string strMsg = string.Empty;
		
		// 자기 캐릭터 + 아이템 이름
		string sCharName = string.Empty;  
		NrCharUser pChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (pChar != null)
		{
			NrPersonInfoUser pPerson = pChar.GetPersonInfo() as NrPersonInfoUser;
			if(pPerson != null)
			{
				sCharName = pPerson.GetCharName();
			}
		}

		string sObjName = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5191");
		

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("78"),
		                                               "charname", sCharName,
		                                               "targetname", sObjName);

		// In ranking mode, confirming sends the ranking request; otherwise it sends the normal
		// request, and the box also shows policy text 3328.
		if(kType == eITEMGACHATYPE.ELEVENTIMERANKING)
			msgBoxUI.SetMsg(new YesDelegate(MsgBoxOKEvent_ItemRankingGacha), null, null, null,
			                                               NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5189"), strMsg, eMsgType.MB_OK_CANCEL);
		else
		{
			msgBoxUI.SetMsg(new YesDelegate(MsgBoxOKEvent_ItemGacha), null, null, null,
			                                               NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5189"), strMsg, eMsgType.MB_OK_CANCEL);
			msgBoxUI.SetPolicy(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3328"));
			msgBoxUI.ShowItemMallPolicy(true);
		}

		// T 다이스 마일리지 적용
		long recruitMileage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(eCHAR_SUBDATA.RECRUITMILAGE);
		// When recruit mileage has reached the maximum, the box also shows the mileage reward
		// notice.
		if(recruitMileage >= NrTSingleton<ItemGachaManager>.Instance.GetMaxGachaMileagePoint())
		{
			msgBoxUI.ShowMileageRewardNoti(true);
		}
	}

	/// <summary>
	/// Sends the normal eleven-draw request and closes this dialog.
	/// </summary>
	private void MsgBoxOKEvent_ItemGacha(object EventObject)
	{
		
		(NrTSingleton<ItemGachaManager>.Instance ).Send_GS_ITEM_GACHA_REQ_ElevenTime();	
		Close();
	}

	/// <summary>
	/// Sends the ranking eleven-draw request and closes this dialog.
	/// </summary>
	private void MsgBoxOKEvent_ItemRankingGacha(object EventObject)
	{
		(NrTSingleton<ItemGachaManager>.Instance ).Send_GS_ITEM_GACHA_RANKING_REQ_ElevenTime();	
		Close();
	}


	/// <summary>
	/// Switches the form to ranking mode: loads rank control data 1, makes the one-more button send
	/// ELEVENTIMERANKING, and shows that cost and its icon.
	/// </summary>
	public void SetRankingItemGachaType()
	{
		RankControlData = NrTSingleton<PeriodEventManager>.Instance.Get_RankControlData(1);
		m_BT_Onemore.data = eITEMGACHATYPE.ELEVENTIMERANKING;
		m_LB_Cost.SetText(RankControlData.m_i32TenNeed.ToString());
		m_DT_Soulgem.SetTexture("Main_B_Jiangbing");
	}

	/// <summary>
	/// Returns true if any non-null result is artifact base data. This decides whether the
	/// eleven-draw intro plays its extra animation.
	/// </summary>
	private bool IsItemGachaReward_CheckArtifact()
	{
		foreach(var item in this.m_ListGachaResultItem)
		{
			if (item == null) continue;

			if(true == NrTSingleton<ArtifactsManager>.Instance.IsArtifactBaseData(item.i32ItemUnique))
			{
				return true;
			}
		}
		return false;
	}

	public void SetItemGacahData(GAME.ITEM GachaResultData)
	{

	}

	/// <summary>
	/// Takes the draw results and starts the reveal. Null or empty input closes the form at once.
	/// </summary>
	public void SetItemGachaList(List<GAME.ITEMGACHAINFO> GacahResultLIstData)
	{
		if(null == GacahResultLIstData  || 0 == GacahResultLIstData.Count)
		{
			Close();
			return;
		}

		// The list is kept by reference, so the swap below also reorders the caller's list.
		m_ListGachaResultItem = GacahResultLIstData;
		if(1 == GacahResultLIstData.Count)		//단일뽑기 결과
		{
			m_eITEMGACHATYPE = eITEMGACHAEFFECT_TYPE.ONE;
			// Both modes wait 4 time units in REWARD.
			m_i64GachaEffectTimeGap = 4;	
		}

		if(ITEMGACHA_REWARDCOUNT == GacahResultLIstData.Count)		//11연뽑기 결과
		{
			//서버에선 특수한 뽑기기를 0번째에 맨 마지막에 넣어줌. 따라서 별도의 스왑
			GAME.ITEMGACHAINFO kSpecial = m_ListGachaResultItem[10];
			m_ListGachaResultItem[10] = m_ListGachaResultItem[2];
			m_ListGachaResultItem[2] = kSpecial;
			
			m_eITEMGACHATYPE = eITEMGACHAEFFECT_TYPE.ELEVEN;
			m_i64GachaEffectTimeGap = 4;			

			//마일리지에 해당하는 재료가 있을 경우 노티메세지 출력
			foreach(var item in m_ListGachaResultItem)
			{
				// Shows notify text 874 once if any result has a non-zero mile type.
				if(item.i8MileType == (byte)eITEMGACHA_TYPE.NORMAL)
					continue;
				
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("874"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				break;
			}
		}

		// Any size other than 1 or 11 leaves the mode at NONE, and the form closes.
		if(eITEMGACHAEFFECT_TYPE.NONE == m_eITEMGACHATYPE)
		{
			Close();
			return;
		}

		// Starts the reveal; the next Update moves on from INTRO.
		m_eEffectState = eITEMGACHA_STATE.INTRO;
		m_i64GachaEffectTime = PublicMethod.GetCurTime();
	}
}
