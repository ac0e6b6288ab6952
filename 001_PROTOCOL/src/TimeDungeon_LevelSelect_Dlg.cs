/*
 * A centered dialog that lists the difficulty levels of one time dungeon and hands the chosen
 * level to the main time dungeon dialog. SetTimeDungeonData needs SetComponent to have run first,
 * because it fills m_nlDifficulty from TimeDungeonManager's detail list. Each row shows up to two
 * reward items plus the level, and it keeps the level in its Data. The OK button asks for
 * confirmation in a message box. On yes, OnChangeDifficult reads the selected row's level, passes
 * it to the main dialog if that dialog is open, and then closes this dialog.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityForms;
using GAME;

public class TimeDungeon_LevelSelect_Dlg : UnityForms.Form
{
	//ui control
	private NewListBox m_nlDifficulty;
	private Button m_btChangeDifficulty;
	private Button m_btClose;

    //time dungeon unique
    private byte m_i8TimeDungeonUnique;

    public TimeDungeon_LevelSelect_Dlg()
    {
        
    }

    #region UI
	public override void InitializeComponent()
    {
        UnityForms.Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "TimeDungeon/dlg_timedungeon_levelselect", G_ID.TIMEDUNGEON_LEVELSELECT_DLG, true);

        if (InteractivePanel != null)
        {
            InteractivePanel.draggable = false;
        }
    }

	public override void SetComponent()
    {
        m_nlDifficulty = (NewListBox)GetControl("NewListBox_levellist");
        m_btChangeDifficulty = (Button)GetControl("Button_OK");
		m_btChangeDifficulty.Click += new EZValueChangedDelegate(OnClickChangeDifficult);
		m_btClose = (Button)GetControl("Button_Exit");
        m_btClose.AddValueChangedDelegate(CloseForm);

        _SetDialogPos();
    }
	
	public override void InitData()
    {
        _SetDialogPos();	
	}
    #endregion

    // 다이얼로그 위치 세팅
    public void _SetDialogPos()
    {
        //game camera size
        float fCameraWidth = GUICamera.width;
        float fCameraHeight = GUICamera.height;

        // Centers the dialog on the GUI camera. For example, a 1280x720 camera and a 400x300
        // dialog give a location of (440, 210).
        SetLocation((fCameraWidth - GetSizeX()) / 2f, (fCameraHeight - GetSizeY()) / 2f);
    }

    // 타임 던전 데이터 셋
    public void SetTimeDungeonData(byte f_i8TimeDungeonUnique)
    {
        m_i8TimeDungeonUnique = f_i8TimeDungeonUnique;

        //셋 난이도
        SetDifficultData();
    }
    //해당 타임던전의 정보를 찾아 UI에 뿌림
    private void SetDifficultData()
    {
        List<TIMEDUNGEON_DETAIL> data;
        data = NrTSingleton<TimeDungeonManager>.Instance.GetTimeDungeonDetailDataList(m_i8TimeDungeonUnique);

        // Clearing first keeps rows from an earlier SetTimeDungeonData call from piling up.
        m_nlDifficulty.Clear();
        foreach (var item in data)
        {
            //상세데이터 없음
            if (item == null)
                continue;

            // 보상아이템 UI에 표시하기
            NewListItem nlItem = new NewListItem(m_nlDifficulty.ColumnNum, true, string.Empty);
            // Each reward takes three columns. The first reward puts its text in column 0 and its
            // item in column 2, and the second uses columns 3 and 5. Column 6 is left for the
            // level text.
            int iRewardItemColumn = 0;

            // Only two reward slots are read. A slot whose unique or count is zero or negative is
            // skipped, which leaves its columns empty.
            for (int i = 0; i < 2; ++i)
            {
                // 아이템 정보가 비어 있으면 , 스킵
                if (item.arri32TimeDungeonRewardItemUnique[i] <= 0 || item.arri32TimeDungeonRewardItemNum[i] <= 0)
                    continue;

                // 아이템 수량과 아이템 이름이 출력되는 TEXT
                string strRewardItemText = string.Empty;
                string strFormat = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697");
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRewardItemText, strFormat, "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(item.arri32TimeDungeonRewardItemUnique[i]), "count", item.arri32TimeDungeonRewardItemNum[i]);

                nlItem.SetListItemData(iRewardItemColumn, strRewardItemText);
                
                ITEM cItem = new ITEM();
                cItem.m_nItemUnique = item.arri32TimeDungeonRewardItemUnique[i];
                cItem.m_nItemNum = item.arri32TimeDungeonRewardItemNum[i];

                nlItem.SetListItemData(iRewardItemColumn + 2, cItem, null, null, null);

                iRewardItemColumn += 3;
            }

            // 보상아이템, 난이도가 출력되는 텍스트
            string strDifficultyFormat = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5394");
            string strRewardToStage = string.Empty;

            // 치환 텍스트
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRewardToStage, strDifficultyFormat, "count", item.i8TimeDungeonLevel.ToString());

            // 셋
            nlItem.SetListItemData(6, strRewardToStage);

            // The level is stored boxed as a byte. OnChangeDifficult unboxes it with a (byte)
            // cast, so storing any other type here would make that cast throw.
            nlItem.Data = item.i8TimeDungeonLevel;

            m_nlDifficulty.Add(nlItem);
        }

        // Runs once after all rows are added, so the list is laid out a single time.
        m_nlDifficulty.RepositionItems();
    }

    //난이도 변경 클릭
    public void OnClickChangeDifficult(IUIObject obj)
    {
        // With no selected row, or a row without a level, there is nothing to change and no
        // message box opens.
        if (m_nlDifficulty.GetSelectItem() == null)
            return;

        if (m_nlDifficulty.GetSelectItem().Data == null)
            return;

        // OnChangeDifficult is given to the message box as the yes handler, so a level change only
        // happens after confirmation.
        MsgBoxUI msgBox = (MsgBoxUI)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG);

        //난이도를 변경하시겠습니까?
        msgBox.SetMsg(new YesDelegate(OnChangeDifficult), null,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("179"),
            NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("180"),
            eMsgType.MB_OK_CANCEL, 2);
    }

    //변경 클릭
    public void OnChangeDifficult(object a_oObject)
    {
        TimeDungeon_Main_Dlg mainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TIMEDUNGEON_MAIN_DLG) as TimeDungeon_Main_Dlg;

        if (mainDlg != null)
        {
            // The selection is read again when the user confirms, not captured at click time.
            byte level = (byte)m_nlDifficulty.GetSelectItem().Data;
            mainDlg.SetTImeDungeonLevel(level);
        }

        // Closes even when the main dialog is not open, so the choice is then dropped.
        Close();
    }
}
