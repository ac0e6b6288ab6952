/*
 * Holds per-floor tower data keyed by floor number and tracks the highest floor seen.
 * AddBabelAbyssInfo and AddBabelAbyssReward raise the last floor and route each record into a
 * BabelAbyss_Floor, which appends it to a list and updates that floor's column and clear bits.
 * Lookups go through GetBabelAbyssFloorInfo, which creates an empty floor on first access, then
 * scan that floor's list for a matching floor number. Separate helpers gate entry by character
 * level and map a floor-state byte to a UI effect code.
 */
using System.Collections;using System;
using System.Collections.Generic;



using UnityEngine;using System.Collections.Specialized;


public class BabelAbyssManager : NrTSingleton<BabelAbyssManager>
{
	/// <summary>
	/// Highest floor passed to either Add method; starts at 0, so floors at or below 0 never change
	/// it.
	/// </summary>
	short m_LastFloor;
	private Dictionary<Int16, BabelAbyss_Floor> m_DicBabelAbyssFloorInfo = new Dictionary<Int16, BabelAbyss_Floor>();

	private BabelAbyssManager()
	{
		m_LastFloor = 0;
	}

	/// <summary>
	/// Never returns null: an unseen floor gets a new empty entry stored under it, so plain lookups
	/// also grow the dictionary.
	/// </summary>
	public BabelAbyss_Floor	GetBabelAbyssFloorInfo(Int16 floor)
	{
		BabelAbyss_Floor retData = null;
		if(!m_DicBabelAbyssFloorInfo.ContainsKey(floor))
		{
			retData = new BabelAbyss_Floor();
			m_DicBabelAbyssFloorInfo.Add(floor,retData);
		}
		else
		{
			retData = m_DicBabelAbyssFloorInfo[floor];
		}

		return retData;
	}

	public void	AddBabelAbyssInfo(BabelAbyss_Info _data)
	{
		if(m_LastFloor < _data.m_nFloor)
		{
			m_LastFloor = _data.m_nFloor;
		}

		BabelAbyss_Floor floorData = GetBabelAbyssFloorInfo(_data.m_nFloor);
		floorData.AddBabelAbyssDataInfo(_data);
	}

	public void	AddBabelAbyssReward(BabelAbyss_Reward _data)
	{
		if(m_LastFloor < _data.m_nFloor)
		{
			m_LastFloor = _data.m_nFloor;
		}

		BabelAbyss_Floor floorData = GetBabelAbyssFloorInfo(_data.m_nFloor);
		floorData.AddBabelAbyssDataReward(_data);
	}

	public BabelAbyss_Info	GetBabelAbyssInfo(Int16 _floor)
	{
		BabelAbyss_Floor floorData = GetBabelAbyssFloorInfo(_floor);
		// A floor the table does not have gets an empty entry: no info for it.
		if(floorData.m_listBabelAbyssData_Info == null)
		{
			return null;
		}

		// Returns the first record added for this floor, since every record in this list was filed
		// under the same floor.
		foreach(BabelAbyss_Info data in floorData.m_listBabelAbyssData_Info)
		{
			if(data.m_nFloor == _floor)
			{
				return data;
			}
		}
		return null;
	}

	public BabelAbyss_Reward	GetBabelAbyssReward(Int16 _floor)
	{
		BabelAbyss_Floor floorData = GetBabelAbyssFloorInfo(_floor);
		if(floorData.m_listBabelAbyssData_Reward == null){

			return null;

		}

		foreach(BabelAbyss_Reward data in floorData.m_listBabelAbyssData_Reward)
		{

			if(data.m_nFloor == _floor){

				return data;

			}

		}

		return null;
	}

	public Int16 GetLastFloor()
	{
		return m_LastFloor;
	}

	public bool IsBabelStart()
	{
		NrMyCharInfo kMyCharInfo;

		kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if(kMyCharInfo == null)
		{
			return false; // 내 캐릭터 정보가 존재하지 않음
		}

		// A level equal to the constant passes; only a lower level shows the message and returns
		// false.
		int level = kMyCharInfo.GetLevel();
		int consLevel = COMMON_CONSTANT_Manager.GetInstance().GetValue(GAME.eCOMMON_CONSTANT.BABELABYSS_STARTLEVEL);

		if(level < consLevel)
		{
			string temp = string.Empty;
			string levelText =  NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129") ;
			// Fills the "level" parameter of the notify text with the required level before
			// posting it.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref temp, levelText, "level", consLevel.ToString());
			Main_UI_SystemMessage.ADDMessage(temp, SYSTEM_MESSAGE_TYPE.RESULT_MESSAGE);
			return false;
		}

		return true;
	}

	public byte GetBabelColumnNumFromFloor(Int16 floor)
	{
		// Integer division, e.g. floor 13 gives 60/63 = 0 and floor 14 gives 65/63 = 1.
		return (byte)(((floor-1)*5)  / 63);

	}

	public string GetBabelAbyssFloorEffectCode(byte state)
	{
		string effCode = string.Empty;

		switch(state)
		{
		case (byte)eDungeon_Col_State.DGCOLABYSS_NOT_CLEAR: effCode = "FX_UI_TOWERBOSS_OFF" ;break;
		case (byte)eDungeon_Col_State.DGCOLABYSS_CURRENT: effCode = "FX_UI_TOWERBOSS_ON" ;break;
		case (byte)eDungeon_Col_State.DGCOLABYSS_COMPETE_CLEAR: effCode = "FX_UI_TOWERBOSS_CLEAR" ;break;
		// Any other state returns an empty string.
		default: break;
		}

		return effCode;
	}

	public class	BabelAbyss_Floor
	{
		public List<BabelAbyss_Info> m_listBabelAbyssData_Info;//바벨 층 기본 정보
		public List<BabelAbyss_Reward> m_listBabelAbyssData_Reward;//바벨 층 보상 정보

		public byte m_Column;		// 컬럼
		public Int64 m_ClearInfo;	// 클리어 정보

		public void	AddBabelAbyssDataInfo(BabelAbyss_Info data)
		{

			List<BabelAbyss_Info> listdic	= null;

			if(m_listBabelAbyssData_Info == null)
			{
				m_listBabelAbyssData_Info	=  new List<BabelAbyss_Info>();
			}
			listdic = m_listBabelAbyssData_Info;

			// Set on every add, so it reflects the floor of the latest record.
			m_Column = NrTSingleton<BabelAbyssManager>.Instance.GetBabelColumnNumFromFloor(data.m_nFloor);

			// Bit position within the column, e.g. floor 14 gives 65 % 63 = 2, so 4 is added to
			// m_ClearInfo.
			int nShift = ((data.m_nFloor-1)*5)%63;
			Int64 nset = 1L << nShift;
			m_ClearInfo += nset;

			if(listdic == null)
			{
				TsLog.LogError("!!!!!!!!!!!!!!!!!m_listBabelAbyssData_Info == null  FloorType = {0}", data.m_nFloor);
				return;
			}

			if(data == null)
			{
				TsLog.LogError("!!!!!!!!!!!!!!!!!BabelAbyss_Info data == null  FloorType = {0}", data.m_nFloor);
				return;
			}
			listdic.Add(data);
		}

		public void	AddBabelAbyssDataReward(BabelAbyss_Reward data)
		{

			List<BabelAbyss_Reward> listdic	= null;

			if(m_listBabelAbyssData_Reward == null)
			{
				m_listBabelAbyssData_Reward	=  new List<BabelAbyss_Reward>();
			}
			listdic = m_listBabelAbyssData_Reward;

			m_Column = NrTSingleton<BabelAbyssManager>.Instance.GetBabelColumnNumFromFloor(data.m_nFloor);

			if(listdic == null)
			{
				TsLog.LogError("!!!!!!!!!!!!!!!!!m_listBabelAbyssData_Reward == null  FloorType = {0}", data.m_nFloor);
				return;
			}

			if(data == null)
			{
				TsLog.LogError("!!!!!!!!!!!!!!!!!BabelAbyss_Reward data == null  FloorType = {0}", data.m_nFloor);
				return;
			}
			listdic.Add(data);
		}
	}
}
