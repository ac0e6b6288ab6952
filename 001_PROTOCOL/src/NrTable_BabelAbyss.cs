/*
 * Two table loaders walk every row of a data reader, fill one record per row and pass it to the
 * BabelAbyssManager singleton. The info loader also turns each row's weapon-type text into an enum
 * through a lookup that its constructor fills, so that lookup is ready before any parsing. Both
 * parsers return true once all rows are added.
 */
using TsLibs;
using UnityEngine;

public class NrTable_BabelAbyss_Info : NrTableBase
{
    public NrTable_BabelAbyss_Info() : base( CDefinePath.BABELABYSS_INFO_URL )
    {
        m_kWeaponType = new NkValueParse<GAME.eWEAPON_TYPE>() ;
        // GetWeaponType relies on this lookup being filled here first.
        SetWeaponType();
    }

	public void	SetWeaponType()
    {
        m_kWeaponType.InsertCodeValue( "SWORD", GAME.eWEAPON_TYPE.WT_SWORD );
        m_kWeaponType.InsertCodeValue( "SPEAR", GAME.eWEAPON_TYPE.WT_SPEAR );
        m_kWeaponType.InsertCodeValue( "AXE", GAME.eWEAPON_TYPE.WT_AXE );
        m_kWeaponType.InsertCodeValue( "BOW", GAME.eWEAPON_TYPE.WT_BOW );
        m_kWeaponType.InsertCodeValue( "GUN", GAME.eWEAPON_TYPE.WT_GUN );
        m_kWeaponType.InsertCodeValue( "CANNON", GAME.eWEAPON_TYPE.WT_CANNON );
        m_kWeaponType.InsertCodeValue( "STAFF", GAME.eWEAPON_TYPE.WT_STAFF );
        m_kWeaponType.InsertCodeValue( "BIBLE", GAME.eWEAPON_TYPE.WT_BIBLE );
        m_kWeaponType.InsertCodeValue( "DEMIGOD", GAME.eWEAPON_TYPE.WT_DEMIGOD );
    }

    /// <summary>
    /// For example, "BOW" maps to WT_BOW.
    /// </summary>
    public GAME.eWEAPON_TYPE	GetWeaponType( string strWeaponType )
    {
        return m_kWeaponType.GetValue( strWeaponType );
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {        
        foreach (TsDataReader.Row kRow in dr )
        {
            BabelAbyss_Info kInfo	= new BabelAbyss_Info() ;
            kInfo.SetData( kRow );

            // SetData fills only the weapon text, so the enum is derived here afterwards.
            kInfo.m_eWeaponType = GetWeaponType( kInfo.m_strWeaponType );
            NrTSingleton<BabelAbyssManager>.Instance.AddBabelAbyssInfo( kInfo );
        }
        return true;
    }

    NkValueParse<GAME.eWEAPON_TYPE>	m_kWeaponType ;
}

public class NrTable_BabelAbyss_Reward : NrTableBase
{
    public NrTable_BabelAbyss_Reward() : base( CDefinePath.BABELABYSS_REWARD_URL) {  
    }
		
	#region [ Loading ]
    /// <summary>
    /// Same flow as the info table, but records go to the manager unchanged.
    /// </summary>
    public override bool	ParseDataFromNDT(TsDataReader dr)
    {        
        foreach (TsDataReader.Row kRow in dr )
        {
            BabelAbyss_Reward   kInfo	= new BabelAbyss_Reward();
            kInfo.SetData( kRow );
            NrTSingleton<BabelAbyssManager>.Instance.AddBabelAbyssReward( kInfo );
        }

	        return true;
    }
	#endregion
}
