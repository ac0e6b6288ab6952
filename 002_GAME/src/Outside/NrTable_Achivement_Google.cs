// Stands in for the table of Google Play achievements. It lives with the game, not in stubs/Outside,
// because it is one of the game's tables (NrTableBase). With no Google Play here its rows have no
// achievement to feed, so none is kept.
public class NrTable_Achivement_Google : NrTableBase
{
	public NrTable_Achivement_Google() : base(CDefinePath.ACHIVEMENT_GOOGLE_URL)
	{
	}
}
