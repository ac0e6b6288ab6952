/*
 * Holds two grade-keyed tables, one giving exp per material grade and one giving requirements per
 * evolution grade, and computes extra evolution exp, grade, caps and gold cost for a soldier. Each
 * soldier's evolution grade and exp share a single 64-bit slot in its sol sub-data, split by an
 * explicit-layout struct. Tables are filled through the Clear_ and Insert_ methods, and the first
 * row inserted for a grade wins. Grade and cap calculations sort the grade rows by descending
 * grade and scan for the first row whose level and exp conditions hold.
 */
using GAME;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class ExPlusEvolutionManager : NrTSingleton<ExPlusEvolutionManager>
{
	/// <summary>
	/// Overlays ui32Experience on the first four bytes of i64SubData and ui8SolGrade on byte 4.
	/// Writing one field leaves the other's bytes intact, so the whole long can be read or written
	/// as a single sub-data value.
	/// </summary>
	[StructLayout ( LayoutKind.Explicit )]
	struct EXPLUS_EVOLUTION_SUBDATA
	{
		[FieldOffset ( 0 )]
		public long i64SubData;
		[FieldOffset ( 0 )]
		public uint ui32Experience;
		[FieldOffset ( 4 )]
		public byte ui8SolGrade;
	}

	Dictionary<byte, NrTableData_ExPlusEvolutionExp> m_dicExPlusEvolutionExpData = new Dictionary<byte, NrTableData_ExPlusEvolutionExp> ();
	Dictionary<byte, NrTableData_ExPlusEvolutionGrade> m_dicExPlusEvolutionGradeData = new Dictionary<byte, NrTableData_ExPlusEvolutionGrade> ();

	private ExPlusEvolutionManager ()
	{
	}

	/// <summary>
	/// The highest grade is taken as the number of grade rows, so with 5 rows a soldier at grade 5
	/// or above counts as maxed. An empty table or a null soldier gives false.
	/// </summary>
	public bool Check_MaxExPlusEvolutionGrade ( NkSoldierInfo _SoldierInfo )
	{
		if ( _SoldierInfo == null )
			return false;

		byte ui8MaxExPlusEvolutionGrade = Get_MaxExPlusEvolutionGrade ();
		if ( ui8MaxExPlusEvolutionGrade == 0 )
			return false;

		return ui8MaxExPlusEvolutionGrade <= Get_ExPlusEvolutionGrade ( _SoldierInfo );
	}

	/// <summary>
	/// A null soldier counts as over the cap. Otherwise the current exp plus the added exp is
	/// compared with the cap for the soldier's level.
	/// </summary>
	public bool Check_OverExPlusEvolutionExperience ( NkSoldierInfo _SoldierInfo, uint _ui32AddExp )
	{
		if ( _SoldierInfo == null )
			return true;

		uint ui32MaxGradeUpgradeExperience = Get_MaxExPlusEvolutionExperienceForLevel ( _SoldierInfo.GetLevel () );

		return ui32MaxGradeUpgradeExperience < ( _ui32AddExp + Get_ExPlusEvolutionExperience ( _SoldierInfo ) );
	}

	/// <summary>
	/// Rows are checked from the highest grade down, so the first row whose level and exp
	/// conditions hold gives the result, its grade plus one. E.g. with rows grade 1 needing 100 and
	/// grade 2 needing 300, 150 exp fails grade 2, passes grade 1 and returns 2. No match, an empty
	/// table or a null soldier gives 0.
	/// </summary>
	public byte Get_NextExPlusEvolutionGrade ( NkSoldierInfo _SoldierInfo, uint _ui32AddExp )
	{
		if ( _SoldierInfo == null )
			return 0;

		List<NrTableData_ExPlusEvolutionGrade> lstExPlusEvolutionGrade = new List<NrTableData_ExPlusEvolutionGrade> ();
		lstExPlusEvolutionGrade.AddRange ( m_dicExPlusEvolutionGradeData.Values );
		lstExPlusEvolutionGrade.Sort
		(
			delegate ( NrTableData_ExPlusEvolutionGrade Lhs, NrTableData_ExPlusEvolutionGrade Rhs )
			{
				return -Lhs.ui8Grade.CompareTo ( Rhs.ui8Grade );
			}
		);

		uint ui32ExPlusEvolutionExperience = Get_ExPlusEvolutionExperience ( _SoldierInfo ) + _ui32AddExp;

		for ( int i = 0; i < lstExPlusEvolutionGrade.Count; ++i )
		{
			if ( _SoldierInfo.GetLevel () < lstExPlusEvolutionGrade[i].ui16ConditionLv )
				continue;

			if ( ui32ExPlusEvolutionExperience < lstExPlusEvolutionGrade[i].ui32NeedExp )
				continue;

			return (byte)( lstExPlusEvolutionGrade[i].ui8Grade + 1 );
		}

		return 0;
	}

	/// <summary>
	/// Cost is the grade row's per-exp gold times the added exp; a missing grade row gives 0.
	/// </summary>
	public uint Get_ExPlusEvolutionNeedGold ( byte _ui8Grade, uint _ui32AddExp )
	{
		NrTableData_ExPlusEvolutionGrade Data = Get_ExPlusEvolutionGradeData ( _ui8Grade );
		if ( Data == null )
			return 0;

		return Data.ui32NeedGold * _ui32AddExp;
	}

	/// <summary>
	/// Sums the per-material exp against the same base soldier; a null list gives 0.
	/// </summary>
	public uint Get_AddExPlusEvolutionExperience ( NkSoldierInfo _Soldier, List<NkSoldierInfo> _lstMaterial )
	{
		if ( _lstMaterial == null )
			return 0;

		uint ui32AddExp = 0;

		for ( int i = 0; i < _lstMaterial.Count; ++i )
			ui32AddExp += Get_AddExPlusEvolutionExperience ( _Soldier, _lstMaterial[i] );

		return ui32AddExp;
	}

	/// <summary>
	/// The material's grade selects the exp row. Same kind as the base is checked first, so a base
	/// that is itself the special class still gets SameKindExp; the special class constant comes
	/// next, and everything else gets NormalExp.
	/// </summary>
	public uint Get_AddExPlusEvolutionExperience ( NkSoldierInfo _BaseSoldier, NkSoldierInfo _MaterialSoldier )
	{
		if ( _MaterialSoldier == null )
			return 0;

		if ( _BaseSoldier == null )
			return 0;

		if ( _BaseSoldier.IsValid () == false )
			return 0;

		NrTableData_ExPlusEvolutionExp Data = Get_ExPlusEvolutionExpData ( _MaterialSoldier.GetGrade () );
		if ( Data == null )
			return 0;

		int iBaseSolClass = _BaseSoldier.GetCharKind ();
		int iSpecialSolClass = COMMON_CONSTANT_Manager.GetInstance ().GetValue ( eCOMMON_CONSTANT.SPECIAL_SOLDIER_CLASS );

		if ( _MaterialSoldier.GetCharKind () == iBaseSolClass )
			return Data.ui32SameKindExp;
		else if ( _MaterialSoldier.GetCharKind () == iSpecialSolClass )
			return Data.ui32SpecialExp;

		return Data.ui32NormalExp;
	}

	/// <summary>
	/// The count of grade rows, cast to byte.
	/// </summary>
	public byte Get_MaxExPlusEvolutionGrade ()
	{
		return (byte)m_dicExPlusEvolutionGradeData.Count;
	}

	/// <summary>
	/// Largest value across all three exp columns of every row; an empty table gives 0.
	/// </summary>
	uint Get_MaxExPlusEvolutionExperience ()
	{
		uint ui32MaxExp = 0;

		foreach ( NrTableData_ExPlusEvolutionExp Data in m_dicExPlusEvolutionExpData.Values )
		{
			ui32MaxExp = System.Math.Max ( ui32MaxExp, Data.ui32NormalExp );
			ui32MaxExp = System.Math.Max ( ui32MaxExp, Data.ui32SpecialExp );
			ui32MaxExp = System.Math.Max ( ui32MaxExp, Data.ui32SameKindExp );
		}

		return ui32MaxExp;
	}

	/// <summary>
	/// Smallest value across all three exp columns of every row; an empty table leaves the starting
	/// value 2147483647.
	/// </summary>
	uint Get_MinExPlusEvolutionExperience ()
	{
		uint ui32MinExp = 2147483647;

		foreach ( NrTableData_ExPlusEvolutionExp Data in m_dicExPlusEvolutionExpData.Values )
		{
			ui32MinExp = System.Math.Min ( ui32MinExp, Data.ui32NormalExp );
			ui32MinExp = System.Math.Min ( ui32MinExp, Data.ui32SpecialExp );
			ui32MinExp = System.Math.Min ( ui32MinExp, Data.ui32SameKindExp );
		}

		return ui32MinExp;
	}

	/// <summary>
	/// Walks grade rows from highest down and keeps each row's NeedExp until the level reaches that
	/// row's ConditionLv. If no row qualifies, the lowest grade's NeedExp is kept. The largest
	/// single-material exp is then added and the smallest subtracted; e.g. NeedExp 300, max 50, min
	/// 10 gives 340.
	/// </summary>
	uint Get_MaxExPlusEvolutionExperienceForLevel ( short i16Level )
	{
		List<NrTableData_ExPlusEvolutionGrade> lstExPlusEvolutionGrade = new List<NrTableData_ExPlusEvolutionGrade> ();
		lstExPlusEvolutionGrade.AddRange ( m_dicExPlusEvolutionGradeData.Values );
		lstExPlusEvolutionGrade.Sort
		(
			delegate ( NrTableData_ExPlusEvolutionGrade Lhs, NrTableData_ExPlusEvolutionGrade Rhs )
			{
				return -Lhs.ui8Grade.CompareTo ( Rhs.ui8Grade );
			}
		);

		uint ui32CurrentGradeUpgradeForMaxExperience = 0;

		for ( int i = 0; i < lstExPlusEvolutionGrade.Count; ++i )
		{
			ui32CurrentGradeUpgradeForMaxExperience = lstExPlusEvolutionGrade[i].ui32NeedExp;

			if ( i16Level >= lstExPlusEvolutionGrade[i].ui16ConditionLv )
				break;
		}

		uint ui32MaxExperience = Get_MinExPlusEvolutionExperience ();
		uint ui32ExperiencePerGrade = Get_MaxExPlusEvolutionExperience ();

		return ui32CurrentGradeUpgradeForMaxExperience + ui32ExperiencePerGrade - ui32MaxExperience;
	}

	/// <summary>
	/// Current exp is returned unchanged when the soldier is at max grade or the addition would
	/// pass the level cap. Otherwise the result is current plus added, clamped to the level cap.
	/// </summary>
	uint Get_MaxExPlusEvolutionExperienceForSoldier ( NkSoldierInfo _SoldierInfo, uint _ui32AddExp )
	{
		if ( _SoldierInfo == null )
			return 0;

		uint ui32CurrentExperience = Get_ExPlusEvolutionExperience ( _SoldierInfo );

		if ( Check_MaxExPlusEvolutionGrade ( _SoldierInfo ) == true )
			return ui32CurrentExperience;

		if ( Check_OverExPlusEvolutionExperience ( _SoldierInfo, _ui32AddExp ) == true )
			return ui32CurrentExperience;

		uint ui32MaxExperience = Get_ExPlusEvolutionExperience ( _SoldierInfo ) + _ui32AddExp;
		uint ui32MaxExperienceForLevel = Get_MaxExPlusEvolutionExperienceForLevel ( _SoldierInfo.GetLevel () );

		return System.Math.Min ( ui32MaxExperience, ui32MaxExperienceForLevel );
	}

	public NrTableData_ExPlusEvolutionExp Get_ExPlusEvolutionExpData ( byte ui8Grade )
	{
		if ( m_dicExPlusEvolutionExpData.ContainsKey ( ui8Grade ) == false )
			return null;

		return m_dicExPlusEvolutionExpData[ui8Grade];
	}

	public void Clear_ExPlusEvolutionExpData ()
	{
		m_dicExPlusEvolutionExpData.Clear ();
	}

	/// <summary>
	/// A grade already present is ignored, so reloading requires Clear_ExPlusEvolutionExpData
	/// first.
	/// </summary>
	public void Insert_ExPlusEvolutionExpData ( NrTableData_ExPlusEvolutionExp _ExPlusEvolutionData )
	{
		if ( m_dicExPlusEvolutionExpData.ContainsKey ( _ExPlusEvolutionData.ui8Grade ) == true )
			return;

		m_dicExPlusEvolutionExpData.Add ( _ExPlusEvolutionData.ui8Grade, _ExPlusEvolutionData );
	}

	public NrTableData_ExPlusEvolutionGrade Get_ExPlusEvolutionGradeData ( byte ui8Grade )
	{
		if ( m_dicExPlusEvolutionGradeData.ContainsKey ( ui8Grade ) == false )
			return null;

		return m_dicExPlusEvolutionGradeData[ui8Grade];
	}

	public void Clear_ExPlusEvolutionGradeData ()
	{
		m_dicExPlusEvolutionGradeData.Clear ();
	}

	/// <summary>
	/// A grade already present is ignored; clear the table before reloading it.
	/// </summary>
	public void Insert_ExPlusEvolutionGradeData ( NrTableData_ExPlusEvolutionGrade _ExPlusEvolutionData )
	{
		if ( m_dicExPlusEvolutionGradeData.ContainsKey ( _ExPlusEvolutionData.ui8Grade ) == true )
			return;

		m_dicExPlusEvolutionGradeData.Add ( _ExPlusEvolutionData.ui8Grade, _ExPlusEvolutionData );
	}

	/// <summary>
	/// Read-modify-write of the packed slot, so the experience bytes are kept.
	/// </summary>
	public void Set_ExPlusEvolutionGrade ( NkSoldierInfo _SoldierInfo, byte _ui8Grade )
	{
		EXPLUS_EVOLUTION_SUBDATA SubData = Get_ExPlusEvolutionSubData ( _SoldierInfo );
		SubData.ui8SolGrade = _ui8Grade;
		Set_ExPlusEvolutionSubData ( _SoldierInfo, SubData );
	}

	/// <summary>
	/// The byte parameter is widened into the 32-bit exp field, so values are limited to 0–255; the
	/// grade byte is kept.
	/// </summary>
	public void Set_ExPlusEvolutionExperience ( NkSoldierInfo _SoldierInfo, byte _ui32Experience )
	{
		EXPLUS_EVOLUTION_SUBDATA SubData = Get_ExPlusEvolutionSubData ( _SoldierInfo );
		SubData.ui32Experience = _ui32Experience;
		Set_ExPlusEvolutionSubData ( _SoldierInfo, SubData );
	}

	public byte Get_ExPlusEvolutionGrade ( NkSoldierInfo _SoldierInfo )
	{
		return Get_ExPlusEvolutionSubData ( _SoldierInfo ).ui8SolGrade;
	}

	public uint Get_ExPlusEvolutionExperience ( NkSoldierInfo _SoldierInfo )
	{
		return Get_ExPlusEvolutionSubData ( _SoldierInfo ).ui32Experience;
	}

	/// <summary>
	/// Writes nothing for a null or invalid soldier.
	/// </summary>
	void Set_ExPlusEvolutionSubData ( NkSoldierInfo _SoldierInfo, EXPLUS_EVOLUTION_SUBDATA _SubData )
	{
		if ( _SoldierInfo == null )
			return;

		if ( _SoldierInfo.IsValid () == false )
			return;

		_SoldierInfo.SetSolSubData ( (int)eSOL_SUBDATA.EXPLUS, _SubData.i64SubData );
	}

	/// <summary>
	/// A null or invalid soldier yields a zeroed struct, so both grade and exp read as 0.
	/// </summary>
	EXPLUS_EVOLUTION_SUBDATA Get_ExPlusEvolutionSubData ( NkSoldierInfo _SoldierInfo )
	{
		EXPLUS_EVOLUTION_SUBDATA SubData = new EXPLUS_EVOLUTION_SUBDATA ();

		if ( _SoldierInfo == null )
			return SubData;

		if ( _SoldierInfo.IsValid () == false )
			return SubData;

		SubData.i64SubData = _SoldierInfo.GetSolSubData ( eSOL_SUBDATA.EXPLUS );

		return SubData;
	}
}
