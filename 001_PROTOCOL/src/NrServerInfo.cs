/*
 * Holds one server entry's name plus login and world server addresses and ports as strings;
 * SetData fills them from a table row, reading columns 0 to 4 in the order shown.
 */
using UnityEngine;
using TsLibs;

public class NrServerInfo
{
	public string 		m_strServerName			= string.Empty;	
	public string 		m_strLoginServerIP		= string.Empty;
	public string 		m_strLoginServerPort	= string.Empty;
	public string 		m_strWorldServerIP		= string.Empty;
	public string 		m_strWorldServerPort	= string.Empty;

	public void			SetData( TsDataReader.Row row )
	{
		int i = 0;
		row.GetColumn(i++, out m_strServerName);
		row.GetColumn(i++, out m_strLoginServerIP);
		row.GetColumn(i++, out m_strLoginServerPort);
		row.GetColumn(i++, out m_strWorldServerIP);
		row.GetColumn(i++, out m_strWorldServerPort);
	}
}
