using UnityEngine;

/// <summary>
/// Build-wide settings: service area, data paths, versions. This build serves the local area, whose
/// web and data hosts come from Resources/Settings/Service.txt.
/// </summary>
public class NrGlobalReference : NrTSingleton<NrGlobalReference>
{
	public class ServiceAreaInfo
	{
		public SERVICE.eSERVICE_AREA eServiceArea;
		public string szOriginalDataCDNPath;
		public string szEdgeDataCDNPath;
	}

	public static string strWebPageDomain = NetworkSettings.WebPageDomain;
	public static string MOBILEID = "standin";

	public bool IsEnableLog = true;
	public string ResourcesVer = "1";
	public string STR_MOBILE_VER = "1.0.0";
	public string basePath = Application.dataPath;
	public bool localWWW;
	public bool useCache;
	// "yes" while the service is open to the public.
	public string PUBLICMODE = "yes";
	public bool isSpecialEvent;

	private readonly ServiceAreaInfo m_kServiceArea = new ServiceAreaInfo();

	private NrGlobalReference()
	{
		m_kServiceArea.eServiceArea = SERVICE.eSERVICE_AREA.LOCAL;
		m_kServiceArea.szOriginalDataCDNPath = NetworkSettings.DataCDNPath;
		m_kServiceArea.szEdgeDataCDNPath = NetworkSettings.DataCDNPath;
	}

	public SERVICE.eSERVICE_AREA GetCurrentServiceArea()
	{
		return m_kServiceArea.eServiceArea;
	}

	public ServiceAreaInfo GetCurrentServiceAreaInfo()
	{
		return m_kServiceArea;
	}

	public bool IsLocalServiceArea()
	{
		return m_kServiceArea.eServiceArea == SERVICE.eSERVICE_AREA.LOCAL;
	}

	public bool GetPublicmode()
	{
		return PUBLICMODE == "yes";
	}
}
