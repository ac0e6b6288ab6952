/*
 * Loads the event trigger table from a local .ndt file into EventTriggerGameTriggerInfo. The
 * lazily created singleton runs the load in its constructor, so the first access to Instance reads
 * the file. Calling LoadEventTriggerInfo again reloads, clearing existing data first.
 */
using UnityEngine;
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using System.Xml.Serialization;
using System.IO;

using TsBundle;
using TsLibs;

public class EventTriggerGameTriggerInfoLoader
{
	public EventTriggerGameTriggerInfoLoader()
	{
	   LoadEventTriggerInfo();
	}

	#region Instance
	static protected EventTriggerGameTriggerInfoLoader _Instance = null;
    public static EventTriggerGameTriggerInfoLoader Instance
	{
        get
        {
             return GetInstance();  														
        }
	}

	static EventTriggerGameTriggerInfoLoader GetInstance()
    {
		if( _Instance == null )
            _Instance = new EventTriggerGameTriggerInfoLoader();
		return _Instance;
    }

    #endregion Instance
	
	#region OBJECT_VARIABLE

	static string _FilePath = string.Empty;
	public static string FilePath
	{
		get
		{
			if( string.IsNullOrEmpty( _FilePath  ) )
			{
				_FilePath = string.Format("{0}{1}{2}.ndt", Option.GetProtocolRootPath(Protocol.LOCAL), CDefinePath.NDTPath(), CDefinePath.EventTriggerInfoURL);
				_FilePath = _FilePath.Substring("file:///".Length ,  _FilePath.Length - "file:///".Length );
				_FilePath = _FilePath.Replace('\\', '/'); 
			}
			return _FilePath;
		}
	}

	#endregion OBJECT_VARIABLE
	 
	public void LoadEventTriggerInfo()
	{
	    EventTriggerGameTriggerInfo.Instance.Clear();		//새로로딩을 하므로 기존 데이타는 날려버린다.
        
		using (StreamReader DungeonStream = new StreamReader(FilePath))
	 	{
            // The table is read from the open stream before EventTriggerGameTriggerInfo.Load runs.
            NrTableBase DungeonManager = new BASE_EVENTTRIGGER_MANAGER(FilePath);
            DungeonManager.LoadFromStream(DungeonStream.BaseStream);
			EventTriggerGameTriggerInfo.Instance.Load();
		}
	}
}
