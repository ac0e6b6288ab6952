/*
 * Shows a menu of hero-card categories with background and portrait art, and turns each button's
 * click into a GS_SOLGUIDE_INFO_REQ sent to the server. SetComponent loads the textures and picks
 * a 256 or 512 portrait set by platform and texture setting. It wires the handlers and hides,
 * unlocks or leaves unwired the legend, myth and immortal buttons according to
 * ContentsLimitManager and the player's achievement unlocks. The click handlers send the same
 * packet and differ only in i8ElementType. Replies are not handled in this class.
 */
using UnityEngine;
using GAME;
using UnityForms;

public class AlchemySelect_main_DLG : Form
{
	public AlchemySelect_main_DLG()
	{
	}
	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref m_Form, "uibutton/DLG_AlchemySelect_main", G_ID.ALCHEMYSELECT_MAIN_DLG, true);
	}
	public override void SetComponent()
	{
		// One local is reused for each texture control in turn.
		DrawTexture mainbg = GetControl("DT_BG") as DrawTexture;
		mainbg.SetTextureFromBundle("ui/exploration/mainbg");

		mainbg = GetControl("DT_Soldier_Bg_02") as DrawTexture;
		mainbg.SetTextureFromBundle("ui/soldier/card_legend");

		mainbg = GetControl("DT_Soldier_Bg_03") as DrawTexture;
		mainbg.SetTextureFromBundle("ui/soldier/card_myth");

		mainbg = GetControl("DT_Soldier_Bg_05") as DrawTexture;	// 불멸
		mainbg.SetTextureFromBundle("ui/soldier/card_immortal");

		mainbg = GetControl("DT_Soldier_Bg_04") as DrawTexture;
		mainbg.SetTextureFromBundle("ui/soldier/card_demigod");

		// On iPhone or when 256 textures are in use, the smaller portrait set is loaded.
		if (NrTSingleton<NrPlatform>.Instance.IsIPhone || UIDataManager.IsUse256Texture())
		{
			mainbg = GetControl("DT_Soldier_02") as DrawTexture;
			mainbg.SetTextureFromBundle("ui/soldier/256/ereina_256");

			mainbg = GetControl("DT_Soldier_03") as DrawTexture;
			mainbg.SetTextureFromBundle("ui/soldier/256/astea_girl_256");

			mainbg = GetControl("DT_Soldier_05") as DrawTexture;	// 불멸
			mainbg.SetTextureFromBundle("ui/soldier/256/freyia_256");

			mainbg = GetControl("DT_Soldier_04") as DrawTexture;
			mainbg.SetTextureFromBundle("ui/soldier/256/antares_256");
		}
		else
		{
			mainbg = GetControl("DT_Soldier_02") as DrawTexture;
			mainbg.SetTextureFromBundle("ui/soldier/512/ereina_512");

			mainbg = GetControl("DT_Soldier_03") as DrawTexture;
			mainbg.SetTextureFromBundle("ui/soldier/512/astea_girl_512");

			mainbg = GetControl("DT_Soldier_05") as DrawTexture;	// 불멸
			mainbg.SetTextureFromBundle("ui/soldier/512/freyia_256");

			mainbg = GetControl("DT_Soldier_04") as DrawTexture;
			mainbg.SetTextureFromBundle("ui/soldier/512/antares_512");
		}

		Button BT_solalchemy = GetControl("BT_solalchemy") as Button;
		BT_solalchemy.AddValueChangedDelegate(Click_solalchemy);

		Button Bt_legend = GetControl("BT_legend") as Button;
		Bt_legend.AddValueChangedDelegate(Click_legend);

		// The legend button stays visible and layer 7 is hidden only when myth evolution is not
		// limited and the legendary perfect hero content is unlocked; otherwise BT_legend is
		// hidden. Its click handler was attached above in both cases.
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsMythEvolutionLimit() && NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.LEGENDARY_PERFECT_HERO))
			SetShowLayer(7, false);
		else
			GetControl("BT_legend").Visible = false;

		// When allowed, the disabled overlay, lock icons and lock text are hidden and the click
		// handler is attached. Otherwise they stay visible and BT_myth has no handler, so clicks
		// do nothing.
		if (!NrTSingleton<ContentsLimitManager>.Instance.IsMythEvolutionLimit() && NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.MYTH_HERO))
		{
			GetControl("DT_Myth_Disabled").Visible = false;
			GetControl("DT_LockIcon1").Visible = false;
			GetControl("DT_LockIcon2").Visible = false;
			GetControl("LB_LockText").Visible = false;

			Button BT_myth = GetControl("BT_myth") as Button;
			BT_myth.AddValueChangedDelegate(Click_myth);
		}

		// The immortal button is not hidden here; when the limit applies it is only left without a
		// handler.
		if(!NrTSingleton<ContentsLimitManager>.Instance.IsLimitImmortality())
		{
			Button BT_Immortal = GetControl("BT_Immortal") as Button;
			BT_Immortal.AddValueChangedDelegate(Click_Immortal);
		}

		// The demigod button is wired with no condition.
		Button BT_demigod = GetControl("BT_demigod") as Button;
		BT_demigod.AddValueChangedDelegate(Click_demigod);

		ShowBlackBG(0.5f);
		SetScreenCenter();
	}

	void Click_solalchemy(IUIObject Obj)
	{
		// The category is chosen only by i8ElementType, while i32CharKind is 0 in every handler.
		// The values sent are 2 here, 0 for legend, 3 for myth, 5 for immortal and 4 for demigod.
		PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ();
		sendPacket.i8ElementType = 2;
		sendPacket.i32CharKind = 0;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, sendPacket);
	}

	void Click_legend(IUIObject Obj)
	{
		PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ();
		// Legend sends element type 0.
		sendPacket.i8ElementType = 0;
		sendPacket.i32CharKind = 0;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, sendPacket);
	}

	void Click_myth(IUIObject Obj)
	{
		PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ();
		// Myth sends element type 3, and this handler is reachable only when the myth unlock check
		// in SetComponent passed.
		sendPacket.i8ElementType = 3;
		sendPacket.i32CharKind = 0;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, sendPacket);
	}

	void Click_Immortal(IUIObject Obj)
	{
		PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ();
		// Immortal sends element type 5.
		sendPacket.i8ElementType = 5;
		sendPacket.i32CharKind = 0;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, sendPacket);
	}

	void Click_demigod(IUIObject Obj)
	{
		PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ sendPacket = new PROTOCOL.GAME.GS_SOLGUIDE_INFO_REQ();
		// Demigod sends element type 4.
		sendPacket.i8ElementType = 4;
		sendPacket.i32CharKind = 0;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SOLGUIDE_INFO_REQ, sendPacket);
	}
}
