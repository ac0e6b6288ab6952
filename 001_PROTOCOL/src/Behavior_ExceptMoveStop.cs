/*
 * Behavior whose members only report fixed values: Excute returns true at once without touching
 * m_Excute, IsPopNext is true and the execution time is zero.
 */
using UnityEngine;

using System.Net.Sockets;
using GAME; 
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;
  
public class Behavior_ExceptMoveStop : EventTriggerItem_Behavior
{
 	public Behavior_ExceptMoveStop() 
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
		return true;
	}

	public override bool IsPopNext()
    {
        return true;
    }

	/// <summary>
	/// Descriptive text for display; this is the only content the class carries.
	/// </summary>
	public override string GetComment()
    { 
		return "OnTrigger 발동이 되면 케릭터가 멈추는 현상이 있어 이 Behavior를 포함시키면 멈춤 현상이 일어나지 않도록 한다.";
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
