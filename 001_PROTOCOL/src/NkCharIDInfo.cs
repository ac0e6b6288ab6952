public class NkCharIDInfo {
	public int m_nClientID;
	public short m_nCharUnique;
	public int m_nWorldID;

	public NkCharIDInfo() {
		// Default construction sets all three IDs to -1 through Init.
		Init();
	}

	public NkCharIDInfo(int id, short charunique) {
		m_nClientID = id;
		m_nCharUnique = charunique;
		// World ID becomes 0 here, unlike the -1 that Init assigns.
		m_nWorldID = 0;
	}

	public void Init() {
		m_nClientID = -1;
		m_nCharUnique = -1;
		m_nWorldID = -1;
	}
};
