/*
 * Completes a challenge, sends a mission request and opens a help popup when an event trigger runs
 * this behavior, with each step chosen by which public field is set. Excute does its work only on
 * the first call, guarded by m_Excute, and turns off the parent EventTrigger before anything else.
 * A non-empty CHALLENGECODE clears NPC talk, trigger state and challenge UI. An nMissonUnique
 * above zero sends a mission request, and ShowHelpDlg opens the help list dialog.
 */
using UnityEngine;
 
using System.Net.Sockets;
using GAME; 
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;
  
public class Behavior_ChallengeQuestComplete : EventTriggerItem_Behavior
{
	/// <summary>
	/// Decimal text of an eCHALLENGECODE value, read with int.Parse, so non-numeric text throws;
	/// empty skips the whole challenge step.
	/// </summary>
	public string CHALLENGECODE = string.Empty;
	public int nMissonUnique = 0;

 	public string ShowHelpDlg = string.Empty;
	
	/// <summary>
	/// When set, also passed to the HideChallengeTriger overload after the plain call.
	/// </summary>
	public string Preface = string.Empty;
	public Behavior_ChallengeQuestComplete() 
	{

	}
	  
	public override void Init()
	{
    }

	public override bool IsVaildValue()
    { 
        return true;
    }

	public override bool Excute()
	{ 
		// m_Excute is set before the parent lookup, so even when that lookup fails and false is
		// returned, every later call returns true and does nothing.
		if( m_Excute == false)
		{
			m_Excute = true;

			EventTrigger pEventTrigger = base.gameObject.GetComponentInParent<EventTrigger>();
			if( pEventTrigger == null )
			{
				return false;
			}
			else
			{
				pEventTrigger.TriggerOn = false;
			}

			if (string.IsNullOrEmpty(CHALLENGECODE) == false)
			{
				int nValue = int.Parse(CHALLENGECODE);
				ChallengeManager.eCHALLENGECODE challengeCode = (ChallengeManager.eCHALLENGECODE)nValue;
				SendSuccessPacket(challengeCode);
	
				// Behavior_ChallengeCompleteKillCount 추가로 인해 _m_i32ProgressValue 이 초과가 되어 서버에서 체크하여 보상을 주지 않아
				//클리언트에서 초기화하는 코드를 추가해 보았다.
				EventTriggerMapManager.Instance.ShowChallenge = string.Empty;

				// Challengequest강제 완료 시킨다.
				EventTriggerMapManager.Instance.HideChallengeTriger();

				// Ngui를 닫아준다.
				if (string.IsNullOrEmpty(Preface) == false)
				{
					EventTriggerMapManager.Instance.HideChallengeTriger(Preface); 
				}

				// 답변을 한 contets가 없어 남아있을경우 close해준다.
				SolComposeMainDlg_challengequest dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_RECOMMEND_CHALLENGE_QUEST_DLG) as SolComposeMainDlg_challengequest;
				if (dlg != null)
					dlg.ClearRecommendChallenge();
				 
				// 팁 퀘스트 완료시 사라진다.
				if (challengeCode == ChallengeManager.eCHALLENGECODE.CHALLENGECODE_KNIGHT_GUIDE)
				{
					// Only the knight guide code also closes both adventure dialogs.
					NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ADVENTURE_2_DLG);
					NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ADVENTURE_QUEST_DLG);
				}
			}
 		
			if (nMissonUnique > 0)
				SendSuceessMissionPacekrt();

			if (string.IsNullOrEmpty(ShowHelpDlg) == false)
			{
				// ShowHelpDlg must be an eHELP_LIST member name; Enum.Parse throws on any other
				// text.
				GAME.eHELP_LIST helpInfo = (GAME.eHELP_LIST)System.Enum.Parse(typeof(GAME.eHELP_LIST), ShowHelpDlg );
				OnShowHelpDlg(helpInfo);
			}
		}
		return true;
	  
	}

	public override bool IsPopNext()
    {
        return true;
    }

	public override string GetComment()
    { 
		return CHALLENGECODE + " 의 더미 도전과제를 완료 시킨다.  "  +  ShowHelpDlg + " 창을 호출하고 미션 유니크 " + nMissonUnique + " 를 완료 시킨다.. "; 
    }

	public override void Draw()
    {    
    
    }
	
	public override Behavior._BEHAVIORTYPE GetBehaviorType()
	{
		return  Behavior._BEHAVIORTYPE.ETC;
	} 
	
	public override float ExcuteTiemSecond()
	{
		
		return 0.0f;
	}


	// private

	void	SendSuccessPacket(ChallengeManager.eCHALLENGECODE challengeCode)
	{
		// Removes NPC talk entries for three fixed NPC unique values, then clears the last
		// completed trigger name.
		NrTSingleton<CNpcUIManager>.Instance.DeleteNPCTalk(109);	// NPCUnique
		NrTSingleton<CNpcUIManager>.Instance.DeleteNPCTalk(68);	// NPCUnique
		NrTSingleton<CNpcUIManager>.Instance.DeleteNPCTalk(125);	// NPCUnique

		EventTriggerGameTriggerInfo.Instance.LastCompleteTrigger = string.Empty;
	}	
	
	void	SendSuceessMissionPacekrt()
	{
		PROTOCOL.GAME.GS_MISSION_SET_REQ _Req = new PROTOCOL.GAME.GS_MISSION_SET_REQ();
		_Req.i32MissionUnique = nMissonUnique;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MISSION_SET_REQ, _Req);	
	}
			
	void OnShowHelpDlg(GAME.eHELP_LIST helpInfo)
	{
		GameHelpList_Dlg pDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GAMEHELP_LIST_DLG) as GameHelpList_Dlg;
		if (pDlg != null)
		{
			pDlg.SetViewType(helpInfo.ToString() );
		}
	}

};
