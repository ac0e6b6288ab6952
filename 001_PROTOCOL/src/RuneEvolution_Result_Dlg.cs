/*
 * Shows the outcome of a rune or active skill reinforcement and lets the player close it or head
 * to an NPC. The server reply reaches SetItemSkillReinforceData or SetActiveSkillReinforceData.
 * Each finds the item, fills the labels for the packet's RessultType, and works out the battle
 * point change by comparing the item with a copy shifted one level. Each then calls
 * LoadSolComposeSuccessBundle, which requests the result effect and refreshes the reinforce
 * dialogs that are still open. When the effect loads, OnReinforceEffect picks the success or fail
 * variant from a flag the data methods set, so a data method has to run before the effect arrives.
 * The guide methods lift one control above a tutorial guide form and put it back when the guide is
 * hidden.
 */
using UnityEngine;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;
using System;
using UnityForms;

/// <summary>
/// Result dialog whose controls are bound once in SetComponent and then refilled for every
/// reinforce reply packet.
/// </summary>
public class RuneEvolution_Result_Dlg : Form
{
	private DrawTexture		m_DT_Back;
	private ItemTexture		m_IT_Item;			
	private Label			m_LB_Result;
	private Label			m_LB_ItemName;		
	private Label			m_LB_ResultTitle;
	private Label			m_LB_ResultNotice;	
	private Label			m_LB_ItemSkillLv;	
	private Label			m_LB_ItemSkillType;	
	private Label 			m_LB_ItemBattlePoint1;
	private Label			m_LB_ItemBattlePoint2;
	private Label			m_Label_title;

	private Button			m_Button_Ok;
	private Button			m_Button_MoveDennis;

	/// <summary>
	/// Set to true only by a RessultType of 0. OnReinforceEffect reads it, and every other result,
	/// unknown values included, plays the fail effect and sound.
	/// </summary>
	private bool				m_bItemSkillSuccess			= false;
	/// <summary>
	/// Set to true only by a RessultType of -3. It is the one case that shows the NPC move button.
	/// </summary>
	private bool				m_bItemSkillBroken			= false;
	/// <summary>
	/// Comes from one of three places, tried in order: the challenge quest dialog's DummyItem, the
	/// user inventory, or the equipment of the soldier selected in the source dialog.
	/// </summary>
	private ITEM				m_SelectItem				= null;
	
	
	/// <summary>
	/// The character kind the move button sends the player to. SetComponent picks MOVENPC or
	/// AGIT_MOVENPC.
	/// </summary>
	private int					m_MoveNpc_CharKind			= 0;		
	public readonly int			MOVENPC						= 23; 
	public readonly int			AGIT_MOVENPC				= 393;
	
	
	
	
	/// <summary>
	/// Made once by LoadSolComposeSuccessBundle. The loaded effect is parented to it, and it is
	/// destroyed 5 seconds after the effect loads, which takes the effect with it.
	/// </summary>
	private GameObject			m_goReinforceResult			= null;


	/// <summary>
	/// The control being highlighted for a guide. It is non-null only between a successful
	/// ShowUIGuideFix and HideUIGuide.
	/// </summary>
	private UIButton	_GuideItem	= null;
	/// <summary>
	/// The guide control's z value from before it was raised in front of the guide. HideUIGuide
	/// restores it.
	/// </summary>
	float _ButtonZ;

	/// <summary>
	/// The window ID of the guide form. HideUIGuide uses it to find and close that form, and it
	/// stays 0 until ShowUIGuideFix has run.
	/// </summary>
	int m_nWinID;

	
	/// <summary>
	/// Loads the layout under the RUNEEVO_RESULT ID. The controls must exist before SetComponent
	/// looks them up by name.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		form.TopMost = true;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll( ref form, "Item/itemskill/dlg_RuneEvolutionResult", G_ID.RUNEEVO_RESULT , true);
	}

	/// <summary>
	/// Every lookup uses "as", so a missing or mistyped control gives null and the next call on it
	/// throws. After binding, the form is centred, the background dimmed at 0.5, and every result
	/// control hidden until a packet arrives.
	/// </summary>
	public override void SetComponent()
	{
		m_DT_Back				= GetControl("DT_Back")				as DrawTexture;
		// This runs before any effect is requested, so the effect that LoadSolComposeSuccessBundle
		// attaches to m_DT_Back is delivered to OnReinforceEffect.
		m_DT_Back.AddEffectLoadDelegate(OnReinforceEffect);

		m_IT_Item				= GetControl("IT_Item")				as ItemTexture;
		m_LB_Result				= GetControl("LB_Result")			as Label;
		m_LB_ItemName			= GetControl("LB_ItemName")			as Label;
		m_LB_ResultTitle		= GetControl("LB_ResultTitle")		as Label;
		m_LB_ResultNotice		= GetControl("LB_ResultNotice")		as Label;
		m_LB_ItemSkillLv		= GetControl("LB_ItemSkillLv")		as Label;
		m_LB_ItemSkillType		= GetControl("LB_ItemSkillType")	as Label;
		m_LB_ItemBattlePoint1	= GetControl("LB_ItemBattlePoint1") as Label;
		m_LB_ItemBattlePoint2	= GetControl("LB_ItemBattlePoint2") as Label;
		m_Label_title			= GetControl("Label_title")			as Label;

		m_Button_Ok				= GetControl("Button_Ok")			as Button;
		m_Button_Ok.AddValueChangedDelegate(On_Click_Confirm);
		
		m_Button_MoveDennis		= GetControl("Button_MoveDennis")	as Button;
		m_Button_MoveDennis.AddValueChangedDelegate(On_Click_Dennis);

		SetScreenCenter ();
		ShowBlackBG (0.5f);
		ComponentInit();
		SelectInit();

		m_MoveNpc_CharKind = MOVENPC;
		// The agit NPC kind is used only when the player is in a guild agit and that agit has the
		// AGIT_NPC_TYPE_SELLGODDESS NPC. Otherwise MOVENPC stays.
		if ( NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsGuildAgit() == true &&
			NrTSingleton<NewGuildManager>.Instance.IsAgitNPC( ( int )AGIT_NPC_TYPE.AGIT_NPC_TYPE_SELLGODDESS ) == true )
		{
			m_MoveNpc_CharKind = AGIT_MOVENPC;
		}
	}

	public override void OnClose()
	{
		// The guide is hidden first so the highlighted control gets its z and alpha back and the
		// guide form closes together with this dialog.
		HideUIGuide();
		base.OnClose();

		Resources.UnloadUnusedAssets();

		// The CloseUI event fires last, after the form is closed and unused assets are unloaded.
		NrTSingleton<EventConditionHandler>.Instance.CloseUI.OnTrigger();
	}

	public void ComponentInit()
	{
		m_DT_Back.Visible			= true;
		m_DT_Back.SetTextureFromBundle("UI/EquipmentEvolution/RuneEvolutionResult_Back");
	}

	/// <summary>
	/// Hides every result control and disables both buttons. Each data method calls it first, so a
	/// second packet starts from a blank dialog and not from the last result.
	/// </summary>
	public void SelectInit()
	{
		m_IT_Item.Visible			= false;
		m_LB_Result.Visible			= false;
		m_LB_ItemName.Visible		= false;
		m_LB_ResultTitle.Visible	= false;
		m_LB_ResultNotice.Visible	= false;
		m_LB_ItemSkillLv.Visible	= false;
		m_LB_ItemSkillType.Visible	= false;
		m_LB_ItemBattlePoint1.Visible	= false;
		m_LB_ItemBattlePoint2.Visible	= false;

		m_Button_Ok.Visible			= false;
		m_Button_Ok.SetEnabled( false );
		
		m_Button_MoveDennis.Visible	= false;
		m_Button_MoveDennis.SetEnabled( false );
	}
	
	/// <summary>
	/// A null skill base leaves all result labels hidden, but the OK button and the effect still
	/// appear.
	/// </summary>
	public void SetItemSkillReinforceData(GS_ITEMSKILL_REINFORCE_ACK pPacket)
	{
		SelectInit();
		
		RuneEvolution_Dlg_ChallengeQuest kRuneEv_ChallengeQuestDlg	= NrTSingleton<FormsManager>.Instance.GetForm( G_ID.RUNEEVOLUTION_CHALLENGEQUEST_DLG ) as RuneEvolution_Dlg_ChallengeQuest;
		// While the challenge quest dialog is open, its DummyItem is shown and the packet's item
		// ID is ignored.
		if( kRuneEv_ChallengeQuestDlg != null )
		{
			m_SelectItem = kRuneEv_ChallengeQuestDlg.DummyItem;
		}
		else
		{
			// An item not in the inventory is looked for among the equipment of the soldier
			// selected in the rune evolution dialog.
			m_SelectItem = NkUserInventory.GetInstance().GetItemFromItemID(pPacket.i64BaseItemID);
			if (m_SelectItem == null)
			{
				RuneEvolution_Dlg kRuneEvDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RUNEEVOLUTION_DLG) as RuneEvolution_Dlg;
				if( kRuneEvDlg != null )
				{
					NrCharUser kChar = NrTSingleton<NkCharManager>.Instance.GetChar( 1 ) as NrCharUser;
					// If no NrCharUser is found, the method returns with every control hidden and
					// both buttons disabled.
					if( kChar == null )
						return;
					
					NkSoldierInfo kSoldierInfo = kChar.GetPersonInfo().GetSoldierInfoFromSolID( kRuneEvDlg.GetItemSelectSolID() );
					if (kSoldierInfo != null)
					{
						m_SelectItem = kSoldierInfo.GetEquipItemInfo().GetItemFromItemID(pPacket.i64BaseItemID);
					}
				}
				else
				{
					// The item is in no inventory and no source dialog is open, so the dialog
					// closes itself.
					CloseForm( null );
					return;
				}
			}
		}

		// The soldier or equipped item could not be found. The method stops here with nothing
		// visible.
		if(m_SelectItem == null)
		{
			return;
		}

		string strItemName = NrTSingleton<ItemManager>.Instance.GetName(m_SelectItem);

		m_IT_Item.SetItemTexture(m_SelectItem);
		m_IT_Item.Visible			= true;
		m_LB_ItemName.SetText(strItemName);
		m_LB_ItemName.Visible		= true;


		// kClone is a new ITEM filled from m_SelectItem. Only kClone's option below is changed,
		// which gives the battle point one level away for the difference shown.
		ITEM kClone				= new ITEM();
		kClone.Set( m_SelectItem );
		
		int iChangeValue		= 0;

		ITEMINFO kItemInfo		= NrTSingleton<ItemManager>.Instance.GetItemInfo(m_SelectItem.m_nItemUnique);
		bool bSkillCards		= false;
		// Items with either attribute keep the skill ID and count in options 6 and 9. All others
		// keep them in options 4 and 5.
		if (kItemInfo.IsItemATB(131072L) || kItemInfo.IsItemATB(524288L))
		{
			bSkillCards			= true;
		}

		int iSkillID			= m_SelectItem.m_nOption[6];
		int itotalcount			= m_SelectItem.m_nOption[9];
		if (!bSkillCards)
		{
			iSkillID			= m_SelectItem.m_nOption[4];
			itotalcount			= m_SelectItem.m_nOption[5];
		}

		m_bItemSkillSuccess	= false;
		m_bItemSkillBroken	= false;

		string strText			= string.Empty;
		string strBPText		= string.Empty;
		

		BATTLESKILL_BASE skillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(iSkillID);
		if (skillBase != null)
		{
			// On success the item is already at its new level, so lowering the clone by one gives
			// the gain. For example, battle points of 1200 and 1000 give iChangeValue 200, and the
			// text shows 1200 and 200.
			if (pPacket.RessultType == 0)
			{
				m_bItemSkillSuccess	= true;
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3653"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3648"));
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3670"),
																	"skillname",
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
																	"count",
																	itotalcount);
				
				if (bSkillCards)
					kClone.m_nOption[9]--;
				else
					kClone.m_nOption[5]--;
				
				iChangeValue			= NrTSingleton<ItemManager>.Instance.getBattlePoint(m_SelectItem) - NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3668"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(m_SelectItem)),
																	"count2",
																	ANNUALIZED.Convert(iChangeValue));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			else if (pPacket.RessultType == -1)
			{
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3654"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3649"));
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3671"),
																	"skillname",
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
																	"count",
																	itotalcount);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3677"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone)));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			else if (pPacket.RessultType == -2)
			{
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3654"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3650"));

				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3672"),
					"skillname",
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
					"count",
					itotalcount);
				
				if (bSkillCards)
					kClone.m_nOption[9]++;
				else
					kClone.m_nOption[5]++;
				
				iChangeValue			= NrTSingleton<ItemManager>.Instance.getBattlePoint(m_SelectItem) - NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3676"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone)),
																	"count2",
																	ANNUALIZED.Convert(System.Math.Abs(iChangeValue)));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			else if (pPacket.RessultType == -3)
			{
				m_bItemSkillBroken	= true;
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3652"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3651"));

				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3671"),
																	"skillname",
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
																	"count",
																	itotalcount);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3677"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone)));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			else if (pPacket.RessultType == -4)
			{
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3654"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3649"));
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3671"),
																	"skillname",
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
																	"count",
																	itotalcount);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3677"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone)));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}

			// For any RessultType not handled above, strText and strBPText stay empty, so the
			// labels shown are blank.
			m_LB_ItemSkillLv.SetText(strText);
			
			m_LB_Result.Visible				= true;
			m_LB_ResultTitle.Visible		= true;
			m_LB_ItemSkillLv.Visible		= true;
			
			// This method always shows the battle point labels. The active skill version shows
			// them only when iChangeValue is positive.
			m_LB_ItemBattlePoint1.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromToolTip("10")); //전투력 표시
			m_LB_ItemBattlePoint1.Visible	= true;
			m_LB_ItemBattlePoint2.Visible	= true;
		}

		if( m_bItemSkillBroken )
		{
			m_Button_MoveDennis.Visible			= true;
			m_Button_MoveDennis.SetEnabled( true );
		}
		// The OK button is enabled whenever the item was found, including when no skill base
		// exists.
		m_Button_Ok.Visible			= true;
		m_Button_Ok.SetEnabled( true );
		LoadSolComposeSuccessBundle();
	}

	/// <summary>
	/// Follows the item skill version, but sets its own title, has no challenge quest path, and
	/// always reads the skill from options 4 and 5.
	/// </summary>
	public void SetActiveSkillReinforceData(GS_ACTIVESKILL_REINFORCE_ACK pPacket)
	{
		SelectInit();
		m_Label_title.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4140"));

		m_SelectItem = NkUserInventory.GetInstance().GetItemFromItemID(pPacket.i64BaseItemID);
		if (m_SelectItem == null)
		{
			// An item not in the inventory is looked for among the equipment of the soldier
			// selected in the active skill reinforce dialog.
			ActiveSkillReforgeMainDlg kActive = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.ACTIVESKILL_REINFORCE ) as ActiveSkillReforgeMainDlg;
			if( kActive != null )
			{
				NrCharUser kChar = NrTSingleton<NkCharManager>.Instance.GetChar( 1 ) as NrCharUser;
				if( kChar == null )
					return;
				
				NkSoldierInfo kSoldierInfo = kChar.GetPersonInfo().GetSoldierInfoFromSolID( kActive.GetItemSelectSolID() );
				if (kSoldierInfo != null)
				{
					m_SelectItem = kSoldierInfo.GetEquipItemInfo().GetItemFromItemID(pPacket.i64BaseItemID);
				}
			}
			else
			{
				CloseForm( null );
				return;
			}
		}

		if(m_SelectItem == null)
		{
			return;
		}

		string strItemName		= NrTSingleton<ItemManager>.Instance.GetName(m_SelectItem);
		
		m_IT_Item.SetItemTexture(m_SelectItem);
		m_IT_Item.Visible		= true;
		m_LB_ItemName.SetText(strItemName);
		m_LB_ItemName.Visible	= true;
		
		ITEM kClone				= new ITEM();
		kClone.Set( m_SelectItem );
		
		int iChangeValue		= 0;
		
		ITEMINFO kItemInfo		= NrTSingleton<ItemManager>.Instance.GetItemInfo(m_SelectItem.m_nItemUnique);
		bool bSkillCards		= false;
		if (kItemInfo.IsItemATB(131072L) || kItemInfo.IsItemATB(524288L))
		{
			bSkillCards			= true;
		}
		
		// These are read from options 4 and 5 whatever the value of bSkillCards.
		int iSkillID			= m_SelectItem.m_nOption[4];
		int iActiveSkillLv		= m_SelectItem.m_nOption[5];
		
		m_bItemSkillSuccess	= false;
		m_bItemSkillBroken	= false;
		
		string strText			= string.Empty;
		string strBPText		= string.Empty;
		
		BATTLESKILL_BASE skillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(iSkillID);
		if (skillBase != null)
		{
			if (pPacket.RessultType == 0)
			{
				m_bItemSkillSuccess	= true;
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4199"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4200"));
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3670"),
																	"skillname",
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
																	"count",
																	iActiveSkillLv);
				
				// On success the clone drops one level in option 5, the slot iActiveSkillLv came
				// from.
				kClone.m_nOption[5]--;
				
				iChangeValue			= NrTSingleton<ItemManager>.Instance.getBattlePoint(m_SelectItem) - NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3668"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(m_SelectItem)),
																	"count2",
																	ANNUALIZED.Convert(iChangeValue) );
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			else if (pPacket.RessultType == -1)
			{
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3654"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3649"));
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3671"),
																	"skillname",
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
																	"count",
																	iActiveSkillLv);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3677"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone)));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			else if (pPacket.RessultType == -2)
			{
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3654"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3650"));

				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3672"),
					"skillname",
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
					"count",
					iActiveSkillLv);
				
				
				if (bSkillCards)
					kClone.m_nOption[9]++;
				else
					kClone.m_nOption[5]++;
				
				iChangeValue			= NrTSingleton<ItemManager>.Instance.getBattlePoint(m_SelectItem) - NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3676"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone)),
																	"count2",
																	ANNUALIZED.Convert(System.Math.Abs(iChangeValue)));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			else if (pPacket.RessultType == -3)
			{
				m_bItemSkillBroken	= true;
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3652"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3651"));
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3671"),
																	"skillname",
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
																	"count",
																	iActiveSkillLv);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
																	NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3677"),
																	"count",
																	ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone)));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			else if (pPacket.RessultType == -4)
			{
				m_LB_Result.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3654"));
				m_LB_ResultTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3649"));
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strText, 
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3671"),
					"skillname",
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey),
					"count",
					iActiveSkillLv);
				
				NrTSingleton<CTextParser>.Instance.ReplaceParam(	ref strBPText, 
					NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3677"),
					"count",
					ANNUALIZED.Convert(NrTSingleton<ItemManager>.Instance.getBattlePoint(kClone)));
				
				m_LB_ItemBattlePoint2.SetText(strBPText);
			}
			m_LB_ItemSkillLv.SetText(strText);
			
			m_LB_Result.Visible				= true;
			m_LB_ResultTitle.Visible		= true;
			m_LB_ItemSkillLv.Visible		= true;


			// iChangeValue stays 0 for -1, -3 and -4, so those results hide the battle point
			// labels. For -2 the labels appear only when the current item scores higher than the
			// raised clone.
			if (iChangeValue > 0)
			{
				m_LB_ItemBattlePoint1.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromToolTip("10")); //전투력 표시
				m_LB_ItemBattlePoint1.Visible	= true;
				m_LB_ItemBattlePoint2.Visible	= true;
			}
			else
			{
				m_LB_ItemBattlePoint1.Visible	= false;
				m_LB_ItemBattlePoint2.Visible	= false;
			}
		}

		if( m_bItemSkillBroken )
		{
			m_Button_MoveDennis.Visible			= true;
			m_Button_MoveDennis.SetEnabled( true );
		}
		m_Button_Ok.Visible			= true;
		m_Button_Ok.SetEnabled( true );
		LoadSolComposeSuccessBundle();
	}
	
	private void On_Click_Confirm(IUIObject a_oObject)
	{
		// While the challenge quest dialog is open, the click is reported by window ID name and
		// control object name before closing, so quest conditions can react to it.
		RuneEvolution_Dlg_ChallengeQuest kRuneEv_ChallengeQuestDlg	= NrTSingleton<FormsManager>.Instance.GetForm( G_ID.RUNEEVOLUTION_CHALLENGEQUEST_DLG ) as RuneEvolution_Dlg_ChallengeQuest;
		if( kRuneEv_ChallengeQuestDlg != null )
		{
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.Value.Set( ((G_ID)WindowID).ToString(), a_oObject.gameObject.name );
			NrTSingleton<EventConditionHandler>.Instance.ButtonClick.OnTrigger();
		}

		CloseForm( null );
		HideUIGuide();
	}
	
	private void On_Click_Dennis(IUIObject a_oObject)
	{
		// The move is skipped when the target character kind has no info.
		NrCharKindInfo kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo( m_MoveNpc_CharKind );
		if( kInfo == null )
			return;

		Move_Dennis( null );
	}
	
	/// <summary>
	/// Starts the auto-move through the new NPC talk path when ContentsLimitManager enables it, and
	/// through the quest manager's NPCAutoMove otherwise. It then posts a notice and closes the
	/// rune evolution dialog and this one.
	/// </summary>
	public void Move_Dennis(object a_oObject)
	{
		if (NrTSingleton<ContentsLimitManager>.Instance.IsNewNPCTalk())
			NpcAutoMove_DLG.NewNPCClick(m_MoveNpc_CharKind);
		else
			NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(m_MoveNpc_CharKind);
		
		string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("760");
		Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_INFO);

		RuneEvolution_Dlg kRuneEvDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RUNEEVOLUTION_DLG) as RuneEvolution_Dlg;
		if( kRuneEvDlg != null )
			kRuneEvDlg.CloseForm(null);
		
		CloseForm( null );
	}
	
	/// <summary>
	/// Unity treats a destroyed GameObject as null here. After the 5 second destroy, a later packet
	/// builds the container again and requests a fresh effect, but a packet that arrives sooner
	/// skips the request.
	/// </summary>
	public void LoadSolComposeSuccessBundle()
	{		
		if (m_goReinforceResult == null)
		{
			m_goReinforceResult = new GameObject ("S_ReinforceResult");
			// Parenting under the interactive panel keeps the effect container inside this form's
			// UI hierarchy.
			m_goReinforceResult.transform.parent = this.InteractivePanel.transform;
			
			// The effect is attached to m_DT_Back at the item texture's size, and its load
			// delegate calls OnReinforceEffect.
			NrTSingleton<FormsManager>.Instance.RequestAttachUIEffect( "UI/Item/fx_reinforce_result" + NrTSingleton<UIDataManager>.Instance.AddFilePath, m_DT_Back, m_IT_Item.GetSize(), null );
		}

		RuneEvolution_Dlg kRuneEvDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RUNEEVOLUTION_DLG) as RuneEvolution_Dlg;
		// Both source dialogs are refreshed whenever they are open, so their item data matches
		// after the reinforcement.
		if( kRuneEvDlg != null )
			kRuneEvDlg.RefreshData();

		ActiveSkillReforgeMainDlg kRuneEvDlg2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACTIVESKILL_REINFORCE) as ActiveSkillReforgeMainDlg;
		if( kRuneEvDlg2 != null )
			kRuneEvDlg2.RefreshData();
	}
	
	
	/// <summary>
	/// Starts from the screen centre turned into UI space, then offsets the effect according to the
	/// result.
	/// </summary>
	private void OnReinforceEffect( string effectKey, IUIObject control, GameObject effect, object param)
	{
		Vector2	pos = new Vector2(Screen.width / 2, Screen.height / 2);
		Vector3 effectUIPos		= GetEffectUIPos( pos );
		effect.transform.parent		= m_goReinforceResult.transform;
		
		if (m_bItemSkillSuccess)
		{
			Transform T = NkUtil.GetChild(effect.transform, "fx_sucess");
			
			if(null != T)
			{
				T.gameObject.SetActive(true);
				// Success moves the effect 16 units down from the centre. The position is set only
				// when the fx_sucess child exists.
				effectUIPos.y		-= 16;
				effect.transform.position = effectUIPos;
			}
			TsAudioManager.Container.RequestAudioClip("UI_SFX", "EQUIPMENT-UP", "SUCCESS", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
		}
		else
		{
			Transform T = NkUtil.GetChild(effect.transform, "fx_fail");
			
			if(null != T)
			{
				T.gameObject.SetActive(true);
				
				// Failure moves the effect 248 units up and scales x and y by 0.6, so a localScale
				// of (1,1,1) becomes (0.6,0.6,1) with z unchanged.
				effectUIPos.y		+= 248;
				effect.transform.position = effectUIPos;
				
				effect.transform.localScale = new Vector3(effect.transform.localScale.x * 0.6f,effect.transform.localScale.y * 0.6f,effect.transform.localScale.z);
			}
			TsAudioManager.Container.RequestAudioClip("UI_SFX", "EQUIPMENT-UP", "FAIL", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
		}
		effect.AddComponent<EventTrigger_EndEffect>();
		
		if(null != m_goReinforceResult)
		{
			// The container is destroyed after 5 seconds, and the effect, parented to it above,
			// goes with it.
			GameObject.DestroyObject(m_goReinforceResult, 5);
		}
	}
	
	/// <summary>
	/// Passes an empty param3, so no extra offset is subtracted from the guide position.
	/// </summary>
	public void ShowUIGuide( string param1, string param2, int winID )
	{		
		ShowUIGuideFix( param1, param2, winID, string.Empty );
	}


	public void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{
		string[] temp = null;
		// param1 is either a control name or four comma-separated parts: name, anchor, x scale and
		// y scale. Any other count of parts returns without a guide.
		_GuideItem = GetControl(param1) as UIButton;
		
		if (_GuideItem == null)
		{
			temp	= param1.Split (',');
			
			if (temp == null || temp.Length != 4)
				return;
				
			_GuideItem	= GetControl(temp[0]) as UIButton;
		}
		
		m_nWinID = winID;
		
		if (null != _GuideItem)
		{
			UI_UIGuide guide = NrTSingleton<FormsManager>.Instance.GetForm( (G_ID)m_nWinID ) as UI_UIGuide;

			if( guide != null )
			{			
				_GuideItem.EffectAni = false;
				
				// temp is set only when the name lookup failed, so a plain control name always
				// takes the else branch.
				if (temp != null && temp.Length > 0)
				{
					int nAnchor		= int.Parse (temp[1]);
					
					float fGuidePosX = 0.0f;
					float fGuidePosY = 0.0f;
					if (!string.IsNullOrEmpty (param3))
					{
						// param3 must hold at least two comma-separated numbers, and the anchor
						// and scales must parse, or Parse throws.
						string[]	strPos	= param3.Split (',');
						fGuidePosX = float.Parse (strPos[0]);
						fGuidePosY = float.Parse (strPos[1]);
					}
					

					// Form X 100 and control X 50 with no offset give guide X 430. The plain-name
					// branch gives 230. Y is the form Y plus the control Y, minus 10, minus the Y
					// offset.
					Vector2 trPos_Portrait	= new Vector2(this.GetLocationX() + _GuideItem.GetLocationX() + 280 - fGuidePosX, this.GetLocationY() + _GuideItem.GetLocationY() - 10 - fGuidePosY);
					Vector2 trPos_Landscape	= trPos_Portrait;
					
					guide.Move(trPos_Portrait , trPos_Landscape);
					
					float fXScale	= float.Parse (temp[2]);
					float fYScale	= float.Parse (temp[3]);
					
					guide.SetTouchAnchorAndRot((SpriteRoot.ANCHOR_METHOD)nAnchor, fXScale, fYScale);					
				}
				else
				{
					Vector2 trPos_Portrait	= new Vector2(this.GetLocationX() + _GuideItem.GetLocationX() + 80, this.GetLocationY() + _GuideItem.GetLocationY() - 10);
					Vector2 trPos_Landscape	= trPos_Portrait;
					
					guide.Move(trPos_Portrait , trPos_Landscape);
				}
			
				_ButtonZ	= _GuideItem.GetLocation().z;
				// The control goes one unit below the guide's z relative to the form. For example,
				// guide z 10 and form z 4 give a local z of 5.
				_GuideItem.SetLocationZ( guide.GetLocation().z - GetLocation().z - 1 );

				// This starts the alpha animation that HideUIGuide later stops and resets with
				// AlphaAni(1f, 1f, 0).
				_GuideItem.AlphaAni( 1.0f ,0.8f , -0.5f);
			}
			else
			{
				TsLog.LogError(" UI_UIGuide == NULL ");
			}
		}
		else
		{
			Debug.LogError("_GuideItem == NULL");
		}
	}
	
	/// <summary>
	/// The control is restored only when one is highlighted. The guide form stored in m_nWinID is
	/// closed either way, with CloseUI set before Close.
	/// </summary>
	public void HideUIGuide(int GuideWindowID = 0)
	{
		if (null != _GuideItem)
		{
			NrTSingleton< NkClientLogic >.Instance.SetNPCTalkState( false );
			_GuideItem.SetLocationZ( _ButtonZ );
			_GuideItem.StopAni();
			_GuideItem.AlphaAni( 1f, 1f, 0 );
		}

		UI_UIGuide guide = NrTSingleton<FormsManager>.Instance.GetForm( (G_ID)m_nWinID ) as UI_UIGuide;

		if( guide != null )
		{
			guide.CloseUI = true;
			guide.Close ();
		}			
		// Clearing this makes a second call skip the control restore.
		_GuideItem	= null;
	}
}
