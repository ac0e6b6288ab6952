/*
 * Each Push method turns its message into a title/text pair and queues it through Push, which
 * redraws the head of the queue at once. So the labels always show the oldest notice not yet
 * dismissed, and the count shows how many are waiting. OK removes the head, then shows the next
 * notice or closes the window when none are left. GetText builds localized texts by passing the
 * interface text and name/value pairs to the text parser. Some Push methods format enum names or
 * numbers directly instead.
 */
using System.Collections.Generic;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Congratulation notices of other players' deeds (recruits, items, wars, events), queued and shown one at a time; OK shows the next.
/// </summary>
public class Congraturation_DLG : Form
{
	/// <summary>
	/// Key is the title and Value the text; the head of the queue is what the labels show.
	/// </summary>
	private Queue<KeyValuePair<string, string>> m_kNotice = new Queue<KeyValuePair<string, string>>();

	private Label m_lbTitle;

	private Label m_lbText;

	private Label m_lbCount;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Message/DLG_Congraturation", G_ID.CONGRATURATION_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = (base.GetControl("LB_Title") as Label);
		this.m_lbText = (base.GetControl("LB_Text") as Label);
		this.m_lbCount = (base.GetControl("LB_Count") as Label);
		(base.GetControl("BT_OK") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOk));
		base.SetScreenCenter();
	}

	public void PushGuildWar(char[] szCharName, long i64Param, int i32TitleKey, int i32TextKey)
	{
		// i64Param fills the text's count parameter, and the character name fills targetname.
		this.Push(this.GetText(i32TitleKey), this.GetText(i32TextKey, "targetname", TKString.NEWString(szCharName), "count", i64Param));
	}

	public void PushKingsWarNoti(int i32TextKey)
	{
		// An empty title leaves the title label blank.
		this.Push(string.Empty, this.GetText(i32TextKey));
	}

	public void PushBabelStartMessage(GS_COMMUNITY_MESSAGE_BABELTOWER_START kMessage, byte byReceiveUserType)
	{
		this.Push(string.Empty, COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_BABELTOWER_START.ToString());
	}

	public void PushBattleResultMessage(char[] szCharName, int i32Param, GS_COMMUNITY_MESSAGE_BATTLE_RESULT kMessage, byte byReceiveUserType)
	{
		this.Push(TKString.NEWString(szCharName), i32Param.ToString());
	}

	public void PushBoxGachaNoti(int i32ItemUnique, int i32ItemNum, int i32GachaCount, char[] szCharName)
	{
		this.Push(TKString.NEWString(szCharName), string.Format("{0} {1} ({2})", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32ItemUnique), i32ItemNum, i32GachaCount));
	}

	public void PushElementSolGetMessage(int i32CharKind, char[] szCharName, int nGrade, byte byReceiveUserType)
	{
		// Uses interface text 1567, with the kind's name as targetname and the grade as grade.
		this.Push(TKString.NEWString(szCharName), this.GetText(1567, "targetname", NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32CharKind), "grade", nGrade));
	}

	public void PushGoldenEgg(char[] szCharName, int i32Param, int i32Count)
	{
		this.Push(TKString.NEWString(szCharName), string.Format("{0} {1}", i32Param, i32Count));
	}

	public void PushGuildMessage(GS_COMMUNITY_MESSAGE_GUILD kMessage, byte byReceiveUserType)
	{
		this.Push(COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_GUILD.ToString(), string.Format("{0} {1}", kMessage.i32SubMessageType, kMessage.i32Param1));
	}

	public void PushItemGetMessage(GS_COMMUNITY_MESSAGE_ITEMGET kMessage, byte byReceiveUserType)
	{
		this.Push(string.Empty, COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_ITEM_GET.ToString());
	}

	public void PushItemSkillGetMessage(GS_COMMUNITY_MESSAGE_ITEM_SKILL_GET kMessage, byte byReceiveUserType)
	{
		this.Push(string.Empty, COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_ITEM_SKILL_GET.ToString());
	}

	public void PushKingsWar(char[] szCharName, long i64Param, byte byReceiveUserType, short i16Param, int i32TitleKey, int i32TextKey)
	{
		// Title and text come from the two caller-given interface keys; the character name fills
		// targetname and i16Param fills count.
		this.Push(this.GetText(i32TitleKey), this.GetText(i32TextKey, "targetname", TKString.NEWString(szCharName), "count", i16Param));
	}

	public void PushKingsWarBattleResult(GS_KINGSWAR_MESSAGE_BATTLE_NFY kNfy)
	{
		this.Push(string.Empty, kNfy.i16CastleID.ToString());
	}

	public void PushKingsWarEndNoti(char[] szKingName, char[] szKingGuildName, int i32TextKey)
	{
		this.Push(string.Empty, this.GetText(i32TextKey, "charname", TKString.NEWString(szKingName), "guildname", TKString.NEWString(szKingGuildName)));
	}

	public void PushMine(char[] szCharName, long i64Param, byte byReceiveUserType, short i16Param, int i32TitleKey, int i32TextKey)
	{
		// Mine notices use the kings-war layout.
		this.PushKingsWar(szCharName, i64Param, byReceiveUserType, i16Param, i32TitleKey, i32TextKey);
	}

	public void PushMythRaidStartMessage(GS_COMMUNITY_MESSAGE_BABELTOWER_START kMessage, byte byReceiveUserType)
	{
		this.Push(string.Empty, COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_MYTHRAID_START.ToString());
	}

	public void PushNewColosseumTime(byte i8CurTime, byte i8OldTime)
	{
		// For example, old time 2 and current time 3 show "2 > 3".
		this.Push(string.Empty, string.Format("{0} > {1}", i8OldTime, i8CurTime));
	}

	public void PushRECRUITMessage(int i32CharKind, char[] szCharName, int nGrade, byte byReceiveUserType, int i32ItemUnique)
	{
		// Uses the same text key as the element soldier notice, with the item's name added as
		// itemname.
		this.Push(TKString.NEWString(szCharName), this.GetText(1567, "targetname", NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32CharKind), "grade", nGrade, "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32ItemUnique)));
	}

	public void PushRECRUIT_LUCKYMessage(int i32CharKind, char[] szCharName, int nGrade, byte byReceiveUserType, int i32ItemUnique)
	{
		// Lucky recruits use the plain recruit layout.
		this.PushRECRUITMessage(i32CharKind, szCharName, nGrade, byReceiveUserType, i32ItemUnique);
	}

	/// <summary>
	/// The interface text of the key, its parameters filled from name/value pairs.
	/// </summary>
	private string GetText(int i32TextKey, params object[] arrParam)
	{
		// args[0] is the text template, followed by the caller's pairs. GetText(5, "count", 3)
		// passes the text of key 5, then "count", then 3.
		object[] args = new object[arrParam.Length + 1];
		args[0] = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(i32TextKey.ToString());
		arrParam.CopyTo(args, 1);
		string strText = string.Empty;
		// The parser writes the filled text into strText, which starts empty.
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, args);
		return strText;
	}

	private void Push(string strTitle, string strText)
	{
		this.m_kNotice.Enqueue(new KeyValuePair<string, string>(strTitle, strText));
		// Every push redraws from the head, so a notice queued behind an unread one only raises
		// the count.
		this.ShowNotice();
	}

	private void ShowNotice()
	{
		// Peek needs a non-empty queue. ShowNotice runs right after an Enqueue, or after OnClickOk
		// has checked that Count is above zero.
		KeyValuePair<string, string> kNotice = this.m_kNotice.Peek();
		this.m_lbTitle.Text = kNotice.Key;
		this.m_lbText.Text = kNotice.Value;
		// The count includes the notice on screen.
		this.m_lbCount.Text = this.m_kNotice.Count.ToString();
	}

	private void OnClickOk(IUIObject obj)
	{
		// Drops the notice on screen. With three queued, OK shows the second one and the count 2.
		this.m_kNotice.Dequeue();
		if (this.m_kNotice.Count == 0)
		{
			// The window closes only once the last notice has been dismissed.
			this.Close();
			return;
		}
		this.ShowNotice();
	}
}
