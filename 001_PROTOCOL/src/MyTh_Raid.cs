/*
 * Shows a dialog of raid ban lists for four weeks, six character slots each. SetComponent binds
 * the controls by formatted names, then fills rows 0 to 3 through SetData, from last week's ban
 * value, the current one and two values from GetNextWeekBanUnique. SetData puts a small character
 * image on each slot with a positive kind and stores that slot's data on its button. Clicking a
 * filled slot opens the detail dialog with the stored data.
 */
using UnityEngine;

public class MythRaidBanListInfoUI
{
		public UnityForms.DrawTexture[] dtSolBG = new UnityForms.DrawTexture[6];
		public UnityForms.DrawTexture[] dtSol = new UnityForms.DrawTexture[6];
		public UnityForms.Button[] btSol = new UnityForms.Button[6];
}

public class MythRaid_BanList_DLG : UnityForms.Form 
{
		public const int SHOW_WEEK_COUNT = 4;

		private UnityForms.Button m_btClose = null;

		private MythRaidBanListInfoUI[] m_banListUI = new MythRaidBanListInfoUI[SHOW_WEEK_COUNT];

		public override void InitializeComponent()
		{
				UnityForms.Form form = this;
				NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "mythraid/dlg_myth_banlist", G_ID.MYTH_OPPONENT_BANLIST_DLG, false);
				base.SetScreenCenter();

		}

		public override void SetComponent()
		{
				m_btClose = GetControl("BT_Exit") as UnityForms.Button;
				m_btClose.AddValueChangedDelegate(OnClickClose);

				for(int i = 0; i < SHOW_WEEK_COUNT; ++i){
						m_banListUI[i] = new MythRaidBanListInfoUI();
						for(int j = 0; j < 6; ++j){
								// The week number is zero-padded to two digits and the slot is
								// not, so week 1, slot 1 reads "DT_Slot_Bg_01_1".
								m_banListUI[i].dtSolBG[j] = GetControl(string.Format("DT_Slot_Bg_{0:00}_{1}", i+1, j+1)) as UnityForms.DrawTexture;

								m_banListUI[i].dtSol[j] = GetControl(string.Format("DT_Sol_{0:00}_{1}", i+1, j+1)) as UnityForms.DrawTexture;

								m_banListUI[i].btSol[j] = GetControl(string.Format("BT_Sol_{0:00}_{1}", i+1, j+1)) as UnityForms.Button;

								// All 24 buttons share one handler, which reads the clicked
								// button's own data.
								m_banListUI[i].btSol[j].AddValueChangedDelegate(OnClickBanSol);
						}
				}

				/* 지난주차정보 */
				SetData(0,NrTSingleton<MythRaidManager>.Instance.GetLastWeekBanUnique());

				/* 이번주 차정보 */
				byte at_weekIndex = NrTSingleton<MythRaidManager>.Instance.GetBanUniq();
				// If GetBanUniq returns 5, the post-increment passes 5 for row 2 and then 6 for
				// row 3.
				SetData(1,at_weekIndex);
				
				/* 다음주차정보 */
				SetData(2,NrTSingleton<MythRaidManager>.Instance.GetNextWeekBanUnique(at_weekIndex++));

				/* 다다음주차정보 */
				SetData(3,NrTSingleton<MythRaidManager>.Instance.GetNextWeekBanUnique(at_weekIndex));
		}

		public void SetData(int index , byte weekIndex)
		{
				// Row indexes outside 0 to 3 are ignored.
				if(index < 0 || index >= SHOW_WEEK_COUNT){
						return;
				}

				// The table key is the week value as a decimal string, so 7 becomes "7".
				MYTHDEMIGOD_RAID_BANLIST_DATA at_data = NrTSingleton<NrBaseTableManager>.Instance.GetMythDemiGodRaid_BanListData(weekIndex.ToString());
				if(null == at_data){
						return;
				}

				MythRaidBanListInfoUI at_banListUI = m_banListUI[index];
				if(null == at_banListUI){
						return;
				}
				
				for(int i = 0; i < at_data.nBanCharKind.Length; ++i){

						// 밴캐릭터 없으면 다음칸으로
						if(at_data.nBanCharKind[i] <= 0){
								// Skipped slots keep their texture and button data unchanged.
								continue;
						}

						int grade = NrTSingleton<NrTableSolGuideManager>.Instance.GetCharKindGrade(at_data.nBanCharKind[i]);

						// 솔 정보 얻어오기
						SolSlotData at_solSlotData = SolSlotData.GetSolSlotData(at_data.nBanCharKind[i],(byte)grade);
						
						if(null == at_solSlotData){
								continue;
						}
						
						m_banListUI[index].dtSol[i].SetTexture(UnityForms.eCharImageType.SMALL, at_data.nBanCharKind[i], 0, string.Empty);
						m_banListUI[index].btSol[i].data = at_solSlotData;
				}
		}

		public void OnClickBanSol(IUIObject obj)
		{
				// A slot that SetData never filled has null data, so clicking it does nothing.
				if(null == ((IEZDragDrop)obj).Data){
						return;
				}
				
				SolSlotData at_data = ((IEZDragDrop)obj).Data as SolSlotData;
				if(null == at_data){
						return;
				}
				
				SolDetail_Info_Dlg kDlg =
						NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.SOLDETAIL_INFO_DLG) as SolDetail_Info_Dlg;
				
				if(null != kDlg)
						kDlg.SetSolKind(at_data);
		}

		public void OnClickClose(IUIObject obj)
		{
				Close();
		}
}
