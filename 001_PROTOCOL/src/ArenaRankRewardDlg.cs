/*
 * Shows last week's arena result and lets the player claim its reward through a chest-opening
 * effect. SetComponent fills the rank and point labels and the rank icon from the player's
 * last-week rank data, then asks the server for reward info; SetCurrentRewardItem later writes the
 * matching reward text. Clicking the reward button plays a sound and attaches an animated effect
 * under the rank icon. Update waits for that animation to finish, sends the claim request and
 * removes the effect. It keeps the button disabled while m_bRewardState is set and re-enables it
 * one second after a claim.
 */
using UnityEngine;
using UnityForms;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

public class ArenaRankRewardDlg : Form
{
	/// <summary>
	/// Holds the rank icon; InitDrawTexture sets it, and Update and UpdateEffect rely on it as the
	/// parent of the attached effect.
	/// </summary>
	private DrawTexture m_DT_RankIcon;
	private Button m_Btn_Reward;
	private bool m_bRewardState;
	private GameObject m_EffectObj;
	private Animation m_EffectComp;
	/// <summary>
	/// Real-time moment at which the reward button is enabled again; 0 means nothing is pending.
	/// </summary>
	private float m_ReactivationTime;

	public ArenaRankRewardDlg()
	{
	}

	public override void InitializeComponent()
	{
		base.Scale = true;
		UIBaseFileManager fileManager = NrTSingleton<UIBaseFileManager>.Instance;
		Form form = this;
		fileManager.LoadFileAll(ref form, "Arena/DLG_Arena_RankReward", G_ID.ARENA_RANK_REWARD_DLG, true);
	}

	public override void SetComponent()
	{
		this.InitLabel();
		this.InitButton();
		this.InitDrawTexture();
		this.RequestRewardInfo();
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		if (null != this.BLACK_BG)
		{
			this.BLACK_BG.SetValueChangedDelegate(null);
		}
	}

	public override void Update()
	{
		// While the reward state is set, the button is forced off every frame, and the effect
		// logic below is skipped.
		if (this.m_bRewardState)
		{
			if (this.m_Btn_Reward.GetEnableD())
			{
				this.m_Btn_Reward.SetEnabled(false);
			}
		}
		else
		{
			this.UpdateEffect();
			// Once the effect's animation, set to WrapMode.Once, stops playing, the claim is sent,
			// the effect children are destroyed and m_EffectComp is cleared so this branch does
			// not run again for the same effect.
			if (null != this.m_EffectObj && null != this.m_EffectComp && !this.m_EffectComp.isPlaying)
			{
				this.RequestRewardItem();
				for (int i = 0; i < this.m_DT_RankIcon.transform.childCount; i++)
				{
					UnityEngine.Object.Destroy(this.m_DT_RankIcon.transform.GetChild(0).gameObject);
				}
				this.m_EffectComp = null;
				// For example, a claim at 100.0 s of real time sets 101.0, and the check below
				// enables the button on the first frame after that.
				this.m_ReactivationTime = Time.realtimeSinceStartup + 1f;
			}
		}
		if (this.m_ReactivationTime != 0f && this.m_ReactivationTime < Time.realtimeSinceStartup)
		{
			this.m_Btn_Reward.SetEnabled(true);
			this.m_ReactivationTime = 0f;
		}
		base.Update();
	}

	/// <summary>
	/// Only the first row whose RANK equals last week's grade and whose rate range holds the
	/// player's rate is used; if none matches, the label keeps its previous text.
	/// </summary>
	public void SetCurrentRewardItem(List<ARENA_REWARD_DATA> RewardDataList)
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		ARENA_USER_RANK_DATA lastWeekRank = myCharInfo.GET_ARENA_LASTWEEK_RANK_DATA();
		string text = string.Empty;
		for (int i = 0; i < RewardDataList.Count; i++)
		{
			ARENA_REWARD_DATA rewardData = RewardDataList[i];
			if (rewardData.RANK == lastWeekRank.GRADE)
			{
				// Grade 1 compares the raw rank; other grades use a truncated percentage, for
				// example rank 30 of 200 gives 15. With LASTRANK 0 the rate stays -1 and matches
				// only a range that reaches below 0.
				int rate = -1;
				if (lastWeekRank.GRADE == 1)
				{
					rate = lastWeekRank.RANK;
				}
				else if (lastWeekRank.LASTRANK != 0)
				{
					rate = (int)((float)lastWeekRank.RANK / (float)lastWeekRank.LASTRANK * 100f);
				}
				if (rate >= rewardData.MIN_RATE && rate <= rewardData.MAX_RATE)
				{
					string itemNameByItemUnique = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(rewardData.REWARD_UNIQUE_1);
					string itemNameByItemUnique2 = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(rewardData.REWARD_UNIQUE_2);
					string inText = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref inText, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4279"),
						"itemname",
						itemNameByItemUnique,
						"count",
						rewardData.REWARD_NUM_1
					});
					text = inText;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref inText, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4279"),
						"itemname",
						itemNameByItemUnique2,
						"count",
						rewardData.REWARD_NUM_2
					});
					// The two reward texts are joined as "first+second" in the LB_LastReward
					// label.
					text = text + "+" + inText;
					Label label = this.GetControl("LB_LastReward") as Label;
					label.SetText(text);
					break;
				}
			}
		}
	}

	/// <summary>
	/// When true, Update keeps the reward button disabled each frame.
	/// </summary>
	public void SetRewardState(bool bState)
	{
		this.m_bRewardState = bState;
	}

	private void RequestRewardInfo()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		GS_ARENA_GET_REWARDINFO_REQ request = new GS_ARENA_GET_REWARDINFO_REQ();
		request.i64PersonID = myCharInfo.m_PersonID;
		// The request parameter 3 and packet ID 2063 are sent unchanged; RequestRewardItem uses
		// packet ID 2065 for the claim itself.
		request.param = 3;
		SendPacket.GetInstance().SendObject(2063, request);
	}

	private void RequestRewardItem()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		GS_ARENA_GETREWARD_REQ request = new GS_ARENA_GETREWARD_REQ();
		request.i64PersonID = myCharInfo.m_PersonID;
		SendPacket.GetInstance().SendObject(2065, request);
	}

	private void InitLabel()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		string inText = string.Empty;
		ARENA_USER_RANK_DATA lastWeekRank = myCharInfo.GET_ARENA_LASTWEEK_RANK_DATA();
		Label label = this.GetControl("LB_LastRank") as Label;
		// Grade 1 shows the absolute rank; other grades show rank as a percentage of LASTRANK, or
		// 0 when LASTRANK is 0.
		if (lastWeekRank.GRADE == 1)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref inText, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4253"),
				"count2",
				lastWeekRank.RANK
			});
		}
		else
		{
			int rate = 0;
			if (lastWeekRank.LASTRANK != 0)
			{
				rate = (int)((float)lastWeekRank.RANK / (float)lastWeekRank.LASTRANK * 100f);
			}
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref inText, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4252"),
				"count1",
				rate
			});
		}
		label.SetText(inText);
		Label label2 = this.GetControl("LB_LastPoint") as Label;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref inText, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4294"),
			"count",
			lastWeekRank.POINT
		});
		label2.SetText(inText);
	}

	private void InitButton()
	{
		// Neither button is null-checked, so the layout must contain both controls.
		this.m_Btn_Reward = (this.GetControl("Btn_GetReward") as Button);
		this.m_Btn_Reward.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickReward));
		Button button = this.GetControl("Btn_Close") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickClose));
	}

	private void InitDrawTexture()
	{
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myCharInfo == null)
		{
			return;
		}
		this.m_DT_RankIcon = (this.GetControl("DT_RankIcon") as DrawTexture);
		ARENA_USER_RANK_DATA lastWeekRank = myCharInfo.GET_ARENA_LASTWEEK_RANK_DATA();
		// The icon shows the RESOURCE of the table row for last week's grade.
		ARENA_RANK_DATA dataByGrade = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade(lastWeekRank.GRADE);
		this.m_DT_RankIcon.SetTexture(dataByGrade.RESOURCE);
	}

	private void OnClickReward(IUIObject Obj)
	{
		// Only starts the effect; the claim request is deferred until Update sees the effect's
		// animation finish.
		this.RequestRewardEffect(this.m_DT_RankIcon);
		this.m_Btn_Reward.SetEnabled(false);
	}

	private void OnClickClose(IUIObject Obj)
	{
		base.CloseForm(base.InteractivePanel);
	}

	private void RequestRewardEffect(AutoSpriteControlBase Obj)
	{
		TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "EXPLOERE", "BOX_OPEN", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
		NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect("ui/mythicraid/fx_myth_raid_treasure_chest_mobile", Obj, Obj.GetSize(), null);
	}

	private void UpdateEffect()
	{
		if (null != this.m_EffectObj)
		{
			return;
		}
		// The attached effect may not exist yet, so this waits until the icon has a child three
		// levels deep; that grandchild's Animation is the one watched. After it has been
		// destroyed, Unity's overloaded null check treats m_EffectObj as null, so the next effect
		// can be picked up.
		if (this.m_DT_RankIcon.transform.childCount == 0 || this.m_DT_RankIcon.transform.GetChild(0).childCount == 0 || this.m_DT_RankIcon.transform.GetChild(0).GetChild(0).childCount == 0)
		{
			return;
		}
		this.m_EffectObj = this.m_DT_RankIcon.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
		this.m_EffectComp = this.m_EffectObj.GetComponent<Animation>();
		this.m_EffectComp.wrapMode = WrapMode.Once;
	}
}
