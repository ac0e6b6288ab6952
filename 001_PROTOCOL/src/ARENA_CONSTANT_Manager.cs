/*
 * Loads arena constants from a table into a fixed array of 13 integers indexed by the enum value.
 * The constructor fills a name-to-enum table, which is used to turn each row's text code into an
 * enum, so it must be filled before parsing. A single instance, created lazily from a fixed path,
 * holds both the name table and the values.
 */
using UnityEngine;
using TsLibs;

public class ARENA_CONSTANT_Manager : NrTableBase
{
	private NkValueParse<GAME.eARENA_CONSTANT> m_kConstantCode;
	/// <summary>
	/// Only indexes 0 to 12 are used: SetData ignores enum values outside that range, and GetValue
	/// returns 0 for them.
	/// </summary>
	private int[] m_CommonConstant = new int[13];

	#region Base Method

	static ARENA_CONSTANT_Manager Instance = null;
	private ARENA_CONSTANT_Manager( string strFilePath ) : base( strFilePath )
	{
		m_kConstantCode = new NkValueParse<GAME.eARENA_CONSTANT>();
		SetConstantCode();
	}

	public static ARENA_CONSTANT_Manager GetInstance()
	{
		if( Instance == null)
		{
			// Created on the first call; every later call returns this same object, so constants
			// parsed into it are shared by all callers.
			Instance = new ARENA_CONSTANT_Manager( CDefinePath.ARENA_CONSTANT_URL );
		}
		return Instance;
	}

	public void SetConstantCode()
	{
		m_kConstantCode.InsertCodeValue( "Base_WinPoint" , GAME.eARENA_CONSTANT.BASE_WIN_POINT);
		m_kConstantCode.InsertCodeValue( "Add_WinPoint" , GAME.eARENA_CONSTANT.ADD_WIN_POINT);
		m_kConstantCode.InsertCodeValue( "Base_LosePoint" , GAME.eARENA_CONSTANT.BASE_LOSE_POINT);
		m_kConstantCode.InsertCodeValue( "Add_LosePointLimit" , GAME.eARENA_CONSTANT.ADD_LOSE_POINT_LIMIT);
		m_kConstantCode.InsertCodeValue( "Max_Ticket" , GAME.eARENA_CONSTANT.MAX_TICKET);
		m_kConstantCode.InsertCodeValue( "Recharge_Ticket_Time" , GAME.eARENA_CONSTANT.RECHARGE_TICKET_TIME);
		m_kConstantCode.InsertCodeValue( "SoldierGrade" , GAME.eARENA_CONSTANT.SOLDIER_GRADE);
		m_kConstantCode.InsertCodeValue( "SoldierLevel" , GAME.eARENA_CONSTANT.SOLDIER_LEVEL);
		m_kConstantCode.InsertCodeValue( "Blind_UserInfo" , GAME.eARENA_CONSTANT.BLIND_USER_INFO);
		m_kConstantCode.InsertCodeValue( "Matching_change_grade" , GAME.eARENA_CONSTANT.MATCHING_CHANGE_GRADE);
	}

	public GAME.eARENA_CONSTANT GetConstantCode( string strConstantConde )
	{
		return m_kConstantCode.GetValue(strConstantConde);
	}

	#endregion

	public void SetData( GAME.eARENA_CONSTANT eConst, int value )
	{
		// Out-of-range constants are dropped without any error, so their values can never be read
		// back.
		if( (int)eConst < 0 || (int)eConst >= 13 )
			return;
		m_CommonConstant[(int)eConst] = value;
	}

	public int GetValue( GAME.eARENA_CONSTANT Const )
	{
		if( (int)Const < 0 || (int)Const >= 13 )
		{
			return 0;
		}
		return m_CommonConstant[(int)Const];
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach(TsDataReader.Row row in dr)
		{
			ARENA_CONSTANT data = new ARENA_CONSTANT();
			data.SetData( row );
			data.m_eConstant = GetConstantCode( data.strConstant );
			// Rows with the same code overwrite each other, so the last row read sets the value.
			SetData( data.m_eConstant, data.m_nConstant );
		}
		return true;
	}

}
