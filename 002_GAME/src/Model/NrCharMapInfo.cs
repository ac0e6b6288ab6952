/// <summary>
/// Where the own character is: the map's unique (server) and index (client table).
/// </summary>
public class NrCharMapInfo
{
	private int m_nMapUnique;
	private int m_nMapIndex;

	public int MapUnique
	{
		get { return m_nMapUnique; }
		set
		{
			m_nMapUnique = value;
			m_nMapIndex = NrTSingleton<MapManager>.Instance.GetMapIndexFromUnique(value);
		}
	}

	public int MapIndex
	{
		get { return m_nMapIndex; }
		set { m_nMapIndex = value; }
	}
}
