/*
 * Two roster dialogs built on the shared colosseum team dialog: one for the player's own team and
 * one for the enemy team. Each loads its own form file, and the enemy dialog also moves itself to
 * the right edge.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security;
using UnityForms;

public class Battle_NewColosseumBatchMyTeamDlg : Battle_NewColosseumBatchTeamDlg
{
    public override void InitializeComponent()
    {
        base.InitializeComponent();

        // 폼 파일 로드
        Form frm    = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref frm, "Battle/DLG_Newcolosseum_MyteamList", G_ID.DLG_NEWCOLOSSEUM_MYTEAMLIST_DLG, false, true);
    }
}

public class Battle_NewColosseumBatchEnemyTeamDlg : Battle_NewColosseumBatchTeamDlg
{
    public override void InitializeComponent()
    {
        base.InitializeComponent();

        // 폼 파일 로드
        Form frm = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref frm, "Battle/DLG_Newcolosseum_EnemyteamList", G_ID.DLG_NEWCOLOSSEUM_ENEMYTEAMLIST_DLG, false, true);
    }

    public override void Initialize(List<PROTOCOL.GAME.GS_BATTLE_DEMIGOD_INFO_SUB> DemiGodInfoList,
        string strName,
        byte ui8Grade,
        eBATTLE_ALLY eBattleAlly,
        bool bIsMyTeamDlg)
    {
        base.Initialize(DemiGodInfoList, strName, ui8Grade, eBattleAlly, bIsMyTeamDlg);

        // After the base setup, the dialog is placed flush with the right screen edge at the top:
        // x = screen width minus dialog width, y = 0.
        SetLocation(GUICamera.width - GetSizeX(), 0);
    }
}
