/*
 * Shows the character's leader battle skills in a list, lets the player pick one and sends that
 * pick to the server. InitializeComponent loads the layout, and SetComponent binds the controls
 * and sets the selection to the skill currently chosen. SetHeroMythSkillList then builds one row
 * per skill. Tapping a row stores its skill unique and calls SetHeroMythSkillUpdate, which
 * switches the row highlights without rebuilding the list. OK sends GS_LEADERSOLDIER_SKILL_SET_REQ
 * only when the pick is positive and differs from the skill chosen at setup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class HeroMythskilllist_Dlg : Form
{
	private NewListBox m_NLB_HeroMythSkill;

	private Button _btnOK;

	private Button _btnClose;

	/// <summary>
	/// Skill read at setup from GET_SELECT_LEADERSKLL. It may be null, and OK compares against it
	/// to skip a request that would change nothing.
	/// </summary>
	private GAME.LEADER_SOLDIER_SKILL_DATA _LeaderSkill;

	/// <summary>
	/// Selected skill unique. It stays 0 unless a skill was chosen at setup or a row is tapped, and
	/// a value of 0 or less makes OK close without sending.
	/// </summary>
	private int m_i32UserSelectSkillUnique;

	/// <summary>
	/// Scroll offset kept across a list rebuild.
	/// </summary>
	private float localPosition = 0f;

	public HeroMythskilllist_Dlg()
	{
	}

	public override void InitializeComponent()
	{
		Form top_fm = this;

		base.Scale = true;

		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref top_fm, "Soldier/DLG_HeroMythskilllist", G_ID.HEROMYTHSKILLLIST_DLG, false, true);

		base.ShowBlackBG(0.5f);
	}

	public override void SetComponent()
	{
		// These lookups use the control names from the layout file loaded in InitializeComponent.
		this.m_NLB_HeroMythSkill = (base.GetControl("NLB_HeroMythskill") as NewListBox);

		this.m_NLB_HeroMythSkill.Reserve = false;

		this.m_NLB_HeroMythSkill.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnItemClick));

		this._btnOK = (base.GetControl("BTN_OK") as Button);

		this._btnClose = (base.GetControl("BTN_Close") as Button);

		this._btnOK.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnMythskillChangeSendClick));

		this._btnClose.AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));

		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

		// The selection starts at the current skill, so its row is highlighted when the list is
		// built.
		this._LeaderSkill = myCharInfo.GET_SELECT_LEADERSKLL();

		if (this._LeaderSkill != null)
		{
			this.m_i32UserSelectSkillUnique = this._LeaderSkill.i32SkillUnq;
		}

		if (NrTSingleton<NrPlatform>.Instance.IsMobile)
		{
			this.SetScreenCenter();
		}
	}

	/// <summary>
	/// Element 0 shows on unselected rows, and elements 1 and 9 show on the selected row. These
	/// indices must match the ones SetHeroMythSkillList sets.
	/// </summary>
	public void SetHeroMythSkillUpdate()
	{
		for (int i = 0; i < this.m_NLB_HeroMythSkill.Count; i++)
		{
			UIListItemContainer item = this.m_NLB_HeroMythSkill.GetItem(i);

			if (!(item == null) && item.Data != null)
			{
				LEADER_BATTLESKILL_DATA leader_BATTLESKILL_DATA = (LEADER_BATTLESKILL_DATA)item.Data;

				bool flag = (this.m_i32UserSelectSkillUnique == leader_BATTLESKILL_DATA.i32SkillUniq) ? true : false;

				item.GetElement(0).Visible = !flag;

				item.GetElement(1).Visible = flag;

				item.GetElement(9).Visible = flag;
			}
		}
	}

	public void SetHeroMythSkillList()
	{
		// The offset is saved before Clear and restored after RepositionItems, so rebuilding keeps
		// the view where it was.
		this.localPosition = this.m_NLB_HeroMythSkill.ScrollPosition;

		this.m_NLB_HeroMythSkill.Clear();

		this.m_NLB_HeroMythSkill.SetColumnData("Mobile/DLG/Soldier/NLB_HeroMythskill_columndata" + NrTSingleton<UIDataManager>.Instance.AddFilePath);
		
		Dictionary<int, LEADER_BATTLESKILL_DATA> leaderBattleSkill = NrTSingleton<NkLeader_BattleSKILLManager>.Instance.GetLeaderBattleSkill();

		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

		foreach (LEADER_BATTLESKILL_DATA current in leaderBattleSkill.Values)
		{
			if (current == null)
			{
				continue;
			}

			// Level 1 is shown when the character has no data for this skill.
			int num2 = 1;

			BATTLESKILL_BASE battleSkillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(current.i32SkillUniq);

			// Skills without base data are skipped, so there can be fewer rows than dictionary
			// entries.
			if (battleSkillBase == null)
			{
				continue;
			}

			NewListItem newListItem = new NewListItem(this.m_NLB_HeroMythSkill.ColumnNum, true, string.Empty);

			// The record stored here is cast back by OnItemClick and SetHeroMythSkillUpdate.
			newListItem.Data = current;

			GAME.LEADER_SOLDIER_SKILL_DATA leaderSoldierSkill = myCharInfo.GET_LEADERSKLL(current.i32SkillUniq);

			if (leaderSoldierSkill != null)
			{
				num2 = leaderSoldierSkill.i32SkillLevel;
			}

			string value = string.Empty;

			string value2 = string.Empty;

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref value2, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1142"),
				"count",
				num2
			});

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref value, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1293"),
				"skillname",
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(battleSkillBase.m_strTextKey)
			});

			UIBaseInfoLoader battleSkillIconTexture = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillIconTexture(current.i32SkillUniq);

			newListItem.SetListItemData(3, battleSkillIconTexture, null, null, null);

			newListItem.SetListItemData(4, value, null, null, null, true, SpriteText.Font_Effect.NONE);

			newListItem.SetListItemData(6, value2, null, null, null, true, SpriteText.Font_Effect.NONE);

			// Column 7 carries battleSkillBase as its data, and ClickSkillInfo casts it back.
			newListItem.SetListItemData(7, string.Empty, battleSkillBase, new EZValueChangedDelegate(this.ClickSkillInfo), null, true, SpriteText.Font_Effect.NONE);

			// This uses the same rule as SetHeroMythSkillUpdate. For example, with a selection of
			// 5, only the row with unique 5 shows elements 1 and 9.
			if (this.m_i32UserSelectSkillUnique == current.i32SkillUniq)
			{
				newListItem.SetListItemData(0, false);

				newListItem.SetListItemData(1, true);

				newListItem.SetListItemData(9, true);
			}
			else
			{
				newListItem.SetListItemData(0, true);

				newListItem.SetListItemData(1, false);

				newListItem.SetListItemData(9, false);
			}

			this.m_NLB_HeroMythSkill.Add(newListItem);
		}

		this.m_NLB_HeroMythSkill.RepositionItems();
		this.m_NLB_HeroMythSkill.ScrollListTo(localPosition);
	}

	public override void OnClose()
	{
		base.OnClose();
	}

	public void OnCloseClick(IUIObject obj)
	{
		this.OnClose();
	}

	public void OnItemClick(IUIObject obj)
	{
		if (null == this.m_NLB_HeroMythSkill.SelectedItem)
		{
			return;
		}
		LEADER_BATTLESKILL_DATA leader_BATTLESKILL_DATA = (LEADER_BATTLESKILL_DATA)this.m_NLB_HeroMythSkill.SelectedItem.Data;

		if (leader_BATTLESKILL_DATA != null)
		{
			// If Data is null, the previous selection is kept, but the rows are still refreshed.
			this.m_i32UserSelectSkillUnique = leader_BATTLESKILL_DATA.i32SkillUniq;
		}

		this.SetHeroMythSkillUpdate();
	}

	public void OnMythskillChangeSendClick(IUIObject obj)
	{
		// The button is disabled at once, and the dialog closes on every path below.
		this._btnOK.SetEnabled(false);

		// Nothing is sent when no skill is picked or the pick matches the setup skill. For
		// example, a current skill of 12 and a pick of 12 just closes the dialog.
		if (this.m_i32UserSelectSkillUnique <= 0)
		{
			Close();
			return;
		}
		else if (this._LeaderSkill != null && this.m_i32UserSelectSkillUnique == this._LeaderSkill.i32SkillUnq)
		{
			Close();
			return;
		}

		PROTOCOL.GAME.GS_LEADERSOLDIER_SKILL_SET_REQ gS_LEADERSOLDIER_SKILL_SET_REQ = new PROTOCOL.GAME.GS_LEADERSOLDIER_SKILL_SET_REQ();

		gS_LEADERSOLDIER_SKILL_SET_REQ.SkillUniq = this.m_i32UserSelectSkillUnique;

		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_LEADERSOLDIER_SKILL_SET_REQ, gS_LEADERSOLDIER_SKILL_SET_REQ);

		this.Close();
	}

	public void ClickSkillInfo(IUIObject obj)
	{
		if (obj == null)
		{
			return;
		}

		BATTLESKILL_BASE battleSkillBase = (BATTLESKILL_BASE)((IEZDragDrop)obj).Data;

		var tempForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDETAIL_SKILL_DLG) as SolDetail_Skill_Dlg;

		if (tempForm != null)
		{
			// Person info is fetched with index 1. The dialog receives the skill unique twice plus
			// the leader flag of that person's leader soldier, and it is shown only when the
			// person info is found.
			NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

			if (charPersonInfo != null)
			{
				NkSoldierInfo leaderSoldierInfo = charPersonInfo.GetLeaderSoldierInfo();

				tempForm.SetSkillData(battleSkillBase.m_nSkillUnique, battleSkillBase.m_nSkillUnique, true, leaderSoldierInfo.IsLeader(), 1);

				tempForm.Show();
			}
		}
	}
}
