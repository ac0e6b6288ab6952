/*
 * Shows two battle potion slots, attack and defense, each with an icon and a count label, placed
 * near the bottom-right corner of the screen. SetComponent finds the controls, wires both buttons,
 * positions the form and then resets both slots. Clicking a slot opens the potion list form, or
 * reuses it if already open, and passes it that slot's type, unique and count. SetPotionItem
 * stores a new unique and count for one slot and redraws only that slot.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL.GAME;
using PROTOCOL;
using GAME;

public class KingsWar_Battle_PotionSlot_DLG : Form
{
	/// <summary>
	/// These four fields are the per-slot state: InitComponent and the click handlers read them,
	/// and SetPotionItem overwrites them.
	/// </summary>
	public int							m_AttackPotionUnique = 0;
	public int							m_DefensePotionUnique = 0;
	public int							m_AttackPotionNum = 0;
	public int							m_DefensePotionNum = 0;
	
	DrawTexture							m_DT_AttackSlot = null;
	DrawTexture							m_DT_DefenseSlot = null;
	Label								m_LB_AttackCount = null;
	Label								m_LB_DefenseCount = null;
	Button								m_BT_AttackSlot = null;
	Button								m_BT_DefenseSlot = null;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "KingsWar/dlg_kingswar_PotionSlot", G_ID.KINGSWAR_POTION_SLOT_DLG, false);
	}

	public override void SetComponent()
	{
		m_DT_AttackSlot = GetControl("DT_AttackSlot") as DrawTexture;
		m_DT_DefenseSlot = GetControl("DT_DefenseSlot") as DrawTexture;
		m_LB_AttackCount = GetControl("LB_AttackCount") as Label;
		m_LB_DefenseCount = GetControl("LB_DefenseCount") as Label;
		m_BT_AttackSlot = GetControl("BT_AttackSlot") as Button;
		m_BT_DefenseSlot = GetControl("BT_DefenseSlot") as Button;

		m_BT_AttackSlot.AddValueChangedDelegate( OnClickAttackPotion );
		m_BT_DefenseSlot.AddValueChangedDelegate( OnClickDefensePotion );

		float fX = 0;
		float fY = 0;

		// The form sits one and a half of its own sizes in from the right and bottom edges, e.g.
		// camera width 1280 and form width 100 give x = 1280 - 100 - 50 = 1130, leaving a 50-unit
		// gap.
		fX = GUICamera.width - GetSize().x - GetSize().x / 2;
		fY = GUICamera.height - GetSize().y - GetSize().y / 2;

		SetLocation(fX, fY, GetLocation().z);
		
		// This runs after the control lookups because InitComponent dereferences those controls.
		InitComponent();
	}

	public override void Update()
	{
	}

	void InitComponent()
	{
		// Both slots start on the off icon whatever unique is stored; only SetAttackPotion and
		// SetDefensePotion switch a slot to a potion texture.
		m_DT_AttackSlot.SetTexture("Win_I_BuffOff");
		m_DT_DefenseSlot.SetTexture("Win_I_BuffOff");
		m_LB_AttackCount.SetText( m_AttackPotionNum.ToString() );
		m_LB_DefenseCount.SetText( m_DefensePotionNum.ToString() );
	}

	void OnClickAttackPotion(IUIObject obj)
	{
		KingsWar_Battle_PotionList_DLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_POTION_LIST_DLG ) as KingsWar_Battle_PotionList_DLG;
		// GetForm returns the list form if it is already open; LoadForm creates it otherwise.
		if (kDlg == null)
			kDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.KINGSWAR_POTION_LIST_DLG ) as KingsWar_Battle_PotionList_DLG;

		kDlg.SetPotionData( GAME.eKINGSWAR_POTION_TYPE.ATTACK, m_AttackPotionUnique, m_AttackPotionNum );
	}

	void OnClickDefensePotion(IUIObject obj)
	{
		KingsWar_Battle_PotionList_DLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.KINGSWAR_POTION_LIST_DLG ) as KingsWar_Battle_PotionList_DLG;
		if (kDlg == null)
			kDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.KINGSWAR_POTION_LIST_DLG ) as KingsWar_Battle_PotionList_DLG;

		kDlg.SetPotionData( GAME.eKINGSWAR_POTION_TYPE.DEFENSE, m_DefensePotionUnique, m_DefensePotionNum );
	}

	void SetAttackPotion()
	{
		KINGSWAR_POTION_DATA kPotionData = NrTSingleton<KingsWarManager>.Instance.GetPotionData( m_AttackPotionUnique );

		// With an unknown unique the method returns early, so the icon and count label keep their
		// old values even though SetPotionItem has already updated the fields.
		if (kPotionData == null)
			return;

		m_DT_AttackSlot.SetTexture( kPotionData.m_strTextureKey );

		// A count of zero or below replaces the potion texture with the off icon, but the label
		// still shows the number, e.g. "0".
		if ( 0 >= m_AttackPotionNum )
			m_DT_AttackSlot.SetTexture("Win_I_BuffOff");

		m_LB_AttackCount.SetText( m_AttackPotionNum.ToString() );
	}

	void SetDefensePotion()
	{
		KINGSWAR_POTION_DATA kPotionData = NrTSingleton<KingsWarManager>.Instance.GetPotionData( m_DefensePotionUnique );

		if (kPotionData == null)
			return;

		m_DT_DefenseSlot.SetTexture( kPotionData.m_strTextureKey );

		if ( 0 >= m_DefensePotionNum )
			m_DT_DefenseSlot.SetTexture("Win_I_BuffOff");

		m_LB_DefenseCount.SetText( m_DefensePotionNum.ToString() );
	}

	public void SetPotionItem(GAME.eKINGSWAR_POTION_TYPE potiontype, int potionUnique, int potionNum)
	{
		// Types other than ATTACK and DEFENSE match no case and change nothing.
		switch (potiontype)
		{
			case eKINGSWAR_POTION_TYPE.ATTACK:
			{
				m_AttackPotionUnique = potionUnique;
				m_AttackPotionNum = potionNum;
				SetAttackPotion();
			}
			break;
			case eKINGSWAR_POTION_TYPE.DEFENSE:
			{
				m_DefensePotionUnique = potionUnique;
				m_DefensePotionNum = potionNum;
				SetDefensePotion();
			}
			break;
		}
	}
}
