/*
 * Shows the player's achievement level, the experience still needed for the next level, the skill
 * points gained at the next level and the unused skill points, then lists content gated by
 * achievement level. SetComponent binds the controls, centres the form over a dimmed background
 * and fills every label and the list once from the PlayerAchievement_Manager singleton. Update is
 * empty, so nothing changes until the form is opened again. Text comes from interface templates
 * whose "count" placeholder is replaced with a number.
 */
using UnityEngine;
using UnityForms;

public class AchieveMent_PlayerInfo_DLG : Form
{
	DrawTexture m_DT_PlayerLevelBG;

	Label m_LB_PlayerLevelInfo;
	Label m_LB_NeedLevelupExp;
	Label m_LB_LevelupSkillPoint;
	Label m_LB_RestSkillPoint;

	NewListBox m_NLB_AbleContent;

	Button m_Button_Exit;

	public AchieveMent_PlayerInfo_DLG()
	{
	}
	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref m_Form, "AchieveMent/DLG_Achievement_PlayerInfo", G_ID.ACHIEVEMENT_PLAYERINFO_DLG, false);
	}
	public override void SetComponent()
	{
		// The frame texture is loaded from an asset bundle by path when the form is set up, not
		// stored in the layout file.
		m_DT_PlayerLevelBG = GetControl("DT_PlayerLevelBG") as DrawTexture;
		m_DT_PlayerLevelBG.SetTextureFromBundle("ui/mythicraid/mythic_raid_dragonframe");

		m_LB_PlayerLevelInfo = GetControl("LB_PlayerLevelInfo") as Label;
		m_LB_NeedLevelupExp = GetControl("LB_NeedLevelupExp") as Label;
		m_LB_LevelupSkillPoint = GetControl("LB_LevelupSkillPoint") as Label;
		m_LB_RestSkillPoint = GetControl("LB_RestSkillPoint") as Label;

		m_NLB_AbleContent = GetControl("NLB_AbleContent") as NewListBox;

		m_Button_Exit = GetControl("Button_Exit") as Button;

		m_Button_Exit.AddValueChangedDelegate(OnButtonExit);

		SetScreenCenter();

		ShowBlackBG(0.5f);

		// SetPlayerInfo and SetContentInfo must run after every GetControl above, because they
		// write straight into those fields and a missing control would throw there.
		InitComponent();

		SetPlayerInfo();
		SetContentInfo();

	}
	public override void Update()
	{
	}
	void OnButtonExit(IUIObject obj)
	{
		Close();
	}
	void InitComponent()
	{

	}

	void SetPlayerInfo()
	{
		// The string is cleared before each ReplaceParam call so every label gets a fresh result.
		string strCountText = string.Empty;

		strCountText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCountText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1031"),
					"count", NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel());

		m_LB_PlayerLevelInfo.SetText(strCountText);

		strCountText = string.Empty;
		// Remaining experience is needed minus current; for example, 500 needed with 320 earned
		// displays 180.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCountText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3870"),
					"count", NrTSingleton<PlayerAchievement_Manager>.Instance.GetNeedAchieveExp() - NrTSingleton<PlayerAchievement_Manager>.Instance.GetAchieveExp());

		m_LB_NeedLevelupExp.SetText(strCountText);

		strCountText = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCountText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3816"),
					"count", NrTSingleton<PlayerAchievement_Manager>.Instance.GetNextLevelRewardPoint());

		m_LB_LevelupSkillPoint.SetText(strCountText);

		strCountText = string.Empty;
		// This uses the same template as the level-up skill point label and differs only in the
		// value it substitutes.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCountText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3816"),
					"count", NrTSingleton<PlayerAchievement_Manager>.Instance.GetNotUsedSkillPoint());

		m_LB_RestSkillPoint.SetText(strCountText);
	}
	void SetContentInfo()
	{
		// The list is cleared first so that calling this again does not leave duplicate rows.
		m_NLB_AbleContent.Clear();

		string text = string.Empty;

		// Achievement levels are walked from 0 up to one below the maximum, and levels with no
		// info are skipped.
		for (byte i = 0; i < NrTSingleton<PlayerAchievement_Manager>.Instance.GetMaxAchieveLevel(); i++)
		{
			if(NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveInfo(i) == null)
				continue;

			foreach (PlayerAchievement_Limit pLimit in NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveInfo(i).mLimitList)
			{
				// Inside a level, null entries and entries not flagged for display are skipped, so
				// one level can add zero or several rows.
				if (pLimit == null)
					continue;

				//보여지는 컨텐츠가 아니라면 넘김.
				if (pLimit.mShowContent == false)
					continue;

				// Each row is sized to the list box's own column count.
				NewListItem item = new NewListItem(m_NLB_AbleContent.ColumnNum, true, string.Empty);

				//배경이미지.
				item.m_strBackImgKey = "Com_I_MpopupBG";

				// 아이콘 텍스쳐 설정
				UIBaseInfoLoader loader = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(pLimit.mLimitContent_Icon);
				// If no image is registered under the icon key, column 2 keeps its default.
				if (loader != null)
				{
					item.SetListItemData(2, loader);
				}

				text = string.Empty;
				// Column 3 shows the achievement level the content needs.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4063"),
					"count", pLimit.mAchievement_Level);
				item.SetListItemData(3, text);

				// The title is stored as a numeric text id and looked up by its string form.
				item.SetListItemData(4, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pLimit.mLimitContent_Title.ToString()));

				// Columns 6 and 7 start as true on every row and are cleared once the player
				// reaches the required level; for example, at player level 5 content needing 3
				// clears them, while content needing 7 keeps them set.
				item.SetListItemData(6, true);
				item.SetListItemData(7, true);

				if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() >= pLimit.mAchievement_Level)
				{
					item.SetListItemData(6, false);
					item.SetListItemData(7, false);
				}

				m_NLB_AbleContent.Add(item);
			}
		}
	}
}
