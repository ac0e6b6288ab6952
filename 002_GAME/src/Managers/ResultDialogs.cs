using UnityForms;
using PROTOCOL.GAME;

/// <summary>
/// The compose / extract result: the soldier that came out (and the one it was, for a single
/// compose), or the items an extraction gave.
/// </summary>
public class SolComposeDirection : Form
{
	public const int MAX_EXTRACT_SLOT = 10;

	private Label m_lbResult;
	private DrawTexture m_dtSoldier;

	private NkSoldierInfo m_kUpSoldier = null;
	private NkSoldierInfo m_kOldSoldier = null;
	private bool[] m_bGreat = new bool[MAX_EXTRACT_SLOT];
	private int[] m_iItemNum = new int[MAX_EXTRACT_SLOT];
	private int m_iExtractItemUnique = 0;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SolCompose/DLG_SolComposeDirection", G_ID.SOL_COMPOSE_DIRECTION_DLG, false);
		TopMost = true;
	}

	public override void SetComponent()
	{
		m_lbResult = GetControl("LB_Result") as Label;
		m_dtSoldier = GetControl("DT_Soldier") as DrawTexture;
	}

	/// <summary>The soldier after the compose and how it went (1 evolved, 2 plain, 3 levelled up...).</summary>
	public void SetImage(NkSoldierInfo kUpSoldier, int iDirection)
	{
		m_kUpSoldier = kUpSoldier;
		m_kOldSoldier = null;
		ShowResult();
	}

	public void SetImage(NkSoldierInfo kUpSoldier, NkSoldierInfo kOldSoldier, int iDirection)
	{
		m_kUpSoldier = kUpSoldier;
		m_kOldSoldier = kOldSoldier;
		ShowResult();
	}

	/// <summary>One extraction from a ticket: whether it was great and how many items came.</summary>
	public void SetTicketExtractData(bool bGreat, int iItemNum, int iItemUnique)
	{
		bool[] arGreat = new bool[MAX_EXTRACT_SLOT];
		int[] arNum = new int[MAX_EXTRACT_SLOT];
		arGreat[0] = bGreat;
		arNum[0] = iItemNum;
		SetExtractData(arGreat, arNum, iItemUnique);
	}

	/// <summary>Up to ten extractions; only slots with items count.</summary>
	public void SetExtractData(bool[] arGreat, int[] arItemNum, int iItemUnique)
	{
		for (int i = 0; i < MAX_EXTRACT_SLOT; i++)
		{
			m_bGreat[i] = (arGreat != null && i < arGreat.Length) && arGreat[i];
			m_iItemNum[i] = (arItemNum != null && i < arItemNum.Length) ? arItemNum[i] : 0;
		}
		m_iExtractItemUnique = iItemUnique;
		ShowResult();
	}

	public int GetExtractItemTotal()
	{
		int iTotal = 0;
		foreach (int iNum in m_iItemNum)
		{
			iTotal += iNum;
		}
		return iTotal;
	}

	private void ShowResult()
	{
		if (m_lbResult == null)
		{
			return;
		}
		if (0 < m_iExtractItemUnique)
		{
			m_lbResult.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(m_iExtractItemUnique) + " x" + GetExtractItemTotal());
		}
		else if (m_kUpSoldier != null)
		{
			string strText = m_kUpSoldier.GetName() + " Lv." + m_kUpSoldier.GetLevel();
			if (m_kOldSoldier != null)
			{
				strText = m_kOldSoldier.GetName() + " -> " + strText;
			}
			m_lbResult.SetText(strText);
			if (m_dtSoldier != null)
			{
				m_dtSoldier.SetTexture(eCharImageType.LARGE, m_kUpSoldier.GetCharKind(), -1, string.Empty);
			}
		}
	}
}

/// <summary>The infinity battle reward: the rank reached and what it gives.</summary>
public class InfiBattleReward : Form
{
	private Label m_lbReward;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "InfiBattle/DLG_InfiBattleReward", G_ID.INFIBATTLEREWARD_DLG, false);
		SetScreenCenter();
	}

	public override void SetComponent()
	{
		m_lbReward = GetControl("LB_Reward") as Label;
	}

	public void SetRewardInfo(GS_INFIBATTLE_GET_REWARDINFO_ACK kRewardInfo)
	{
		if (m_lbReward != null)
		{
			m_lbReward.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRewardInfo.i32RewardItemUnique) + " x" + kRewardInfo.i32RewardItemNum);
		}
	}
}

/// <summary>A soldier transcended: its kind and grade before and after, and what it cost.</summary>
public class SolTranscendenceSuccess : Form
{
	private Label m_lbResult;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SolCompose/DLG_SolTranscendenceSuccess", G_ID.SOL_TRANSCENDENCE_SUCCESS_DLG, false);
		SetScreenCenter();
	}

	public override void SetComponent()
	{
		m_lbResult = GetControl("LB_Result") as Label;
	}

	/// <summary>bUseSoldier: a soldier (not an item) was given up for it.</summary>
	public void GetComposeTranscendence(bool bUseSoldier, int i32BaseSolKind, int i8BaseGrade, int i8UpgradeGrade, int i32SubSolKind, int i8SubGrade, int i32ItemNum, int i32CostumeUnique)
	{
		if (m_lbResult != null)
		{
			m_lbResult.SetText(NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32BaseSolKind) + " " + (i8BaseGrade + 1) + " -> " + (i8UpgradeGrade + 1));
		}
	}
}

/// <summary>A line an instance-dungeon character says over its head for a while.</summary>
public class Indun_HeadUpTalk : Form
{
	private Label m_lbName;
	private Label m_lbTalk;
	private NrCharBase m_kChar = null;
	private float m_fEndTime = 0f;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Indun/DLG_Indun_HeadUpTalk", G_ID.INDUN_HEADUPTALK_DLG, false);
	}

	public override void SetComponent()
	{
		m_lbName = GetControl("LB_Name") as Label;
		m_lbTalk = GetControl("LB_Talk") as Label;
	}

	/// <summary>The character says talk text iTalkUnique for fTime seconds.</summary>
	public void Set(NrCharBase kChar, string strName, float fTime, int iTalkUnique)
	{
		m_kChar = kChar;
		m_fEndTime = UnityEngine.Time.realtimeSinceStartup + fTime;
		if (m_lbName != null)
		{
			m_lbName.SetText(strName);
		}
		if (m_lbTalk != null)
		{
			m_lbTalk.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromEco_Talk(iTalkUnique.ToString()));
		}
		Show();
	}

	public override void Update()
	{
		base.Update();
		if (m_kChar != null && m_fEndTime <= UnityEngine.Time.realtimeSinceStartup)
		{
			m_kChar = null;
			Close();
		}
	}
}
