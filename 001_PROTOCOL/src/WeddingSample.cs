/*
 * IMGUI overlay whose buttons call the divorce, propose and wedding-room systems directly.
 * Initialize creates a GameObject that persists across scene loads and carries this component.
 */
using UnityEngine;

public class WeddingSample : MonoBehaviour
{
    int m_iButtonCount;

	int m_iSizeX	= 100;
	int m_iSizeY	= 100;

    public WeddingSample() 
    {
	}
	
	public static void Initialize()
	{
		GameObject go = new GameObject("WeddingSample");
		go.AddComponent<WeddingSample>();
		GameObject.DontDestroyOnLoad(go);
	}

	void OnGUI()
	{
		// Reset on every OnGUI call so the buttons stack from the top in call order.
		m_iButtonCount = 0;

		if( CreateButton( "이혼 하기." ) )
		{
			CWeddingSystem.Instance.GetDivorceSystem().Request( CDivorceSystem.eDivorceRequestType.eDivorceRequestType_Compulsion );
    	}

		if( CreateButton( "프로포즈 수락" ) )
		{
			CWeddingSystem.Instance.GetProposeSystem().DeleteProposeRoomRequest( CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_Agree );
		}

		if( CreateButton( "프로포즈 거절" ) )
		{
			CWeddingSystem.Instance.GetProposeSystem().DeleteProposeRoomRequest( CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_Reject );
		}

		// The wedding-hall button is drawn only while the wedding room is valid.
		if( CWeddingSystem.Instance.GetWeddingRoom().IsWeddingRoomValid() )
		{
			if( CreateButton( "결혼식장 이동" ) )
			{
				CWeddingSystem.Instance.GetWeddingRoom().EnterRequest();
			}
		}
	}

	bool CreateButton( string strButtonName )
	{
		// Each button is 100 by 100 and sits 100 pixels below the previous one; for example, the
		// third button is at y = 10 + 2 × 100 = 210.
		bool bCheck = GUI.Button( new Rect( 10, 10 + m_iButtonCount * m_iSizeY, m_iSizeX, m_iSizeY ), strButtonName );
		m_iButtonCount++;

		return bCheck;
	}
}
