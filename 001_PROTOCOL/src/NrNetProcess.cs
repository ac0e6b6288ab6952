/*
 * Drops the login connection and then connects to the game server at the given address, returning
 * false when the connect fails or throws.
 */
using UnityEngine;
using PROTOCOL;

public class NrNetProcess : NrTSingleton< NrNetProcess > 
{
	private NrNetProcess(){}

	public bool RequestToGameServer( string ip, int port )
    {
		try
		{
			// Login network를 내림.
			BaseNet_Login.GetInstance().Quit();
			
			if( BaseNet_Game.GetInstance().ConnectGameServer( ip, port ) == false )
			{
				return false;
			}
		}
        catch ( System.Exception e )
        {
			Debug.LogError( e.ToString() );
            return false;
        }

        return true;
    }
}
