/*
 * Holds map info records by integer key and a section record total on one persistent scene object.
 * Instance finds a GameObject named after the class, or creates one marked DontDestroyOnLoad, then
 * takes its EventTriggerMapInfo component.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventTriggerMapInfo : MonoBehaviour 
{
    #region Create Class
    private static EventTriggerMapInfo _Instance = null;
    public static EventTriggerMapInfo Instance
    {
        get
        {
            if (_Instance == null)
            {
                GameObject pObj = GameObject.Find(typeof(EventTriggerMapInfo).Name);

                if ( pObj == null )
                {
					pObj = new GameObject(typeof(EventTriggerMapInfo).Name);
					DontDestroyOnLoad( pObj );
					_Instance = pObj.AddComponent<EventTriggerMapInfo>();
					DontDestroyOnLoad( _Instance );
                }

				// Read back from the object in both branches, so a found object supplies its
				// existing component.
				_Instance = pObj.GetComponent<EventTriggerMapInfo>();
            }
            return _Instance;
        }
    }
    #endregion //Create Class
    
    [SerializeField]
	public Dictionary< int,MAP_INFO > m_DungeonInfo = new Dictionary<int, MAP_INFO>();
 
    public int m_TotalSectionRecord = 0;
}
