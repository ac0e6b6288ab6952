/*
 * Shows one player skill's current and next level, its cost in unused achievement points, and lets
 * the player buy the next level. A caller passes the skill and its group to SetPlayerSkillUnique,
 * which stores them and runs SetPlayerSkillDetail to fill the labels and decide whether the
 * upgrade button is enabled. Pressing the button opens a confirmation box, and its OK handler runs
 * SetPlayerSkillUpdate, which re-checks the level cap, the training entry and the points before
 * SendServerForPlayerSkillUpdate requests the next level. Every step re-reads the current level
 * from the local character info instead of keeping it in a field.
 */
using UnityEngine;
using GAME;
using UnityForms;

public class AchieveMent_PlayerSkillUpdate_DLG : Form
{
	/// <summary>
	/// The skill this dialog shows, set only through SetPlayerSkillUnique.
	/// </summary>
	int m_PlayerSkillUnique;
	/// <summary>
	/// The group is only used for the prerequisite lookup when the skill is still at level 0.
	/// </summary>
	ePLAYERSKILL_GROUPTYPE m_PlayerSkillGroup;
	/// <summary>
	/// This is copied from m_PlayerSkillUnique in SetPlayerSkillDetail and supplies the skill name
	/// in the confirmation message.
	/// </summary>
	int m_SelectPlayerSkillUnique;

	DrawTexture m_DrawTexture_skillicon;
	DrawTexture m_DT_AchievementPointIcon2;

	Label m_Label_skillname;
	Label m_Label_skill_level;
	Label m_Label_t_level01;
	Label m_Label_t_level02;

	ScrollLabel m_ScrollLabel_Explanation01;
	ScrollLabel m_ScrollLabel_Explanation02;

	Label m_LB_PlayerSkillPoint_num;
	Label m_LB_UseAchievementPoint;

	Button m_Button_PlayerSkillup;
	Button m_Button_Exit;

	public AchieveMent_PlayerSkillUpdate_DLG()
	{
	}
	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref m_Form, "AchieveMent/DLG_Achievement_PlayerSkillUpdate", G_ID.ACHIEVEMENT_SKILLUPDATE_DLG, false);
	}
	public override void SetComponent()
	{
		m_DrawTexture_skillicon = GetControl("DrawTexture_skillicon") as DrawTexture;
		m_DT_AchievementPointIcon2 = GetControl("DT_AchievementPointIcon2") as DrawTexture;

		m_Label_skillname = GetControl("Label_skillname") as Label;
		m_Label_skill_level = GetControl("Label_skill_level") as Label;
		m_Label_t_level01 = GetControl("Label_t_level01") as Label;
		m_Label_t_level02 = GetControl("Label_t_level02") as Label;

		m_ScrollLabel_Explanation01 = GetControl("ScrollLabel_Explanation01") as ScrollLabel;
		m_ScrollLabel_Explanation02 = GetControl("ScrollLabel_Explanation02") as ScrollLabel;

		m_LB_PlayerSkillPoint_num = GetControl("LB_PlayerSkillPoint_num") as Label;
		m_LB_UseAchievementPoint = GetControl("LB_UseAchievementPoint") as Label;

		m_Button_PlayerSkillup = GetControl("Button_PlayerSkillup") as Button;
		m_Button_PlayerSkillup.AddValueChangedDelegate(OnPlayerSkillUpdate);

		m_Button_Exit = GetControl("Button_Exit") as Button;
		m_Button_Exit.AddValueChangedDelegate(OnExitButton);

		SetScreenCenter();

		ShowBlackBG(0.5f);

		// SetComponent fills nothing; the labels stay as loaded until SetPlayerSkillUnique is
		// called.
		InitComponent();

	}
	public override void Update()
	{
	}

	/// <summary>
	/// This must be called after SetComponent, because SetPlayerSkillDetail writes to the controls
	/// bound there.
	/// </summary>
	public void SetPlayerSkillUnique(ePLAYERSKILL_GROUPTYPE eSkillGroup , int SkillUnique)
	{
		m_PlayerSkillUnique = SkillUnique;
		m_PlayerSkillGroup = eSkillGroup;
		SetPlayerSkillDetail();
	}
	public void OnExitButton(IUIObject obj)
	{
		Close();
	}
	/// <summary>
	/// Returns without any message if there is no character info, no training entry for the next
	/// level, or the message box form cannot be loaded.
	/// </summary>
	public void OnPlayerSkillUpdate(IUIObject obj)
	{
		NrMyCharInfo m_info = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (m_info == null)
			return;

		int level = m_info.GetUserPlayerSkillLevel(m_PlayerSkillUnique);


		// The target level is the current one plus one; for example, at level 2 the training data
		// for level 3 is fetched, and its need point appears in the confirmation text.
		PLAYER_SKILL_TRAINING training = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillTraining(m_PlayerSkillUnique, level + 1);
		if (training == null)
			return;

		MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBox == null)
			return;

		string strTemp = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTemp,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("397"),
			"skillname", NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillName(m_SelectPlayerSkillUnique),
			"skilllevel", (level + 1),
			"count", training.m_nSkillNeedPoint);

		// Only OK has a handler; cancel passes null and just closes the box.
		msgBox.SetMsg(
			new YesDelegate(MsgBoxOKEvent),
			msgBox,
			null,
			null,
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("691"),
			strTemp,
			eMsgType.MB_OK_CANCEL);

		msgBox.Show();
	}
	/// <summary>
	/// OK does not send directly but goes through SetPlayerSkillUpdate, which validates again.
	/// </summary>
	void MsgBoxOKEvent(object EventObject)
	{
		SetPlayerSkillUpdate();
	}
	void InitComponent()
	{

	}
	public void SetPlayerSkillDetail()
	{
		string text = string.Empty;

		NrMyCharInfo m_info = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (m_info == null)
			return;

		m_SelectPlayerSkillUnique = m_PlayerSkillUnique;
		// Level is read once here and drives every branch below.
		int Level = m_info.GetUserPlayerSkillLevel(m_PlayerSkillUnique);

		//스킬이름.
		m_Label_skillname.SetText(NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillName(m_PlayerSkillUnique));

		//현재레벨.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1885"),
			"skilllevel", Level);

		m_Label_skill_level.SetText(text);

		int IconID = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillIcon(m_PlayerSkillUnique);
		UIBaseInfoLoader texture = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBuffIconTexture(IconID);

		//스킬아이콘.
		if (texture != null)
		{
			m_DrawTexture_skillicon.SetTexture(texture);
		}

		//현재레벨
		text = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1868"),
			"skilllevel", Level);
		m_Label_t_level01.SetText(text);

		//스킬설명1
		text = string.Empty;
		PLAYER_SKILL_DETAIL detail = null;
		PLAYER_SKILL_BASE sk_base = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillBaseData(m_PlayerSkillUnique);
		// Level 0 uses a fixed text; above the maximum level another fixed text is used; otherwise
		// the tooltip for the current level is filled from its detail data. If the base data is
		// missing at level above 0, the text stays empty.
		if (Level == 0)
		{
			text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1893");
		}
		else if (sk_base != null)
		{
			// This uses a strict comparison, so a skill exactly at its maximum level still shows
			// its detail text here.
			if (sk_base.m_nSkillMaxLevel < Level)
			{
				text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1299");
			}
			else
			{
				detail = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillDetailData(m_PlayerSkillUnique, Level);
				if (detail != null)
				{
					NrTSingleton<CTextParser>.Instance.ReplacePlayerSkillParam(ref text,
						NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillTooltip(m_PlayerSkillUnique, Level), detail);
				}
			}
		}
		m_ScrollLabel_Explanation01.SetScrollLabel(text);

		//다음레벨
		PLAYER_SKILL_TRAINING training = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillTraining(m_PlayerSkillUnique, Level + 1);
		// Without a training entry for the next level, the next-level label repeats the current
		// level and the explanation shows a fixed text.
		if (training == null)
		{
			text = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1869"),
				"nextskilllevel", Level);
			m_Label_t_level02.SetText(text);

			m_ScrollLabel_Explanation02.SetScrollLabel(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1299"));
		}
		else
		{
			text = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1869"),
				"nextskilllevel", Level + 1);
			m_Label_t_level02.SetText(text);

			detail = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillDetailData(m_PlayerSkillUnique, Level + 1);
			if (detail != null)
			{
				NrTSingleton<CTextParser>.Instance.ReplacePlayerSkillParam(ref text,
					NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillTooltip(m_PlayerSkillUnique, Level + 1), detail);
			}
			m_ScrollLabel_Explanation02.SetScrollLabel(text);
		}

		//보유업적포인트.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3816"),
			"count", NrTSingleton<PlayerAchievement_Manager>.Instance.GetNotUsedSkillPoint());
		m_LB_PlayerSkillPoint_num.SetText(text);

		//비용.
		m_LB_UseAchievementPoint.Visible = true;
		m_DT_AchievementPointIcon2.Visible = true;
		m_Button_PlayerSkillup.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2890"));

		if (sk_base != null)
		{
			// Unlike the strict check above, this uses <=, so at exactly the maximum level the
			// cost is hidden and the button is disabled while the current detail still shows.
			if (sk_base.m_nSkillMaxLevel <= Level)
			{
				m_LB_UseAchievementPoint.Visible = false;
				m_DT_AchievementPointIcon2.Visible = false;
				m_Button_PlayerSkillup.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("286"));
				m_Button_PlayerSkillup.SetEnabled(false);
			}
			else
			{
				PLAYER_SKILL_TRAINING sk_training = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillTraining(m_PlayerSkillUnique, Level + 1);

				// If there is no training entry for the next level, the cost is hidden and the
				// button is disabled.
				if (sk_training == null)
				{
					m_LB_UseAchievementPoint.Visible = false;
					m_DT_AchievementPointIcon2.Visible = false;
					m_Button_PlayerSkillup.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("691"));
					m_Button_PlayerSkillup.SetEnabled(false);
				}
				else
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3816"),
						"count", sk_training.m_nSkillNeedPoint);

					m_LB_UseAchievementPoint.SetText(text);

					//포인트 모자른 스킬.
					if (sk_training.m_nSkillNeedPoint > NrTSingleton<PlayerAchievement_Manager>.Instance.GetNotUsedSkillPoint())
					{
						m_Button_PlayerSkillup.SetEnabled(false);
					}
					else if(Level == 0)
					{
						PlayerAchievement_SkillInfo m_info2 = NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerSkillGroupUnique(m_PlayerSkillGroup, m_PlayerSkillUnique);
						if (m_info2 == null)
						{
							m_Button_PlayerSkillup.SetEnabled(false);
							return;
						}
						else
						{
							// Three prerequisite slots are checked, and a slot with a skill or
							// level of 0 or less is ignored. For example, if a slot needs a skill
							// at level 2 and the user has it at 1, the cost is hidden, the button
							// is disabled and the method returns.
							for (int i = 0; i < 3; i++)
							{
								if (m_info2.mRequiredPlayerSkill[i] > 0 && m_info2.mRequiredPlayerSkillLevel[i] > 0)
								{
									if (m_info2.mRequiredPlayerSkillLevel[i] > m_info.GetUserPlayerSkillLevel(m_info2.mRequiredPlayerSkill[i]))
									{
										m_LB_UseAchievementPoint.Visible = false;
										m_DT_AchievementPointIcon2.Visible = false;
										m_Button_PlayerSkillup.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("691"));
										m_Button_PlayerSkillup.SetEnabled(false);
										return;
									}
								}
							}
							m_Button_PlayerSkillup.SetEnabled(true);
						}
					}

					else
					{
						m_Button_PlayerSkillup.SetEnabled(true);
					}
				}
			}
		}
		else
		{
			m_LB_UseAchievementPoint.Visible = false;
			m_DT_AchievementPointIcon2.Visible = false;
			m_Button_PlayerSkillup.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("691"));
			m_Button_PlayerSkillup.SetEnabled(false);
		}
	}

	/// <summary>
	/// Validation is repeated here because level and points can change between display and
	/// confirmation. A missing base entry or reaching the cap posts notify "345"; for example, at
	/// level 5 with a maximum of 5, level 6 exceeds it. A missing training entry or too few points
	/// posts "991".
	/// </summary>
	void SetPlayerSkillUpdate()
	{
		NrMyCharInfo m_info = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (m_info == null)
			return;

		int level = m_info.GetUserPlayerSkillLevel(m_PlayerSkillUnique);

		PLAYER_SKILL_BASE sk_base = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillBaseData(m_PlayerSkillUnique);
		
		if (sk_base == null)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("345"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
			return;
		}
		else if (sk_base.m_nSkillMaxLevel < level + 1)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("345"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
			return;
		}

		PLAYER_SKILL_TRAINING training = NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillTraining(m_PlayerSkillUnique, level + 1);
		if (training == null)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("991"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
			return;
		}
		if (training.m_nSkillNeedPoint > NrTSingleton<PlayerAchievement_Manager>.Instance.GetNotUsedSkillPoint())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("991"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
			return;
		}

		SendServerForPlayerSkillUpdate(m_PlayerSkillUnique);

	}

	/// <summary>
	/// The level is read for m_PlayerSkillUnique, and the only caller passes that same value as
	/// playerSkillUnique.
	/// </summary>
	void SendServerForPlayerSkillUpdate(int playerSkillUnique)
	{
		NrMyCharInfo m_info = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (m_info == null)
			return;

		int level = m_info.GetUserPlayerSkillLevel(m_PlayerSkillUnique);
		PROTOCOL.GAME.GS_SET_CHAR_PLAYERSKILL_REQ SendData = new PROTOCOL.GAME.GS_SET_CHAR_PLAYERSKILL_REQ();
		SendData.LearnType = 1;
		SendData.PlayerSkillUnique = playerSkillUnique;
		// The request asks for exactly one level above the current one; for example, at level 2 it
		// sends 3.
		SendData.PlayerSkillLevel = level + 1;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SET_CHAR_PLAYERSKILL_REQ, SendData);
	}
	
}
