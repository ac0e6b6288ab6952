/// <summary>
/// Two loaders fill the NrTableTimeShopManager singleton: NrTableTimeShop parses each row into a
/// TIMESHOP_DATA, and NrTableTimeShopRefresh parses each row into a TIMESHOP_REFRESHDATA. Each
/// first clears only its own set in the manager, so reloading one table replaces its rows and
/// leaves the other's untouched.
/// </summary>
public class NrTableTimeShop : NrTableBase
{
	public NrTableTimeShop()
	: base(CDefinePath.TIMESHOP_URL){}


	public override bool ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		NrTSingleton<NrTableTimeShopManager>.Instance.Clear_DataValue();

		foreach ( TsLibs.TsDataReader.Row row in dr )
		{
			TIMESHOP_DATA kData = new TIMESHOP_DATA();

			kData.SetData( row );

			NrTSingleton<NrTableTimeShopManager>.Instance.Set_DataValue ( kData );
		}

		return true;
	}
}

public class NrTableTimeShopRefresh : NrTableBase
{
	public NrTableTimeShopRefresh()
	: base(CDefinePath.TIMESHOPREFRESH_URL){}


	public override bool ParseDataFromNDT( TsLibs.TsDataReader dr )
	{
		NrTSingleton<NrTableTimeShopManager>.Instance.Clear_RefreshDataValue();

		foreach ( TsLibs.TsDataReader.Row row in dr )
		{
			TIMESHOP_REFRESHDATA kData = new TIMESHOP_REFRESHDATA();

			kData.SetData( row );

			NrTSingleton<NrTableTimeShopManager>.Instance.Set_RefreshDataValue ( kData );
		}

		return true;
	}
}
