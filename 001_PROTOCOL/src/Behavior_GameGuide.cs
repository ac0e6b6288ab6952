/*
 * Opens a game guide by number when the trigger runs this behavior. Excute parses GameGuideUnique
 * into a GameGuideType, prepares the guide manager for a behavior-driven guide, updates it with
 * that type and then with no arguments, and finally loads the guide dialog. An empty value returns
 * true and shows nothing.
 */
using UnityEngine;
 
using System.Net.Sockets;
using GAME; 
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;
  
public class Behavior_GameGuide : EventTriggerItem_Behavior
{
	public string GameGuideUnique = string.Empty;

 	public Behavior_GameGuide() 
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
		// m_Excute is set but never checked, so each call repeats the guide steps.
		m_Excute = true;

		if (string.IsNullOrEmpty(GameGuideUnique))
			return true;

		int nValue = int.Parse(GameGuideUnique);
		GameGuideType guideType = (GameGuideType)nValue; 

		NrTSingleton<GameGuideManager>.Instance.PrepareBehaviorGameGuide();
		NrTSingleton<GameGuideManager>.Instance.Update(GameGuideCheck.NOT_USE, guideType);
        NrTSingleton<GameGuideManager>.Instance.Update();

		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GAMEGUIDE_DLG);

		return true;		  
	}

	public override bool IsPopNext()
    {
        return true;
    }

	public override string GetComment()
    { 
		return GameGuideUnique + " GameGuide 를 호출한다."; 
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

};
